/*
 * Lets a UI object be dragged with the mouse while the bowl's BowlCollider reports no running
 * animation, and snaps it back to returnPosition on release. The object named "Honey_Shelf" works
 * differently: it shows its first child, drags that child, and on release hides it and re-centres
 * it, unless the honey has already collided. BeginDrag must run before Drag and EndDrag on the
 * honey shelf, because only BeginDrag stores the child they use.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveObjects_Script : MonoBehaviour
{

	/// <summary>
	/// Local position restored in EndDrag for every object except the honey shelf.
	/// </summary>
	public Vector3 returnPosition;
	/// <summary>
	/// Set only in BeginDrag, so it stays null until then; EndDrag checks for that.
	/// </summary>
	GameObject honey_stick;


	// gets reference to the BowlCollider.cs script
	public GameObject bowl;
	BowlCollider _BC; 

	// Use this for initialization
	void Start ()
	{
		// gets BowlCollider component from bowl
		_BC = bowl.GetComponent<BowlCollider> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void BeginDrag(){

		if(!_BC.animation_on){

			// Moving the parent to the last sibling draws it above the other UI siblings.
			gameObject.transform.parent.SetAsLastSibling();
			print("Name" + gameObject.transform.parent.name);
			if(gameObject.name == "Honey_Shelf")
			{
				if(!BowlCollider.honeyCollided)
				{
					honey_stick = gameObject.transform.GetChild(0).gameObject;
					honey_stick.GetComponent<Image>().enabled = true;

				}
			}

		}
			

    }

    public void Drag(){
		// Objects tagged "Untagged" ignore dragging and release.
		if(gameObject.tag != "Untagged")
		{
		if(!_BC.animation_on){
			
			if(gameObject.name != "Honey_Shelf")
				{
				// The z of 10 is the distance from the camera used for the screen-to-world
				// conversion.
				this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
				}
			else if(!BowlCollider.honeyCollided)
				{
					honey_stick.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));

				}
		}
		}
    }

    public void EndDrag()
	{
		if(gameObject.tag != "Untagged")
		{
			Debug.Log("hello");
			if(gameObject.name != "Honey_Shelf")
			{
				transform.localPosition = returnPosition;
			}
			else if (!BowlCollider.honeyCollided && honey_stick != null)
			{
				honey_stick.transform.localPosition = new Vector3(0f, 0f, 0f);
				honey_stick.GetComponent<Image>().enabled = false;

			}
		}
    }

}
