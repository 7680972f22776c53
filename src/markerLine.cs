/*
 * Relays calls to the marker script: setting its collided flag, or returning it.
 */
using UnityEngine;

public class markerLine : MonoBehaviour 
{
	public markerAnimationScript _markerTool;
	
	public void EnableBool()
	{
		_markerTool.hasCollided = true;
		
	}
	public void MarkerReturn()
	{
		_markerTool.MarkerReturn();
	}
}
