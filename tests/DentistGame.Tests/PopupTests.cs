/*
 * Drives the menu and popup behaviours inside the world that SceneTest builds. Each test wires a
 * component's fields by hand with Make and Hidden, then advances the clock with Host.Frame and
 * Host.Run. It then checks object activity, transforms, Time.timeScale, stored preferences,
 * Host.Log lines and the loaded scene name. Delays are bracketed: LoadsAfter, or paired Run calls,
 * assert that nothing has happened just before a delay ends and that it has just after. Static
 * flags such as Exit.stopAtLoading and Pause.pauseClicked are set before the components that read
 * them are built.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests : SceneTest {

	/// <summary>
	/// Order matters: M4_DirectModePicks uses the position in this array as its flag argument, 0
	/// for normal through 3 for tooth replace.
	/// </summary>
	static readonly string[] Gameplays = { MyConstants.GAMEPLAY_NORMAL, MyConstants.GAMEPLAY_GOLDENTOOTH, MyConstants.GAMEPLAY_TOOTHCROWN, MyConstants.GAMEPLAY_TOOTHREPLACE };

	// The main menu with its career popup (inactive), which holds the level list: each level an Image with its lock as first child.
	MainMenu MenuWithCareer (int levels, out CareerModeSelection career) {
		var menu = Make<MainMenu> ("MainMenu");
		// One chain gives all three fields the same empty array, so the menu has zero characters,
		// logo parts and side buttons to work on.
		menu.Chars = menu.logo = menu.sideButtons = new GameObject[0];
		menu.loadingGO = Hidden ("Loading");
		// Built inactive so the tests can see SelectCareerMode switch it on.
		menu.careerModePopup = Hidden ("CareerPopup");
		career = menu.careerModePopup.AddComponent<CareerModeSelection> ();
		career.BG = Make<Image> ("BG", menu.careerModePopup);
		career.popup = Make ("Popup", menu.careerModePopup);
		// A fresh instance, so M3 can tell by reference which level entry received the highlight.
		career.highestCareerLevelHighlight = new Sprite ();
		career.careerModes = new GameObject[levels];
		for (int i = 0; i < levels; i++) {
			// Each level is an Image so its sprite can be compared. Names count from 1 to match
			// the numbers passed to SelectCareerModeLevel.
			career.careerModes [i] = Make ("Level" + (i + 1), career.popup, typeof (Image));
			// The lock must stay the first child because Locked reads it through GetChild(0). Make
			// creates it active, so any level that ends up open has had its lock switched off.
			Make ("Lock", career.careerModes [i]);
		}
		return menu;
	}


	/// <summary>
	/// With CAREER_MODE_LEVEL 2 and three levels, M3 expects false, false, true.
	/// </summary>
	static bool Locked (GameObject level) { return level.transform.GetChild (0).gameObject.activeSelf; }

	[Fact]
	public void M3_CareerModeOpensLevelListAndPlaysUnlockedLevel () {
		// All gameplay flags start true so the test can see SelectCareerMode clear all four of
		// them.
		MyUtils.SetInt (MyConstants.CAREER_MODE_LEVEL, 2);
		foreach (string flag in Gameplays) MyUtils.SetBool (flag, true);
		CareerModeSelection career;
		MainMenu menu = MenuWithCareer (3, out career);
		Host.Frame ();
		menu.SelectCareerMode (Make<Animation> ("Button"));
		Assert.True (MyUtils.GetBool (MyConstants.CAREER_MODE));
		foreach (string flag in Gameplays) Assert.False (MyUtils.GetBool (flag));
		Assert.True (menu.careerModePopup.activeSelf);
		// The level list is checked one frame after the popup has opened.
		Host.Frame ();
		Assert.Equal (new [] { false, false, true }, System.Array.ConvertAll (career.careerModes, Locked));
		// The highlight belongs on the highest open level, 2, not on level 1.
		Assert.NotSame (career.highestCareerLevelHighlight, career.careerModes [0].GetComponent<Image> ().sprite);
		Assert.Same (career.highestCareerLevelHighlight, career.careerModes [1].GetComponent<Image> ().sprite);
		career.SelectCareerModeLevel (2);
		Assert.Equal (2, MyUtils.GetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL));
		// The selection scene is expected between 3.9 and 4.1 seconds after the level pick.
		LoadsAfter (3.9f, 0.2f, "SelectionScreen");
	}

	[Fact]
	public void M3_NewPlayerHasOnlyLevel1 () {
		// No CAREER_MODE_LEVEL is stored here, so only level 1 should be open.
		CareerModeSelection career;
		MainMenu menu = MenuWithCareer (2, out career);
		Host.Frame ();
		menu.SelectCareerMode (Make<Animation> ("Button"));
		Host.Frame ();
		Assert.False (Locked (career.careerModes [0]));
		Assert.True (Locked (career.careerModes [1]));
		// Picking locked level 2 must store no selection and load nothing, even after 4.5 s.
		career.SelectCareerModeLevel (2);
		Host.Run (4.5f);
		Assert.False (PlayerPrefs.HasKey (MyConstants.CAREER_MODE_SELECTED_LEVEL));
		Assert.Equal ("", Scene);
		career.SelectCareerModeLevel (1);
		Assert.Equal (1, MyUtils.GetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL));
		Host.Run (4.1f);
		Assert.Equal ("SelectionScreen", Scene);
	}

	[Theory]
	[InlineData ("SelectNormal", "GameplayMain", 0)]
	[InlineData ("SelectGolden", "GameplayMain_GoldenTooth", 1)]
	[InlineData ("SelectCrown", "GameplayMain_ToothCrown", 2)]
	[InlineData ("SelectReplace", "GameplayMain_ToothReplace", 3)]
	[InlineData ("SelectCareerMode", "GameplayCareerMode_3", -1)]
	public void M4_DirectModePicks (string pick, string scene, int flag) {
		// Every stored value starts as the opposite of what the pick should leave. For flag -1
		// (career) CAREER_MODE starts false and all four gameplay flags start true. For flag 2,
		// CAREER_MODE starts true and every flag but index 2 starts true.
		MyUtils.SetBool (MyConstants.CAREER_MODE, flag >= 0);
		for (int i = 0; i < 4; i++) MyUtils.SetBool (Gameplays [i], i != flag);
		var career = Make<CareerModeSelection> ("CareerModes");
		// SelectCareerMode takes the scene name. The four direct picks take no arguments and are
		// looked up by name through reflection.
		if (flag < 0) career.SelectCareerMode (scene);
		else typeof (CareerModeSelection).GetMethod (pick).Invoke (career, null);
		// No delay is expected here: the scene must be loaded after a single frame.
		Host.Frame ();
		Assert.Equal (scene, Scene);
		Assert.Equal (flag < 0, MyUtils.GetBool (MyConstants.CAREER_MODE));
		for (int i = 0; i < 4; i++) Assert.Equal (i == flag, MyUtils.GetBool (Gameplays [i]));
	}

	/// <summary>
	/// The rate component sits on a child, and its parent field points at the outer object whose
	/// localPosition the tests read.
	/// </summary>
	static GameObject RatePopup (out RatePopuUp rate) {
		GameObject parent = Make ("RatePopup");
		rate = Make<RatePopuUp> ("Buttons", parent);
		rate.parent = parent;
		return parent;
	}

	[Fact]
	public void M5_LinksAndRating () {
		var menu = Make<MainMenu> ("MainMenu");
		menu.Chars = menu.logo = menu.sideButtons = new GameObject[0];
		// Each link is called on the new menu, then on the old one. The asserted log order is
		// developer page, details, privacy, privacy, developer page, details. That means the old
		// menu's privacy link opens at once, while its more-games and rate links open only within
		// the following 1.1 s.
		menu.MoreGames ();
		menu.RateUs ();
		menu.PrivacyPolicy ();
		MainmenuManager old = OldMenu ();
		Host.Frame ();
		old.MoreGamesButtonMethod ();
		old.RateUsButtonMethod ();
		old.PrivacyPolicy ();
		Host.Run (1.1f);
		// Host.Log records each opened address with the "OpenURL: " prefix.
		string[] urls = Host.Log.FindAll (l => l.StartsWith ("OpenURL: ")).ToArray ();
		Assert.Equal (6, urls.Length);
		foreach (int i in new [] { 0, 4 }) Assert.Contains ("play.google.com/store/apps/developer?id=", urls [i]);
		foreach (int i in new [] { 1, 5 }) Assert.Contains ("play.google.com/store/apps/details?id=", urls [i]);
		foreach (int i in new [] { 2, 3 }) Assert.EndsWith ("/privacy.html", urls [i]);

		RatePopuUp rate;
		GameObject popup = RatePopup (out rate);
		rate.Rate ();
		// Rate must log its store link as the newest line at once, before any time passes.
		Assert.EndsWith ("details?id=com.example.dentalgame", Host.Log [Host.Log.Count - 1]);
		Assert.True (MyUtils.GetBool (MyConstants.RATE_CLICKED));
		Host.Run (1.2f);
		// By 1.2 s the popup has slid down to y -1200.
		Assert.Equal (new Vector3 (0, -1200, 0), popup.transform.localPosition);
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Error"));
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void M5_RatePopupComesBackOnlyWhileNotRated (bool rated) {
		// If rating is already stored, the popup must stay off-screen after Later. Otherwise it is
		// back at zero by 153.2 s in total.
		if (rated) MyUtils.SetBool (MyConstants.RATE_CLICKED, true);
		RatePopuUp rate;
		GameObject popup = RatePopup (out rate);
		rate.Later ();
		Host.Run (1.2f);
		Assert.Equal (new Vector3 (0, -1200, 0), popup.transform.localPosition);
		// 152 s more, 153.2 s after Later was pressed.
		Host.Run (152f);
		Assert.Equal (rated ? new Vector3 (0, -1200, 0) : Vector3.zero, popup.transform.localPosition);
	}

	/// <summary>
	/// Built inactive, with every field filled, then activated so its startup code finds all fields
	/// set.
	/// </summary>
	MainmenuManager OldMenu () {
		var m = Hidden ("Menu");
		var old = m.AddComponent<MainmenuManager> ();
		old.playBtnGO = Make ("Play");
		old.moreGameBtnGO = Make ("MoreGames");
		old.rateUsBtnGO = Make ("RateUs");
		old.imgOfLaser = Make<Image> ("Laser");
		old.laserOn = new Sprite ();
		old.laserOff = new Sprite ();
		old.imgOfBg = Make<Image> ("Bg");
		old.bg2 = new Sprite ();
		old.nurse = Hidden ("Nurse");
		old.characterGO = Hidden ("Character");
		old.laserGO = Hidden ("LaserBeam");
		old.loadingGO = Hidden ("Loading");
		m.SetActive (true);
		return old;
	}

	[Fact]
	public void M6_OlderMainMenu () {
		MainmenuManager old = OldMenu ();
		Host.Frame ();
		Assert.True (SoundController._instance._bgMusic.isPlaying);
		// The laser sprite starts on and has switched off by 0.1 s.
		Assert.Same (old.laserOn, old.imgOfLaser.sprite);
		Host.Run (0.1f);
		Assert.Same (old.laserOff, old.imgOfLaser.sprite);
		// By 2.1 s the character, nurse and laser are shown and the background has changed to bg2.
		Host.Run (2f);
		Assert.True (old.characterGO.activeSelf && old.nurse.activeSelf && old.laserGO.activeSelf);
		Assert.Same (old.bg2, old.imgOfBg.sprite);
		old.ShowAdmob ();
		old.LoadLoop ();
		old.ShowLoop ();
		old.UnityShow ();
		Assert.True (Logged ("Ad: SHOW_ADMOB_INTERSTITIAL") && Logged ("LoopMe: load ads") && Logged ("LoopMe: show ads") && Logged ("Ad: SHOW_UNITY"));
		old.PlayButtonMethod ();
		// Loading shows by 1.55 s. The scene then loads between 2.45 and 2.55 s after the press.
		Host.Run (1.55f);
		Assert.True (old.loadingGO.activeSelf);
		LoadsAfter (0.9f, 0.1f, "SelectionScreen");
		// An interstitial is cached but never shown, and nothing logs an error.
		Assert.True (Logged ("Chartboost: cache interstitial Default"));
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Chartboost: show") || l.StartsWith ("Error"));
	}

	[Fact]
	public void M6_MiniGamesGoesToMiniGameSelection () {
		MainmenuManager old = OldMenu ();
		Host.Frame ();
		old.MiniGamesGames ();
		// Character 3 is stored, and the mini game list loads between 2.45 and 2.55 s later.
		Assert.Equal (3, MyUtils.GetInt (MyConstants.SELECTED_CHARACTER));
		LoadsAfter (2.45f, 0.1f, "MiniGameSelection");
	}

	/// <summary>
	/// Static flags are set first. pauseClicked is true because
	/// M7_EscapeIgnoredBefore3sOrWhilePauseNotClicked shows Escape being ignored while it is false.
	/// The object is built inactive and activated last so Exit starts with its fields wired, and
	/// the popup starts at scale zero so its growth to one can be checked.
	/// </summary>
	Exit ExitScene (bool isMainMenu) {
		Exit.stopAtLoading = true;
		Exit.stopExitPopUp = false;
		Pause.pauseClicked = true;
		GameObject go = Hidden ("ExitPopup");
		var exit = go.AddComponent<Exit> ();
		exit.exitPopupParent = Hidden ("ExitPopupParent");
		exit.popup = Make ("Popup", exit.exitPopupParent);
		exit.popup.transform.localScale = Vector3.zero;
		exit.exitButtonGO = Hidden ("ExitButton");
		exit.isMainMenu = isMainMenu;
		go.SetActive (true);
		return exit;
	}

	void Escape () {
		// The key is pressed, then one frame runs so per-frame code can read it.
		Host.PressKey (KeyCode.Escape);
		Host.Frame ();
	}

	[Fact]
	public void M7_ExitPopup () {
		Exit exit = ExitScene (true);
		// The exit button is shown by 3.1 s.
		Host.Run (3.1f);
		Assert.True (exit.exitButtonGO.activeSelf);
		Escape ();
		Assert.True (exit.exitPopupParent.activeSelf);
		Assert.True (Logged ("Ad: ON_EXIT"));
		// By 0.3 s the popup has reached full size and time is frozen.
		Host.Run (0.3f);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (Vector3.one, exit.popup.transform.localScale);
		// NoClick restores time at once, and the popup hides and shrinks within 0.25 s.
		exit.NoClick ();
		Assert.Equal (1f, Time.timeScale);
		Host.Run (0.25f);
		Assert.False (exit.exitPopupParent.activeSelf);
		Assert.Equal (Vector3.zero, exit.popup.transform.localScale);
		// ExitClicked reopens the popup without a key press, and YesClick then quits.
		exit.ExitClicked ();
		Assert.True (exit.exitPopupParent.activeSelf);
		exit.YesClick ();
		Assert.True (Logged ("Application.Quit"));
	}

	[Fact]
	public void M7_EscapeIgnoredBefore3sOrWhilePauseNotClicked () {
		Exit exit = ExitScene (false);
		// Escape at 2.9 s does nothing.
		Host.Run (2.9f);
		Escape ();
		Assert.False (exit.exitPopupParent.activeSelf);
		Host.Run (0.2f);
		// After 3.1 s, Escape still does nothing while pauseClicked is false, and the exit button
		// stays hidden.
		Pause.pauseClicked = false;
		Escape ();
		Assert.False (exit.exitPopupParent.activeSelf);
		Assert.False (exit.exitButtonGO.activeSelf);
		Pause.pauseClicked = true;
		Escape ();
		Assert.True (exit.exitPopupParent.activeSelf);
	}

	/// <summary>
	/// selectionSceneIndex 2 is the build index that M8 expects Home to load.
	/// </summary>
	Pause PauseScene () {
		var pause = Make<Pause> ("PausePopup");
		pause.pausePopupParent = Hidden ("PausePopupParent");
		pause.popup = Make ("Popup", pause.pausePopupParent);
		pause.popup.transform.localScale = Vector3.zero;
		pause.selectionSceneIndex = 2;
		return pause;
	}

	[Fact]
	public void M7_ExitOverPauseKeepsTimeFrozen () {
		Exit exit = ExitScene (false);
		Pause pause = PauseScene ();
		Host.Run (3.1f);
		// Pause opens first and is given 0.4 s to freeze time, then Escape opens the exit popup
		// over it.
		pause.PauseClicked (Make<Animation> ("PauseButton"));
		Host.Run (0.4f);
		Escape ();
		Host.Run (0.3f);
		Assert.True (exit.exitPopupParent.activeSelf);
		exit.NoClick ();
		// After NoClick the exit popup is still open at 0.45 s and gone by 0.55 s. Pause stays
		// open, so time remains frozen.
		Host.Run (0.45f);
		Assert.True (exit.exitPopupParent.activeSelf);
		Host.Run (0.1f);
		Assert.False (exit.exitPopupParent.activeSelf);
		Assert.True (pause.pausePopupParent.activeSelf);
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void M8_PausePopup () {
		Pause pause = PauseScene ();
		var button = Make<Animation> ("PauseButton");
		Host.Frame ();
		pause.PauseClicked (button);
		Assert.NotEmpty (button.played);
		Assert.True (pause.pausePopupParent.activeSelf);
		Assert.True (Logged ("Ad: ON_PAUSE"));
		// Time keeps running until between 0.25 and 0.35 s after the click, then freezes at full
		// popup scale.
		Host.Run (0.25f);
		Assert.Equal (1f, Time.timeScale);
		Host.Run (0.1f);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (Vector3.one, pause.popup.transform.localScale);
		// ResumeClick restores time at once, and the popup is gone by 0.55 s.
		pause.ResumeClick ();
		Assert.Equal (1f, Time.timeScale);
		Host.Run (0.55f);
		Assert.False (pause.pausePopupParent.activeSelf);
		// Resumed before the popup has frozen time: time runs on and the popup hides.
		pause.PauseClicked (button);
		Host.Run (0.05f);
		pause.ResumeClick ();
		Host.Run (0.55f);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (pause.pausePopupParent.activeSelf);
		pause.PauseClicked (button);
		Host.Run (0.4f);
		// Cleared first so the test can see Home set it back to true.
		Exit.stopAtLoading = false;
		pause.Home ();
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Exit.stopAtLoading);
		Host.Frame ();
		// The build index is the one set in selectionSceneIndex.
		Assert.Equal (2, UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void M9_SwitchModePopup () {
		var sw = Make<SwitchGameMode> ("SwitchMode");
		sw.BG = Make<Image> ("BG");
		// The background starts hidden and the popup at scale zero, so the opening can be seen.
		sw.BG.gameObject.SetActive (false);
		sw.popup = Make ("Popup");
		sw.popup.transform.localScale = Vector3.zero;
		Host.Frame ();
		sw.OpenPopUp ();
		// Within 0.35 s the background is shown fully opaque and the popup is at full scale.
		Host.Run (0.35f);
		Assert.True (sw.BG.gameObject.activeSelf);
		Assert.Equal (1f, sw.BG.canvasRenderer.GetAlpha ());
		Assert.Equal (Vector3.one, sw.popup.transform.localScale);
		sw.No ();
		// No hides the background and shrinks the popup within 0.55 s.
		Host.Run (0.55f);
		Assert.False (sw.BG.gameObject.activeSelf);
		Assert.Equal (Vector3.zero, sw.popup.transform.localScale);
		sw.OpenPopUp ();
		// Yes straight after opening loads MainMenu between 1.25 and 1.35 s later.
		sw.Yes ();
		LoadsAfter (1.25f, 0.1f, "MainMenu");
	}

	[Fact]
	public void M10_MiniGamePopupAndList () {
		// Built inactive so the opening animation starts when the object is activated.
		GameObject parent = Hidden ("MiniGamePopup");
		var pp = parent.AddComponent<PopupParent> ();
		pp.parent = parent;
		pp.popUp = Make ("Popup", parent);
		pp.popUp.transform.localScale = Vector3.zero;
		parent.SetActive (true);
		Host.Run (0.45f);
		// At 0.45 s the scale overshoots past 1.1, then settles at one by 0.7 s.
		Assert.True (pp.popUp.transform.localScale.x > 1.1f);
		Host.Run (0.25f);
		Assert.Equal (Vector3.one, pp.popUp.transform.localScale);
		pp.CloseButton ();
		// CloseButton deactivates the whole parent within 0.7 s.
		Host.Run (0.7f);
		Assert.False (parent.activeSelf);
		// Reactivated so PlayButton runs on an active popup.
		parent.SetActive (true);
		pp.PlayButton ("MiniGame2");
		// The named mini game loads between 1.45 and 1.55 s later.
		LoadsAfter (1.45f, 0.1f, "MiniGame2");

		var list = Make<MiniGameSelectionManager> ("MiniGames");
		Host.Frame ();
		// The list loads its mini game after a single frame, with no delay.
		list.MiniGameSelected ("MiniGame4");
		Host.Frame ();
		Assert.Equal ("MiniGame4", Scene);
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Error"));
	}
}
