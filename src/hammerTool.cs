/*
 * Runs the hammer step that follows placing the shape tool. hammerAndShapeTool enables dragging,
 * and dropping the hammer on the object tagged hammerToolCollider snaps it there and plays three
 * strikes. Each strike jolts the shape tool, and afterwards toothAfterHammer fades in. Both tools
 * then go back to the tray, the shape tool becomes draggable again, and the shared toolCount
 * rises. After the third round both tools slide away, the smoothing and polish tools are activated
 * and the tooth image is changed.
 */
using UnityEngine;
using System.Collections;

public class hammerTool : MonoBehaviour {
	
	public bool canMove;
	public TweenScale toolScale;
	public BoxCollider2D toolCollid;
	
	public Vector3 returningPos;
	public GameObject shapeTool;
	public GameObject hammerAndShapeTool, tray;
	public hammerAndShapeTool _hammerAndShapeTool;
	public GameObject hammerToolCollider;
	/// <summary>
	/// Static, so every hammerTool instance shares it; Start sets it back to 0.
	/// </summary>
	private static int toolCount;
	public GameObject smoothingTool, polishTool;
	public changeToothImage _changeToothImage;
	public GameObject currentTooth,nextTooth;
	public UnityEngine.UI.Image toothAfterHammer;


	
	// Use this for initialization
	void Start () 
	{
		toolCount = 0;
		gameObject.GetComponent<TweenPosition>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void BeginDrag()
	{
		Debug.Log("BeginDrag");
		if (canMove)
		{
			toolScale.enabled = false;
			gameObject.transform.localScale = Vector3.one;
			toolCollid.enabled = true;
		}
		
		
	}
	public void Drag()
	{
		Debug.Log("Drag");
		
		if (canMove)
		{
			toolScale.enabled = false;
			gameObject.transform.localScale = Vector3.one;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f));
		}
		
	}
	public void PointerUp()
	{
		Debug.Log("PointerUp");
		if (canMove)
		{
			toolScale.enabled = true;
			toolCollid.enabled = false;
			iTween.MoveTo(gameObject, iTween.Hash("position",returningPos, "time",0.3f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
		}
	}
	
	public void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.CompareTag("hammerToolCollider"))
		{
			// The target's collider is turned off so the drop fires once; IE_ToolsMoveBack turns
			// hammerToolCollider's collider back on.
			col.GetComponent<BoxCollider2D>().enabled = false;
			canMove = false;
			gameObject.transform.SetParent(col.gameObject.transform);
			
			gameObject.transform.localPosition = new Vector3(-24,-117,0);
			gameObject.transform.localRotation = Quaternion.Euler (0f, 0f, 91.00001f);
			StartCoroutine(IE_HammerToolFunc());
			
		}	
	}
	public IEnumerator IE_HammerToolFunc()
	{
		// Each strike waits 0.5 s, rotates to 119 degrees over 0.15 s and back to 91 after a 0.15
		// s delay. After 0.3 s it nudges the shape tool to (-55,28) and then back to (-73,20) 0.05
		// s apart, so one pass takes 0.85 s and the loop about 2.55 s.
		for (int i=0; i<3; i++)
		{
			yield return new WaitForSeconds(0.5f);
			iTween.RotateTo(gameObject, iTween.Hash("rotation",new Vector3(0f, 0f, 119f), "time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.none));
			iTween.RotateTo(gameObject, iTween.Hash("rotation",new Vector3(0f, 0f, 91.00001f), "time",0.15f,"delay",0.15f,"islocal",true,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.none));
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(shapeTool, iTween.Hash("position",new Vector3(-55,28,0), "time",0.05f,"islocal",true,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(0.05f);
			iTween.MoveTo(shapeTool, iTween.Hash("position",new Vector3(-73,20,0), "time",0.05f,"islocal",true,"easetype",iTween.EaseType.linear));
			
		}
		
		
		// Alpha is forced to 0 before the object is activated, so the image fades from clear to
		// opaque over 1 s instead of appearing at once.
		toothAfterHammer.CrossFadeAlpha(0.0f, 0.0f, false);
		toothAfterHammer.gameObject.SetActive(true);
		toothAfterHammer.CrossFadeAlpha(1f, 1f, false);
		yield return new WaitForSeconds(0.5f);
		
		
		
		StartCoroutine(IE_ToolsMoveBack());
	}
	public IEnumerator IE_ToolsMoveBack()
	{
		// Both tools are re-parented to the tray so the local positions below are measured from
		// the tray.
		gameObject.transform.SetParent(tray.transform);
		hammerAndShapeTool.transform.SetParent(tray.transform);
		// The shape tool's collider is disabled so it raises no triggers while flying home.
		hammerAndShapeTool.GetComponent<BoxCollider2D>().enabled = false;
		
		iTween.MoveTo(hammerAndShapeTool, iTween.Hash("position",new Vector3(-79,0,0), "time",0.3f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
		iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(191,0,0), "time",0.3f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
		iTween.RotateTo(hammerAndShapeTool, iTween.Hash("rotation",new Vector3(0,0,0), "time",0.05f,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject, iTween.Hash("rotation",new Vector3(0f,0f,0f), "time",0.05f,"islocal",true,"easetype",iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.5f);
		
		_hammerAndShapeTool.canMove = true;
		_hammerAndShapeTool.toolScale.enabled = true;
		hammerToolCollider.GetComponent<BoxCollider2D>().enabled = true;
		
		
		
		// Rounds 1 and 2 leave the shape tool free for the next target; on the third round
		// toolCount is 3, which is above 2, so the step ends.
		toolCount++;
		
		Debug.Log("Tool Count = " + toolCount);
		
		if (toolCount>2)
		{
			_hammerAndShapeTool.toolScale.enabled = false;
			_hammerAndShapeTool.canMove = false;
			canMove = false;
			
			// Both tools slide down to y -400 over 0.5 s after a 0.5 s delay.
			iTween.MoveTo(hammerAndShapeTool, iTween.Hash("position",new Vector3(-79,-400,0), "time",0.5f,"delay",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(199,-400,0), "time",0.5f,"delay",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
			
			smoothingTool.SetActive(true);
			polishTool.SetActive(true);
			
			_changeToothImage.ChangeImage(currentTooth,nextTooth);
			
			// Covers the 0.5 s delay plus the 0.5 s slide before the hammer is hidden.
			yield return new WaitForSeconds(2f);
			gameObject.SetActive(false);
			
		}
		
		
	}
}
