/*
 * Drives a draggable smoothing tool that reshapes a gold tooth in three stages and then enables
 * the polish tool. BeginDrag, Drag and PointerUp move the tool, and its trigger collider is on
 * only while it is held. OnTriggerEnter2D counts contacts with the current stage's target
 * collider, fading the current shape image out and the next one in. The tool's own tag ("1", "2",
 * "3") records the current stage, and the static toolCount picks that stage's hint. Finishing a
 * stage sends the tool home through IE_SmoothingToolReturn, which blocks dragging for a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class smoothingTool : MonoBehaviour {

	/// <summary>
	/// Opacity of the outgoing shape; it drops 0.05 per contact and resets to 1 when a stage ends.
	/// </summary>
	private float alphaFadeOut = 1f;
	/// <summary>
	/// Opacity of the incoming shape; it rises 0.12 per contact and resets to 0 when a stage ends.
	/// </summary>
	private float alphaFadeIn;

	public Image toolImage;
	public Sprite toolStationaryImage;
	public Sprite toolMovableImage;
	public Vector3 returningPos;
	public bool canMove;
	public TweenScale toolScale;
	public BoxCollider2D toolCollid;
	public GameObject goldToothBlock_ShapeGO;
	public GameObject goldToothBlock_Shape2GO;
	public GameObject goldToothBlock_Shape3GO;
	public GameObject goldToothBlock_Shape4GO;
	public Image goldToothBlockImg;
	public Image goldToothBlockImg2;
	public Image goldToothBlockImg3;
	public Image goldToothBlockImg4;
	/// <summary>
	/// Static, so every instance shares it; Start zeroes it when the scene loads. It indexes hints,
	/// so hints needs an entry for each stage reached.
	/// </summary>
	public static int toolCount;
	/// <summary>
	/// Guards the stage-completion block so it runs once per stage; stages two and three clear it
	/// on every contact.
	/// </summary>
	public bool isToolCount;
	public hintController _hintController;
	public GameObject[] hints;

	public polishTool _polishTool;

	public GameObject goldShade1;

	public Animator anim;

	void Start () {
		toolCount = 0;
		canMove = true;
		toolScale.enabled = true;
	}

	void Update () {
		
	}

	public void BeginDrag()
	{


		Debug.Log ("Begin");
		if (canMove) {

			_hintController.EnableHint (hints, false);
			// Stops the idle scale tween and snaps the scale to one so the tween does not resize
			// the tool while it is held.
			toolScale.enabled = false;
			transform.gameObject.transform.localScale = Vector3.one;
			// The collider is enabled only while the tool is held, so a resting or returning tool
			// never triggers the fade.
			toolCollid.enabled = true;

			anim.enabled = true;
		}

	}

	public void PointerUp()
	{
		if (canMove) {
			_hintController.DisableHint (hints, false);

			toolScale.enabled = true;
			toolCollid.enabled = false;
		
			// Slides back to returningPos in local space over 0.4 s; easeOutBack overshoots
			// slightly before settling.
			iTween.MoveTo (gameObject, iTween.Hash ("position", returningPos, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			anim.enabled = false;
		}
	}

	public void Drag()
	{
		if (canMove) {
			toolScale.enabled = false;
			transform.gameObject.transform.localScale = Vector3.one;
			// Follows the pointer; a z of 10 places the converted point 10 units in front of the
			// camera.
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));
		}
	}

	public void OnTriggerEnter2D(Collider2D col){

		// Each branch needs both the matching target collider tag and the tool's current stage
		// tag, so contacts with a later stage's collider are ignored.
		if (col.gameObject.CompareTag ("smoothingToolCollider") && gameObject.CompareTag ("1")) {

			hints [toolCount].GetComponent<hintItem> ().isDone = true;

			goldToothBlock_Shape2GO.SetActive (true);
			if (alphaFadeOut > 0) {
				Color fade = goldToothBlockImg.color;
				Color fadeIn = goldToothBlockImg2.color;

				// Example: starting at 1, the outgoing alpha reaches about zero after 20 contacts,
				// while the incoming alpha reaches 1 after about 9; the next contact after that
				// runs the else branch.
				alphaFadeOut -= 0.05f;
				alphaFadeIn += 0.12f;
				fade.a = alphaFadeOut;
				fadeIn.a = alphaFadeIn;
				goldToothBlockImg.color = fade;
				goldToothBlockImg2.color = fadeIn;
			} else {
				goldToothBlock_ShapeGO.SetActive (false);
				alphaFadeOut = 1f;
				alphaFadeIn = 0f;

				// Changing the tag moves the tool to stage two. The tags must exist in the
				// project's tag list, or the assignment throws.
				tag = "2";
				if (isToolCount == false) {
					isToolCount = true;
					hints [toolCount].GetComponent<hintItem> ().isDone = true;
					hints [toolCount].GetComponent<Image> ().enabled = false;
					StartCoroutine (IE_SmoothingToolReturn ());
					toolScale.enabled = true;
					// Points at the hint for the next stage.
					toolCount++;
				}
			}

		} else if (col.gameObject.CompareTag ("smoothingToolCollider2") && gameObject.CompareTag ("2")) {
			hints [toolCount].GetComponent<hintItem> ().isDone = true;

			// Clears the guard left set by stage one so this stage can complete once.
			isToolCount = false;
			goldToothBlock_Shape3GO.SetActive (true);
			if (alphaFadeOut > 0) {
				Color fade = goldToothBlockImg2.color;
				Color fadeIn = goldToothBlockImg3.color;

				alphaFadeOut -= 0.05f;
				alphaFadeIn += 0.12f;
				fade.a = alphaFadeOut;
				fadeIn.a = alphaFadeIn;
				goldToothBlockImg2.color = fade;
				goldToothBlockImg3.color = fadeIn;
			} else {
				goldToothBlock_Shape2GO.SetActive (false);
				alphaFadeOut = 1f;
				alphaFadeIn = 0f;
				tag = "3";
				if (isToolCount == false) {
					isToolCount = true;
					hints [toolCount].GetComponent<hintItem> ().isDone = true;
					hints [toolCount].GetComponent<Image> ().enabled = false;
					StartCoroutine (IE_SmoothingToolReturn ());
					toolScale.enabled = true;
					toolCount++;
				}
			}

		}else if (col.gameObject.CompareTag ("smoothingToolCollider3") && gameObject.CompareTag ("3")) {
			hints [toolCount].GetComponent<hintItem> ().isDone = true;

			goldToothBlock_Shape4GO.SetActive (true);
			isToolCount = false;
			if (alphaFadeOut > 0) {
				Color fade = goldToothBlockImg3.color;
				Color fadeIn = goldToothBlockImg4.color;

				alphaFadeOut -= 0.05f;
				alphaFadeIn += 0.12f;
				fade.a = alphaFadeOut;
				fadeIn.a = alphaFadeIn;
				goldToothBlockImg3.color = fade;
				goldToothBlockImg4.color = fadeIn;
			} else {
				goldToothBlock_Shape3GO.SetActive (false);
				alphaFadeOut = 1f;
				if (isToolCount == false) {
					isToolCount = true;
					hints [toolCount].GetComponent<hintItem> ().isDone = true;
					hints [toolCount].GetComponent<Image> ().enabled = false;
					// Stage three leaves the tag unchanged; counting it keeps the tool on its tray.
					// It hands over to polishing by enabling the polish tool's movement, scale
					// tween and collider.
					toolScale.enabled = false;
					StartCoroutine (IE_SmoothingToolReturn ());
					toolCount++;

					goldShade1.SetActive (true);

					_polishTool.canMove = true;
					_polishTool.toolScale.enabled = true;
					_polishTool.toolCollid.enabled = true;
				}
			}
		}

	}

	/// <summary>
	/// Disables dragging and the animator and tweens the tool home. After one second it re-enables
	/// dragging only while toolCount is below 3.
	/// </summary>
	IEnumerator IE_SmoothingToolReturn () {
		canMove = false;
		anim.enabled = false;
		iTween.MoveTo (gameObject, iTween.Hash ("position", returningPos, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (1f);
		if (toolCount < 3) {
			canMove = true;
		}
	}
}
