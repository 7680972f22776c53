/*
 * Moves the player's tablet through a pipe maze using on-screen joystick axes. It tints the sprite
 * red while touching pipes, and reports a win once it climbs past the finish height. cleardLevel
 * stops new joystick input and makes sure Complete is sent to the manager only once.
 */
using UnityEngine;

public class Tablet : MonoBehaviour
{
	
	public Rigidbody2D _rigidbody2D;

	public float Speed;


	float movex, movey;

	SpriteRenderer srOfTablet;

    MiniGame2Manager _miniGame2Manager;
    
    bool cleardLevel = false;
	// Use this for initialization
	void Start ()
	{
		_rigidbody2D = GetComponent<Rigidbody2D>();
		srOfTablet = GetComponent<SpriteRenderer>();
	    _miniGame2Manager = FindObjectOfType<MiniGame2Manager>();
	}
    
	// Update is called once per frame
	void Update ()
	{
		
	 

		
	}

	void FixedUpdate()
	{
	    if (!cleardLevel)
	    {
	         movex = CnControls.CnInputManager.GetAxis("Horizontal");
	         movey = CnControls.CnInputManager.GetAxis("Vertical");
	         // The velocity is set directly each physics step, so speed equals the axis value
	         // times Speed, with no inertia. An axis of 0.5 with Speed 4 moves at 2 units per
	         // second.
	         GetComponent<Rigidbody2D>().velocity = new Vector2(movex * Speed, movey * Speed);
	    }
        
	    // 26.5 is the finish line. After this, cleardLevel is set and FixedUpdate no longer reads
	    // the joystick.
	    if (transform.position.y > 26.5 && !cleardLevel)
	    {
	        cleardLevel = true;
	        _miniGame2Manager.Complete();
	    }
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "PipeCollider")
		{
			// Both collision and trigger callbacks tint the sprite, so pipes give feedback whether
			// their collider is solid or a trigger.
			srOfTablet.color = new Color(1, 0, 0);
		}
	}


	void OnCollisionExit2D(Collision2D other)
	{
		if (other.gameObject.tag == "PipeCollider")
		{
			srOfTablet.color = new Color(1, 1, 1);
		}
	}
	
	   
	void OnTriggerEnter2D(Collider2D other)
		{
			if (other.gameObject.tag == "PipeCollider")
			{
			    Debug.Log("Collided with Pipe");
				srOfTablet.color = new Color(1, 0, 0);
			}
		}


		void OnTriggerExit2D(Collider2D other)
		{
			if (other.gameObject.tag == "PipeCollider")
			{
			    Debug.Log("exit");
				srOfTablet.color = new Color(1, 1, 1);
			}
		}
}
