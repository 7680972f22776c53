/*
 * Snaps a dragged healthy tooth into the gap when it touches an object named "teethCollider". It
 * becomes that object's child at SetPos, the placeholder on the gap's first child is hidden
 * (isCanvas picks Image or SpriteRenderer), the gap's collider is turned off and the manager ends
 * gameplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeethReplacement_NormalTeeth : MonoBehaviour
{
	#region Public Variables
	public bool isCanvas;
	public Vector3 SetPos;
	#endregion
	#region Private Variables
	#endregion
	#region UnityMethods
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name == "teethCollider")
		{
			tag = "Untagged";
			transform.SetParent(other.transform);
			// Set after reparenting, so SetPos is relative to the gap object.
			transform.localPosition = SetPos;
			if(isCanvas)
				other.transform.GetChild(0).GetComponent<Image>().enabled = false;
			else
				other.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			// Disabling the gap's collider prevents later trigger contacts with it.
			other.enabled = false;
			TeethReplacement_Tools_Manager_Script.instance.Gameplay_End();
		}
	}
	#endregion
	#region PublicMethods
	#endregion
	#region Private Methods
	#endregion
}
