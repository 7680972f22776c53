/*
 * Shows or hides the images in a hint array, leaving any whose hintItem is marked done unchanged.
 */
using UnityEngine;

public class hintController : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	}

	public void EnableHint(GameObject[] hint, bool isSpecial)
	{
		Debug.Log(hint.Length);
		Debug.Log("Enable Hint");
		// With isSpecial every element is visited; otherwise indices 0 through
		// smoothingTool.toolCount are visited, so a value of 1 touches hints 0 and 1.
		int lastIndex;
		
		if (isSpecial)
			lastIndex = hint.Length-1;
		else
			lastIndex = smoothingTool.toolCount;
		
		Debug.Log(lastIndex);
		
		for (int i=0;i<=lastIndex;i++)
		{
			// Finished hints are skipped, so a hint hidden when its target was completed stays
			// hidden.
			if (hint[i].GetComponent<hintItem>().isDone == false)
			{
				Debug.Log("Image Enabled " + i);
				hint[i].GetComponent<UnityEngine.UI.Image>().enabled = true;
			}
		}
	}
	
	public void DisableHint(GameObject[] hint, bool isSpecial)
	{
		Debug.Log(hint.Length);
		int lastIndex;
		
		if (isSpecial)
			lastIndex = hint.Length-1;
		else
			lastIndex = smoothingTool.toolCount;
		
		for (int i=0; i<=lastIndex; i++)
		{
			if (hint[i].GetComponent<hintItem>().isDone == false)
			{
				Debug.Log("Image Disabled " + i);
				hint[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
			}
		}
	}
}
