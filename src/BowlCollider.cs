/*
 * Handles ingredients dropped into the bowl when a trigger arrives from one of three vegetable
 * shelf objects or the honey stick. The object is reparented to the bowl, its bowl image is moved
 * in and shown, the matching bar icon is dimmed, and the object wobbles above the bowl with
 * particles. About 2.5 seconds later, StopParticles sends it back to its shelf, or to Honey_Shelf
 * for honey. Two seconds after the third ingredient, CanMoveStick hands control to BowlStick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BowlCollider : MonoBehaviour {

	TweenRotation tween;
	MoveObjects_Script _MoveObjectScript;
	public GameObject bar;
	public GameObject shelf_object;
	GameObject obj_bowlchild;
	GameObject Shelf;
	ParticleSystem ObjectParticles;
	Vector3 returnPosition;
	public static bool honeyCollided;
	public bool animation_on;
	public GameObject Honey_Shelf;
	/// <summary>
	/// i places vegetable images: the first goes at x -40 and every later one at x 40; honey does
	/// not change it.
	/// </summary>
	int i;
	int in_bowl;
	public GameObject newParent;
	BowlStick _bowlStick;
	public GameObject bowlStickGO;
	// Use this for initialization
	void Start () {
		_MoveObjectScript = shelf_object.GetComponent<MoveObjects_Script>();
		Debug.Log(_MoveObjectScript + " soetjklfhj");
		i = 0;
		in_bowl = 0;
		animation_on = false;
		_bowlStick = bowlStickGO.GetComponent<BowlStick> ();


		honeyCollided = false;
	}

	void OnTriggerEnter2D (Collider2D other)
	{

		if (other.name == "Tomato_Shelf" || other.name == "Cucumber_shelf" || other.name == "Carrot_Shelf" || other.name == "Honey_Stick") 
		{
			Debug.Log ("Collided! Go in the bowl.");
			animation_on = true;
			// Disabling the entering collider stops the same object from triggering again while it
			// sits in the bowl.
			other.gameObject.GetComponent<BoxCollider2D> ().enabled = false;


			if (other.name == "Tomato_Shelf" || other.name == "Cucumber_shelf" || other.name == "Carrot_Shelf") {
				shelf_object = other.gameObject;
				Shelf = other.transform.parent.gameObject;
				returnPosition = shelf_object.GetComponent<MoveObjects_Script>().returnPosition;
				other.tag = "Untagged";
				print (returnPosition);
			} else if (other.name == "Honey_Stick") {
				// The honey stick's shelf is its grandparent, and it returns to local zero rather
				// than to a stored position.
				Shelf = other.gameObject.transform.parent.gameObject.transform.parent.gameObject;
				returnPosition = new Vector3(0.0f,0.0f,0.0f);
				other.gameObject.transform.parent.tag = "Untagged";
				honeyCollided = true;
			}

			other.transform.SetParent (this.gameObject.transform);

			// This is captured before SetBowlImage moves this child into the bowl, so it still
			// refers to the bowl image afterwards.
			obj_bowlchild = other.transform.GetChild(0).gameObject;

			List<string> colors = new List<string>();
			colors.Add("Carrot");
			colors.Add("Cucumber");
			colors.Add("Tomato");
		
            if(colors.Contains(other.transform.GetChild(0).gameObject.tag))
			{
				if( i == 0)
				{
					SetBowlImage(other,i);
					i++;					
					obj_bowlchild.transform.localPosition = new Vector3(-40.0f,-50.0f,0.0f);
					FadeBarObject(obj_bowlchild);
				}
				
				else
				{
                   	print(i);
					SetBowlImage(other,i);
					i++;
					obj_bowlchild.transform.localPosition = new Vector3(40.0f,-50.0f,0.0f);
					FadeBarObject(obj_bowlchild);
				}
			}
			else
			{
				Debug.Log ("Set the honey bowl image");
				SetBowlImage(other,i);

				obj_bowlchild.transform.localPosition = new Vector3(1.0f,-3.0f,0.0f);

				FadeBarObject(obj_bowlchild);             
			}

			iTween.MoveTo (other.gameObject, iTween.Hash ("position", new Vector3 (5f, 120f, 0f), "time", 0.1f, "islocal", true));
			// With the image child gone, child 0 is now the next child, which is read as the
			// ParticleSystem here.
			ObjectParticles = other.transform.GetChild(0).GetComponent<ParticleSystem>();
			ObjectParticles.Play();
			ObjectRotator(other.gameObject);
			FadeOutBowlObject(obj_bowlchild);
			StartCoroutine("StopParticles",other.gameObject);
			print ("in_bowl:" + in_bowl);
			// SetBowlImage raises in_bowl once per accepted entry, so with two vegetables and
			// honey the count reaches 3 on the third drop.
			if(in_bowl == 3)
			{
				Invoke("CanMoveStick",2f);
			}
		}
	}
	void CanMoveStick()
	{
		Debug.Log("CanMove Stick");
		transform.SetParent( newParent.transform);
		_bowlStick.EnableStick();
	}
	void SetBowlImage(Collider2D other,int i)
	{
		GameObject obj_barchild = other.transform.GetChild(0).gameObject;
		print("Setting bowl image as:"+  obj_barchild.name);
		obj_barchild.transform.SetParent(this.gameObject.transform);
		obj_barchild.transform.SetAsFirstSibling();
		obj_barchild.transform.GetComponent<Image>().enabled = true;
		in_bowl++;
	}
	void FadeBarObject(GameObject obj_bowlchild)
	{
			// GetComponentsInChildren includes the bar itself, and every match by tag is dimmed to
			// half alpha over 0.2 seconds.
			Transform[] barChildren = bar.GetComponentsInChildren<Transform>();
			foreach (Transform child in barChildren) 
			{
				if(child.gameObject.tag == obj_bowlchild.tag)
				{
					child.gameObject.GetComponent<Image>().CrossFadeAlpha(.5f,.2f,false);         
				}
			}
	}
	void FadeOutBowlObject(GameObject obj_bowlchild)
	{
		print("Inside fade out:" + obj_bowlchild.name);
		// Brings the bowl image, which the bar setup hid at zero alpha, up to full alpha over two
		// seconds.
		obj_bowlchild.GetComponent<Image>().CrossFadeAlpha(1f,2f,false);
	}
	/// <summary>
	/// Reads the shared fields ObjectParticles, tween, Shelf and returnPosition when it resumes.
	/// Another entry within the 2.5-second wait therefore changes what it stops and where it
	/// returns the object.
	/// </summary>
	IEnumerator StopParticles(GameObject other)
	{
		Debug.Log ("Inside Stop Patricles:" + other.name);
		yield return new WaitForSeconds(2f);
		ObjectParticles.Stop ();
		Destroy (tween);
		yield return new WaitForSeconds (0.5f);

		if (other.name != "Honey_Stick") {
			other.transform.SetParent (Shelf.transform);
			iTween.MoveTo (other.gameObject, iTween.Hash ("position", returnPosition, "time", .25f, "islocal", true));

		} else {
			other.transform.SetParent (Honey_Shelf.transform);
			iTween.MoveTo (other.gameObject, iTween.Hash ("position", returnPosition, "time", .25f, "islocal", true));
			yield return new WaitForSeconds (0.3f);
			other.GetComponent<Image> ().enabled = false;

		}
		animation_on = false;
	}

	void ObjectRotator(GameObject obj)
	{
		// Adds a new TweenRotation that swings between 10 and -10 degrees on z every 0.3 seconds.
		// It is kept in the tween field so StopParticles can destroy it.
		tween = obj.gameObject.AddComponent<TweenRotation>();
		tween.duration = .3f;
		tween.from = new Vector3(0f, 0f, 10f);
		tween.to = new Vector3(0f, 0f, -10f);
		tween.style = UITweener.Style.PingPong;
	}
	IEnumerator BowlStickAnimation(GameObject bowl)
	{
		yield return new WaitForSeconds(5f);

		GameObject bowl_stick = bowl.transform.GetChild(3).gameObject;
		for (int i = 0; i < 3; i++) {
			yield return new WaitForSeconds(1f);
			iTween.MoveTo(bowl_stick,iTween.Hash("position",new Vector3(0,0,0),"time",5,"islocal",true));
		}

	}
}
