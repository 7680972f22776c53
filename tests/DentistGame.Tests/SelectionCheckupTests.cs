/*
 * Exercises the patient selection screens and the checkup scene with its four tools. Selection
 * tests set career and played flags in stored preferences, then check the chosen character, the
 * mode tag sprite and which scene loads when. Checkup tests share the checkup and tray fields, so
 * CheckupScene must run before Tool. Tool places each tool on the tray at x 200·step−500, puts its
 * tagged target at x 300·step−750, y 200, and records the tool in bottomBarTools. Drags call the
 * tools' pointer handlers by reflection, with Host's mouse position set first; NextTool and
 * processedTool mark whose turn it is.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionCheckupTests : SceneTest {

	// ---- selection screens ----

	SelectionScreen SelectionScene () {
		var screen = Make<SelectionScreen> ("SelectionScreen");
		// Four Button characters start at scale zero, so the test can see them grow in.
		screen.characters = new GameObject [4];
		for (int n = 0; n < 4; n++) {
			screen.characters [n] = Make ("Character" + n, null, typeof (Button));
			screen.characters [n].transform.localScale = Vector3.zero;
		}
		screen.mode = Make<Image> ("ModeTag");
		// Loaded sprites are compared by reference with mode.sprite to tell career mode from
		// advanced mode.
		screen.careerMode = Resources.Load<Sprite> ("career-tag");
		screen.advancedMode = Resources.Load<Sprite> ("advanced-tag");
		screen.loadingGO = Hidden ("Loading");
		return screen;
	}

	[Fact]
	public void S1_PatientSelection () {
		MyUtils.SetBool (MyConstants.CAREER_MODE, false);
		SelectionScreen screen = SelectionScene ();
		Host.Frame ();
		Assert.Same (screen.advancedMode, screen.mode.sprite);
		Host.Run (1.6f);
		foreach (GameObject c in screen.characters) Assert.Equal (Vector3.one, c.transform.localScale);
		screen.CharacterClickAnimation (screen.characters [1]);
		// CharacterClickAnimation disables the tapped character's button.
		Assert.False (screen.characters [1].GetComponent<Button> ().enabled);
		screen.ClickCharacter (1);
		Assert.Equal (1, MyConstants.CHARACTER_INT);
		// Loading shows between 1.4 and 1.6 s. The LOADING_2 ad is logged by 3.6 s, and the scene
		// loads between 3.6 and 4.6 s.
		Host.Run (1.4f);
		Assert.False (screen.loadingGO.activeSelf);
		Host.Run (0.2f);
		Assert.True (screen.loadingGO.activeSelf);
		Host.Run (2f);
		Assert.True (Logged ("Ad: LOADING_2"));
		Assert.Equal ("", Scene);
		Host.Run (1f);
		Assert.Equal ("GameplayCommon", Scene);

		// Change loads the named scene after a single frame.
		SelectionScene ().Change ("MainMenu");
		Host.Frame ();
		Assert.Equal ("MainMenu", Scene);
	}

	// Career mode, level 3 selected: an unplayed character has its checkup first; a played one
	// goes to the selected level, or to level 8 from career level 9. Only the first tap counts.
	[Theory]
	[InlineData (false, 4, "GameplayCommon")]
	[InlineData (true, 4, "GameplayCareerMode_3")]
	[InlineData (true, 9, "GameplayCareerMode_8")]
	public void S1_CareerSceneForCharacter (bool played, int careerLevel, string scene) {
		MyUtils.SetBool (MyConstants.CAREER_MODE, true);
		MyUtils.SetInt (MyConstants.CAREER_MODE_LEVEL, careerLevel);
		MyUtils.SetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL, 3);
		MyUtils.SetBool ("CHAR_PLAYED_2", played);
		SelectionScreen screen = SelectionScene ();
		Host.Frame ();
		Assert.Same (screen.careerMode, screen.mode.sprite);
		// Two taps in a row: only the first counts, so CHARACTER_INT stays 2.
		screen.ClickCharacter (2);
		screen.ClickCharacter (1);
		Assert.Equal (2, MyConstants.CHARACTER_INT);
		Host.Run (4.6f);
		Assert.Equal (scene, Scene);
	}

	/// <summary>
	/// The four characters start hidden, and the named fields alias the same objects: Emma 0,
	/// Marrie 1, Mason 2, Jason 3. Mini game buttons start active and their popups hidden.
	/// </summary>
	SelectionManager OlderSelectionScene () {
		var manager = Make<SelectionManager> ("SelectionManager");
		manager.characters = new GameObject [4];
		for (int n = 0; n < 4; n++) {
			manager.characters [n] = Hidden ("Character" + n);
		}
		manager.EmmaGO = manager.characters [0];
		manager.MarrieGO = manager.characters [1];
		manager.MasonGO = manager.characters [2];
		manager.JasonGO = manager.characters [3];
		manager.emmaMinigameGO = Make ("EmmaMiniGame");
		manager.marrieMinigameGO = Make ("MarrieMiniGame");
		manager.jasonMinigameGO = Make ("JasonMiniGame");
		manager.emmaMiniPopUp = Hidden ("EmmaPopup");
		manager.marrieMiniPopUp = Hidden ("MarriePopup");
		manager.jasonMiniPopUp = Hidden ("JasonPopup");
		return manager;
	}

	[Fact]
	public void S2_OlderSelection () {
		// Emma is unlocked, so her mini game button is expected to hide at start while Marrie's
		// and Jason's stay.
		MyUtils.SetBool (MyConstants.EMMA, true);
		SelectionManager manager = OlderSelectionScene ();
		Host.Frame ();
		Assert.False (manager.emmaMinigameGO.activeSelf);
		Assert.True (manager.marrieMinigameGO.activeSelf && manager.jasonMinigameGO.activeSelf);
		Host.Run (2.3f);
		foreach (GameObject c in manager.characters) Assert.True (c.activeSelf);
		// Mason is open from the start: he is stored as 3 and an interstitial is shown.
		manager.MasonMethod ();
		Assert.Equal (3, MyUtils.GetInt (MyConstants.SELECTED_CHARACTER));
		Assert.True (Logged ("Ad: SHOW_ADMOB_INTERSTITIAL"));
		// A second pick is ignored, so the selection stays 3.
		manager.EmmaMethod ();
		Assert.Equal (3, MyUtils.GetInt (MyConstants.SELECTED_CHARACTER));
		Host.Run (1.7f);
		Assert.Equal ("GameplayCommon", Scene);
	}

	// Emma 1, Marrie 2, Jason 4: the mini game popup until its game is won, then the checkup.
	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (4)]
	public void S2_LockedCharacterOpensItsMiniGame (int who) {
		SelectionManager manager = OlderSelectionScene ();
		Host.Run (2.3f);
		// The cast gives the nested conditional a single delegate type.
		System.Action pick = who == 1 ? manager.EmmaMethod : who == 2 ? (System.Action)manager.MarrieMethod : manager.JasonMethod;
		GameObject popup = who == 1 ? manager.emmaMiniPopUp : who == 2 ? manager.marrieMiniPopUp : manager.jasonMiniPopUp;
		pick ();
		Assert.True (popup.activeSelf);
		// The locked character is still stored as selected, and nothing loads while the popup is
		// up.
		Assert.Equal (who, MyUtils.GetInt (MyConstants.SELECTED_CHARACTER));
		Host.Run (2f);
		Assert.Equal ("", Scene);
		// Once the character is unlocked and the popup closed, the same pick goes straight to the
		// checkup.
		MyUtils.SetBool (who == 1 ? MyConstants.EMMA : who == 2 ? MyConstants.MARRIE : MyConstants.JASON, true);
		popup.SetActive (false);
		pick ();
		Assert.False (popup.activeSelf);
		Host.Run (1.7f);
		Assert.Equal ("GameplayCommon", Scene);
	}

	[Fact]
	public void S3_OlderSwipeSelection () {
		MyUtils.SetBool (MyConstants.UNLOCK_CHAR_1, true);
		MyUtils.SetBool (MyConstants.UNLOCK_CHAR_3, true);
		MyConstants.CHARACTER_INT = 0;
		var manager = Make<NewSelectionManager> ("NewSelectionManager");
		manager.playerParent = Make ("Players");
		manager.unlockImages = new [] { Make ("Lock1"), Make ("Lock2"), Make ("Lock3"), Make ("Lock4") };
		// The Fade object that SceneTest builds for every scene.
		manager._fade = Fade._instance;
		manager.loadingGO = Hidden ("Loading");
		manager.GameplaySelection = Hidden ("GameplaySelection");
		Host.Frame ();
		Assert.Equal (new [] { false, true, false, true }, System.Array.ConvertAll (manager.unlockImages, l => l.activeSelf));
		// Each Forward moves the row 800 to the left, down to -2400. The fourth Forward therefore
		// stays at -2400, and one Backward returns to -1600.
		float [] expected = { -800, -1600, -2400, -2400 };
		foreach (float x in expected) {
			manager.Forward ();
			Host.Run (1.1f);
			Assert.Equal (x, manager.playerParent.transform.localPosition.x);
		}
		manager.Backward ();
		Host.Run (1.1f);
		Assert.Equal (-1600f, manager.playerParent.transform.localPosition.x);
		// Selecting 2 is refused: no gameplay choice appears and CHARACTER_INT stays 0. Selecting
		// 3 is accepted.
		manager.SelectCharacter (2);
		Assert.False (manager.GameplaySelection.activeSelf);
		Assert.Equal (0, MyConstants.CHARACTER_INT);
		manager.SelectCharacter (3);
		Assert.True (manager.GameplaySelection.activeSelf);
		Assert.Equal (3, MyConstants.CHARACTER_INT);
		manager.LoadGameplay ();
		Assert.True (Logged ("Ad: SHOW_ADMOB_INTERSTITIAL") && manager.loadingGO.activeSelf);
		LoadsAfter (2.9f, 0.2f, "GameplayCommon");
	}

	// ---- checkup scene ----

	GameplayCommonManager checkup;
	/// <summary>
	/// Holds the bar entries and the tools. It is also set as each tool's stationaryParent, which
	/// AssertInTray checks as the tool's parent.
	/// </summary>
	GameObject tray;

	GameplayCommonManager CheckupScene (bool career) {
		MyUtils.SetBool (MyConstants.CAREER_MODE, career);
		checkup = Make<GameplayCommonManager> ("GameplayCommonManager");
		checkup.character1 = Make ("Character1");
		checkup.character2 = Make ("Character2");
		checkup.character3 = Make ("Character3");
		checkup.character4 = Make ("Character4");
		checkup.careerDetailPopup = Hidden ("CareerDetailPopup");
		tray = Make ("Tray");
		tray.transform.position = new Vector3 (0, -300, 0);
		// The bottom bar's entries 1 to 4 are the four tools in their turns.
		checkup.bottomBarTools = new GameObject [5];
		// Only entry 1 pulses at first, marking the first tool's turn.
		for (int n = 0; n < 5; n++) checkup.bottomBarTools [n] = Pulse (Make ("BarTool" + n, tray), n == 1);
		return checkup;
	}

	/// <summary>
	/// A component that is already there is reused. PingPong makes the pulse, and enabled marks the
	/// tool whose turn it is.
	/// </summary>
	static GameObject Pulse (GameObject go, bool on) {
		var pulse = go.GetComponent<TweenScale> () ?? go.AddComponent<TweenScale> ();
		pulse.style = UITweener.Style.PingPong;
		pulse.enabled = on;
		return go;
	}

	// A tool of this step on the tray, its GameObject fields filled with inactive objects, and its
	// target collider, tagged, up the screen.
	T Tool<T> (int step, string targetTag) where T : MonoBehaviour {
		GameObject target = Make (targetTag, null, typeof (BoxCollider2D));
		target.tag = targetTag;
		// Targets sit at x -450, -150, 150, 450 for steps 1 to 4.
		target.transform.position = new Vector3 (300 * step - 750, 200, 0);
		target.GetComponent<BoxCollider2D> ().size = new Vector2 (100, 100);
		GameObject go = Pulse (Make (typeof (T).Name, tray, typeof (Image), typeof (BoxCollider2D)), step == 1);
		// Tools sit on the tray at local x -300, -100, 100, 300.
		go.transform.localPosition = new Vector3 (200 * step - 500, 0, 0);
		// The collider starts disabled, and the miss test asserts it is still disabled afterwards.
		go.GetComponent<BoxCollider2D> ().enabled = false;
		go.GetComponent<BoxCollider2D> ().isTrigger = true;
		var tool = go.AddComponent<T> ();
		foreach (FieldInfo f in typeof (T).GetFields ()) {
			if (f.FieldType != typeof (GameObject)) continue;
			// moveableParent and stationaryParent stay active, stationaryParent being the tray
			// itself. Every other GameObject field gets its own new inactive object named after
			// the field.
			GameObject part = f.Name == "stationaryParent" ? tray : Make (f.Name);
			part.SetActive (f.Name == "moveableParent" || f.Name == "stationaryParent");
			f.SetValue (tool, part);
		}
		// Replaces the placeholder bar entry for this step, so NextTool pulses the real tool.
		checkup.bottomBarTools [step] = go;
		return tool;
	}

	/// <summary>
	/// Invokes a public handler that takes no arguments, found by name.
	/// </summary>
	static void Call (MonoBehaviour tool, string handler) { tool.GetType ().GetMethod (handler).Invoke (tool, null); }

	// The player drags the tool from the tray to (x, y) and lets go.
	void DragTo (MonoBehaviour tool, float x, float y) {
		// The press starts at the tool's own position, then moves to the drop point.
		Host.SetMouse (tool.transform.position.x, tool.transform.position.y);
		Call (tool, "ObjectBeginDrag");
		Host.SetMouse (x, y);
		Call (tool, "ObjectDrag");
		// One frame passes with the tool held at the drop point before it is released.
		Host.Frame ();
		Call (tool, "ObjectPointerUp");
	}

	void DragToTarget (MonoBehaviour tool, int step) { DragTo (tool, 300 * step - 750, 200); }

	void AssertInTray (MonoBehaviour tool, int step) {
		Assert.Same (tray.transform, tool.transform.parent);
		Assert.Equal (new Vector3 (200 * step - 500, 0, 0), tool.transform.localPosition);
		// Back on the tray, the tool shows its own image, not the one it had while carried.
		Assert.True (tool.GetComponent<Image> ().enabled);
		// The carried image, movingTool, must be hidden again.
		Assert.False (((GameObject) tool.GetType ().GetField ("movingTool").GetValue (tool)).activeSelf);
	}

	[Fact]
	public void C1_CheckupFlow () {
		// Career mode with character 2 and level 3 selected, so the detail popup should show.
		MyConstants.CHARACTER_INT = 2;
		MyUtils.SetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL, 3);
		CheckupScene (true);
		GameObject panel = Make ("Panel", checkup.careerDetailPopup);
		panel.transform.localPosition = new Vector3 (1000, 0, 0);
		var detail = checkup.careerDetailPopup.AddComponent<CareerDetailPopup> ();
		detail.popup = panel;
		detail.txtString = Make<Text> ("Text", panel);
		detail.txtString.text = "Open wide";
		// At one word per second, two-word "Open wide" is partly typed at 1.2 s and complete by
		// 2.0 s.
		detail.wordsPerSecond = 1;
		Host.Frame ();
		Assert.True (checkup.character2.activeSelf);
		Assert.False (checkup.character1.activeSelf || checkup.character3.activeSelf || checkup.character4.activeSelf);
		Assert.True (checkup.careerDetailPopup.activeSelf);
		Host.Run (1.2f);
		Assert.Equal (0f, panel.transform.localPosition.x);
		string typed = detail.txtString.text;
		Assert.True (typed.Length > 0 && typed.Length < 9 && "Open wide".StartsWith (typed));
		Host.Run (0.8f);
		Assert.Equal ("Open wide", detail.txtString.text);
		// By 3.3 s the popup has closed and the panel is back at x 1000.
		Host.Run (1.3f);
		Assert.False (checkup.careerDetailPopup.activeSelf);
		Assert.Equal (1000f, panel.transform.localPosition.x);

		// NextTool stops entry 1's pulse, starts entry 2's, and moves entry 2 to sibling index 4,
		// the last of the tray's five bar children.
		checkup.NextTool ();
		Assert.False (checkup.bottomBarTools [1].GetComponent<TweenScale> ().enabled);
		Assert.True (checkup.bottomBarTools [2].GetComponent<TweenScale> ().enabled);
		Assert.Equal (4, checkup.bottomBarTools [2].transform.GetSiblingIndex ());
		// After all four turns the career scene loads between 1.9 and 2.1 s, and character 2 is
		// stored as played.
		for (int n = 2; n <= 4; n++) checkup.NextTool ();
		Host.Run (1.9f);
		Assert.Equal ("", Scene);
		Host.Run (0.2f);
		Assert.True (MyUtils.GetBool ("CHAR_PLAYED_2"));
		Assert.Equal ("GameplayCareerMode_3", Scene);
	}

	// Advanced mode, or a character whose checkup was finished: no detail popup.
	[Theory]
	[InlineData (false, false)]
	[InlineData (true, true)]
	public void C1_DetailPopupOnlyBeforeFirstCareerCheckup (bool career, bool played) {
		MyConstants.CHARACTER_INT = 3;
		MyUtils.SetBool ("CHAR_PLAYED_3", played);
		CheckupScene (career);
		Host.Frame ();
		Assert.False (checkup.careerDetailPopup.activeSelf);
	}

	// Advanced mode: the roll picks the dentist scene and only its GAMEPLAY_* flag is set.
	[Theory]
	[InlineData (1, "GameplayMain", "GAMEPLAY_NORMAL")]
	[InlineData (3, "GameplayMain_GoldenTooth", "GAMEPLAY_GOLDENTOOTH")]
	[InlineData (0, "GameplayMain_ToothCrown", "GAMEPLAY_TOOTHCROWN")]
	[InlineData (2, "GameplayMain_ToothReplace", "GAMEPLAY_TOOTHREPLACE")]
	public void C1_AdvancedEndPicksDentistScene (int seed, string scene, string flag) {
		CheckupScene (false);
		Host.Frame ();
		// Seeding the engine's generator makes the roll repeatable. Each seed is the one that
		// yields its row's scene.
		Random.InitState (seed);
		for (int n = 1; n <= 4; n++) checkup.NextTool ();
		Host.Run (2.1f);
		Assert.Equal (scene, Scene);
		foreach (string key in new [] { "GAMEPLAY_NORMAL", "GAMEPLAY_GOLDENTOOTH", "GAMEPLAY_TOOTHCROWN", "GAMEPLAY_TOOTHREPLACE" })
			Assert.Equal (key == flag, MyUtils.GetBool (key));
	}

	[Fact]
	public void C2_OxygenMask () {
		CheckupScene (false);
		var mask = Tool<OxygenMaskTool> (1, "OxygenMaskCollider");
		Host.Frame ();
		DragToTarget (mask, 1);
		Assert.True (mask.oxygenParticle.activeSelf);
		Assert.True (SoundController._instance._oxygenMask.isPlaying);
		// The mask stays on its target until between 5.9 and 6.6 s, then returns to the tray, and
		// the turn moves to 2.
		Host.Run (5.9f);
		Assert.Equal ("OxygenMaskCollider", mask.transform.parent.name);
		Host.Run (0.7f);
		AssertInTray (mask, 1);
		Assert.False (mask.oxygenParticle.activeSelf || SoundController._instance._oxygenMask.isPlaying);
		Assert.Equal (2, checkup.processedTool);
	}

	[Fact]
	public void C3_Thermometer () {
		CheckupScene (false);
		var thermometer = Tool<TemperatureTool> (2, "TemperatureToolCollider");
		// Added to the temperatureMachine object that Tool created.
		var machine = thermometer.temperatureMachine.AddComponent<MachineOfThermometer> ();
		machine.txtValue = Make<Text> ("Value");
		machine.txtValueThermometer = Make<Text> ("ValueOnThermometer");
		Host.Frame ();
		// One NextTool makes step 2 the current turn.
		checkup.NextTool ();
		DragToTarget (thermometer, 2);
		Assert.True (thermometer.temperatureMachine.activeSelf);
		Host.Run (6f);
		// At 6 s the machine and the thermometer show the same reading, from 98 to 103.
		int reading = int.Parse (machine.txtValue.text);
		Assert.InRange (reading, 98, 103);
		Assert.Equal (machine.txtValue.text, machine.txtValueThermometer.text);
		// The turn moves from 2 to 3 between 9.5 and 9.9 s, when the tool is back on the tray.
		Host.Run (3.5f);
		Assert.Equal (2, checkup.processedTool);
		Host.Run (0.4f);
		AssertInTray (thermometer, 2);
		Assert.Equal (3, checkup.processedTool);
	}

	[Fact]
	public void C4_HeartMonitor () {
		CheckupScene (false);
		var heart = Tool<HeartTool> (3, "HeartToolCollider");
		heart.heartMachine.AddComponent<Image> ();
		var beat = heart.heartMachine.AddComponent<HeartbeatAnimation> ();
		beat.spriteOfHeartbeat1 = Resources.Load<Sprite> ("heartbeat-1");
		beat.spriteOfHeartbeat2 = Resources.Load<Sprite> ("heartbeat-2");
		Host.Frame ();
		checkup.NextTool ();
		checkup.NextTool ();
		DragToTarget (heart, 3);
		Assert.True (heart.heartMachine.activeSelf);
		var image = heart.heartMachine.GetComponent<Image> ();
		// The shown sprite changes between 4.5 and 4.7 s, so the beat is alternating.
		Host.Run (4.5f);
		Sprite shown = image.sprite;
		Host.Run (0.2f);
		Assert.NotNull (shown);
		Assert.NotNull (image.sprite);
		Assert.NotSame (shown, image.sprite);
		Assert.True (SoundController._instance._heartbeat.isPlaying);
		// The heartbeat sound plays at 4.7 s and has stopped by 5.1 s.
		Host.Run (0.4f);
		Assert.False (SoundController._instance._heartbeat.isPlaying);
		// The tool is back on the tray by 7.6 s, and the machine hides by 7.95 s, when the turn
		// moves to 4.
		Host.Run (2.5f);
		AssertInTray (heart, 3);
		Host.Run (0.35f);
		Assert.False (heart.heartMachine.activeSelf);
		Assert.Equal (4, checkup.processedTool);
	}

	[Fact]
	public void C5_BloodPressure () {
		CheckupScene (false);
		var stetho = Tool<StethoTool> (4, "StethoToolCollider");
		stetho.movingTool.AddComponent<Image> ();
		Make ("Pump", stetho.movingTool).SetActive (false);
		// The needle is moved under the machine so its local rotation can be read.
		stetho.niddleOfStethoMachine.transform.SetParent (stetho.stethoMachine.transform);
		stetho.niddleOfStethoMachine.SetActive (true);
		Host.Frame ();
		for (int n = 1; n <= 3; n++) checkup.NextTool ();
		// The release that ends the drop is the first press.
		DragToTarget (stetho, 4);
		Assert.True (stetho.stethoMachine.activeSelf);
		// Five more presses, each after 0.5 s, make six in all. Only after the sixth does the
		// needle reach 90 degrees and the finish particle show.
		for (int press = 2; press <= 6; press++) {
			Host.Run (0.5f);
			Assert.False (stetho.finishParticle.activeSelf);
			Call (stetho, "ObjectPointerDown");
			Call (stetho, "ObjectPointerUp");
		}
		Host.Run (0.5f);
		Assert.Equal (90f, stetho.niddleOfStethoMachine.transform.localEulerAngles.z, 2);
		Assert.True (stetho.finishParticle.activeSelf);
		// The tool is back on the tray by 3.1 s, the turn ends at 5, and a GameplayMain scene
		// loads within 2.1 s more. Since the roll is unseeded, only the prefix is checked.
		Host.Run (3.1f);
		AssertInTray (stetho, 4);
		Assert.Equal (5, checkup.processedTool);
		Host.Run (2.1f);
		Assert.StartsWith ("GameplayMain", Scene);
	}

	// Each tool: out of its turn a drag to its target does nothing; in its turn, dropped away from
	// the target it goes back to the tray and pulses again.
	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	public void CheckupTool_OutOfTurnIdle_MissReturnsToTray (int step) {
		CheckupScene (false);
		var tools = new MonoBehaviour [] {
			Tool<OxygenMaskTool> (1, "OxygenMaskCollider"), Tool<TemperatureTool> (2, "TemperatureToolCollider"),
			Tool<HeartTool> (3, "HeartToolCollider"), Tool<StethoTool> (4, "StethoToolCollider") };
		Host.Frame ();
		for (int n = 1; n < step; n++) checkup.NextTool ();
		// The next tool in a cycle, so step 4 uses tool 1 as the idle one.
		int other = step % 4 + 1;
		MonoBehaviour idle = tools [other - 1], tool = tools [step - 1];
		// Dropped on its own target out of turn, the tool is back on the tray within 1 s with its
		// collider still off.
		DragToTarget (idle, other);
		Host.Run (1f);
		AssertInTray (idle, other);
		Assert.False (idle.GetComponent<BoxCollider2D> ().enabled);

		// (0, 0) is away from every target, which sit at y 200. The tool is back on the tray by
		// 0.5 s, pulses again, and its turn is not used up.
		DragTo (tool, 0, 0);
		Assert.False (tool.GetComponent<BoxCollider2D> ().enabled);
		Host.Run (0.5f);
		AssertInTray (tool, step);
		Assert.True (tool.GetComponent<TweenScale> ().enabled);
		Assert.Equal (step, checkup.processedTool);
	}
}
