/*
 * Builds the main menu by hand, with its characters, side buttons and logos moved out of place,
 * then advances time through Host. The first test checks that the intro puts them back and starts
 * the music and ad calls. The second checks that advanced mode stores a false career flag and
 * shows loading before the selection screen loads.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {

	MainMenu MainMenuScene () {
		var menu = Make<MainMenu> ("MainMenu");
		menu.loadingGO = Hidden ("Loading");
		menu.careerModePopup = Hidden ("CareerPopup");
		menu.Chars = new [] { Make ("Char1"), Make ("Char2") };
		menu.logo = new [] { Make ("Logo0"), Make ("Logo1"), Make ("Logo2") };
		menu.sideButtons = new [] { Make ("Side0"), Make ("Side1") };
		// Characters start at x = -800 and side buttons 300 up, so M1 can tell that the intro
		// moved each one back to the origin.
		foreach (GameObject go in menu.Chars) go.transform.localPosition = new Vector3 (-800, 0, 0);
		foreach (GameObject go in menu.sideButtons) go.transform.localPosition = new Vector3 (0, 300, 0);
		menu.logo [0].transform.localPosition = new Vector3 (0, 500, 0);
		menu.logo [1].transform.localPosition = new Vector3 (0, 500, 0);
		menu.logo [2].transform.localScale = Vector3.zero;
		return menu;
	}

	[Fact]
	public void M1_MainMenuOpens () {
		MainMenu menu = MainMenuScene ();
		Host.Run (3f);
		Assert.True (SoundController._instance._bgMusic.isPlaying);
		Assert.True (Logged ("Ad: MAIN_MENU") && Logged ("Ad: SHOW_BANNER"));
		foreach (GameObject go in menu.Chars) Assert.Equal (Vector3.zero, go.transform.localPosition);
		foreach (GameObject go in menu.sideButtons) Assert.Equal (Vector3.zero, go.transform.localPosition);
		Assert.Equal (Vector3.zero, menu.logo [0].transform.localPosition);
		Assert.Equal (Vector3.one, menu.logo [2].transform.localScale);
	}

	[Fact]
	public void M2_AdvancedModeGoesToSelectionScreen () {
		MainMenu menu = MainMenuScene ();
		Host.Frame ();
		menu.SelectAdvancedMode (Make<Animation> ("Button"));
		Assert.False (MyUtils.GetBool (MyConstants.CAREER_MODE));
		Assert.True (PlayerPrefs.HasKey (MyConstants.CAREER_MODE));
		// Loading must still be hidden 0.9 s after the press and shown by 1.1 s, so it appears
		// between those two points; the ad is logged only later.
		Host.Run (0.9f);
		Assert.False (menu.loadingGO.activeSelf);
		Host.Run (0.2f);
		Assert.True (menu.loadingGO.activeSelf);
		Assert.False (Logged ("Ad: LOADING_1"));
		Host.Run (1f);
		Assert.True (Logged ("Ad: LOADING_1"));
		LoadsAfter (1.8f, 0.2f, "SelectionScreen");
	}
}
