/*
 * Steps a marker-line animation one clip per drag. Each BeginDrag after hasCollided is set fires
 * trigger step1, then step2, and so on. MarkerReturn puts the marker back on the tray and unlocks
 * the grinder tool.
 */
using UnityEngine;

public class markerAnimationScript : MonoBehaviour {

	public bool hasCollided;
	public Animator markerLineAnim;
	public static int clipNo;
	public GameObject tray;
	public GameObject markerMovable,markerStationary;
	public grinderTool _grinderTool;
	public GameObject cutLineGO;
	
	
	
	// Use this for initialization
	void Start () 
	{
		clipNo = 1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void BeginDrag()
	{
		Debug.Log("BeginDrag");
		if(hasCollided == true)
		{
			// Clearing the flag allows one trigger per collision; markerLine.EnableBool sets it
			// again.
			hasCollided = false;
			markerLineAnim.SetTrigger("step"+ clipNo);
			clipNo++;
			Debug.Log(clipNo);
		}
		
	}

	public void MarkerReturn()
	{
		markerLineAnim.enabled = false;
		gameObject.transform.SetParent(tray.transform);
		iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(-141,29,0), "time",0.4f,"islocal",true,"easetype",iTween.EaseType.linear));
		
		markerMovable.SetActive(false);
		markerStationary.SetActive(true);
		_grinderTool.canMove = true;
		_grinderTool.toolScale.enabled = true;
		
		cutLineGO.GetComponent<UnityEngine.UI.Image>().enabled = true;
		
	}
}
