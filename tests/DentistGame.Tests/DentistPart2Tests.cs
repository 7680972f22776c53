/*
 * Plays the second part of the dentist treatments, each on a scene built by hand around the tool
 * under test. DentistScene gives the manager a turn list of a placeholder first tool, the tested
 * tools, then an After tool whose flag shows the turn passed beyond them. Tool, Spot and At make
 * draggable tools, trigger spots and placed objects. Drop plays a drag to a point and a release.
 * Each test waits past the placeholder's turn, plays the gestures, runs frames and checks popups,
 * flags and positions. Finished then reads the ad log and the final popup of the stored mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DentistPart2Tests : SceneTest {

	// The tool after ours on the tray: it answers NextTool's EnableTween.
	class After : MonoBehaviour { public bool on; void EnableTween () { on = true; } }

	/// <summary>
	/// Returns the object so placement can wrap a Make call inline.
	/// </summary>
	static GameObject At (GameObject go, float x, float y) { go.transform.localPosition = new Vector3 (x, y, 0); return go; }

	// A draggable tool: image, pulse tween and a collider that is off until it is dragged.
	static T Tool<T> (string name, GameObject parent = null, float x = 0, float y = 0) where T : Component {
		// Unlike the first part's Tool, this fills no fields: each test wires only the fields its
		// tool needs. The collider starts off and the pulse is set to ping-pong.
		var go = At (Make (name, parent, typeof (Image), typeof (TweenScale), typeof (BoxCollider2D), typeof (T)), x, y);
		go.GetComponent<BoxCollider2D> ().enabled = false;
		go.GetComponent<TweenScale> ().style = UITweener.Style.PingPong;
		return go.GetComponent<T> ();
	}

	// The player drags a tool to (x, y) and lets go.
	static void Drop (float x, float y, Action begin, Action up) { Host.SetMouse (x, y); begin (); Host.Frame (); up (); }

	// A place a tool is dropped on: a 40 x 40 trigger.
	static GameObject Spot (string name, string tag, float x, float y, GameObject parent = null, params Type[] scripts) {
		// The 40 x 40 box is centred on (x, y), so it spans 20 each way; D16's braces drop at y
		// 285 is still inside the spot at y 300.
		var go = At (Make (name, parent, typeof (BoxCollider2D)), x, y);
		go.tag = tag;
		var box = go.GetComponent<BoxCollider2D> ();
		box.size = new Vector2 (40, 40);
		box.isTrigger = true;
		foreach (Type t in scripts) go.AddComponent (t);
		return go;
	}

	// The dentist scene's manager; its tray holds a tool whose turn ends at 1 s, these tools, then After.
	static GameplayMainManager DentistScene (params Component[] tools) {
		// Character 1 is the only character made, and it starts hidden.
		MyConstants.CHARACTER_INT = 1;
		var m = Make<GameplayMainManager> ("GameplayMain");
		m.allCharacterParent = Make ("Characters").transform;
		Off (Make ("Character1", m.allCharacterParent.gameObject));
		m.bar1 = Make ("Bar1"); m.bar2 = Off (Make ("Bar2")); m.bar3 = Off (Make ("Bar3")); m.barNew = Off (Make ("BarNew"));
		m.trayParent = Make ("Tray");
		m.finalDonePopUp = Off (Make ("FinalPopup"));
		m.careerModePopup = Off (Make ("CareerPopup"));
		m.particle = Make ("Particle", null, typeof (ParticleSystem));
		m.bg = Make ("Bg");
		m.characterParent = Make ("CharacterParent");
		// Side tools with only an image and their script, and no trigger of their own.
		Make ("Water", null, typeof (Image), typeof (WaterMouthTool));
		Make ("Oxygen", null, typeof (Image), typeof (CylinderOxygenTool));
		// The list is Before, the given tools, then After. With cream and braces, e.g., the list
		// is Before, cream, braces, After, so cream is turn 1 and braces turn 2, as D16 checks.
		var list = new List<GameObject> { Make ("Before", m.trayParent, typeof (TweenScale)) };
		// worldPositionStays false keeps each tool's local place when it moves under the tray.
		foreach (Component t in tools) { t.transform.SetParent (m.trayParent.transform, false); list.Add (t.gameObject); }
		list.Add (Make ("After", m.trayParent, typeof (TweenScale), typeof (After)));
		m.bottomTools = list.ToArray ();
		// Turn 0 is the placeholder, whose turn the tests wait out with 1.1 s before their first
		// gesture.
		m.currentSelectedTool = 0;
		return m;
	}

	/// <summary>
	/// After is always last in bottomTools, so its flag tells whether the turn passed beyond the
	/// tested tools.
	/// </summary>
	static bool NextDone (GameplayMainManager m) { return m.bottomTools [m.bottomTools.Length - 1].GetComponent<After> ().on; }

	// Whether GameFinished ran: its ad and the final popup of the mode.
	static void Finished (GameplayMainManager m, bool yes) {
		// Reads the mode when called, so a test must set CAREER_MODE before this. Yes expects the
		// ad and only that mode's popup; no expects neither popup and no ad.
		bool career = MyUtils.GetBool (MyConstants.CAREER_MODE);
		Assert.Equal (yes, Logged ("Ad: SHOW_UNITY"));
		Assert.Equal (yes && career, m.careerModePopup.activeSelf);
		Assert.Equal (yes && !career, m.finalDonePopUp.activeSelf);
	}

	[Fact]
	public void D10_GumInjuryGelAndSixStitches () {
		var first = Tool<FirstTool> ("FirstTool");
		var m = DentistScene (first);
		// The first tool's fields are wired by hand; its nextTool is the manager itself.
		first._tweenScale = first.GetComponent<TweenScale> ();
		first._boxCollider2D = first.GetComponent<BoxCollider2D> ();
		first.stationaryParet = m.trayParent;
		first.firstToolImage = Off (Make ("FirstToolImage", null, typeof (Image)));
		first.nextTool = m.gameObject;
		// The drop below lands at (470, 300), 30 left of this spot's centre.
		Spot ("Injury", "FirstToolCollider", 500, 300);
		m.gumInjuryPopup = Make ("GumInjuryPopup", null, typeof (TweenScale));
		m._tweenInjuryPopup = m.gumInjuryPopup.GetComponent<TweenScale> ();
		m.bottomToolInjury = Make ("BottomToolInjury");
		// Gel and sew are children of the injury tool panel, and gel's nextTool is the sew tool,
		// so the gel hands the turn on to it.
		var gel = Tool<GumFillingTool> ("GumFillingTool", m.bottomToolInjury);
		var sew = Tool<SewTool> ("SewTool", m.bottomToolInjury);
		gel._tweenScale = gel.GetComponent<TweenScale> (); sew._tweenScale = sew.GetComponent<TweenScale> ();
		gel._boxCollider2D = gel.GetComponent<BoxCollider2D> (); sew._boxCollider2D = sew.GetComponent<BoxCollider2D> ();
		gel.stationaryParet = sew.stationaryParet = m.bottomToolInjury;
		gel.imgGel = Make<Image> ("Gel", m.gumInjuryPopup);
		gel.finishParticle = sew.finishParticle = Make ("Finish");
		gel.hint = Make ("GelHint");
		gel.nextTool = sew.gameObject;
		// GelPlace at (300, 200) sits inside the popup with a hidden gel image as its child.
		Off (Make ("GelOnGum", Spot ("GelPlace", "GelCollider", 300, 200, m.gumInjuryPopup)));
		sew.imgCut = Make<Image> ("Cut", m.gumInjuryPopup);
		sew.cutSprite = new Sprite[6];
		sew.cutColliders = new GameObject[6];
		// Six hidden stitch spots at x 100, 160, ..., 400 on y 100, each with its own cut sprite.
		for (int k = 0; k < 6; k++) {
			sew.cutSprite [k] = new Sprite ();
			sew.cutColliders [k] = Off (Spot ("Stitch" + k, "GumStitch", 100 + 60 * k, 100, m.gumInjuryPopup));
		}
		sew.nextTool = m.gameObject;
		// Popup and injury tools are hidden only after all their children are wired.
		Off (m.gumInjuryPopup); Off (m.bottomToolInjury);

		Host.Run (1.1f);
		// About 6.3 s after the drop, the injury popup and its tools are expected open and the
		// first tool's image hidden.
		Drop (470, 300, first.ObjectPointerDown, first.ObjectPointerUp);
		Host.Run (6.3f);
		Assert.True (m.gumInjuryPopup.activeSelf && m.bottomToolInjury.activeSelf);
		Assert.False (first.firstToolImage.activeSelf);

		Host.Run (0.5f);
		// The gel drop lands 30 left of GelPlace. Within 3 s the gel is expected faded to alpha 0,
		// sew unlocked and the first stitch spot shown.
		Drop (270, 200, gel.ObjectPointerDown, gel.ObjectPointerUp);
		Host.Run (3f);
		Assert.Equal (0f, gel.imgGel.canvasRenderer.GetAlpha ());
		Assert.True (sew.canMove && sew.cutColliders [0].activeSelf);

		// The press starts at (70, 100) and each drag steps 60 right, to 130, 190, ..., 370,
		// matching the stitch spacing. The popup must stay open between steps.
		Host.SetMouse (70, 100); sew.ObjectPointerDown (); Host.Frame ();
		for (int k = 1; k < 6; k++) {
			Host.Run (0.6f);
			Assert.True (m.gumInjuryPopup.activeSelf);
			Host.SetMouse (70 + 60 * k, 100); sew.ObjectDrag (); Host.Frame ();
		}
		sew.ObjectPointerUp ();
		// After the sixth stitch, the cut image shows sprite index 5.
		Assert.Same (sew.cutSprite [5], sew.imgCut.sprite);
		// 2.6 s after the last stitch, popup and tools are expected closed and the turn passed to
		// After.
		Host.Run (2.6f);
		Assert.False (m.gumInjuryPopup.activeSelf || m.bottomToolInjury.activeSelf);
		Assert.True (NextDone (m));
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Error"));
	}

	[Fact]
	public void D11_TwoInjectionsWithPainFaceThenNextTool () {
		var inj = Tool<InjectionTool> ("InjectionTool");
		var m = DentistScene (inj);
		inj.stationaryParent = m.trayParent;
		inj.moveableParent = Make ("Moveable");
		inj.finishParticle = Off (Make ("Finish"));
		inj.hint = Make ("Hint");
		inj.stationaryGO = Make ("Still", inj.gameObject, typeof (Image));
		inj.moveableGO = Off (Make ("Moving", inj.gameObject));
		inj.injectionHandle = Make ("Handle", inj.gameObject);
		inj.syrumGO = Make ("Syrum", inj.gameObject, typeof (Image));
		var mouth = Make ("Mouth");
		// Two gum spots at (300, 300) and (600, 300) under Mouth, each with its own arrow hint,
		// plus one hint child per gum under the tool's hint.
		var spots = new GameObject[2];
		for (int k = 0; k < 2; k++) {
			Make ("Hint" + k, inj.hint);
			spots [k] = Spot ("Gum" + k, "InjectionCollider", 300 + 300 * k, 300, mouth, typeof (Image), typeof (InjectionCollider));
			spots [k].GetComponent<InjectionCollider> ().hint = Make ("Arrow" + k);
		}
		var brow = Make ("Brow", null, typeof (Image), typeof (CharacterEyebrow)).GetComponent<CharacterEyebrow> ();
		brow.browImage = brow.GetComponent<Image> ();
		brow.normalBrow = new Sprite ();
		brow.painBrow = new Sprite ();
		SoundController._instance.boyOuch = new AudioClip { name = "ouch" };

		Host.Run (1.1f);
		for (int k = 0; k < 2; k++) {
			// Dropping on a gum is expected to show the pain brow and remove that gum's arrow at
			// once. The ouch sound waits for the press that follows.
			Drop (300 + 300 * k, 300, inj.ObjectBeginDrag, inj.ObjectPointerUp);
			Assert.Same (brow.painBrow, brow.browImage.sprite);
			Assert.False (spots [k].GetComponent<InjectionCollider> ().hint);
			Assert.False (Logged ("Sound: ouch"));
			inj.ObjectPointerDown ();
			Assert.True (Logged ("Sound: ouch"));
			// Clearing the log makes the second round's "no ouch yet" check start fresh.
			Host.Log.Clear ();
			// 7.5 s after the press the gum spot is expected gone.
			Host.Run (7.5f);
			Assert.False (spots [k]);
			// The first injection gives the tool back; the second ends its turn.
			Assert.Equal (k == 1, NextDone (m));
			Assert.Equal (k == 0, inj.GetComponent<TweenScale> ().enabled);
		}
		// Once both injections are done, the brow is expected back to normal.
		Assert.Same (brow.normalBrow, brow.browImage.sprite);
	}

	// A hole's inner view: the filling runs when it opens.
	static GameObject InnerView (string name, GameObject drill, GameObject hole) {
		// The view is returned hidden. Its filling knows both its hole and the drill, and its
		// popup and inner-view parent are the view itself.
		var view = Make (name);
		var fill = Make ("Filling", view, typeof (Image), typeof (TeethFillingAnim)).GetComponent<TeethFillingAnim> ();
		fill.popupParent = fill.parentInnveViewTeeth = view;
		fill.transparent = Make ("Transparent");
		fill.trayParent = Make ("InnerTray", view);
		fill.teethHole = hole;
		fill.teethHoleRemoveToolGO = drill;
		return Off (view);
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void D12_TwoHolesDrilledAndFilled (bool career) {
		// Set before the scene is made; Finished reads the same stored value at the end.
		MyUtils.SetBool (MyConstants.CAREER_MODE, career);
		var drill = Tool<TeethHoleRemoveTool> ("Drill");
		var m = DentistScene (drill);
		drill.stationaryParent = m.trayParent;
		drill.moveableParent = Make ("Moveable");
		drill.moveableSprite = new [] { new Sprite (), new Sprite () };
		drill.stationarySprite = new [] { new Sprite (), new Sprite () };
		drill.finishParticle = Make ("Finish");
		drill.hintParent = Make ("Hints");
		drill.hint1 = Make ("Hint1", drill.hintParent);
		drill.hint2 = Make ("Hint2", drill.hintParent);
		var holes = new GameObject[2];
		for (int k = 0; k < 2; k++) {
			// Holes named "1" and "2" at (300, 300) and (600, 300), each with an Inside child. The
			// left view belongs to hole 1 and the right view to hole 2.
			holes [k] = Spot ((k + 1).ToString (), "BlackHoleCollider", 300 + 300 * k, 300);
			Make ("Inside", holes [k]);
		}
		drill.leftInnerViewTeeth = InnerView ("LeftView", drill.gameObject, holes [0]);
		drill.rightInnerViewTeeth = InnerView ("RightView", drill.gameObject, holes [1]);
		var views = new [] { drill.leftInnerViewTeeth, drill.rightInnerViewTeeth };

		Host.Run (1.1f);
		var tween = drill.GetComponent<TweenScale> ();
		Vector2 o = drill.GetComponent<BoxCollider2D> ().offset;
		for (int k = 0; k < 2; k++) {
			// The drill's collider offset is taken off the drop point, so that with the drill at
			// the mouse its collider's centre falls on the hole.
			Drop (300 + 300 * k - o.x, 300 - o.y, drill.ObjectBeginDrag, drill.ObjectPointerUp);
			Assert.False (views [k].activeSelf);
			// The hole's view is expected to open after 3.7 s. After 7.2 more s, both view and
			// hole are gone.
			Host.Run (3.7f);
			Assert.True (views [k].activeSelf);
			Host.Run (7.2f);
			Assert.False (views [k] || holes [k]);
			// The first hole gives the drill back; the second ends its turn.
			Assert.Equal (k == 0, tween.enabled);
			// After hole 2, plain play expects barNew to replace bar1 and After to get the turn,
			// while career play expects the ad at once.
			Assert.Equal (k == 1 && !career, m.barNew.activeSelf && !m.bar1.activeSelf);
			Assert.Equal (k == 1 && !career, NextDone (m));
			Assert.Equal (k == 1 && career, Logged ("Ad: SHOW_UNITY"));
		}
		// 2.1 s later, Finished expects the career popup in career mode and nothing in plain mode.
		Host.Run (2.1f);
		Finished (m, career);
	}

	[Fact]
	public void D13_MedicineKillsBothBacteriaThenCapsuleFills () {
		// The tray is at the root at (0, -300), so the capsule's local and world places match
		// there.
		var tray = At (Make ("MedicineTray"), 0, -300);
		var capsule = Tool<Capsule> ("Capsule", tray);
		capsule.moveableParent = Make ("Moveable");
		capsule.stationaryParent = tray;
		capsule.teethFillingAnimGO = Off (Make ("ToothFilling"));
		capsule.hint = Make ("CapsuleHint");
		var meds = new Medicine[2];
		for (int k = 0; k < 2; k++) {
			// The two medicines sit on the tray at x 200 and -200; each owns a bacteria object and
			// knows the capsule.
			meds [k] = Tool<Medicine> ("Medicine" + k, tray, 200 - 400 * k);
			meds [k].moveableParent = capsule.moveableParent;
			meds [k].stationaryParent = tray;
			meds [k].hint = Make ("MedicineHint" + k);
			meds [k].capsuleGO = capsule.gameObject;
			meds [k].bacteriaGO = Make ("Bacteria" + k, null, typeof (Image), typeof (Animator), typeof (TweenScale), typeof (TweenRotation));
		}
		Spot ("Tooth", "MedicineCollider", 0, 0, null, typeof (MedicineCollider));

		Host.Frame ();
		// The mouse stays at (4, 467) for every gesture below.
		Host.SetMouse (4, 467);
		for (int k = 0; k < 2; k++) {
			// The capsule stays on the tray until both bacteria are killed.
			capsule.ObjectBeginDrag (); capsule.ObjectDrag ();
			Assert.Equal (new Vector3 (0, -300, 0), capsule.transform.position);
			capsule.ObjectPointerUp ();
			// 4.2 s after each medicine's drop, both its bacteria and the medicine itself are
			// expected gone.
			meds [k].ObjectBeginDrag (); Host.Frame (); meds [k].ObjectPointerUp ();
			Host.Run (4.2f);
			Assert.False (meds [k].bacteriaGO || meds [k]);
		}
		// With both bacteria gone, the capsule drop shows the filling after 2.8 s, and the capsule
		// is gone 2.2 s after that.
		capsule.ObjectBeginDrag (); Host.Frame (); capsule.ObjectPointerUp ();
		Assert.False (capsule.teethFillingAnimGO.activeSelf);
		Host.Run (2.8f);
		Assert.True (capsule.teethFillingAnimGO.activeSelf);
		Host.Run (2.2f);
		Assert.False (capsule);
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void D14_MicroscopeTongueViewFourGerms (bool career) {
		MyUtils.SetBool (MyConstants.CAREER_MODE, career);
		var scope = Tool<MicroscopeTool> ("Microscope");
		var m = DentistScene (scope);
		scope.stationaryParent = m.trayParent;
		scope.moveableParent = Make ("Moveable");
		scope.hint = Make ("Hint");
		scope.bgTongueScreen = Make ("BgTongue");
		scope.panelTongueScreen = Make ("TongueScreen");
		var screen = scope.panelTongueScreen.AddComponent<TongueScreenManager> ();
		screen.bgTongue = scope.bgTongueScreen;
		screen.tongueScreenPanel = scope.panelTongueScreen;
		var germs = new GameObject[4];
		for (int k = 0; k < 4; k++) {
			// Four germs under the tongue panel, each with both germ scripts and a Glow child; the
			// panel is hidden only after they are made.
			germs [k] = Make ("Germ" + k, scope.panelTongueScreen, typeof (Image), typeof (Animator), typeof (TongueBacteria), typeof (BacteriaAnimation));
			Make ("Glow", germs [k]);
		}
		Off (scope.panelTongueScreen);
		Spot ("Tongue", "MicroscopeCollider", 400, 300);

		Host.Run (1.1f);
		// Dropping on the tongue spot opens the panel at once.
		Drop (400, 300, scope.ObjectBeginDrag, scope.ObjectPointerUp);
		Assert.True (scope.panelTongueScreen.activeSelf);
		Host.Run (0.5f);
		// Each germ is pressed through both of its scripts. Until the fourth, the screen stays
		// open with no turn passed and no ad.
		for (int k = 0; k < 4; k++) {
			Assert.True (scope.panelTongueScreen.activeSelf && scope.bgTongueScreen.activeSelf);
			Assert.False (NextDone (m) || Logged ("Ad: SHOW_UNITY"));
			germs [k].GetComponent<TongueBacteria> ().ObjectPointerDown ();
			germs [k].GetComponent<BacteriaAnimation> ().ObjectPointerDown ();
			Host.Run (2f);
		}
		// After the fourth germ the screen closes; plain play passes the turn at once, and 2.5 s
		// later Finished checks the mode's result.
		Assert.False (scope.panelTongueScreen.activeSelf || scope.bgTongueScreen.activeSelf);
		Assert.Equal (!career, NextDone (m));
		Host.Run (2.5f);
		Finished (m, career);
	}

	[Fact]
	public void D15_TeethPuzzleEightPiecesThenBar3 () {
		var tool = Tool<TeethPuzzleTool> ("TeethPuzzleTool");
		var m = DentistScene (tool);
		tool.stationaryParent = m.trayParent;
		tool.moveableParent = Make ("Moveable");
		tool.hint = Make ("Hint");
		// The panel is its own popup, and every place and piece is its child, so their local
		// places can be compared directly.
		var panel = tool.teethPuzzlePanel = Make ("PuzzlePanel", null, typeof (PuzzleManager));
		var puzzle = panel.GetComponent<PuzzleManager> ();
		puzzle.popUp = panel;
		puzzle.filledImageGO = Make ("Filled", panel, typeof (Image));
		var pieces = new PuzzleSmall[8];
		var bigs = new GameObject[8];
		// Place k sits at x -350 + 100k on y 200, and piece k at the same x on y -200, e.g. place
		// 3 at (-50, 200) and piece 3 at (-50, -200).
		for (int k = 0; k < 8; k++) {
			bigs [k] = Spot ("P" + k, "PuzzleBig", -350 + 100 * k, 200, panel);
			pieces [k] = Tool<PuzzleSmall> ("P" + k, panel, -350 + 100 * k, -200);
			pieces [k].spriteNumber = k.ToString ();
			pieces [k].puzzleManagerGO = panel;
		}
		Off (panel);
		Spot ("Teeth", "TeethPuzzleCollider", 400, 300);

		Host.Run (1.1f);
		// Opening the puzzle is expected to pass the turn to After within 0.6 s, before any piece
		// is placed.
		Drop (400, 300, tool.ObjectBeginDrag, tool.ObjectPointerUp);
		Assert.True (panel.activeSelf);
		Host.Run (0.6f);
		Assert.True (NextDone (m));

		// A piece dropped on another piece's place does not attach and goes back.
		Drop (-250, 200, pieces [0].ObjectBeginDrag, pieces [0].ObjectPointerUp);
		Host.Run (0.7f);
		Assert.True (bigs [1].GetComponent<BoxCollider2D> ().enabled);
		Assert.Equal (new Vector3 (-350, -200, 0), pieces [0].transform.localPosition);

		for (int k = 0; k < 8; k++) {
			Assert.False (m.bar3.activeSelf);
			// Each piece dropped on its own place is expected to turn that place's collider off
			// and take its exact local place.
			Drop (-350 + 100 * k, 200, pieces [k].ObjectBeginDrag, pieces [k].ObjectPointerUp);
			Host.Run (0.7f);
			Assert.False (bigs [k].GetComponent<BoxCollider2D> ().enabled);
			Assert.Equal (bigs [k].transform.localPosition, pieces [k].transform.localPosition);
		}
		// bar3 replaces bar1 and the puzzle closes 5 s after the last piece.
		Host.Run (5f);
		Assert.True (m.bar3.activeSelf && !m.bar1.activeSelf);
		Assert.False (panel.activeSelf);
	}

	[Fact]
	public void D16_BracesCreamTwiceBracesTwiceTeethStraighten () {
		var cream = Tool<BracesCreamTool> ("BracesCreamTool");
		var braces = Tool<BracesTool> ("BracesTool");
		var m = DentistScene (cream, braces);
		cream.stationaryParent = braces.stationaryParent = m.trayParent;
		cream.moveableParent = braces.moveableParent = Make ("Moveable");
		cream.finishParticle = braces.finishParticle = Off (Make ("Finish"));
		cream.hintParent1 = braces.hintParent1 = Make ("Hint1");
		cream.hintParent2 = braces.hintParent2 = Make ("Hint2");
		var spots = new BracesCollider[2];
		for (int k = 0; k < 2; k++) {
			// Spot k holds a cream spot and a braces spot at the same point, x 300 or 600 on y
			// 300. Its braces know the cream image they need.
			var c = Spot ("Cream" + k, "BracesCreamCollider", 300 + 300 * k, 300, null, typeof (BracesCreamCollider)).GetComponent<BracesCreamCollider> ();
			c.creamImageGO = Make ("CreamImage" + k, null, typeof (Image));
			c.hint = Make ("CreamHint" + k);
			var b = spots [k] = Spot ("Brace" + k, "BracesCollider", 300 + 300 * k, 300, null, typeof (BracesCollider)).GetComponent<BracesCollider> ();
			b.bracesCreamGO = c.creamImageGO;
			b.bracesImageGO = Make ("BracesImage" + k);
			b.hint = Make ("BracesHint" + k);
			// Tooth k starts at (50k, 20) turned 15 degrees; correctPos (50k, 0) is where the
			// braces should bring it.
			b.teethToCorrect = At (Make ("Tooth" + k), 50 * k, 20);
			b.teethToCorrect.transform.localEulerAngles = new Vector3 (0, 0, 15);
			b.correctPos = new Vector3 (50 * k, 0, 0);
			b.timer = Make ("Timer" + k, null, typeof (Image), typeof (BracesTimer));
			b.timer.GetComponent<BracesTimer> ().parent = Make ("TimerParent" + k);
			Off (b.timer);
		}

		Host.Run (1.1f);
		for (int k = 0; k < 2; k++) {
			// Both cream drops happen on turn 1, the cream's place in the list. Turn 2, the
			// braces, only comes 2.1 s after the second.
			Drop (300 + 300 * k, 300, cream.ObjectBeginDrag, cream.ObjectPointerUp);
			Host.Run (3.3f);
			Assert.Equal (1, m.currentSelectedTool);
		}
		Host.Run (2.1f);
		Assert.Equal (2, m.currentSelectedTool);
		for (int k = 0; k < 2; k++) {
			Drop (300 + 300 * k, 285, braces.ObjectBeginDrag, braces.ObjectPointerUp);
			// Each braces drop shows that spot's timer at once.
			Assert.True (spots [k].timer.activeSelf);
			Host.Run (2.7f);
			// The first braces give the tool back; the second end the treatment.
			Assert.Equal (2, m.currentSelectedTool);
			Assert.False (Logged ("Ad: SHOW_UNITY"));
		}
		// 4.2 s after the second braces, the turn is expected at After and the game finished. Both
		// teeth should be at correctPos with a z turn of 0 to three decimals.
		Host.Run (4.2f);
		Assert.True (NextDone (m));
		Finished (m, true);
		foreach (BracesCollider b in spots) {
			Assert.Equal (b.correctPos, b.teethToCorrect.transform.localPosition);
			Assert.Equal (0f, b.teethToCorrect.transform.localEulerAngles.z, 3);
		}
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void D17_ToothPutBackInPlace (bool career) {
		MyUtils.SetBool (MyConstants.CAREER_MODE, career);
		// No tools are given, so the turn list is only Before and After.
		var m = DentistScene ();
		var place = Spot ("ToothPlace", "TeethAttach", 300, 300, null, typeof (Image), typeof (TeethAttach));
		// The place's image starts off. The drop is expected to swap it on and turn the tooth's
		// own image off.
		place.GetComponent<Image> ().enabled = false;
		var attach = place.GetComponent<TeethAttach> ();
		attach.tray = Make ("ToothTray");
		var tooth = Tool<TeethAttachBack> ("5Teeth", attach.tray, -300, -200);

		Host.Run (1.1f);
		Drop (300, 300, tooth.ObjectBeginDrag, tooth.ObjectPointerUp);
		Assert.True (place.GetComponent<Image> ().enabled);
		Assert.False (tooth.GetComponent<Image> ().enabled);
		// The tooth tray is expected out at (-615, 0) and turn 2 reached by 2 s, with Finished
		// checked 1 s later.
		Host.Run (2f);
		Assert.Equal (new Vector3 (-615, 0, 0), attach.tray.transform.localPosition);
		Assert.Equal (2, m.currentSelectedTool);
		Host.Run (1f);
		Finished (m, career);
	}

	[Fact]
	public void D18_ToothpasteMixedInBowlEnablesBrush () {
		var panel = Make ("ToothPastePanel");
		var bowl = Spot ("Bowl", "Untagged", 0, 0, panel);
		// Widened to 100 x 100 around the panel's centre, where every shelf item is dropped.
		bowl.GetComponent<BoxCollider2D> ().size = new Vector2 (100, 100);
		var mix = bowl.AddComponent<BowlCollider> ();
		var bar = Make ("Bar", panel, typeof (Bar_Script)).GetComponent<Bar_Script> ();
		var shelf = Make ("Shelf", panel);
		// The honey shelf at (-300, -200) holds the stick, which carries the bowl image and
		// particles. The bowl image and the bar are tagged "Honey".
		var honeyShelf = At (Make ("Honey_Shelf", shelf, typeof (MoveObjects_Script)), -300, -200);
		var items = new List<GameObject> { honeyShelf };
		bar.honey_stick = Make ("Honey_Stick", honeyShelf, typeof (Image), typeof (BoxCollider2D));
		bar.honey_bowl = Make ("HoneyBowl", bar.honey_stick, typeof (Image));
		Make ("HoneyParticles", bar.honey_stick, typeof (ParticleSystem));
		bar.honey_bar = Make ("HoneyBar", null, typeof (Image));
		bar.honey_shelf = honeyShelf;
		bar.honey_bowl.tag = bar.honey_bar.tag = "Honey";
		// The other shelves sit at x -150, 0 and 150, as items.Count is 1, 2, then 3. Each starts
		// with its collider off and remembers its place. Its bar and bowl images are tagged with
		// the name's part before "_", e.g. "Tomato".
		foreach (string name in new [] { "Tomato_Shelf", "Cucumber_shelf", "Carrot_Shelf" }) {
			string color = name.Split ('_') [0];
			var item = At (Make (name, shelf, typeof (BoxCollider2D), typeof (MoveObjects_Script)), -300 + 150 * items.Count, -200);
			item.GetComponent<BoxCollider2D> ().enabled = false;
			item.GetComponent<MoveObjects_Script> ().returnPosition = item.transform.localPosition;
			Make (color + "Bar", item, typeof (Image)).tag = Make (color + "Bowl", item, typeof (Image)).tag = color;
			Make (color + "Particles", item, typeof (ParticleSystem));
			items.Add (item);
		}
		foreach (GameObject item in items) {
			item.tag = "ShelfObjects";
			item.GetComponent<MoveObjects_Script> ().bowl = bowl;
		}
		var brush = Tool<TeethBrushTool> ("TeethBrushTool");
		var stick = Make ("BowlStick", bowl, typeof (Animator), typeof (TweenScale), typeof (BowlStick)).GetComponent<BowlStick> ();
		// The stick's pulse and animation start off; the mixing steps are expected to turn the
		// pulse on.
		stick.GetComponent<TweenScale> ().enabled = stick.GetComponent<Animator> ().enabled = false;
		stick.pasteGO = Make ("Paste", bowl, typeof (Image));
		stick.parent = stick.toothPastePanel = panel;
		stick.teethBrushGO = brush.gameObject;
		mix.bar = bar.gameObject;
		mix.shelf_object = mix.Honey_Shelf = honeyShelf;
		mix.newParent = Make ("BowlPlace", panel);
		mix.bowlStickGO = stick.gameObject;

		Host.Frame ();
		// FindAll runs once before any drop. It picks the honey shelf plus any shelf whose
		// collider is already on after the first frame, so later changes do not add items.
		foreach (GameObject item in items.FindAll (i => i == honeyShelf || i.GetComponent<BoxCollider2D> ().enabled)) {
			var move = item.GetComponent<MoveObjects_Script> ();
			// Each item is dragged onto the bowl centre at (0, 0) and released, with 3 s of frames
			// after each.
			Drop (0, 0, () => { move.BeginDrag (); move.Drag (); }, move.EndDrag);
			Host.Run (3f);
		}
		// Once mixed, the bowl is expected under BowlPlace with the stick pulsing, and the brush
		// still locked.
		Assert.Same (mix.newParent.transform, bowl.transform.parent);
		Assert.True (stick.GetComponent<TweenScale> ().enabled);
		Assert.False (brush.canMove);
		// About 10 s after the stick is pressed, the paste is fully shown and the brush unlocked
		// and pulsing; 1.5 s later the panel closes.
		stick.ObjectPointerDown ();
		Host.Run (10.1f);
		Assert.Equal (1f, stick.pasteGO.GetComponent<Image> ().canvasRenderer.GetAlpha ());
		Assert.True (brush.canMove && brush.GetComponent<TweenScale> ().enabled);
		Host.Run (1.5f);
		Assert.False (panel.activeSelf);
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Error"));
	}
}
