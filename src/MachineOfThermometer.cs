/*
 * Animates a temperature readout: both texts count up by one every 0.1 s from 50 to a random
 * target, then the object pops to 1.2 scale and back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MachineOfThermometer : MonoBehaviour {

	SoundController _soundController;

	public Text txtValue,txtValueThermometer;

	int value = 50,random;

	// Use this for initialization
	void Start () {
		// Integer Range excludes the upper bound, so the target is 98 to 103; counting from 50
		// takes 48 to 53 steps, about 4.8 to 5.3 s.
		random = Random.Range (98, 104);
		StartCoroutine (TemperatureValueE ());
		_soundController = FindObjectOfType<SoundController> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator TemperatureValueE(){
		while (value < random) {
			value++;
			yield return new WaitForSeconds (0.1f);
			txtValue.text = value.ToString ();
			txtValueThermometer.text = value.ToString ();
		}
		iTween.ScaleTo (gameObject, iTween.Hash ("scale",new Vector3(1.2f,1.2f,1.2f),"time",0.15f,"islocal",true));
		yield return new WaitForSeconds (0.15f);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale",new Vector3(1f,1f,1f),"time",0.15f,"islocal",true));
	}
}
