/*
 * Drives one pop-up object in a whack-style mini game. When shown, it rises from below to
 * overshoot its slot, settles, and waits a random time. It then sinks and destroys itself, unless
 * it is tapped first. A tap scores by tag through the mini game manager, plays a double scale
 * pulse and destroys the object. The canDisappear flag, shared by both paths, makes sure only one
 * of them runs to the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class M3_HiddenObjects : MonoBehaviour
{
	/// <summary>
	/// Must carry a MiniGame3Manager component, which Start reads.
	/// </summary>
	public GameObject gameManager;

	MiniGame3Manager _miniGame3Manager;

	/// <summary>
	/// Base duration in seconds. Every rise, sink and pulse step is derived from it, e.g. one pulse
	/// step is 0.3 / 3 = 0.1 s.
	/// </summary>
	float animTime = 0.3f;

	bool canDisappear = true;
	// Use this for initialization
	void Start ()
	{
		_miniGame3Manager = gameManager.GetComponent<MiniGame3Manager>();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{

		}
        if (Input.GetKeyDown(KeyCode.S))
        {

        }
    }

	public void AppearObject()
	{
		StartCoroutine(AppearAnimationE());
	}


	public void ObjectPointerDown()
	{

		// Once a tap has been handled, the flag is false, so more taps neither score again nor
		// restart the hit animation.
		if(canDisappear)
		{
		    if (gameObject.tag == "Mini3_Target")
		    {
		        _miniGame3Manager.IncreaseScore();
            }
            else if (gameObject.tag == "Mini3_NotTarget")
            {
                _miniGame3Manager.DecreaseScore();
            }
			StartCoroutine(TargetHitE());
		}

	}

	IEnumerator TargetHitE()
	{

		canDisappear = false;
		// Stopping by string works only because DisAppearAnimationE is started by string name.
		// Starting it any other way would let the sink run on during the hit pulse.
		StopCoroutine("DisAppearAnimationE");
		iTween.Stop(gameObject, "move");
		// The object snaps back to its slot so the pulse is shown in place, wherever the rise or
		// sink had left it.
		transform.localPosition = Vector3.zero;
		// Timeline: 0.05 s pause, four 0.1 s scale steps, then 0.2 s, so the object is removed
		// about 0.55 s after the tap.
		yield return new WaitForSeconds(animTime/6);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.3f,1.3f,1.3f), "time", animTime/3, "islocal", true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(animTime/3);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f,1f,1f),"time", animTime/3, "islocal", true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(animTime/3);

		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.3f,1.3f,1.3f), "time", animTime/3, "islocal", true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(animTime/3);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f,1f,1f),"time", animTime/3, "islocal", true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.2f);
                      
		Destroy(gameObject);
	}

	IEnumerator AppearAnimationE()
	{
		transform.localPosition = new Vector3(0f,-160f,0f);
		transform.localScale = Vector3.one;
		// Random.Range(1, 5) gives 1 to 4. These pick a hold of 0.8, 1, 1.3 or 0.2 s below.
		int ran  = Random.Range(1,5);
		yield return new WaitForSeconds(animTime/3);
		// The rise goes from -160 to 35 in 0.3 s, then settles to 0 in 0.1 s, a small overshoot.
		iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(0f,35f,0f), "time", animTime,"islocal",true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(animTime);
		iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(0f,0f,0f), "time", animTime/3, "islocal",	true, "easetype", iTween.EaseType.linear));
		if(ran == 1)
		{
			yield return new WaitForSeconds(0.8f);
		}
        else if(ran == 2)
        {
            yield return new WaitForSeconds(1f);
        }
        else if(ran == 3)
        {
            yield return new WaitForSeconds(1.3f);
        }
        else if(ran == 4)
        {
            yield return new WaitForSeconds(0.2f);
        }
		StartCoroutine("DisAppearAnimationE");
	}

	IEnumerator DisAppearAnimationE()
	{
		if(canDisappear)
		{

			iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(0f,35f,0f), "time",animTime/3, "islocal",true,"easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.08f);
			// It sinks to -180, slightly below the -160 start, so it is fully out of view before
			// removal.
			iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(0f,-180f,0f), "time",animTime,"islocal",true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(animTime);
			// The flag is checked again after the wait. If a tap lands during the sink, TargetHitE
			// takes over removal.
			if(canDisappear)
			{
				Destroy(gameObject);
			}

		}

	}
}
