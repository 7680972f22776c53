/*
 * Spins its object about the z axis every frame, in the opposite direction when reverse is set;
 * rotationSpeed is in degrees per second, so 99 is a little over a quarter turn each second.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
	#region Public Variables
	public bool reverse;
	public float rotationSpeed=99;
	#endregion
	#region Private Variables
	#endregion
	#region UnityMethods
	private void Update()
	{
		if (reverse)
		{
			transform.Rotate(Vector3.back * Time.deltaTime * rotationSpeed);
		}
		else
		{
			transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);
		}
	}
	#endregion
	#region PublicMethods
    #endregion
    #region Private Methods
    #endregion
}
