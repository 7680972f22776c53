using UnityEngine;

public class GreenDirtCollider : MonoBehaviour {

	public GameObject hint;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void DisableHint(){
		hint.SetActive (false);
	}
}
