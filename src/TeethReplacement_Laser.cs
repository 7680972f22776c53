/*
 * Lets a germ be burned by an object named "Laser". While they overlap, the germ's scale drops by
 * 0.01 per physics step and the beam flickers every 0.1 s; at zero the beam is left on, the
 * collider is turned off and the manager's germ count rises. Any object leaving the trigger stops
 * the flicker and the laser sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TeethReplacement_Laser : MonoBehaviour
{
	#region Public Variables
    public GameObject germ;
    public Image beam;
	#endregion
	#region Private Variables
	/// <summary>
	/// Uniform scale starting at one, so about 100 overlap steps shrink the germ to nothing.
	/// </summary>
	private Vector3 scale;
	#endregion
	#region UnityMethods
	private void Start()
	{
		scale = Vector3.one;
	}

    void Update()
    {

    }

	private void OnTriggerEnter2D(Collider2D other)
	{
		// The flicker starts only while the germ still has size, so a finished germ does not
		// restart it.
		if (other.gameObject.name == "Laser" && scale.x > 0)
		{

			StartCoroutine(LaserAnim());
			SoundController._instance.PlayLaserSound();
		}
	}

	private void OnTriggerStay2D(Collider2D other)
	{

		if (other.gameObject.name == "Laser")
		{

			if (scale.x <= 0)
			{
				beam.enabled = true;
				// Stopping the flicker after enabling the beam leaves it steady, and disabling the
				// collider ends further trigger contact, so the count rises once.
				StopAllCoroutines();
				GetComponent<Collider2D>().enabled = false;
				TeethReplacement_Tools_Manager_Script.instance.germs++;
				gameObject.transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
			}
			else
			{
				scale.x = scale.x - 0.01f;
				scale.y = scale.y - 0.01f;
				scale.z = scale.z - 0.01f;
				germ.transform.localScale = new Vector3(scale.x, scale.y, scale.z);
			}
		}
	}

	IEnumerator LaserAnim()        //function to make the beam flicker
	{
		while (true)
		{
			beam.enabled = false;

			yield return new WaitForSeconds(0.1f);

			beam.enabled = true;

			yield return new WaitForSeconds(0.1f);

		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		beam.enabled = true;
		StopAllCoroutines();
		SoundController._instance.StopLaserSound();
	}

	#endregion
	#region PublicMethods
	#endregion
	#region Private Methods
	#endregion
}
