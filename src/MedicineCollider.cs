using UnityEngine;
using System.Collections;

public class MedicineCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.localPosition = new Vector3 (4, 467, 0);
		StartCoroutine (RepositionE());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator RepositionE(){
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < 5; i++) {
			transform.localPosition = new Vector3 (4, 467, 0);
			yield return new WaitForSeconds (1f);
		}
	}
}
