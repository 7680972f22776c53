/*
 * Runs the polishing step. While canMove is true the tool follows the pointer with its movable
 * images shown, and on release it eases back to returningPos. Holding it over an object tagged
 * polishToolCollider fades in that object and the tool's child, then locks the tool, fills the
 * timer image and shows goldShade2. After two such rounds this tool and the smoothing tool slide
 * away and the gold tooth panel is closed.
 */
using UnityEngine;
using System.Collections;

public class polishTool : MonoBehaviour {

	public bool canMove;
	public TweenScale toolScale;
	public BoxCollider2D toolCollid;
	
	public Vector3 returningPos;
	
	public GameObject stationary,movable;
	public GameObject hint;
	/// <summary>
	/// Fade progress for the touched object and for the tool child; each rises by 0.03 per stay
	/// callback while they overlap.
	/// </summary>
	float alphaFadeIn;
	float alphaFadeIn_Tool;
	
	/// <summary>
	/// Timer fill, raised by 0.01 per call from 0 until it passes 1.
	/// </summary>
	float fillAmount;
	public GameObject timer;
	public GameObject goldShade2;
	public GameObject movableToolChild;
	public GameObject smoothingToolGO;
	
	/// <summary>
	/// Counts completed polish rounds; two end the step.
	/// </summary>
	int toolCount;
	public GameObject polishToolMovableBackImg;
	public changeToothImage _changeToothImage;
	// Use this for initialization
	void Start () 
	{
		polishToolMovableBackImg.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void BeginDrag()
	{
		if (canMove)
		{
			if (stationary!=null)
				stationary.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
			if (movable!=null)
				movable.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
			hint.GetComponent<UnityEngine.UI.Image>().enabled = true;
			
			toolScale.enabled = false;
			toolCollid.enabled = true;
			
			polishToolMovableBackImg.SetActive(true);
			stationary.SetActive(false);
			movable.SetActive(true);
		}
	}
	public void Drag()
	{
		if (canMove)
		{
			polishToolMovableBackImg.SetActive(true);
			stationary.SetActive(false);
			movable.SetActive(true);
			toolScale.enabled = false;
			gameObject.transform.localScale = Vector3.one;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f));
		}
	}
	public void PointerUp()
	{
		if (canMove)
		{
			hint.GetComponent<UnityEngine.UI.Image>().enabled = false;
			toolCollid.enabled = false;
			if (stationary!=null)
				stationary.SetActive(true);
			if (movable!=null)
				movable.SetActive(false);
			polishToolMovableBackImg.SetActive(false);
			iTween.MoveTo(gameObject, iTween.Hash("position",returningPos, "time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
			
			StartCoroutine(IE_ReturnTool());
			toolScale.enabled = true;
			StartCoroutine(reset());
		}
	}
	
	void OnTriggerStay2D(Collider2D col)
	{
		Debug.Log("Fade123" + col.tag);
		
		if (col.gameObject.CompareTag("polishToolCollider"))
		{
			Debug.Log("Fade456");
			
			hint.GetComponent<UnityEngine.UI.Image>().enabled = false;
			// Starting from 0, 34 steps of 0.03 take alphaFadeIn to 1.02, so the else branch runs
			// on the following callback.
			if (alphaFadeIn < 1)
			{
				Debug.Log("Fade");
				
				Color tmp1 = col.gameObject.GetComponent<UnityEngine.UI.Image>().color;
				Color tmp2 = movableToolChild.GetComponent<UnityEngine.UI.Image>().color;
				alphaFadeIn += 0.03f;
				alphaFadeIn_Tool += 0.03f;
				tmp1.a = alphaFadeIn;
				tmp2.a = alphaFadeIn_Tool;
				
				col.gameObject.GetComponent<UnityEngine.UI.Image>().color = tmp1;
				movableToolChild.GetComponent<UnityEngine.UI.Image>().color = tmp2;
			}
			else
			{
				timer.GetComponent<TweenPosition>().enabled = true;
				canMove = false;
				// Only alphaFadeIn is reset, so the next target's fade starts from 0.
				alphaFadeIn = 0;
				
				iTween.MoveTo(gameObject, iTween.Hash("position",returningPos, "time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
				
				polishToolMovableBackImg.SetActive(false);
				
				
				// Disabling the target's box collider keeps it from reaching this branch again.
				col.GetComponent<BoxCollider2D>().enabled = false;
				StartCoroutine(IE_ImgFillAmount());
				
			}
		}
	}
	
	public IEnumerator IE_ImgFillAmount()
	{
		yield return new WaitForSeconds(0.7f);
		// After 0.7 s, ImgFillAmount runs every 0.03 s; at 0.01 per call it takes about 101 calls,
		// roughly 3 s, to finish.
		InvokeRepeating("ImgFillAmount",0.01f,0.03f);
	}
	
	public void ImgFillAmount()
	{
		// The image receives the value before the increment, so the last call draws about 1.0.
		timer.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount = fillAmount;
		fillAmount += 0.01f;
		
		Debug.Log("Fill " + fillAmount);
		if (fillAmount > 1)
		{
			
			CancelInvoke("ImgFillAmount");
			
			
			toolScale.enabled = true;
			iTween.MoveTo(timer, iTween.Hash("position",new Vector3(-558,268,0), "time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
			canMove = true;
			// Setting the fill back to 0 lets the next round start from empty.
			fillAmount = 0;
			goldShade2.SetActive(true);
			StartCoroutine(ResetFillAmount());
			
		}
	}
	
	public IEnumerator ResetFillAmount()
	{
		yield return new WaitForSeconds(0.5f);
		timer.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount =0;
		// The round is counted after the 0.5 s pause; the second round hides the timer and sends
		// both tools to y -400.
		toolCount++;
		Debug.Log(toolCount);
		if (toolCount >= 2)
		{
			toolScale.enabled = false;
			timer.SetActive(false);
			iTween.MoveTo(smoothingToolGO, iTween.Hash("position",new Vector3(-147,-400,0), "time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(161,-400,0), "time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
			
			
			// Waits out the 0.5 s slide before closing the panel.
			yield return new WaitForSeconds(0.7f);
			_changeToothImage.GoldToothPanelDisable();
			
		}
	}
	
	
	IEnumerator IE_ReturnTool()
	{
		yield return new WaitForSeconds(0.3f);
		// Swaps back to the stationary image 0.3 s after release, while the 0.4 s return tween is
		// still running.
		movable.SetActive(false);
		stationary.SetActive(true);
	}
	
	IEnumerator reset()
	{
		yield return new WaitForSeconds(0.7f);
		stationary.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
		if (movable!=null)
			movable.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
	}
}
