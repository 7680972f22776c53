/*
 * Drives the mixing stick. EnableStick, called once the bowl holds three ingredients, straightens
 * the stick, nudges it 30 units left and starts a pulsing scale hint. The first tap runs
 * BowlStickE, which fades the paste in while the stir animation plays, parks the stick and enables
 * the brush tool. It then bounces the parent panel off screen and deactivates the toothpaste
 * panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class BowlStick : MonoBehaviour
{
	Animator anim;
	Image imgOfPaste;
	public GameObject pasteGO;
	public GameObject parent;
	bool canMove =true;
	public GameObject toothPastePanel;
	TeethBrushTool _teethBrushTool;
	public GameObject teethBrushGO;
	TweenScale _tweenScale;
	void Start ()
	{
		anim = GetComponent<Animator> ();
		imgOfPaste = pasteGO.GetComponent<Image> ();
		// Hides the paste at start so the stirring can fade it in over seven seconds.
		imgOfPaste.CrossFadeAlpha (0, 0.1f, true);
		_teethBrushTool = teethBrushGO.GetComponent<TeethBrushTool> ();
		_tweenScale = GetComponent<TweenScale> ();
	}

	void Update ()
	{

	}
	public void EnableStick()
	{
		iTween.RotateTo(this.gameObject,iTween.Hash ("rotation", new Vector3(0,0,0),"time",0.3f, "islocal",true, "easetype",iTween.EaseType.linear));
		iTween.MoveTo(this.gameObject,iTween.Hash("position",new Vector3(transform.localPosition.x-30,transform.localPosition.y,transform.localPosition.z),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
		_tweenScale.enabled = true;
	}

	public void ObjectPointerDown()
	{
		if (canMove) {
			_tweenScale.enabled = false;
			transform.localScale = Vector3.one;
			StartCoroutine (BowlStickE ());
		}


	}
	IEnumerator BowlStickE()
	{
		// This is cleared first, so taps during the roughly 11-second sequence start nothing.
		canMove = false;
		imgOfPaste.CrossFadeAlpha (1, 7, true);
		anim.enabled = true;
		yield return new WaitForSeconds (8);
		anim.enabled = false;
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3 (81, -12.0f, 0), "time", 1f, "islocal", true));
		iTween.RotateTo (this.gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 320), "time", 1f, "islocal", true));
		yield return new WaitForSeconds (2);
		_teethBrushTool.EnableTween();
		// Dips the parent 100 units down and, 0.15 seconds later, sends it to y 1700, giving a
		// short bounce before it leaves.
		iTween.MoveTo(parent.gameObject,iTween.Hash("position",new Vector3(0,-100,0),"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(.15f);
		iTween.MoveTo(parent.gameObject,iTween.Hash("position",new Vector3(0,1700,0),"time",1f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (1.2f);
		toothPastePanel.SetActive (false);
	}
}
