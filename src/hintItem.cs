/*
 * Flags one hint as finished so hintController stops toggling it.
 */
using UnityEngine;

public class hintItem : MonoBehaviour 
{
	public bool isDone;
}
