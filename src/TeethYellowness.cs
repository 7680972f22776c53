/*
 * Fades a yellow layer on one tooth as the brush rubs it. Each brush trigger entry lowers alpha by
 * 0.007 and shows bubbles. The 21st entry clears the layer, reports to the brush tool, plays the
 * finish particle and destroys the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TeethYellowness : MonoBehaviour
{
	SoundController _soundController;
	Image imgOfGO;
	float imgAlpha = 1;
	int	collisionCount;
	public GameObject finishParticle;
	TeethBrushTool _teethBrushTool;
	public GameObject teethBrushToolGO;
	bool isFinished;
	public GameObject bubbleParticle;
	void Start ()
	{
		imgOfGO = GetComponent<Image> ();
		_soundController = FindObjectOfType<SoundController> ();
		_teethBrushTool = teethBrushToolGO.GetComponent<TeethBrushTool> ();
	}

	void Update ()
	{
		
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "TeethBrush" && collisionCount < 81) {
			collisionCount++;
			imgAlpha -= 0.007f;
			imgOfGO.color = new Color (1, 1, 1, imgAlpha);
			bubbleParticle.SetActive (true);
			// After 21 entries alpha is 1 - 21 × 0.007 = 0.853. TeethCleanE then sets it to zero
			// at once, and isFinished keeps the sequence from starting twice.
			if (collisionCount > 20 && !isFinished) {
				isFinished = true;
				Debug.Log (collisionCount);
				collisionCount++;
				StartCoroutine (TeethCleanE ());
			}

		}
	}
	void OnTriggerExit2D (Collider2D other)
	{
		if (other.gameObject.tag == "TeethBrush") {
			
			// Each exit starts its own two-second timer, so the bubbles switch off two seconds
			// after any exit.
			StartCoroutine (DisableBubbleE ());
		}
	}
	IEnumerator DisableBubbleE()
	{
		yield return new WaitForSeconds (2);
		bubbleParticle.SetActive (false);
	}
	IEnumerator TeethCleanE ()
	{
		imgOfGO.color = new Color (1, 1, 1, 0);
		yield return new WaitForSeconds (0.5f);
		_teethBrushTool.OneTeethProcess ();
		finishParticle.SetActive (true);
		yield return new WaitForSeconds (2);
		finishParticle.SetActive (false);
		Destroy (this.gameObject);
	}

}
