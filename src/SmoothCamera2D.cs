/*
 * Makes a camera follow a target vertically with smoothing. It moves only while the target is
 * between heights 0 and 20, and x is always pinned to 0.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour
{
	public Transform target;
	public float dampTime = 0.15f;
	private Vector3 velocity = Vector3.zero;

	void Update()
	{
		if( target )
		{
		    if (target.position.y > 0)
		    {
		        if (target.position.y < 20)
		        {
		            Vector3 point = GetComponent<Camera>().WorldToViewportPoint(target.position);
		            // Delta is the world offset from the point the camera centers on, at the
		            // target's depth, to the target. Adding it gives a camera position that would
		            // center the target.
		            Vector3 delta = target.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(.5f, .5f, point.z));
		            Vector3 destination = transform.position + delta;
		            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		            // SmoothDamp would also move x, so x is forced back to 0 to keep the view from
		            // drifting sideways.
		            transform.position = new Vector3(0f,transform.position.y,transform.position.z);
		        }
		       
		    }
		}
	}
}
