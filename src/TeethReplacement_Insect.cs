/*
 * Drives a bug that crawls sideways while wobbling and vanishes when tapped. Movement starts a 60
 * s linear move to local x = 65 plus an endless tilt loop; OnClick acts once, hiding the first
 * child, shrinking the bug to zero over one second, and telling the tools manager to count it and
 * call ToolEnter a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TeethReplacement_Insect : MonoBehaviour
{
	#region Public Variables
	#endregion
	#region Private Variables
	private int clicks;
    public bool isCanvas;
	private Vector3 scale;
	private bool enable;
	#endregion
	#region UnityMethods
	void Start()
	{
		clicks = 0;
		scale = Vector3.one;
		enable = true;
	}

    void Update()
    {
        // Pressing A starts the same crawl as Movement.
        if(Input.GetKeyDown(KeyCode.A))
        {
            Movement();
        }
    }
	#endregion
	#region PublicMethods
	public void Movement()
    {
        StartCoroutine(Insect_anim());
    }
    #endregion
    #region Private Methods
	IEnumerator Insect_anim()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", 65, "islocal", true,"easetype", iTween.EaseType.linear,"time",60));
		// Never ends by itself; each cycle tilts to -5 degrees over 0.5 s and back over 0.5 s, one
		// full wobble per second.
		while (true)
		{
			iTween.RotateTo(gameObject, iTween.Hash("z", -5, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.5f);
			iTween.RotateTo(gameObject, iTween.Hash("z", 0, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.5f);
		}
	}
	public void OnClick()
	{
		if (enable)
		{
			// Clearing enable first makes later taps do nothing, so the manager's counter rises
			// once per bug.
			enable = false;
			transform.GetChild(0).gameObject.SetActive(false);
			iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "islocal", true, "time", 1f, "easetype", iTween.EaseType.linear));
			TeethReplacement_Tools_Manager_Script.instance.IncreaseCounter();
			TeethReplacement_Tools_Manager_Script.instance.Invoke("ToolEnter", 1f);
		}
	}
	#endregion
}
