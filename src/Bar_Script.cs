/*
 * Builds a three-slot ingredient bar from the honey stick, which is always the first pick, and two
 * objects tagged "ShelfObjects" drawn at random. For each pick, an icon image moves into this bar
 * at x -150, 0 or 150 and is enabled. The pick's collider is switched on so it can be dropped in
 * the bowl, and the image meant for the bowl is hidden at zero alpha. Half a second after Start,
 * the bar slides to local y 425.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Bar_Script : MonoBehaviour {

	List<GameObject> Shelf_Objects;
	GameObject object1;
	GameObject object2;
	GameObject object3;
	public GameObject honey_shelf;
	public GameObject honey_stick;
	public GameObject honey_bar;
	public GameObject honey_bowl;

	// Use this for initialization
	void Start () {
		Shelf_Objects = new List<GameObject>();
		GameObject[] Shelves1 = GameObject.FindGameObjectsWithTag("ShelfObjects");
		foreach (GameObject Shelf in Shelves1) 
		{
			Shelf_Objects.Add (Shelf);
		}
		StartCoroutine("BarSlider", this.gameObject);

		object1 = honey_stick;
		print("Ixrotec:" + object1.name);

		// Integer Random.Range excludes its upper bound, so with four shelf objects rand2 is 1, 2
		// or 3 and index 0 is not drawn. Removing the pick keeps object3 distinct from object2.
		int rand2 = Random.Range(1,Shelf_Objects.Count);
		object2 = Shelf_Objects[rand2];
		Shelf_Objects.RemoveAt(rand2);
		int rand3 = Random.Range (1, Shelf_Objects.Count);
		object3 = Shelf_Objects [rand3];

		Debug.Log ("Object1:" + object1.name);
		Debug.Log ("Object2:" + object2.name);
		Debug.Log ("Object3:" + object3.name);

		honey_bar.transform.SetParent(this.gameObject.transform);
		honey_bar.transform.GetComponent<Image>().enabled = true;
		honey_bar.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		object1.GetComponent<BoxCollider2D> ().enabled = true;
		honey_bowl.gameObject.transform.GetComponent<Image> ().CrossFadeAlpha (0, 0, false);



		// Once this first child moves to the bar, the object's new child 0 is its bowl image,
		// which the lookup below fades to zero.
		GameObject OBJ2 = object2.transform.GetChild(0).gameObject;

		OBJ2.transform.SetParent(this.gameObject.transform);
		OBJ2.transform.GetComponent<Image>().enabled = true;
		OBJ2.transform.localPosition = new Vector3(-150.0f,0.0f,0.0f);
		object2.GetComponent<BoxCollider2D>().enabled = true;
		object2.transform.GetChild (0).gameObject.transform.GetComponent<Image> ().CrossFadeAlpha (0, 0, false);

		GameObject OBJ3 =   object3.transform.GetChild(0).gameObject;

		OBJ3.transform.SetParent(this.gameObject.transform);
		OBJ3.transform.GetComponent<Image>().enabled = true;
		OBJ3.transform.localPosition = new Vector3(150.0f,0.0f,0.0f);

		object3.transform.GetChild (0).gameObject.transform.GetComponent<Image> ().CrossFadeAlpha (0, 0, false);
		object3.GetComponent<BoxCollider2D>().enabled = true;
	}
	
	IEnumerator BarSlider(GameObject bar)
	{
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo(bar,iTween.Hash("position",new Vector3(0,425,0),"time",1,"islocal",true));
	}


}
