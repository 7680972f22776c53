/*
 * Retires the laser tool once the manager counts three germs: it is untagged, sent back through
 * its drag script, and this component is disabled so that happens only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeethReplacement_Laser1 : MonoBehaviour
{
	#region Public Variables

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
		// Polled every frame; >= still fires if more than three germs are counted.
		if (TeethReplacement_Tools_Manager_Script.instance.germs >= 3)
		{
			tag = "Untagged";
			gameObject.GetComponent<TeethReplacement_ToolDrag>().MoveBack();
			gameObject.GetComponent<TeethReplacement_Laser1>().enabled = false;
		}
	}
	#endregion
	#region PublicMethods
	#endregion
	#region Private Methods
	#endregion
}
