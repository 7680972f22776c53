/*
 * Drives each mini-game manager, the career popup and several character animation components
 * through scenes built from Make and Hidden, advancing time with Host and asserting on text,
 * colours, positions, popups and saved preferences. Setup helpers (Catching, Maze, Taps, Cups,
 * Career) create a manager, wire its fields and store its won and lost popups in the shared fields
 * that the tests then check; m1, m3, m4, tablet, target, other and ball are likewise filled by a
 * helper before a test reads them. AssertFlags ties the games together: a win must set exactly the
 * flag of the character stored by Character, and a loss none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests : SceneTest {

	/// <summary>
	/// Order matters: index i holds the flag of character i + 1, as AssertFlags reads it.
	/// </summary>
	static readonly string[] Flags = { MyConstants.EMMA, MyConstants.MARRIE, MyConstants.MASON, MyConstants.JASON };
	/// <summary>
	/// xUnit builds a new instance for each test, so these fields start null every time and hold
	/// only what that test's setup helper put there.
	/// </summary>
	GameObject prefabs, won, lost, target, other, ball;
	MiniGame1Manager m1;
	MiniGame3Manager m3;
	MiniGame4Manager m4;
	Tablet tablet;


	// A prefab: kept under an inactive holder, as an asset is out of the scene.
	GameObject Prefab (string name, string tag, params Type[] types) {
		// The holder is made on the first call and shared by every later prefab of the same test.
		if (prefabs == null) prefabs = Hidden ("Prefabs");
		var go = Make (name, prefabs, types);
		go.tag = tag;
		return go;
	}

	static void Character (int n) { MyUtils.SetInt (MyConstants.SELECTED_CHARACTER, n); }
	/// <summary>
	/// Maps Unity's 0..360 angle to -180..180, e.g. 350 becomes -10, so swings either side of zero
	/// compare as signed numbers.
	/// </summary>
	static float Z (Transform t) { float z = t.localEulerAngles.z; return z > 180 ? z - 360 : z; }

	void Catching (int targetScore) {
		m1 = Make<MiniGame1Manager> ("MiniGame1Manager");
		m1.targetScore = targetScore;
		m1.timeLeftTxt = Make<Text> ("TimeLeft");
		m1.scoreValueTxt = Make<Text> ("Score");
		lost = m1.gameOverPopUp = Hidden ("GameOver");
		won = m1.youWon = Hidden ("YouWon");
		m1.bucket = Make ("Bucket", null, typeof (BoxCollider2D), typeof (Bucket));
		m1.bucket.GetComponent<Bucket> ().Speed = 0.3f;
		// Scaled 20 wide at y -4, this collider lies under every drop point the tests use, so an
		// item that misses the bucket still lands on it.
		Transform bottom = Make ("Bottom", null, typeof (BoxCollider2D), typeof (BottomCollider)).transform;
		bottom.localPosition = new Vector3 (0, -4, 0);
		bottom.localScale = new Vector3 (20, 1, 1);
		// Target and non-target differ only by tag; both carry a Rigidbody2D so that a dropped
		// copy falls.
		target = Prefab ("Candy", "Mini1Target", typeof (Rigidbody2D), typeof (BoxCollider2D));
		other = Prefab ("Spider", "Mini1NotTarget", typeof (Rigidbody2D), typeof (BoxCollider2D));
	}

	static void Drop (GameObject item, float x) {
		// The copy starts at y 2 over the given x, and 1.5 s runs so the fall and its collision
		// finish before the caller asserts.
		UnityEngine.Object.Instantiate (item, new Vector3 (x, 2, 0), Quaternion.identity);
		Host.Run (1.5f);
	}

	void Maze () {
		var m2 = Make<MiniGame2Manager> ("MiniGame2Manager");
		m2.timeLeftTxt = Make<Text> ("TimeLeft");
		lost = m2.gameOver = Hidden ("GameOver");
		won = m2.youWon = Hidden ("YouWon");
		tablet = Make ("Tablet", null, typeof (SpriteRenderer), typeof (Rigidbody2D), typeof (BoxCollider2D), typeof (Tablet)).GetComponent<Tablet> ();
		tablet.Speed = 6;
		// Gravity is off, so the tablet moves only by key input or by a position the test sets.
		tablet.GetComponent<Rigidbody2D> ().gravityScale = 0;
	}

	void Taps (int targetScore) {
		m3 = Make<MiniGame3Manager> ("MiniGame3Manager");
		m3.targetScore = targetScore;
		m3.scoreText = Make<Text> ("Score");
		m3.timeLeftTxt = Make<Text> ("TimeLeft");
		lost = m3.gameOverPopUp = Hidden ("GameOver");
		won = m3.youWonPopup = Hidden ("YouWon");
		m3.objectParent = new [] { Make ("Slot0"), Make ("Slot1"), Make ("Slot2") };
		// Slots sit at x -300, 0 and 300.
		for (int i = 0; i < 3; i++) m3.objectParent [i].transform.localPosition = new Vector3 (300 * i - 300, 0, 0);
		m3.objectToAppear = new [] { Prefab ("Pumpkin", "Mini3_Target", typeof (M3_HiddenObjects)), Prefab ("Ghost", "Mini3_NotTarget", typeof (M3_HiddenObjects)) };
		// Each object reports back to m3 through gameManager; without it a tap would not reach the
		// score.
		foreach (GameObject go in m3.objectToAppear) go.GetComponent<M3_HiddenObjects> ().gameManager = m3.gameObject;
	}

	// Waits for an object with this tag to rise in a slot, taps it and waits until it is gone.
	void Tap (string tag) {
		// Caps the wait at 3600 frames, so the test fails with a message instead of looping when
		// nothing matching rises.
		for (int f = 0; f < 3600; f++) {
			Host.Frame ();
			// Searches the children of all three slots; an object counts as risen once its local y
			// is above -150.
			Transform hit = m3.objectParent.SelectMany (s => s.transform.Cast<Transform> ()).FirstOrDefault (t => t.tag == tag && t.localPosition.y > -150);
			if (hit == null) continue;
			hit.GetComponent<M3_HiddenObjects> ().ObjectPointerDown ();
			Host.Run (0.8f);
			return;
		}
		Assert.Fail ("no " + tag + " popped up");
	}

	void Cups () {
		m4 = Make<MiniGame4Manager> ("MiniGame4Manager");
		m4.glassParent = Make ("Glasses");
		m4.glassParent.transform.localPosition = new Vector3 (0, 200, 0);
		m4._tweenPosGlassParent = m4.glassParent.AddComponent<TweenPosition> ();
		// With from and to equal, the tween holds the glass holder at (0, 200, 0).
		m4._tweenPosGlassParent.from = m4._tweenPosGlassParent.to = new Vector3 (0, 200, 0);
		m4.glass = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			m4.glass [i] = Make ("Cup" + i, m4.glassParent, typeof (Glass));
			m4.glass [i].transform.localPosition = new Vector3 (250 * i - 250, 0, 0);
			m4.glass [i].GetComponent<Glass> ().miniGame4Manager = m4.gameObject;
			// Each cup gets one child image; the ball is found later only by which cup transform
			// becomes its parent.
			Make ("CupImage", m4.glass [i]);
		}
		m4.ballParent = Make ("BallParent");
		ball = m4.ball = Make ("Ball", m4.ballParent);
		// Five lives, one per round; the tests read their colours as the round results.
		m4.lives = Enumerable.Range (0, 5).Select (i => Make<Image> ("Life" + i)).ToArray ();
		m4.rightChoice = Make ("Right");
		m4.wrongChoice = Make ("Wrong");
		lost = m4.gameOverPopUp = Hidden ("GameOver");
		won = m4.youWonPopUp = Hidden ("YouWon");
	}

	Glass Cup (bool right) {
		// Cup(true) returns the cup that is the ball's parent and Cup(false) the first other cup;
		// First throws if none matches.
		return m4.glass.Select (g => g.GetComponent<Glass> ()).First (g => (g.transform == ball.transform.parent) == right);
	}

	// One round per answer: a touch starts it, then the player taps the cup with or without the ball.
	void Play (bool extraTaps, params bool[] answers) {
		// Each round: a one-frame click starts it, canCheck must still be false at 5 s and true by
		// 9.5 s, then the pick is made. With extraTaps, a tap on the right cup at 5 s lands while
		// taps are refused, and a second tap after the pick checks that only one tap per round
		// counts.
		Host.Run (2.1f);
		foreach (bool right in answers) {
			Host.MouseButton (0, true);
			Host.Frame ();
			Host.MouseButton (0, false);
			Host.Run (5f);
			Assert.False (m4.canCheck);
			if (extraTaps) Cup (true).ObjectPointerDown ();
			Host.Run (4.5f);
			Assert.True (m4.canCheck);
			Glass pick = Cup (right), second = Cup (!right);
			pick.ObjectPointerDown ();
			if (extraTaps) second.ObjectPointerDown ();
			Host.Run (3f);
		}
		Host.Run (4f);
	}

	void AssertFlags (int character) {
		// E.g. character 2 expects only the second flag true; 0 expects all four false.
		for (int i = 0; i < 4; i++) Assert.Equal (i + 1 == character, MyUtils.GetBool (Flags [i]));
	}

	[Fact]
	public void MG1_CatchingGame () {
		Character (1);
		Catching (30);
		// Widening the bucket to 11 lets every candy from the spawner land in it, so after 5 s the
		// score reads 30 of 30 in blue.
		m1.bucket.GetComponent<BoxCollider2D> ().size = new Vector2 (11, 1);
		var spawner = Make<ItemSpawner> ("Spawner");
		spawner.transform.localPosition = new Vector3 (0, 4, 0);
		spawner.items = new [] { target };
		Host.Run (1.9f);
		// The timer is empty at 1.9 s and reads 1:00 by 2.5 s, so the countdown starts between the
		// two.
		Assert.Equal ("", m1.timeLeftTxt.text);
		Host.Run (0.6f);
		Assert.Equal ("1:00", m1.timeLeftTxt.text);
		Host.Run (2.5f);
		Assert.Equal ("30 /30", m1.scoreValueTxt.text);
		Assert.Equal (Color.blue, m1.scoreValueTxt.color);
		Host.SetMouse (100, 300);
		Host.MouseButton (0, true);
		Host.Frame ();
		// A 300-pixel drag to the right is expected to leave the bucket at world x 2.5.
		Host.SetMouse (400, 300);
		Host.MouseButton (0, false);
		Host.Run (0.5f);
		Assert.Equal (2.5f, m1.bucket.transform.position.x);
		// Once the target is reached, catching a spider wins, and the bucket is destroyed, which
		// Unity's object test reads as false.
		Drop (other, 2.5f);
		Assert.True (won.activeSelf);
		Assert.False (lost.activeSelf);
		Assert.False (m1.bucket);
		AssertFlags (1);
	}

	[Fact]
	public void MissedTargetCostsTenNeverBelowZero_CaughtNonTargetBelowTargetLoses () {
		Character (1);
		Catching (20);
		// Trace: the bucket sits at x 0, so this candy is caught (10); the next two at 2.5 miss,
		// giving 0 and then staying at 0 instead of -10.
		Drop (target, 0);
		Assert.Equal ("10 /20", m1.scoreValueTxt.text);
		Drop (target, 2.5f);
		Assert.Equal ("0 /20", m1.scoreValueTxt.text);
		Assert.Equal (Color.red, m1.scoreValueTxt.color);
		Drop (target, 2.5f);
		// A missed spider changes nothing; the caught one at x 0 loses because 0 is below 20.
		Drop (other, 2.5f);
		Assert.Equal ("0 /20", m1.scoreValueTxt.text);
		Assert.False (lost.activeSelf);
		Drop (other, 0);
		Assert.True (lost.activeSelf);
		Assert.False (won.activeSelf);
		Assert.False (m1.timeLeftTxt.enabled);
		AssertFlags (0);
	}

	[Theory]
	[InlineData (1, true)]
	[InlineData (1, false)]
	[InlineData (2, false)]
	[InlineData (3, true)]
	[InlineData (3, false)]
	public void TimeOutWinsOrLosesOnTheScore (int game, bool reached) {
		Character (1);
		if (game == 1) Catching (10);
		else if (game == 2) Maze ();
		else Taps (10);
		if (reached && game == 1) Drop (target, 0);
		if (reached && game == 3) Tap ("Mini3_Target");
		// The game ends at 62 s, or 122 s for the maze; subtracting Time.time stops 0.2 s short of
		// that whatever time the drops or taps took, and the next 0.4 s crosses it.
		float end = game == 2 ? 122f : 62f;
		Host.Run (end - 0.2f - Time.time);
		Assert.False (won.activeSelf || lost.activeSelf);
		Host.Run (0.4f);
		Assert.Equal (reached, won.activeSelf);
		Assert.Equal (!reached, lost.activeSelf);
		AssertFlags (reached ? 1 : 0);
	}

	/// <summary>
	/// Yields 16 pairs, every game with every character.
	/// </summary>
	public static IEnumerable<object[]> GamesAndCharacters () {
		for (int game = 1; game <= 4; game++)
			for (int character = 1; character <= 4; character++) yield return new object[] { game, character };
	}

	[Theory]
	[MemberData (nameof (GamesAndCharacters))]
	public void WinStoresTheSelectedCharactersFlag (int game, int character) {
		Character (character);
		if (game == 1) {
			// With target 0, catching a spider is expected to win at once.
			Catching (0);
			Drop (other, 0);
		} else if (game == 2) {
			Maze ();
			// The test expects a tablet placed at local y 27 to win within half a second.
			tablet.transform.localPosition = new Vector3 (0, 27, 0);
			Host.Run (0.5f);
		} else if (game == 3) {
			Taps (0);
			// With target 0, a score of 0 at the 62 s timeout counts as reached.
			Host.Run (62.5f);
		} else {
			Cups ();
			Play (false, true, true, true, true, true);
		}
		Assert.True (won.activeSelf);
		AssertFlags (character);
	}

	[Fact]
	public void MG2_TabletMaze () {
		Character (2);
		Maze ();
		// A trigger tagged PipeCollider at y 3 is expected to turn the tablet red (1, 0, 0) by 0.5
		// s and back to white by 1 s.
		var pipe = Make<BoxCollider2D> ("Pipe");
		pipe.isTrigger = true;
		pipe.tag = "PipeCollider";
		pipe.transform.localPosition = new Vector3 (0, 3, 0);
		var cam = Camera.main;
		cam.gameObject.AddComponent<SmoothCamera2D> ().target = tablet.transform;
		var sprite = tablet.GetComponent<SpriteRenderer> ();
		Host.HoldKey (KeyCode.UpArrow, true);
		Host.Run (0.5f);
		Assert.Equal (new Color (1, 0, 0), sprite.color);
		Host.Run (0.5f);
		Assert.Equal (Color.white, sprite.color);
		Host.Run (0.7f);
		Host.HoldKey (KeyCode.UpArrow, false);
		Host.Run (2f);
		// After release the tablet rests at y 10, and the camera keeps it at the vertical centre
		// of the viewport.
		Assert.Equal (10f, tablet.transform.position.y, 0);
		Assert.Equal (0.5f, cam.WorldToViewportPoint (tablet.transform.position).y, 2);
		Assert.False (won.activeSelf);
		Host.HoldKey (KeyCode.UpArrow, true);
		Host.Run (3f);
		Assert.True (won.activeSelf);
		AssertFlags (2);
		// After a win, the 120 s timeout must not show the lost popup.
		Host.Run (120f);
		Assert.False (lost.activeSelf);
	}

	[Fact]
	public void MG3_TapGame () {
		Character (3);
		Taps (20);
		Host.Run (2.5f);
		Assert.Equal ("1:00", m3.timeLeftTxt.text);
		Tap ("Mini3_Target");
		// Trace: target +10, blue; non-target -10 gives 0, red; a second non-target stays at 0;
		// two more targets give 20.
		Assert.Equal ("10 /180", m3.scoreText.text);
		Assert.Equal (Color.blue, m3.scoreText.color);
		Tap ("Mini3_NotTarget");
		Assert.Equal ("0 /180", m3.scoreText.text);
		Assert.Equal (Color.red, m3.scoreText.color);
		Tap ("Mini3_NotTarget");
		Assert.Equal ("0 /180", m3.scoreText.text);
		Tap ("Mini3_Target");
		Tap ("Mini3_Target");
		Assert.Equal ("20 /180", m3.scoreText.text);
		Host.Run (62.5f - Time.time);
		Assert.True (won.activeSelf);
		AssertFlags (3);
	}

	[Fact]
	public void MG4_Cups () {
		Character (4);
		Cups ();
		Play (false, true, false, true, true, false);
		// Lives take the answers' colours in order: right green, wrong red.
		Assert.Equal (new [] { Color.green, Color.red, Color.green, Color.green, Color.red }, m4.lives.Select (l => l.color));
		Assert.True (won.activeSelf);
		AssertFlags (4);
	}

	[Fact]
	public void CupsAcceptOneTapARound_TwoRightLose () {
		Character (4);
		Cups ();
		// Extra taps don't add points: two rights then three wrongs give two green lives, which is
		// expected to lose.
		Play (true, true, true, false, false, false);
		Assert.Equal (new [] { Color.green, Color.green, Color.red, Color.red, Color.red }, m4.lives.Select (l => l.color));
		Assert.True (lost.activeSelf);
		Assert.False (won.activeSelf);
		AssertFlags (0);
	}

	[Fact]
	public void MG5_NurseRestartAndOk () {
		var story = Make<NurseStory> ("NurseStory");
		GameObject nurse = story.nurse = Make ("Nurse", story.gameObject);
		Host.Run (1.9f);
		// The nurse stays at the origin until 1.9 s; by 2.5 s it is at (384, -363) and the story
		// object is off.
		Assert.Equal (Vector3.zero, nurse.transform.localPosition);
		Host.Run (0.6f);
		Assert.Equal (new Vector3 (384, -363, 0), nurse.transform.localPosition);
		Assert.False (story.gameObject.activeSelf);
		Type[] managers = { typeof (MiniGame1Manager), typeof (MiniGame2Manager), typeof (MiniGame3Manager), typeof (MiniGame4Manager) };
		for (int i = 0; i < 4; i++) {
			// dynamic lets one loop call RestartLevel and GameOverOk on whichever manager type is
			// made; RestartLevel must reload MiniGame-n and GameOverOk the selection screen.
			dynamic manager = Make ("Manager", null, managers [i]).GetComponent (managers [i]);
			manager.RestartLevel ();
			Host.Frame ();
			Assert.Equal ("MiniGame-" + (i + 1), Scene);
			manager = Make ("Manager", null, managers [i]).GetComponent (managers [i]);
			manager.GameOverOk ();
			Host.Frame ();
			Assert.Equal ("SelectionScreen", Scene);
		}
	}

	CareerModePopup Career (int level, int selected) {
		MyUtils.SetInt (MyConstants.CAREER_MODE_LEVEL, level);
		MyUtils.SetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL, selected);
		var popup = Make<CareerModePopup> ("CareerModePopup");
		// Eight levels, each with Label at child 0 and a hidden Tick at child 1, which Ticks
		// reads.
		popup.modes = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			popup.modes [i] = Make ("Level" + (i + 1));
			Make ("Label", popup.modes [i]);
			Hidden ("Tick", popup.modes [i]);
		}
		popup.mainPopup = Make ("MainPopup");
		popup.continueCareerPopup = Make ("ContinuePopup");
		popup.goToHomePopup = Make ("HomePopup");
		// Popups wait at y -1000; showing one is expected to slide it to 0, and closing it to
		// slide it back.
		foreach (GameObject go in new [] { popup.mainPopup, popup.continueCareerPopup, popup.goToHomePopup }) go.transform.localPosition = new Vector3 (0, -1000, 0);
		popup.subPopupBG = Make<Image> ("SubPopupBG");
		popup.subPopupBG.gameObject.SetActive (false);
		// 2.5 s lets the main popup settle at the origin before a test reads it.
		Host.Run (2.5f);
		return popup;
	}

	/// <summary>
	/// Counts the levels whose second child, the tick, is active.
	/// </summary>
	static int Ticks (CareerModePopup popup) { return popup.modes.Count (m => m.transform.GetChild (1).gameObject.activeSelf); }

	[Fact]
	public void K1_CareerProgress () {
		CareerModePopup popup = Career (3, 3);
		Assert.Equal (Vector3.zero, popup.mainPopup.transform.localPosition);
		Assert.Equal (3, Ticks (popup));
		popup.ContinueCareer ();
		Host.Run (0.4f);
		Assert.Equal (0f, popup.continueCareerPopup.transform.localPosition.y);
		Assert.True (popup.subPopupBG.gameObject.activeSelf);
		Assert.Equal (1f, popup.subPopupBG.canvasRenderer.GetAlpha ());
		popup.CloseSubPopup ();
		Host.Run (0.6f);
		Assert.Equal (-1000f, popup.continueCareerPopup.transform.localPosition.y);
		Assert.False (popup.subPopupBG.gameObject.activeSelf);
		popup.GoToHome ();
		Host.Run (0.4f);
		Assert.Equal (0f, popup.goToHomePopup.transform.localPosition.y);
		popup.CloseSubPopup ();
		Host.Run (0.6f);
		Assert.Equal (-1000f, popup.goToHomePopup.transform.localPosition.y);
		popup.Yes_ContinueCareer ();
		Assert.Equal (4, MyUtils.GetInt (MyConstants.CAREER_MODE_LEVEL));
		Assert.Equal (4, MyUtils.GetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL));
		LoadsAfter (1.9f, 0.3f, "GameplayCareerMode_4");
	}

	/// <summary>
	/// Rows: stored level, selected level, which button, expected level and selected level
	/// afterwards, and ticks shown. E.g. 5, 2: selected is below the highest, so level stays 5 and
	/// selected moves to 3; at 8, 8 both stay 8.
	/// </summary>
	[Theory]
	[InlineData (3, 3, true, 4, 4, 3)]
	[InlineData (5, 2, true, 5, 3, 4)]
	[InlineData (5, 2, false, 5, 3, 4)]
	[InlineData (8, 8, true, 8, 8, 8)]
	[InlineData (8, 8, false, 8, 8, 8)]
	public void CareerRaisesLevelOnlyFromTheHighestAndStaysAtEight (int level, int selected, bool home, int newLevel, int newSelected, int ticks) {
		CareerModePopup popup = Career (level, selected);
		Assert.Equal (ticks, Ticks (popup));
		if (home) popup.Yes_GoToHome ();
		else popup.Yes_ContinueCareer ();
		Host.Run (2.2f);
		Assert.Equal (newLevel, MyUtils.GetInt (MyConstants.CAREER_MODE_LEVEL));
		Assert.Equal (newSelected, MyUtils.GetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL));
		// Home leads to SelectionScreen, otherwise to GameplayCareerMode_ plus the new selected
		// level.
		Assert.Equal (home ? "SelectionScreen" : "GameplayCareerMode_" + newSelected, Scene);
	}

	/// <summary>
	/// Adds an index only when it differs from the last one, so the list holds the sequence of
	/// sprite changes, not one entry per frame; sprites outside the array are ignored.
	/// </summary>
	static void Record (List<int> seen, Sprite[] sprites, Sprite sprite) {
		int i = Array.IndexOf (sprites, sprite);
		if (i >= 0 && (seen.Count == 0 || seen [seen.Count - 1] != i)) seen.Add (i);
	}

	[Fact]
	public void A1_FramesAndRotationCycle () {
		// Ten distinct sprites; the expression uses only the first three.
		Sprite[] sprites = Enumerable.Range (0, 10).Select (i => new Sprite ()).ToArray ();
		var body = Make<CharacterAnimation> ("Character");
		body.spriteCharacter = sprites;
		body.imgOfThis = Make<Image> ("CharacterImage");
		GameObject expression = Hidden ("Expression");
		expression.AddComponent<Image> ();
		expression.AddComponent<CharacterExpressionAnim> ().spriteOfExpression = sprites.Take (3).ToArray ();
		expression.SetActive (true);
		var face = Make<FaceRotation> ("Face");
		var frames = new List<int> ();
		var faces = new List<int> ();
		float min = 0, max = 0;
		for (int f = 0; f < 600; f++) {
			Host.Frame ();
			Record (frames, sprites, body.imgOfThis.sprite);
			Record (faces, sprites, expression.GetComponent<Image> ().sprite);
			min = Math.Min (min, Z (face.transform));
			max = Math.Max (max, Z (face.transform));
		}
		// The body runs 0 to 9 and then back and forth; the expression runs 0, 1, 2, 1, 0; the
		// face swings between +10 and -10 degrees.
		Assert.Equal (Enumerable.Range (0, 10), frames.Take (10));
		Assert.Contains ("6543210123456", string.Concat (frames));
		Assert.StartsWith ("0121012101", string.Concat (faces));
		Assert.Equal (10f, max, 1);
		Assert.Equal (-10f, min, 1);
	}

	[Fact]
	public void A2_Expressions () {
		var brow = Make<CharacterEyebrow> ("Eyebrow");
		brow.browImage = Make<Image> ("Brow");
		brow.normalBrow = new Sprite ();
		brow.painBrow = new Sprite ();
		var face = Make<SetExpression> ("Expressions");
		GameObject[] faces = { face.happyGO = Make ("Happy"), face.normalGO = Make ("Normal"), face.painGO = Make ("Pain"), face.painExtreme = Make ("PainExtreme"), face.simpleGO = Make ("Simple") };
		face._tweenBase = Make<TweenScale> ("Base");
		face._faceRotation = Make<FaceRotation> ("Head");
		Host.Run (3f);
		// P and E together give the pain brow and pain face; the pain face lasts past 3.9 s and
		// turns happy by 4.1 s.
		Host.PressKey (KeyCode.P);
		Host.PressKey (KeyCode.E);
		Host.Frame ();
		Assert.Same (brow.painBrow, brow.browImage.sprite);
		Assert.Equal (new [] { false, false, true, false, false }, faces.Select (g => g.activeSelf));
		Host.Run (3.9f);
		Assert.True (face.painGO.activeSelf);
		Host.Run (0.2f);
		Assert.Equal (new [] { true, false, false, false, false }, faces.Select (g => g.activeSelf));
		Host.PressKey (KeyCode.N);
		Host.PressKey (KeyCode.W);
		Host.Frame ();
		Assert.Same (brow.normalBrow, brow.browImage.sprite);
		Assert.Equal (new [] { false, true, false, false, false }, faces.Select (g => g.activeSelf));
		// R shows the simple face; PainExtreme shows its own face and enables the base tween.
		Host.PressKey (KeyCode.R);
		Host.Frame ();
		Assert.Equal (new [] { false, false, false, false, true }, faces.Select (g => g.activeSelf));
		face.PainExtreme ();
		Assert.Equal (new [] { false, false, false, true, false }, faces.Select (g => g.activeSelf));
		Assert.True (face._tweenBase.enabled);
		// After StopFace the head must be back at 0 within 0.6 s and stay there.
		face.StopFace ();
		Host.Run (0.6f);
		Assert.Equal (0f, Z (face._faceRotation.transform), 3);
		Host.Run (5f);
		Assert.Equal (0f, Z (face._faceRotation.transform), 3);
	}

	[Fact]
	public void A3_Spinners () {
		var power = Make<PowerUp> ("PowerUp");
		Make<PowerUp> ("PowerUpBack").reverse = true;
		var spinner = Make<SpinnerController> ("Spinner");
		Transform wheel = (spinner.spinnerGO = Make ("Wheel")).transform;
		Host.Run (1f);
		// After 1 s the PowerUp is expected at 99 degrees and the reversed one at -99, while the
		// wheel stays still without input.
		Assert.Equal (99f, Z (power.transform), 1);
		Assert.Equal (-99f, Z (GameObject.Find ("PowerUpBack").transform), 1);
		Assert.Equal (0f, Z (wheel));
		Host.SetMouse (100, 300);
		// A 500-pixel drag held for 0.4 s must give a speed above 400; the wheel then turns, and
		// by 6.5 s speed is 0 and the angle holds.
		Host.MouseButton (0, true);
		Host.Frame ();
		Host.SetMouse (600, 300);
		Host.Run (0.4f);
		Host.MouseButton (0, false);
		Assert.True (spinner.speed > 400);
		float z = Z (wheel);
		Host.Run (0.5f);
		Assert.NotEqual (z, Z (wheel));
		Host.Run (6f);
		Assert.Equal (0f, spinner.speed);
		z = Z (wheel);
		Host.Run (1f);
		Assert.Equal (z, Z (wheel));
	}

	[Fact]
	public void A4_ViewportCamera () {
		var viewport = Make<UIViewport> ("ViewportCamera");
		viewport.fullSize = 10;
		viewport.topLeft = Make ("TopLeft").transform;
		viewport.bottomRight = Make ("BottomRight").transform;
		viewport.topLeft.position = new Vector3 (128, 540, 0);
		viewport.bottomRight.position = new Vector3 (640, 180, 0);
		Host.Frame ();
		Camera cam = viewport.GetComponent<Camera> ();
		// The full-rect case below implies a 1280 by 720 screen, so: x 128/1280 = 0.1, y 180/720 =
		// 0.25, width 512/1280 = 0.4, height 360/720 = 0.5, and orthographic size 10 × 0.5 = 5.
		Assert.Equal (new [] { 0.1f, 0.25f, 0.4f, 0.5f }, new [] { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height });
		Assert.Equal (5f, cam.orthographicSize);
		viewport.topLeft.position = new Vector3 (0, 720, 0);
		viewport.bottomRight.position = new Vector3 (1280, 0, 0);
		Host.Frame ();
		Assert.Equal (new Rect (0, 0, 1, 1), cam.rect);
		Assert.Equal (10f, cam.orthographicSize);
	}

	[Fact]
	public void X1_AdsAnalyticsSignInAndRefusedPurchase () {
		var buttons = Make<exampleScript> ("Example");
		Host.Frame ();
		// Presses run in list order; the log lines must match that order, with showExitAd writing
		// two lines and the achievement and leaderboard calls checked under their own prefix.
		foreach (Action press in new Action[] { buttons.showBanner, buttons.hideBanner, buttons.showExitAd, buttons.showRewardedVideo, buttons.showPauseAd,
			buttons.showGamePlayAd, buttons.showMainMenu, buttons.logEvent, buttons.sendFeedbackEmail, buttons.rateApp, buttons.showAcievements, buttons.showLeaderboard })
			press ();
		Assert.Equal (new [] { "show banner", "hide banner", "show exit ad", "log screen showExitAd", "show rewarded video", "show ad PAUSE_SCREEN",
			"show ad GAME_PLAY", "show ad MAIN_MENU", "log screen testScene", "send feedback email", "open rate app" },
			Host.Log.Where (l => l.StartsWith ("ConsoliAds: ")).Select (l => l.Substring (12)));
		Assert.True (Logged ("Play games: show achievements") && Logged ("Play games: show leaderboard "));
		// The purchase is expected to be cancelled, with no success line logged.
		buttons.purchaseIAppItem ();
		Assert.True (Logged ("Purchase Cancelled with SKU::com.example.app.coin_pack1"));
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Purchase Success"));
	}
}
