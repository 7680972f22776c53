/*
 * Builds the first part of the dentist scene by hand and plays its tools through pointer handlers
 * called directly. Tool puts a tool on the shared tool tray and fills its public fields by
 * reflection. Target and DirtTray make trigger areas, and Dentist makes the manager with
 * characters, bars, popups and the water and oxygen side tools. Each test makes its tools before
 * Dentist, so they join the tray first. It then moves the mouse with At, runs frames through Host
 * and checks positions, active flags, pulses and logged sounds or ads. Ends checks the usual close
 * of a turn: a final popup, or the next tool pulsing.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DentistPart1Tests : SceneTest {

	/// <summary>
	/// Set only by Dentist, so a test reads these after calling it; water and cylinder are made
	/// there on the same tray as the test's own tools.
	/// </summary>
	GameplayMainManager gm;
	WaterMouthTool water;
	CylinderOxygenTool cylinder;
	/// <summary>
	/// Made in the constructor, once per test: every Tool is parented to toolTray, and mover is
	/// handed to any field named moveableParent.
	/// </summary>
	readonly GameObject toolTray, mover;

	public DentistPart1Tests () {
		toolTray = Make ("ToolTray");
		mover = Make ("Moveable");
	}


	/// <summary>
	/// Only the name is set, so that a played clip can be matched in Host.Log as "Sound: " plus
	/// that name, as D1 and D7 do.
	/// </summary>
	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	/// <summary>A tool on the tool tray at (x, -300): image, pulse, collider off until dragged. As the scene
	/// would, its object fields hold the tool tray (stationaryParent), the moveable parent, or an
	/// object of their own (hidden); its component fields, the tool's own components; a Vector3, its place.</summary>
	T Tool<T> (string name, float x = 0f) where T : MonoBehaviour {
		// The image, TweenScale and BoxCollider2D sit on the tool's own object, so the component
		// fields filled below find them with GetComponent.
		GameObject go = Make (name, toolTray, typeof (Image), typeof (TweenScale), typeof (BoxCollider2D));
		go.transform.localPosition = new Vector3 (x, -300, 0);
		// The pulse is set up but left off: Pulses reads its enabled flag to see whose turn it is.
		// The collider stays off until a drag, which ToolDroppedAwayGoesBackAndCanBeUsedAgain
		// checks both ways.
		go.GetComponent<TweenScale> ().style = UITweener.Style.PingPong;
		go.GetComponent<TweenScale> ().enabled = false;
		go.GetComponent<BoxCollider2D> ().enabled = false;
		T tool = go.AddComponent<T> ();
		// Visits the public fields of T. A GameObject field whose name starts with "stationaryPar"
		// gets the tray, one named moveableParent gets mover, and any other gets a new hidden
		// object named like "Cylinder.oxygenParticles". A Vector3 field gets the tool's start
		// place, e.g. (650, -300, 0) for the cylinder.
		foreach (FieldInfo f in typeof (T).GetFields ()) {
			if (f.FieldType == typeof (GameObject))
				f.SetValue (tool, f.Name.StartsWith ("stationaryPar") ? toolTray : f.Name == "moveableParent" ? mover : Hidden (name + "." + f.Name));
			else if (f.FieldType.IsSubclassOf (typeof (Component)))
				f.SetValue (tool, go.GetComponent (f.FieldType));
			else if (f.FieldType == typeof (Vector3))
				f.SetValue (tool, go.transform.localPosition);
		}
		return tool;
	}

	/// <summary>A trigger area of 100 x 100 at (x, y).</summary>
	static GameObject Target (string name, string tag, float x, float y, params Type[] types) {
		// Made at the root, so x and y are also its world place. The centered 100 x 100 box spans
		// x - 50 to x + 50 and y - 50 to y + 50; (150, 150) lies inside the area at (150, 150) but
		// (150, 0) does not.
		GameObject go = Make (name, null, types);
		go.tag = tag;
		go.transform.localPosition = new Vector3 (x, y, 0);
		var box = go.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (100, 100);
		box.isTrigger = true;
		return go;
	}

	/// <summary>A dirt tray that slides in from (-615, 0) to (-400, 0) when its tween is enabled.</summary>
	static GameObject DirtTray (string tag) {
		// Starts at the slide's from point, off to the side at (-615, 0). Dirt is dragged to
		// (-400, 0), the end of the slide, and D4 expects the tray back at (-615, 0) once the tool
		// is done.
		GameObject go = Target ("Tray", tag, -615, 0, typeof (TweenPosition));
		var slide = go.GetComponent<TweenPosition> ();
		slide.from = new Vector3 (-615, 0, 0);
		slide.to = new Vector3 (-400, 0, 0);
		slide.enabled = false;
		return go;
	}

	/// <summary>The dentist scene: manager, characters, bars, popups, side tools, eyebrow.</summary>
	void Dentist (bool career, params Component[] bottom) {
		MyUtils.SetBool (MyConstants.CAREER_MODE, career);
		// With CHARACTER_INT 2, D1 expects the child at index 1 of Characters to be shown; the
		// loop below makes four hidden characters so that index exists.
		MyConstants.CHARACTER_INT = 2;
		gm = Make<GameplayMainManager> ("Manager");
		// The tools passed in, in order, are the turn order; with none passed, as in D6 and D9,
		// the list is empty.
		gm.bottomTools = bottom.Select (c => c.gameObject).ToArray ();
		gm.allCharacterParent = Make ("Characters").transform;
		for (int i = 1; i <= 4; i++) Hidden ("Character" + i, gm.allCharacterParent.gameObject);
		gm.trayParent = Make ("TrayParent");
		gm.bar1 = Make ("Bar1");
		gm.bar2 = Hidden ("Bar2");
		gm.bar3 = Hidden ("Bar3");
		gm.barNew = Hidden ("BarNew");
		gm.finalDonePopUp = Hidden ("FinalPopup");
		gm.careerModePopup = Hidden ("CareerPopup");
		gm.particle = Make ("Particle", null, typeof (ParticleSystem));
		gm.gumInjuryPopup = Hidden ("GumPopup");
		gm._tweenInjuryPopup = gm.gumInjuryPopup.AddComponent<TweenScale> ();
		gm.bottomToolInjury = Hidden ("InjuryTools");
		gm.bg = Make ("Bg");
		gm.characterParent = Make ("CharacterParent");
		// Each side tool sits on the tray at the same x as its trigger (500 and 650) and 500
		// lower, at y -300. Putting the mouse at (500, 200) or (650, 200) therefore hits the
		// trigger, and the tool's home is easy to check afterwards.
		gm.mouthWaterGO = Target ("MouthWater", "MouthWaterCollider", 500, 200);
		water = Tool<WaterMouthTool> ("Water", 500);
		water.mouthWaterGO = gm.mouthWaterGO;
		Target ("Oxygen", "OxygenCylinderCollider", 650, 200);
		cylinder = Tool<CylinderOxygenTool> ("Cylinder", 650);
		Make<CharacterEyebrow> ("Eyebrow").browImage = Make<Image> ("Brow");
	}

	/// <summary>
	/// The mouse is set before the handler runs, so the handler sees that point; one frame then
	/// runs so triggers and tweens can react before the next step.
	/// </summary>
	static void At (float x, float y, Action handler) {
		Host.SetMouse (x, y);
		handler ();
		Host.Frame ();
	}

	static bool Pulses (Component tool) { return tool.GetComponent<TweenScale> ().enabled; }

	/// <summary>Once the tool is done: the next tool pulses, or the game is finished.</summary>
	void Ends (bool finished, Component next) {
		// 4.5 s lets the tool's closing steps run out. The two checks expect opposite outcomes:
		// either a popup is open and the next tool does not pulse, or the next tool pulses.
		Host.Run (4.5f);
		Assert.Equal (finished, gm.careerModePopup.activeSelf || gm.finalDonePopUp.activeSelf);
		Assert.Equal (!finished, Pulses (next));
	}

	[Fact]
	public void D1_TreatmentFlow () {
		var spray = Tool<SprayTool> ("Spray");
		var brush = Tool<TeethBrushTool> ("Brush", 200);
		Dentist (false, spray, brush);
		Host.Frame ();
		Assert.True (gm.allCharacterParent.GetChild (1).gameObject.activeSelf);
		// Expects the first tool's pulse to start between 0.9 and 1.1 s in, not on the first
		// frame.
		Host.Run (0.9f);
		Assert.False (Pulses (spray));
		Host.Run (0.2f);
		Assert.True (Pulses (spray));
		// Walks the bars in order bar1, barNew, bar2, bar3, each step expected to show one bar and
		// hide the one before.
		gm.ActivateBarNew ();
		Assert.True (gm.barNew.activeSelf && !gm.bar1.activeSelf);
		gm.BarNewCompleted ();
		Assert.True (gm.bar2.activeSelf && !gm.barNew.activeSelf);
		gm.ActivateBar3 ();
		Assert.True (gm.bar3.activeSelf && !gm.bar2.activeSelf);
		// Zooming in scales both background and characters to 1.2 within 0.3 s; zooming out brings
		// the characters back to one in the same time.
		gm.ZoomInMouth ();
		Host.Run (0.3f);
		Assert.Equal (new Vector3 (1.2f, 1.2f, 1.2f), gm.bg.transform.localScale);
		Assert.Equal (new Vector3 (1.2f, 1.2f, 1.2f), gm.characterParent.transform.localScale);
		gm.ZoomOutMouth ();
		Host.Run (0.3f);
		Assert.Equal (Vector3.one, gm.characterParent.transform.localScale);
		gm.disableSideToolRaycasts ();
		Assert.False (water.GetComponent<Image> ().raycastTarget || cylinder.GetComponent<Image> ().raycastTarget);
		gm.enableSideToolRaycasts ();
		Assert.True (water.GetComponent<Image> ().raycastTarget && cylinder.GetComponent<Image> ().raycastTarget);
		// Opening the popup shows its injury tools too; 1.1 s after closing, both are expected
		// hidden again.
		gm.EnableGumInjuryPopup ();
		Assert.True (gm.gumInjuryPopup.activeSelf && gm.bottomToolInjury.activeSelf);
		gm.DisableGumInjuryPopup ();
		Host.Run (1.1f);
		Assert.False (gm.gumInjuryPopup.activeSelf || gm.bottomToolInjury.activeSelf);
		// Closing the popup moved on to the last tool; NextTool there stops.
		Assert.True (Pulses (brush) && !Pulses (spray));
		// Water and Cylinder join the tray after the brush, so this expects the brush to have been
		// moved to the last place among the tray's children.
		Assert.Equal (toolTray.transform.childCount - 1, brush.transform.GetSiblingIndex ());
		gm.NextTool ();
		Host.Frame ();
		Assert.False (Pulses (brush) || Pulses (spray));
		// Calling NextTool past the last tool is expected to stop quietly, with no pulse and
		// nothing logged as an error.
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Error"));
	}

	[Theory, InlineData (false), InlineData (true)]
	public void D1_GameFinishedOpensItsPopupAndUnlocksNextCharacter (bool career) {
		Dentist (career);
		// Given a clip so the "Sound: goodJob" entry can appear in the log when the game finishes.
		SoundController._instance.goodJob = Clip ("goodJob");
		Host.Frame ();
		gm.GameFinished ();
		// Finishing is expected to show the ad, play the sound and unlock character 3 straight
		// away, before any frame runs.
		Assert.True (Logged ("Ad: SHOW_UNITY") && Logged ("Sound: goodJob"));
		Assert.True (MyUtils.GetBool (MyConstants.UNLOCK_CHAR_3));
		// After 1 s the tray is expected to be at y -800 with no popup yet; by 2.1 s only the
		// popup of the current mode is open.
		Host.Run (1f);
		Assert.Equal (-800f, gm.trayParent.transform.localPosition.y);
		Assert.False (gm.finalDonePopUp.activeSelf || gm.careerModePopup.activeSelf);
		Host.Run (1.1f);
		Assert.Equal (!career, gm.finalDonePopUp.activeSelf);
		Assert.Equal (career, gm.careerModePopup.activeSelf);
		Assert.True (gm.particle.GetComponent<ParticleSystem> ().isPlaying);
		// The done button is expected to load "SelectionScreen" within one frame.
		gm.DoneButtonMethod ();
		Host.Frame ();
		Assert.Equal ("SelectionScreen", Scene);
	}

	/// <summary>Three leaves (named 1, 2, 3) at (150..450, 150) and a tray; each leaf is taken to the tray.</summary>
	void PickThree (string leafTag, string trayTag, Action<GameObject> arrange, Action begin, Action drag, Component tool) {
		GameObject tray = DirtTray (trayTag);
		// The three tray leaves start hidden; PickThree's last check expects all three shown after
		// the three drops.
		var dirtTray = tray.AddComponent<LeafDirtTray> ();
		dirtTray.leaf1 = Hidden ("TrayLeaf1", tray);
		dirtTray.leaf2 = Hidden ("TrayLeaf2", tray);
		dirtTray.leaf3 = Hidden ("TrayLeaf3", tray);
		// The leaves sit at x 150, 300 and 450 on y 150, 150 apart, so each 100-wide area holds
		// only its own centre.
		var leaves = new [] { Target ("1", leafTag, 150, 150), Target ("2", leafTag, 300, 150), Target ("3", leafTag, 450, 150) };
		// Runs after the tray and leaves exist, because the callers wire the tray into the tool
		// and call Dentist here.
		arrange (tray);
		Host.Run (1.1f);
		Assert.True (Pulses (tool));
		foreach (GameObject leaf in leaves) {
			// Starts the drag at the leaf, then drags to (-400, 0), the slid-in tray's place.
			// After 3 s the leaf is expected gone, since a destroyed Unity object tests false.
			At (leaf.transform.position.x, 150, begin);
			At (-400, 0, drag);
			Host.Run (3f);
			Assert.False (leaf);
		}
		Assert.True (dirtTray.leaf1.activeSelf && dirtTray.leaf2.activeSelf && dirtTray.leaf3.activeSelf);
	}

	[Theory, InlineData (false), InlineData (true)]
	public void D2_LeafTweezerTakesThreeLeaves (bool career) {
		var tool = Tool<TweezerLeafTool> ("TweezerLeaf");
		var next = Tool<SprayTool> ("Next", 200);
		// The tray must be in the tool's field before Dentist makes the manager, which is why this
		// runs inside arrange.
		PickThree ("LeafCollider", "LeafTrayCollider", tray => {
			tool.leafDirtTrayGO = tray;
			Dentist (career, tool, next);
		}, tool.ObjectBeginDrag, tool.ObjectDrag, tool);
		// In career mode the third leaf is expected to end the game; otherwise the next tool
		// pulses.
		Ends (career, next);
	}

	[Theory, InlineData (true, false), InlineData (false, true), InlineData (false, false)]
	public void D3_WoodTweezerTakesThreeSplinters (bool normal, bool career) {
		var tool = Tool<TweezerWoodTool> ("TweezerWood");
		var next = Tool<SprayTool> ("Next", 200);
		PickThree ("WoodCollider", "WoodTrayCollider", tray => {
			tool.woodDirtTrayGO = tray;
			Dentist (career, tool, next);
			// Set after Dentist but before any frame runs, so it is in place when the leaves are
			// taken.
			MyUtils.SetBool (MyConstants.GAMEPLAY_NORMAL, normal);
		}, tool.ObjectBeginDrag, tool.ObjectDrag, tool);
		// Only the case with neither normal nor career set is expected to finish the game. Normal
		// alone and career alone both expect the next tool to pulse.
		Ends (!normal && !career, next);
	}

	[Theory, InlineData (false, false), InlineData (true, false), InlineData (false, true)]
	public void D4_BlackDirtGoesToTray (bool golden, bool career) {
		var tool = Tool<PlasBlackDirtTool> ("BlackDirtTool");
		tool.blackDirtTrayGO = DirtTray ("BlackDirtTrayCollider");
		var dirtTray = tool.blackDirtTrayGO.AddComponent<BlackDirtTray> ();
		dirtTray.dirt = Hidden ("TrayDirt", dirtTray.gameObject);
		// The dirt at (150, 150) is the only BlackDirtCollider area; the drop at (-400, 0) is the
		// slid-in tray's place.
		GameObject dirt = Target ("Dirt", "BlackDirtCollider", 150, 150);
		Dentist (career, tool);
		MyUtils.SetBool (MyConstants.GAMEPLAY_GOLDENTOOTH, golden);
		Host.Run (1.1f);
		At (150, 150, tool.ObjectBeginDrag);
		At (-400, 0, tool.ObjectDrag);
		Host.Run (1.5f);
		Assert.False (dirt);
		Assert.True (dirtTray.dirt.activeSelf);
		Host.Run (4.5f);
		// Both panels are hidden objects that Tool gave the tool's GameObject fields. Golden-tooth
		// or career play is expected to show the golden tooth panel, and plain play the teeth
		// tray, never both.
		Assert.Equal (golden || career, tool.goldenToothPanel.activeSelf);
		Assert.Equal (!golden && !career, tool.teethTray.activeSelf);
		Assert.Equal (new Vector3 (-615, 0, 0), dirtTray.transform.localPosition);
	}

	[Theory, InlineData (false), InlineData (true)]
	public void D5_BrownStainRemoverFadesEightStains (bool career) {
		var tool = Tool<BrownDirtRemoverTool> ("BrownDirtRemoverTool");
		var next = Tool<SprayTool> ("Next", 200);
		var stains = new BrownDirtCollider[8];
		for (int i = 0; i < 8; i++) {
			// Stains 0 to 3 sit at x 150, 300, 450, 600 on y 150 and stains 4 to 7 at the same x
			// on y 300; stain 5, e.g., is at (300, 300).
			stains [i] = Target ("Stain" + i, "BrownDirtCollider", 150 * (i % 4 + 1), i < 4 ? 150 : 300, typeof (Image), typeof (BrownDirtCollider)).GetComponent<BrownDirtCollider> ();
			stains [i].hint = Make ("StainHint" + i);
			stains [i].brownDirtRemoverToolGO = tool.gameObject;
		}
		Dentist (career, tool, next);
		Host.Run (1.1f);
		// A begin and release at (0, 0), clear of every stain area, is expected to change the
		// tool's sprite to "Gameplay/Tray/6" within 1 s, before any stain is touched.
		At (0, 0, tool.ObjectBeginDrag);
		At (0, 0, tool.ObjectPointerUp);
		Host.Run (1f);
		Assert.Equal ("Gameplay/Tray/6", tool.GetComponent<Image> ().sprite.name);
		// One drag is begun and kept going over all eight stains, with 1 s after each so that
		// stain can fade out fully and lose its hint.
		At (0, 0, tool.ObjectBeginDrag);
		foreach (BrownDirtCollider stain in stains) {
			At (stain.transform.position.x, stain.transform.position.y, tool.ObjectDrag);
			Host.Run (1f);
			Assert.True (stain.GetComponent<Image> ().color.a <= 0f);
			Assert.False (stain.hint.activeSelf);
		}
		// 4.5 s after the eighth stain, career play is expected to finish the game and plain play
		// to make the next tool pulse.
		Ends (career, next);
	}

	[Fact]
	public void D6_ScrapersRemoveDepositsThenBar2 () {
		var green = Tool<GreenDirtTool> ("GreenTool");
		var breaking = Tool<YellowDirtTool2> ("YellowTool2", 200);
		var yellow = Tool<YellowDirtTool> ("YellowTool", 400);
		// Chain of turns: the green scraper hands over to the breaking tool, and the breaking tool
		// and the yellow scraper name each other as partners.
		green.nextTool1 = breaking.gameObject;
		breaking.myPartner = yellow.gameObject;
		yellow.myPartner = breaking.gameObject;
		var deposits = new GreenDirtCollider[6];
		for (int i = 0; i < 6; i++) {
			// Deposits 0 to 2 are tagged GreenDirt on y 150 and 3 to 5 YellowDirt on y 300, each
			// row at x 150, 300 and 450.
			deposits [i] = Target ("Deposit" + i, i < 3 ? "GreenDirt" : "YellowDirt", 150 * (i % 3 + 1), i < 3 ? 150 : 300, typeof (Image), typeof (GreenDirtCollider)).GetComponent<GreenDirtCollider> ();
			deposits [i].hint = Make ("DepositHint" + i);
		}
		// No bottom tools are passed; the scraper chain is wired by hand instead, and yellow ends
		// it on the manager.
		Dentist (false);
		yellow.nextTool = gm.gameObject;
		Host.Run (1.1f);
		// The breaking tool stays locked until the third green deposit, 4 s after each tap; only
		// then is it expected to move and pulse.
		for (int i = 0; i < 3; i++) {
			Assert.False (breaking.canMove);
			At (150 * (i + 1), 150, green.ObjectPointerDown);
			Host.Run (4f);
		}
		Assert.True (breaking.canMove && Pulses (breaking));
		// One tap on the first yellow deposit is expected to retire the breaking tool within 4 s
		// and unlock the yellow scraper.
		At (150, 300, breaking.ObjectPointerDown);
		Assert.False (yellow.canMove);
		Host.Run (4f);
		Assert.False (breaking.gameObject.activeSelf);
		Assert.True (yellow.canMove && Pulses (yellow));
		// bar2 stays hidden until the third yellow deposit is done.
		for (int i = 0; i < 3; i++) {
			Assert.False (gm.bar2.activeSelf);
			At (150 * (i + 1), 300, yellow.ObjectPointerDown);
			Host.Run (4f);
		}
		foreach (GreenDirtCollider deposit in deposits) {
			Assert.Equal (0f, deposit.GetComponent<Image> ().canvasRenderer.GetAlpha ());
			Assert.False (deposit.hint.activeSelf);
		}
		Assert.True (gm.bar2.activeSelf);
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Error"));
	}

	SprayTool Spray (string name, float x = 0f) {
		var tool = Tool<SprayTool> (name, x);
		// Given a particle system of its own, which Tools and D7 use for every spray tool.
		tool.sprayParticle = Make ("SprayParticle", null, typeof (ParticleSystem));
		return tool;
	}

	[Fact]
	public void D7_SprayRemovesTarget () {
		SprayTool tool = Spray ("Spray");
		var next = Tool<SprayTool> ("Next", 200);
		GameObject target = Target ("Germs", "SprayCollider", 150, 150);
		Dentist (false, tool, next);
		SoundController._instance.spray = Clip ("spray");
		Host.Run (1.1f);
		// One begin over the germs and 3.6 s of frames are expected to play the spray sound three
		// times and remove the target.
		At (150, 150, tool.ObjectBeginDrag);
		Host.Run (3.6f);
		Assert.Equal (3, Host.Log.Count (l => l == "Sound: spray"));
		Assert.False (target);
		Ends (false, next);
	}

	[Fact]
	public void D8_BrushingCleansFourTeeth () {
		var brush = Tool<TeethBrushTool> ("Brush");
		var next = Tool<SprayTool> ("Next", 200);
		// The brush's tag is set before the stick and teeth are made.
		brush.tag = "TeethBrush";
		// The stick is parented to the hidden panel that Tool gave the brush's toothPastePanel
		// field, so it only shows when the brush opens that panel.
		var stick = Make ("Stick", brush.toothPastePanel, typeof (Animator), typeof (TweenScale)).AddComponent<BowlStick> ();
		stick.pasteGO = Make ("Paste", brush.toothPastePanel, typeof (Image));
		stick.parent = stick.toothPastePanel = brush.toothPastePanel;
		stick.teethBrushGO = brush.gameObject;
		var teeth = new TeethYellowness[4];
		for (int i = 0; i < 4; i++) {
			// Teeth at x 150, 300, 450, 600 on y 150, each with hidden finish and bubble objects.
			teeth [i] = Target ("Tooth" + i, "TeethYellownessCollider", 150 * (i + 1), 150, typeof (Image), typeof (TeethYellowness)).GetComponent<TeethYellowness> ();
			teeth [i].finishParticle = Hidden ("ToothDone" + i);
			teeth [i].bubbleParticle = Hidden ("Bubbles" + i);
			teeth [i].teethBrushToolGO = brush.gameObject;
		}
		Dentist (false, brush, next);
		Host.Run (1.1f);
		// Pressing the brush opens the paste panel; pressing the stick and 12 s of frames are
		// expected to close it again.
		brush.ObjectPointerDown ();
		Host.Frame ();
		Assert.True (brush.toothPastePanel.activeSelf);
		stick.ObjectPointerDown ();
		Host.Run (12f);
		Assert.False (brush.toothPastePanel.activeSelf);
		At (0, 0, brush.ObjectBeginDrag);
		foreach (TeethYellowness tooth in teeth) {
			float x = tooth.transform.position.x;
			// Each stroke pair moves on the tooth at y 150, then off it at y 0, which is 150 below
			// and outside the 50 half-height, so the brush enters the tooth 21 times.
			for (int k = 0; k < 21; k++) {
				At (x, 150, brush.ObjectDrag);
				At (x, 0, brush.ObjectDrag);
			}
			Host.Run (2f);
		}
		Host.Run (1f);
		// All four teeth are expected gone 1 s after the last one, and the next tool to pulse.
		Assert.All (teeth, t => Assert.False (t));
		Assert.True (Pulses (next));
	}

	[Fact]
	public void D9_SideToolsWaterAndOxygen () {
		Dentist (false);
		Host.Run (1.1f);
		// Starting the water drag at its trigger sets the manager's side-tool flag by the next
		// frame.
		At (500, 200, water.ObjectBeginDrag);
		Host.Frame ();
		Assert.True (gm.sideToolCollide);
		// While water works, a cylinder drag is expected to leave the cylinder at its home (650,
		// -300).
		At (650, 200, cylinder.ObjectBeginDrag);
		Assert.Equal (new Vector3 (650, -300, 0), cylinder.transform.localPosition);
		// The mouth water is expected at scale zero by 6.5 s, the flags clear and water home by
		// 11.5 s, and the scale back to one 31 s later.
		Host.Run (6.5f);
		Assert.Equal (Vector3.zero, gm.mouthWaterGO.transform.localScale);
		Host.Run (5f);
		Assert.False (gm.sideToolCollide || gm.toolSelected);
		Assert.Equal (new Vector3 (500, -300, 0), water.transform.localPosition);
		Host.Run (31f);
		Assert.Equal (Vector3.one, gm.mouthWaterGO.transform.localScale);
		// Once water is done, the cylinder can start: its particles and oxygen sound run, and
		// after 11 more s they stop and it is back home.
		At (650, 200, cylinder.ObjectBeginDrag);
		Host.Run (0.5f);
		Assert.True (gm.sideToolCollide && cylinder.oxygenParticles.activeSelf);
		Assert.True (SoundController._instance._oxygenMask.isPlaying);
		Host.Run (11f);
		Assert.False (gm.sideToolCollide || SoundController._instance._oxygenMask.isPlaying);
		Assert.Equal (new Vector3 (650, -300, 0), cylinder.transform.localPosition);
	}

	/// <summary>The tools of this part, each with the handlers the EventSystem calls: begin, drag, pointer up.</summary>
	(MonoBehaviour tool, Action begin, Action drag, Action up)[] Tools () {
		var leaf = Tool<TweezerLeafTool> ("TweezerLeaf", -600);
		var wood = Tool<TweezerWoodTool> ("TweezerWood", -450);
		var black = Tool<PlasBlackDirtTool> ("BlackDirtTool", -300);
		var brown = Tool<BrownDirtRemoverTool> ("BrownDirtRemoverTool", -150);
		var green = Tool<GreenDirtTool> ("GreenTool", 0);
		var yellow = Tool<YellowDirtTool> ("YellowTool", 150);
		var breaking = Tool<YellowDirtTool2> ("YellowTool2", 300);
		var spray = Spray ("Spray", 800);
		// Green, yellow and breaking tools start with ObjectPointerDown rather than
		// ObjectBeginDrag, so their first handler differs.
		return new (MonoBehaviour, Action, Action, Action)[] {
			(leaf, leaf.ObjectBeginDrag, leaf.ObjectDrag, leaf.ObjectPointerUp),
			(wood, wood.ObjectBeginDrag, wood.ObjectDrag, wood.ObjectPointerUp),
			(black, black.ObjectBeginDrag, black.ObjectDrag, black.ObjectPointerUp),
			(brown, brown.ObjectBeginDrag, brown.ObjectDrag, brown.ObjectPointerUp),
			(green, green.ObjectPointerDown, green.ObjectDrag, green.ObjectPointerUp),
			(yellow, yellow.ObjectPointerDown, yellow.ObjectDrag, yellow.ObjectPointerUp),
			(breaking, breaking.ObjectPointerDown, breaking.ObjectDrag, breaking.ObjectPointerUp),
			(spray, spray.ObjectBeginDrag, spray.ObjectDrag, spray.ObjectPointerUp),
		};
	}

	[Fact]
	public void ToolDroppedAwayGoesBackAndCanBeUsedAgain () {
		var tools = Tools ().ToList ();
		Dentist (false);
		// Water and cylinder are only made by Dentist, so they are added after it.
		tools.Add ((water, water.ObjectBeginDrag, water.ObjectDrag, water.ObjectPointerUp));
		tools.Add ((cylinder, cylinder.ObjectBeginDrag, cylinder.ObjectDrag, cylinder.ObjectPointerUp));
		Host.Frame ();
		foreach (var t in tools) {
			Vector3 home = t.tool.transform.localPosition;
			// SendMessage reaches each tool's EnableTween by name, since the tuple holds the tool
			// only as a MonoBehaviour.
			t.tool.SendMessage ("EnableTween");
			Host.Run (0.5f);
			for (int use = 0; use < 2; use++) {
				// Each tool is used twice, dragged to x 120 then 121. This shows the second drag
				// moves the tool again, exactly to the mouse, with its collider on.
				At (100, 100, t.begin);
				At (120 + use, 150, t.drag);
				Assert.Equal (new Vector2 (120 + use, 150), (Vector2)t.tool.transform.position);
				Assert.True (t.tool.GetComponent<BoxCollider2D> ().enabled);
				// Released at (120 + use, 150), far from the side-tool triggers at y 200 and x 500
				// or 650. Within 1 s the tool is expected back at home on the tray with its
				// collider off.
				t.up ();
				Host.Run (1f);
				Assert.Equal (home, t.tool.transform.localPosition);
				Assert.Same (toolTray.transform, t.tool.transform.parent);
				Assert.False (t.tool.GetComponent<BoxCollider2D> ().enabled);
			}
		}
	}

	[Fact]
	public void WhileASideToolWorksOtherToolsDoNothing () {
		// YellowDirtTool2 never reads sideToolCollide: left out.
		var tools = Tools ().Where (t => !(t.tool is YellowDirtTool2)).ToArray ();
		// The brush is added separately because its check is pressing it, not dragging.
		var brush = Tool<TeethBrushTool> ("Brush", 950);
		Dentist (false);
		Host.Frame ();
		foreach (var t in tools) t.tool.SendMessage ("EnableTween");
		brush.EnableTween ();
		// Starts the water at its trigger so the side-tool flag is on for every gesture below.
		At (500, 200, water.ObjectBeginDrag);
		Host.Frame ();
		Assert.True (gm.sideToolCollide);
		// With the flag on, each begin, drag and release is expected to leave the tool at home
		// with its collider off after one frame.
		foreach (var t in tools) {
			Vector3 home = t.tool.transform.localPosition;
			At (100, 100, t.begin);
			At (120, 150, t.drag);
			t.up ();
			Host.Frame ();
			Assert.Equal (home, t.tool.transform.localPosition);
			Assert.False (t.tool.GetComponent<BoxCollider2D> ().enabled);
		}
		// Pressing the brush is not expected to open its paste panel while the side tool works.
		brush.ObjectPointerDown ();
		Assert.False (brush.toothPastePanel.activeSelf);
	}
}
