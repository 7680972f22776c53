/*
 * Spins spinnerGO about z at speed degrees per second. Speed drops 1% per frame and stops below
 * 30. Holding the mouse adds the horizontal pointer travel of each 0.3 s.
 */
using UnityEngine;

public class SpinnerController : MonoBehaviour {

	public float speed;
	public GameObject spinnerGO;

	Vector2 down;
	Vector2 up;

	float swipeDistance;

	float time;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if (speed > 30) {
			speed -= speed * 0.01f;
		} else {
			speed = 0;
		}

		spinnerGO.transform.Rotate (new Vector3 (0, 0, 1 * speed * Time.deltaTime));

		if (Input.GetMouseButtonDown (0)) {
			down = Input.mousePosition;
			time = Time.time;
			time += 0.3f;
		}
		if (Input.GetMouseButton (0)) {

			if (Time.time > time) {
				time += 0.3f;
				up = Input.mousePosition;
				SwipeDetect ();


			}

		}

	}

	void SwipeDetect()
	{
		// Only x counts, so a 120-pixel sideways move adds 120 to speed.
		swipeDistance =  Mathf.Abs(up.x - down.x)  ;
		speed += swipeDistance;
		Debug.Log (swipeDistance);
		down = Input.mousePosition;

	}
}
