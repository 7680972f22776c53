/*
 * The start: does the engine's part for the first screen. It builds what the MainMenu scene
 * holds, runs it for 3 s, presses Advanced mode as its button would, and runs until the
 * SelectionScreen scene loads. The console shows the stand-ins' log of that run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program {
	static GameObject Make (string name, Vector3 localPosition, params Type[] components) {
		var go = new GameObject (name, components);
		go.transform.localPosition = localPosition;
		return go;
	}

	static void Main () {
		Host.Reset ();
		Make ("Main Camera", Vector3.zero, typeof (Camera)).tag = "MainCamera";
		var sound = Make ("SoundController", Vector3.zero, typeof (SoundController)).GetComponent<SoundController> ();
		sound.bgMusic = Resources.Load<AudioClip> ("Sounds/bg-music");
		sound.popupWoosh = Resources.Load<AudioClip> ("Sounds/popup-woosh");
		sound.buttonTap_1 = Resources.Load<AudioClip> ("Sounds/button-tap");
		Make ("AdsController", Vector3.zero, typeof (AdsController));
		Make ("Fade", Vector3.zero, typeof (Image), typeof (Fade));

		var menu = Make ("MainMenu", Vector3.zero, typeof (MainMenu)).GetComponent<MainMenu> ();
		menu.loadingGO = Make ("Loading", Vector3.zero);
		menu.loadingGO.SetActive (false);
		menu.careerModePopup = Make ("CareerModePopup", Vector3.zero);
		menu.careerModePopup.SetActive (false);
		menu.Chars = new [] { Make ("Char1", new Vector3 (-900, 0, 0)), Make ("Char2", new Vector3 (900, 0, 0)) };
		menu.logo = new [] { Make ("Logo0", new Vector3 (0, 600, 0)), Make ("Logo1", new Vector3 (0, 600, 0)), Make ("Logo2", Vector3.zero) };
		menu.logo [2].transform.localScale = Vector3.zero;
		menu.sideButtons = new [] { Make ("MoreGames", new Vector3 (300, 0, 0)), Make ("RateUs", new Vector3 (300, 0, 0)) };

		Host.Run (3f);
		Console.WriteLine ("Logo scale: " + menu.logo [2].transform.localScale + ", first character at " + menu.Chars [0].transform.localPosition);
		Console.WriteLine ("Pressing Advanced mode");
		menu.SelectAdvancedMode (Make ("AdvancedModeButton", Vector3.zero, typeof (Animation)).GetComponent<Animation> ());
		while (Application.loadedLevelName != "SelectionScreen") Host.Frame ();
		Console.WriteLine ("Done after " + Time.time.ToString ("0.00") + " s");
	}
}
