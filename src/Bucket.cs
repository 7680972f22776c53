/*
 * Moves the catching bucket between three lanes in 2.5-unit steps, using arrow keys or a
 * horizontal mouse swipe, and reports what it catches to the mini game manager. Each step is an
 * iTween move run from a coroutine, and the shared canMove flag blocks a new step until the
 * current one has finished. Catching a target scores; catching a non-target ends the game and
 * removes the bucket.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bucket : MonoBehaviour
{
	public float Speed;
    float waitTime;

	float movex, movey;
	Rigidbody2D _rigidbody2D;



    float currentMouserPosX;
    float previousMousePosX;
    
    MiniGame1Manager _miniGame1Manager;
    
    	bool canMove = true;
	// Use this for initialization
	void Start ()
	{
		_rigidbody2D = GetComponent<Rigidbody2D>();
	    _miniGame1Manager = FindObjectOfType<MiniGame1Manager>();
        // The lock is held 0.01 s longer than the tween time (Speed), so the next step starts only
        // after the move has ended and the bucket stays on a lane.
        waitTime = Speed+0.01f;
	}

    // Update is called once per frame
    void Update()
    {
        if ( Input.GetKeyDown( KeyCode.RightArrow ) )
        {
            MoveRight();
        }
        if ( Input.GetKeyDown( KeyCode.LeftArrow ) )
        {
            MoveLeft();
        }
        if (Input.GetMouseButtonDown(0))
        {
            previousMousePosX = Input.mousePosition.x;
        }
        if (Input.GetMouseButtonUp(0))
        {
            currentMouserPosX = Input.mousePosition.x;
            SwipeDetect();
        }

    }

    void FixedUpdate()
    {

    }

    void SwipeDetect()
    {
        // The swipe direction comes only from the press and release x positions. If they are
        // equal, as on a plain click, nothing moves.
        if (currentMouserPosX > previousMousePosX)
        {
            MoveRight();
        }
        else if (currentMouserPosX < previousMousePosX)
        {
            MoveLeft();
        }
    }

    public void MoveRight()
    {
        // From the middle lane (x 0), one step right reaches 2.5. At that point the check fails,
        // so there are three lanes: -2.5, 0 and 2.5.
        if (transform.position.x < 2)
        {
            StartCoroutine(RightAnimE());
        }
    }
    public void MoveLeft()
    {
        if (transform.position.x > -2)
        {
            StartCoroutine(LeftAnimE());
        }

    }

    IEnumerator RightAnimE()
    {
        // A key press during a move still starts this coroutine, but it does nothing and the press
        // is dropped.
        if(canMove)
        {
            canMove = false;
            iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(transform.localPosition.x + 2.5f,transform.localPosition.y,0f), "time",Speed, "islocal",true,"easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(waitTime);
            canMove = true;
        }
    }
    
    IEnumerator LeftAnimE()
    {
        if(canMove)
        {
            canMove = false;
            iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(transform.localPosition.x - 2.5f,transform.localPosition.y,0f), "time",Speed,"islocal",true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(waitTime);
            canMove = true;
        }
    }
    
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "Mini1Target")
		{
		    Destroy(other.gameObject);
            _miniGame1Manager.IncreaseScoreUpdate();
		}
        else if (other.gameObject.tag == "Mini1NotTarget")
        {
            Destroy(other.gameObject);
            // The manager decides between win and loss from the score. The bucket is destroyed in
            // either case, so nothing more is caught.
            _miniGame1Manager.GameOver();
            Destroy(gameObject);
        }
	}
    
    void Restart()
    {
        Application.LoadLevel("MiniGame-1");
    }

    IEnumerator RestartE()
    {
        yield return new WaitForSeconds(2f);
        Restart();
    }
}
