/*
 * Tests three special treatments (golden tooth, tooth crown and tooth replacement) by building
 * each scene in code, driving its tools with begin and drag calls at mouse positions, running the
 * host, and asserting on active states, tags, scales, parents and logs. Scene builders return
 * small holder classes (Gold, Crown, Replace) so each test can reach the objects it moves and
 * inspects. Dentist builds the surrounding GameplayMainManager with two bottom tools, and the
 * crown and replacement scenes hang off its first tool. This lets tests check the hand-off to the
 * second tool, or to the career popup when career mode is set. Most flows must be driven in their
 * scene's order, since each stage's asserts depend on the stage before it having finished within
 * the preceding Host.Run span.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpecialTreatmentTests : SceneTest {

	// ---- what the scenes hold ----

	static GameObject At (GameObject go, float x, float y) { go.transform.localPosition = new Vector3 (x, y, 0); return go; }
	static GameObject Img (string name, GameObject parent) { return Make (name, parent, typeof (Image)); }
	/// <summary>
	/// The tween is added with enabled off, so it stays still until something in the scene turns it
	/// on.
	/// </summary>
	static T Tween<T> (GameObject go) where T : UITweener { var t = go.AddComponent<T> (); t.enabled = false; return t; }

	/// <summary>A draggable tool: image, a trigger collider that is off until the tool is held, idle tween.</summary>
	static T Tool<T> (string name, GameObject parent, float x, float y, Type collider = null) where T : Component {
		// The collider defaults to BoxCollider2D; the replacement tools pass CircleCollider2D
		// instead.
		GameObject go = At (Make (name, parent, typeof (Image), collider ?? typeof (BoxCollider2D), typeof (TweenScale)), x, y);
		// Collider2D is used here because it matches whichever collider type was added.
		var c = go.GetComponent<Collider2D> ();
		c.isTrigger = true;
		c.enabled = false;
		// AddComponent runs the new component's Awake at once, so adding it last lets that code
		// find the image, collider and tween already on the object.
		return go.AddComponent<T> ();
	}

	/// <summary>A drop target: image and trigger collider, with image children (hint first).</summary>
	static GameObject Spot (string name, GameObject parent, float x, float y, string tag = "Untagged", int children = 1) {
		GameObject go = At (Make (name, parent, typeof (Image), typeof (BoxCollider2D)), x, y);
		// The tag is what tells one target from another, such as "markerToolCollider" or
		// "TweezerCollider"; spots without one keep "Untagged".
		go.tag = tag;
		go.GetComponent<BoxCollider2D> ().isTrigger = true;
		// Children are named after the spot plus an index (name0, name1, …). With children 0, the
		// spot has none.
		for (int i = 0; i < children; i++) Img (name + i, go);
		return go;
	}

	/// <summary>
	/// Calls begin first, then moves the mouse to the target's world position plus the offset, then
	/// calls drag and runs one frame. For example, the hammer uses an offset of (-60, 51) from its
	/// shape spot.
	/// </summary>
	static void DragTo (Action begin, Action drag, GameObject target, float dx = 0, float dy = 0) {
		begin ();
		Vector3 p = target.transform.position;
		Host.SetMouse (p.x + dx, p.y + dy);
		drag ();
		Host.Frame ();
	}

	/// <summary>
	/// Used for tools that carry TeethReplacement_ToolDrag, which uses OnMouseDown and OnMouseDrag
	/// rather than BeginDrag and Drag.
	/// </summary>
	static void MouseDrag (GameObject tool, GameObject target) {
		var d = tool.GetComponent<TeethReplacement_ToolDrag> ();
		DragTo (d.OnMouseDown, d.OnMouseDrag, target);
	}

	// ---- golden tooth ----

	class Gold {
		public markerTool marker; public markerLine markerLine; public grinderTool grinder; public cutLine cutLine;
		public hammerAndShapeTool shape; public hammerTool hammer; public smoothingTool smooth; public polishTool polish;
		public GameObject panel, markerSpot, grinderSpot;
		/// <summary>
		/// Sizes are three shaping stages, three smoothing stages and four gold block images.
		/// </summary>
		public GameObject[] shapeSpots = new GameObject[3], smoothSpots = new GameObject[3], blocks = new GameObject[4];
	}

	/// <summary>
	/// Wires the marker to its animation script and marker line, and the grinder to its animation
	/// script and cut line. It then wires the shape and hammer tools, the smoothing tool and the
	/// polish tool, which each refer to the next.
	/// </summary>
	Gold GoldScene () {
		var g = new Gold ();
		// The panel is the GoldToothPanel; G1 expects it to be inactive once polishing ends.
		GameObject panel = g.panel = Make ("GoldToothPanel"), tray = Make ("Tray", panel);
		var change = Make<changeToothImage> ("ToothImages");
		change.BGPopUp = Make ("BGPopUp", null, typeof (TweenScale));
		change.Tray = tray;
		Tween<TweenPosition> (tray);
		change.GreenSmoke = Off (Make ("GreenSmoke"));
		change.GoldToothPanel = panel;
		change.goldenTeethTray = Off (Make ("GoldenTeethTray"));
		var hints = Make<hintController> ("HintController", panel);
		GameObject markerLineGO = Make ("MarkerLine", panel, typeof (Image), typeof (Animator));
		GameObject cutLineGO = Make ("CutLine", panel, typeof (Image), typeof (Animator));
		// The cut line starts with its image disabled, while the marker line's image stays on.
		cutLineGO.GetComponent<Image> ().enabled = false;

		markerTool m = g.marker = Tool<markerTool> ("Marker", tray, -141, 29);
		grinderTool gr = g.grinder = Tool<grinderTool> ("Grinder", tray, 131, 17);
		m.markerCollid = m.GetComponent<BoxCollider2D> ();
		m.toolScale = m.GetComponent<TweenScale> ();
		m.toolStationaryImage = Img ("Stationary", m.gameObject);
		// Only the stationary image is on at the start; the movable one is off.
		m.toolMovableImage = Off (Img ("Movable", m.gameObject));
		m.hint = Make ("MarkerHint", panel);
		m._grinderTool = gr;
		m.markerAnimationGO = Off (Img ("MarkerAnimation", panel));
		var ma = m._markerAnimationScript = m.markerAnimationGO.AddComponent<markerAnimationScript> ();
		ma.markerLineAnim = markerLineGO.GetComponent<Animator> ();
		g.markerLine = markerLineGO.AddComponent<markerLine> ();
		g.markerLine._markerTool = ma;
		ma.tray = tray;
		ma.markerMovable = Img ("MarkerMovable", ma.gameObject);
		ma.markerStationary = Off (Img ("MarkerStationary", ma.gameObject));
		ma._grinderTool = gr;
		ma.cutLineGO = cutLineGO;
		// The marker's target sits at (300, 0) with no children, so it has no hint image.
		g.markerSpot = Spot ("MarkerSpot", panel, 300, 0, "markerToolCollider", 0);

		gr.toolScale = gr.GetComponent<TweenScale> ();
		gr.toolStationaryImage = Img ("Stationary", gr.gameObject);
		gr.toolMovableImage = Img ("Movable", gr.gameObject);
		// Four empty sprite slots.
		gr.rotorImages = new Sprite[4];
		gr.grinderHint = Make ("GrinderHint", panel);
		gr.grinderAnimationGO = Off (Make ("GrinderAnimation", panel));
		var ga = gr._grinderAnimationScript = gr.grinderAnimationGO.AddComponent<grinderAnimationScript> ();
		g.cutLine = cutLineGO.AddComponent<cutLine> ();
		g.cutLine._grinderTool = ga;
		ga.cutLineAnim = cutLineGO.GetComponent<Animator> ();
		ga.tray = tray;
		// The same image is stored in both fields of the grinder animation script.
		ga.grinderMovable = ga.toolMovableImage = Img ("GrinderMovable", ga.gameObject);
		ga.grinderStationary = Off (Img ("GrinderStationary", ga.gameObject));
		ga.rotorImages = new Sprite[4];
		ga._grinderTool = gr;
		// The grinder animation script is given position tweens on both the grinder and the
		// marker.
		ga._grinderToolOut = Tween<TweenPosition> (gr.gameObject);
		ga._markerToolOut = Tween<TweenPosition> (m.gameObject);
		ga.goldCutBlock = Off (Make ("GoldCutBlock", panel));
		Tween<TweenPosition> (ga.goldCutBlock);
		ga.cutLine = cutLineGO;
		ga.markerLine = markerLineGO;
		ga.goldBlock = Img ("GoldBlock", panel);
		ga.goldToothBlock = Make ("GoldToothBlock", panel);
		ga.nextTooth = Off (Make ("CutTooth", panel));
		// The grinder's target sits at (400, 0), tagged "grinderToolCollider".
		g.grinderSpot = Spot ("GrinderSpot", panel, 400, 0, "grinderToolCollider", 0);

		hammerAndShapeTool sh = g.shape = Tool<hammerAndShapeTool> ("HammerAndShape", tray, -79, 0);
		hammerTool hm = g.hammer = Tool<hammerTool> ("Hammer", tray, 191, 0);
		smoothingTool sm = g.smooth = Tool<smoothingTool> ("Smoothing", tray, -147, 0);
		polishTool po = g.polish = Tool<polishTool> ("Polish", tray, 161, 0);
		// The grinder animation script is given both shaping tools, which start inactive.
		ga.nextTool = sh.gameObject;
		ga.nextToolHammer = hm.gameObject;
		foreach (MonoBehaviour t in new MonoBehaviour[] { sh, hm }) {
			var tp = Tween<TweenPosition> (t.gameObject);
			// from and to are the same local position, so playing this tween leaves the tool where
			// it is.
			tp.from = tp.to = t.transform.localPosition;
		}
		GameObject shapeImage = Img ("Shape", sh.gameObject);
		sh.hammerToolCollider = Make ("HammerToolCollider", sh.gameObject, typeof (BoxCollider2D));
		sh.hammerToolCollider.tag = "hammerToolCollider";
		sh.hammerToolCollider.GetComponent<BoxCollider2D> ().isTrigger = true;
		sh.hammerToolCollider.GetComponent<BoxCollider2D> ().enabled = false;
		sh.toolScale = sh.GetComponent<TweenScale> ();
		sh.toolCollid = sh.GetComponent<BoxCollider2D> ();
		sh._hintController = hints;
		sh._hammerTool = hm;
		sh.hints = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Tags run "hammerAndShapeToolCollider", then "hammerAndShapeToolCollider2" and
			// "hammerAndShapeToolCollider3" for i = 0, 1, 2. Each spot has a hint child at 0 and a
			// second child.
			GameObject s = g.shapeSpots [i] = Spot ("ShapeSpot" + i, panel, 100 * i, 100, "hammerAndShapeToolCollider" + (i == 0 ? "" : "" + (i + 1)), 2);
			sh.hints [i] = s.transform.GetChild (0).gameObject;
			sh.hints [i].AddComponent<hintItem> ();
			// The second child starts off; G1 asserts it is on after each stage is hammered.
			Off (s.transform.GetChild (1).gameObject);
		}
		hm.toolScale = hm.GetComponent<TweenScale> ();
		hm.toolCollid = hm.GetComponent<BoxCollider2D> ();
		hm.shapeTool = shapeImage;
		hm.hammerAndShapeTool = sh.gameObject;
		hm.tray = tray;
		hm._hammerAndShapeTool = sh;
		// The hammer shares the shape tool's own collider object rather than getting one of its
		// own.
		hm.hammerToolCollider = sh.hammerToolCollider;
		hm.smoothingTool = sm.gameObject;
		hm.polishTool = po.gameObject;
		hm._changeToothImage = change;
		hm.currentTooth = Img ("Tooth", panel);
		hm.nextTooth = Off (Img ("ShapedTooth", panel));

		// The smoothing tool's tag holds its stage as a string. The stage test expects "1", "2"
		// and "3" at the start of stages 0, 1 and 2.
		sm.tag = "1";
		sm.toolScale = sm.GetComponent<TweenScale> ();
		sm.toolCollid = sm.GetComponent<BoxCollider2D> ();
		sm.returningPos = sm.transform.localPosition;
		sm.anim = sm.gameObject.AddComponent<Animator> ();
		// Only block 0 starts active; blocks 1 to 3 are off.
		for (int i = 0; i < 4; i++) g.blocks [i] = i == 0 ? Img ("GoldShape0", panel) : Off (Img ("GoldShape" + i, panel));
		sm.goldToothBlock_ShapeGO = g.blocks [0]; sm.goldToothBlock_Shape2GO = g.blocks [1];
		sm.goldToothBlock_Shape3GO = g.blocks [2]; sm.goldToothBlock_Shape4GO = g.blocks [3];
		sm.goldToothBlockImg = g.blocks [0].GetComponent<Image> (); sm.goldToothBlockImg2 = g.blocks [1].GetComponent<Image> ();
		sm.goldToothBlockImg3 = g.blocks [2].GetComponent<Image> (); sm.goldToothBlockImg4 = g.blocks [3].GetComponent<Image> ();
		sm.hints = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			(sm.hints [i] = Img ("SmoothHint" + i, panel)).AddComponent<hintItem> ();
			// Tags run "smoothingToolCollider", "smoothingToolCollider2" and
			// "smoothingToolCollider3", the same pattern as the shaping spots.
			g.smoothSpots [i] = Spot ("SmoothSpot" + i, panel, 100 * i, -100, "smoothingToolCollider" + (i == 0 ? "" : "" + (i + 1)), 0);
		}
		sm._hintController = hints;
		sm._polishTool = po;
		// goldShade1 is the first polish target, hidden until the third smoothing stage is done.
		sm.goldShade1 = Off (Spot ("GoldShade1", panel, 0, -200, "polishToolCollider", 0));

		po.toolScale = po.GetComponent<TweenScale> ();
		po.toolCollid = po.GetComponent<BoxCollider2D> ();
		po.returningPos = po.transform.localPosition;
		po.stationary = Img ("Stationary", po.gameObject);
		po.movable = Off (Img ("Movable", po.gameObject));
		po.movableToolChild = Img ("Cloth", po.movable);
		po.polishToolMovableBackImg = Make ("MovableBack", po.gameObject);
		po.hint = Img ("PolishHint", panel);
		// The timer gets a Fill image child and a disabled position tween.
		po.timer = Make ("Timer", panel);
		Img ("Fill", po.timer);
		Tween<TweenPosition> (po.timer);
		// goldShade2 is the second polish target; G1 expects it to show after the first polish.
		po.goldShade2 = Off (Spot ("GoldShade2", panel, 100, -200, "polishToolCollider", 0));
		po.smoothingToolGO = sm.gameObject;
		po._changeToothImage = change;
		// All four later tools start inactive; G1 expects the hammer to be active once the grinder
		// step has run.
		foreach (MonoBehaviour t in new MonoBehaviour[] { sh, hm, sm, po }) Off (t.gameObject);
		return g;
	}

	/// <summary>Rubs the held smoothing tool over the spot and off it, up to times, until done.</summary>
	static void Rub (smoothingTool t, GameObject spot, int times, Func<bool> done = null) {
		// Each pass moves the mouse onto the spot and then 30 units above it, with a drag and a
		// frame at each position. The done check runs before each pass, so with done null all
		// passes run. Smooth, for example, allows 40 passes and stops once its block hides.
		t.BeginDrag ();
		Vector3 p = spot.transform.position;
		for (int i = 0; i < times && (done == null || !done ()); i++) {
			Host.SetMouse (p.x, p.y); t.Drag (); Host.Frame ();
			Host.SetMouse (p.x, p.y + 30); t.Drag (); Host.Frame ();
		}
	}

	static void Smooth (Gold g, int stage) {
		// The stage's block going inactive marks the stage as done. The 1.1 run that follows lets
		// the next stage settle before the next rub.
		Rub (g.smooth, g.smoothSpots [stage], 40, () => !g.blocks [stage].activeSelf);
		Host.Run (1.1f);
	}

	[Fact]
	public void G1_GoldenTooth () {
		Gold g = GoldScene ();
		Host.Frame ();
		// Marker stage: the marker is dropped on its spot, and then its animation script is
		// stepped by hand.
		DragTo (g.marker.BeginDrag, g.marker.Drag, g.markerSpot);
		Host.Frame ();
		markerAnimationScript ma = g.marker._markerAnimationScript;
		// Two begin-drags, each followed by a marker-line callback, must fire the animator
		// triggers "step1" then "step2", in that order.
		ma.BeginDrag (); g.markerLine.EnableBool (); ma.BeginDrag (); g.markerLine.MarkerReturn ();
		Assert.Equal (new [] { "step1", "step2" }, ma.markerLineAnim.triggers);
		DragTo (g.grinder.BeginDrag, g.grinder.Drag, g.grinderSpot);
		Host.Frame ();
		grinderAnimationScript ga = g.grinder._grinderAnimationScript;
		// The grinder stage is stepped the same way, through the cut line's callbacks. The 6.8 run
		// lets everything after it finish before shaping starts.
		ga.BeginDrag (); g.cutLine.EnableBool (); ga.BeginDrag (); g.cutLine.GrinderReturn ();
		Host.Run (6.8f);
		// Each shaping stage drops the shape tool on its spot, then the hammer at (-60, 51) from
		// that spot. The spot's second child must then be on, while smoothing stays hidden until
		// all three stages are done.
		for (int i = 0; i < 3; i++) {
			Assert.True (g.hammer.gameObject.activeSelf);
			Assert.False (g.smooth.gameObject.activeSelf);
			DragTo (g.shape.BeginDrag, g.shape.Drag, g.shapeSpots [i]);
			DragTo (g.hammer.BeginDrag, g.hammer.Drag, g.shapeSpots [i], -60, 51);
			Host.Run (4f);
			Assert.True (g.shapeSpots [i].transform.GetChild (1).gameObject.activeSelf);
		}
		Assert.True (g.smooth.gameObject.activeSelf && g.polish.gameObject.activeSelf);
		Assert.True (g.hammer.nextTooth.activeSelf);
		// After shaping, the shaped tooth shows and both smoothing and polish are active.
		for (int s = 0; s < 3; s++) Smooth (g, s);
		Assert.True (g.smooth.goldShade1.activeSelf);
		// First polish on goldShade1: goldShade2 appears and the panel stays open.
		DragTo (g.polish.BeginDrag, g.polish.Drag, g.smooth.goldShade1);
		Host.Run (6f);
		Assert.True (g.polish.goldShade2.activeSelf && g.panel.activeSelf);
		// Second polish on goldShade2: the panel closes and the golden teeth tray shows.
		DragTo (g.polish.BeginDrag, g.polish.Drag, g.polish.goldShade2);
		Host.Run (8f);
		Assert.False (g.panel.activeSelf);
		Assert.True (g.hammer._changeToothImage.goldenTeethTray.activeSelf);
		// No line in the host log may start with "Error".
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Error"));
	}

	[Fact]
	public void SmoothingStageTakesOnlyItsOwnColliderWhileTagged () {
		Gold g = GoldScene ();
		// Skips the marker, grinder and shaping steps by turning the smoothing tool on directly.
		g.smooth.gameObject.SetActive (true);
		Host.Frame ();
		// A snapshot of every block as "active:alpha", joined by commas, so any change to
		// visibility or transparency shows up.
		Func<string> look = () => string.Join (",", g.blocks.Select (b => b.activeSelf + ":" + b.GetComponent<Image> ().color.a));
		for (int s = 0; s < 3; s++) {
			// Rubbing any other stage's spot three times must leave the snapshot exactly as it
			// was.
			for (int other = 0; other < 3; other++) {
				if (other == s) continue;
				string before = look ();
				Rub (g.smooth, g.smoothSpots [other], 3);
				Assert.Equal (before, look ());
			}
			Assert.Equal ("" + (s + 1), g.smooth.tag);
			Rub (g.smooth, g.smoothSpots [s], 1);
			// One pass over the right spot fades in the next block to alpha 0.12, checked to three
			// decimals.
			Assert.Equal (0.12f, g.blocks [s + 1].GetComponent<Image> ().color.a, 3);
			Smooth (g, s);
		}
		// After the third stage, goldShade1 shows, polish can move and smoothing cannot.
		Assert.True (g.smooth.goldShade1.activeSelf && g.polish.canMove);
		Assert.False (g.smooth.canMove);
	}

	// ---- the dentist scene around the special treatments ----

	GameplayMainManager Dentist (GameObject firstTool) {
		// Character 1 is made current and a "Character1" object is placed, off, under Characters.
		// The career-mode case then expects "UnlockChar2" to be set.
		MyConstants.CHARACTER_INT = 1;
		var man = Make<GameplayMainManager> ("GameplayMainManager");
		man.allCharacterParent = Make ("Characters").transform;
		Off (Make ("Character1", man.allCharacterParent.gameObject));
		man.greenOxygen = Make ("GreenOxygen");
		man.trayParent = Make ("TrayParent");
		man.particle = Make ("Particle", null, typeof (ParticleSystem));
		man.careerModePopup = Off (Make ("CareerModePopup"));
		man.tooth = Make<Image> ("Tooth");
		man.newToothSprite = new Sprite ();
		Make ("WaterMouthTool", null, typeof (Image), typeof (WaterMouthTool));
		Make ("CylinderOxygenTool", null, typeof (Image), typeof (CylinderOxygenTool));
		// The next tool is a sibling of firstTool under the same parent, so they share the tray.
		GameObject next = Make ("NextTool", firstTool.transform.parent.gameObject, typeof (Image), typeof (TweenScale), typeof (ToothReplace_TrayTool));
		// Index 0 is the special-treatment tool and index 1 the one after it; AssertNextTool
		// checks that selection moves to 1.
		man.bottomTools = new [] { firstTool, next };
		foreach (GameObject t in man.bottomTools) {
			var ts = t.GetComponent<TweenScale> ();
			// Both tools get a disabled ping-pong scale tween; an enabled one on tool 1 marks it
			// as selected.
			ts.style = UITweener.Style.PingPong;
			ts.enabled = false;
		}
		return man;
	}

	/// <summary>
	/// Selection has moved to tool 1, its tween is running and the career popup stayed hidden.
	/// </summary>
	static void AssertNextTool (GameplayMainManager man) {
		Assert.Equal (1, man.currentSelectedTool);
		Assert.True (man.bottomTools [1].GetComponent<TweenScale> ().enabled);
		Assert.False (man.careerModePopup.activeSelf);
	}

	// ---- tooth crown ----

	class Crown { public GameplayMainManager man; public MoveTool bottom; public ToothCrown_Manager tc; public GameObject panel, opener; public MoveTool[] tools = new MoveTool[6]; public GameObject[] spots; }

	Crown CrownScene () {
		var c = new Crown ();
		// The crown tool sits under BottomTools at (0, -300) and also becomes the first bottom
		// tool.
		TeethCrownTool ct = Tool<TeethCrownTool> ("TeethCrownTool", Make ("BottomTools"), 0, -300);
		Off (Img ("Moving", ct.gameObject));
		c.bottom = ct.gameObject.AddComponent<MoveTool> ();
		c.bottom.hints = new Image[0];
		c.man = Dentist (ct.gameObject);
		// The opener is a root spot at the origin with the default tag and one child.
		c.opener = Spot ("TeethCrownCollider", null, 0, 0);
		ct.teethCrownPopup = c.panel = Off (Make ("TeethCrownPopup"));
		GameObject popup = Make ("Popup", c.panel), tools = Make ("Tools", popup);
		c.tc = popup.AddComponent<ToothCrown_Manager> ();
		c.tc.popup = popup;
		c.tc._dentistManager = c.man;
		// The order here is the tool order in tc.tools; T1 expects tc.toolNo to step through 0 to
		// 5 in this order.
		Type[] types = { typeof (ToothCrown_Marker), typeof (ToothCrown_Laser), typeof (ToothCrown_DirtRemover), typeof (ToothCrown_Glue), typeof (ToothCrown_Crown), typeof (ToothCrown_Brace) };
		for (int i = 0; i < 6; i++) {
			// Every tool starts at (800, -300) with returnPosition (0, -300); T1 expects tools 0
			// to 3 to end at (800, -300).
			MoveTool t = c.tools [i] = Tool<MoveTool> (types [i].Name, tools, 800, -300);
			Off (Img ("Moving", t.gameObject));
			t.gameObject.AddComponent (types [i]);
			t.tag = "MoveTool";
			t.returnPosition = new Vector3 (0, -300, 0);
			t.hints = new Image[0];
		}
		c.tc.tools = c.tools.Select (t => t.gameObject).ToArray ();
		c.tools [0].GetComponent<ToothCrown_Marker> ().markerAnimation = Make<Animation> ("MarkerLine", popup);
		var laser = c.tools [1].GetComponent<ToothCrown_Laser> ();
		c.tools [1].gameObject.AddComponent<Animator> ().enabled = false;
		laser.laser_WithBeam = Make<Image> ("Beam", c.tools [1].gameObject);
		laser.laser_WithoutBeam = Make<Image> ("NoBeam", c.tools [1].gameObject);
		laser.toothTop = Make ("ToothTop", popup);
		laser.markerLine = Make<Image> ("MarkedLine", popup);
		// Two collisions are needed, matching the two "dirt" spots below.
		c.tools [2].GetComponent<ToothCrown_DirtRemover> ().totalCollisions = 2;
		var glue = c.tools [3].GetComponent<ToothCrown_Glue> ();
		glue.gelPressed = Make<Image> ("Pressed", c.tools [3].gameObject);
		glue.gelUnpressed = Make<Image> ("Unpressed", c.tools [3].gameObject);
		glue.glue = Make ("Glue", popup);
		// Glue starts at scale zero; T1 expects scale one after the glue step.
		glue.glue.transform.localScale = Vector3.zero;
		// The seven spots are the marker, laser, two dirt spots, glue, crown and brace. The crown
		// spot has two children.
		c.spots = new [] {
			Spot ("MarkerCollider", popup, 0, 100), Spot ("LaserCollider", popup, 100, 100),
			Spot ("dirt", popup, 200, 100), Spot ("dirt", popup, 300, 100), Spot ("GlueCollider", popup, 400, 100),
			Spot ("CrownCollider", popup, 0, 200, children: 2), Spot ("BraceCollider", popup, 100, 200) };
		// The crown spot's first child starts off; T1 expects it to be on at the end.
		Off (c.spots [5].transform.GetChild (0).gameObject);
		return c;
	}

	static void DragCrownTool (MoveTool t, GameObject spot) { DragTo (t.BeingDrag, t.Drag, spot); }

	[Fact]
	public void T1_ToothCrown () {
		Crown c = CrownScene ();
		Host.Run (1.1f);
		c.bottom.GetComponent<TeethCrownTool> ().BeginDrag ();
		// The bottom crown tool is begun and dropped on the opener, which must open the popup and
		// hide the green oxygen.
		DragCrownTool (c.bottom, c.opener);
		Assert.True (c.panel.activeSelf);
		Assert.False (c.man.greenOxygen.activeSelf);
		Host.Run (0.5f);
		// Picked up, a tool turns to its begin angle; let go, it goes back.
		c.tools [0].beginRot = 30;
		c.tools [0].BeingDrag ();
		Host.Run (0.6f);
		Assert.Equal (30f, c.tools [0].transform.localEulerAngles.z, 1);
		c.tools [0].EndDrag ();
		Host.Run (0.6f);
		// Maps each spot index to its tool. The dirt remover (2) serves both dirt spots, and
		// before each drop tc.toolNo must already name the tool about to be used.
		int[] toolOf = { 0, 1, 2, 2, 3, 4, 5 };
		for (int i = 0; i < 7; i++) {
			Assert.Equal (toolOf [i], c.tc.toolNo);
			DragCrownTool (c.tools [toolOf [i]], c.spots [i]);
			Host.Run (2.5f);
		}
		Assert.Equal (new [] { "MarkerDrawLine" }, c.tools [0].GetComponent<ToothCrown_Marker> ().markerAnimation.played);
		Assert.Equal (Vector3.one, c.tools [3].GetComponent<ToothCrown_Glue> ().glue.transform.localScale);
		for (int i = 0; i < 4; i++) Assert.Equal (new Vector3 (800, -300, 0), c.tools [i].transform.localPosition);
		Assert.True (c.spots [5].transform.GetChild (0).gameObject.activeSelf);
		// Finishing the brace swaps the manager's tooth to newToothSprite, closes the popup and
		// hands over to the next tool.
		Assert.Same (c.man.newToothSprite, c.man.tooth.sprite);
		Assert.False (c.panel.activeSelf);
		AssertNextTool (c.man);
		Assert.True (c.man.greenOxygen.activeSelf);
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Error"));
	}

	// ---- tooth replacement ----

	class Replace { public GameplayMainManager man; public TeethReplacement_ToolDrag bottom; public TeethReplacement_Tools_Manager_Script mg; public GameObject panel, opener, gap, wound; public TeethReplacement_Insect bug; public GameObject[] germs = new GameObject[3], plants = new GameObject[3]; }

	Replace ReplaceScene () {
		var r = new Replace ();
		// The replacement tray tool uses a circle collider and sits under BottomTools at (0,
		// -300).
		var tt = Tool<ToothReplace_TrayTool> ("ToothReplaceTrayTool", Make ("BottomTools"), 0, -300, typeof (CircleCollider2D));
		r.bottom = Dragger (tt.gameObject.AddComponent<TeethReplacement_ToolDrag> ());
		r.man = Dentist (tt.gameObject);
		r.opener = Spot ("ToothReplaceCollider", null, 0, 0);
		tt.toothReplacePopup = r.panel = Off (Make ("ToothReplacePopup"));
		GameObject popup = Make ("Popup", r.panel);
		var mg = r.mg = popup.AddComponent<TeethReplacement_Tools_Manager_Script> ();
		mg.popup = popup;
		mg._dentistManager = r.man;
		// No extra scenes and an empty tray; tray_back_pos is -600.
		mg.Scenes = new GameObject[0];
		mg.tray = Make ("Tray", popup);
		mg.tray_back_pos = -600;
		Type[] types = { typeof (TeethReplacement_Plier), typeof (TeethReplacement_Laser1), typeof (TeethReplacement_Tube), typeof (TeethReplacement_Tweezer), typeof (TeethReplacement_NormalTeeth) };
		mg.tools = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// Each tool is built with Tool, prepared with Dragger, given its type component and
			// then turned off.
			GameObject t = mg.tools [i] = Dragger (Tool<TeethReplacement_ToolDrag> (types [i].Name, mg.tray, 0, -300, typeof (CircleCollider2D))).gameObject;
			t.AddComponent (types [i]);
			Off (t);
		}
		// The tooth gap is the target for the plier and, at the end, for the new tooth. Its first
		// child is the hint that the plier step disables.
		r.gap = Spot ("teethCollider", popup, 0, 100);
		var plier = mg.tools [0].GetComponent<TeethReplacement_Plier> ();
		plier.isCanvas = true;
		plier.DirtyTeeth = Make ("DirtyTeeth", popup);
		// The plier's keerha object carries an image child and the insect component that R1
		// clicks.
		plier.keerha = Make ("Bug", popup);
		Img ("BugImage", plier.keerha);
		r.bug = plier.keerha.AddComponent<TeethReplacement_Insect> ();
		// The laser tool is renamed "Laser".
		mg.tools [1].name = "Laser";
		// The three germ spots share this one beam image.
		Image beam = Make<Image> ("Beam", mg.tools [1]);
		for (int i = 0; i < 3; i++) {
			// Each germ spot's first child is the germ that the laser shrinks. The plant spots are
			// tagged "TweezerCollider" and have two children each.
			var germ = (r.germs [i] = Spot ("Germ" + i, popup, 100 * i, 200, children: 2)).AddComponent<TeethReplacement_Laser> ();
			germ.germ = r.germs [i].transform.GetChild (0).gameObject;
			germ.beam = beam;
			r.plants [i] = Spot ("Plant" + i, popup, 100 * i, 400, "TweezerCollider", 2);
		}
		var tube = mg.tools [2].GetComponent<TeethReplacement_Tube> ();
		tube.isCanvas = true;
		tube.med = Img ("Medicine", popup);
		// The medicine starts at scale zero; R1 expects scale one after the tube step.
		tube.med.transform.localScale = Vector3.zero;
		r.wound = Spot ("Wound", popup, 0, 300);
		mg.tools [3].GetComponent<TeethReplacement_Tweezer> ().isCanvas = true;
		mg.tools [4].GetComponent<TeethReplacement_NormalTeeth> ().isCanvas = true;
		return r;
	}

	/// <summary>
	/// Turns off the Moving child, marks the tool as on a canvas, gives it no hints and records its
	/// current local position as retPos.
	/// </summary>
	static TeethReplacement_ToolDrag Dragger (TeethReplacement_ToolDrag d) {
		Off (Img ("Moving", d.gameObject));
		d.isCanvas = true;
		d.hints = new GameObject[0];
		d.retPos = d.transform.localPosition;
		return d;
	}

	[Fact]
	public void R1_ToothReplacement () {
		Replace r = ReplaceScene ();
		GameObject[] tools = r.mg.tools;
		// A tool drawn as a sprite, with no Image, is picked up and let go as well.
		var sprite = Make ("SpriteTool", Make ("SpriteTray"), typeof (SpriteRenderer), typeof (CircleCollider2D), typeof (TeethReplacement_ToolDrag)).GetComponent<TeethReplacement_ToolDrag> ();
		Off (Make ("Moving", sprite.gameObject));
		sprite.hints = new GameObject[0];
		sprite.tag = "move";
		Host.Frame ();
		// Picking it up hides its sprite renderer; after letting go and a 1.1 run it must show
		// again.
		sprite.OnMouseDown ();
		Assert.False (sprite.GetComponent<SpriteRenderer> ().enabled);
		sprite.OnMouseUp ();
		Host.Run (1.1f);
		Assert.True (sprite.GetComponent<SpriteRenderer> ().enabled);
		MouseDrag (r.bottom.gameObject, r.opener);
		Assert.True (r.panel.activeSelf);
		Host.Run (1f);
		// Plier on the gap: the gap's hint image turns off, and after 3 the plier is parented
		// under DirtyTeeth.
		MouseDrag (tools [0], r.gap);
		Assert.False (r.gap.transform.GetChild (0).GetComponent<Image> ().enabled);
		Host.Run (3f);
		Assert.Same (tools [0].GetComponent<TeethReplacement_Plier> ().DirtyTeeth.transform, tools [0].transform.parent);
		// Two clicks on the bug are expected to advance the manager's counter to 1.
		r.bug.OnClick ();
		r.bug.OnClick ();
		Host.Run (2f);
		Assert.Equal (1, r.mg.counter);
		// For each germ, after 1 the germ count is still i and the germ's scale is partway,
		// between 0.2 and 0.8; after another 1 the count is i + 1.
		for (int i = 0; i < 3; i++) {
			MouseDrag (tools [1], r.germs [i]);
			Host.Run (1f);
			Assert.Equal (i, r.mg.germs);
			Assert.InRange (r.germs [i].transform.GetChild (0).localScale.x, 0.2f, 0.8f);
			Host.Run (1f);
			Assert.Equal (i + 1, r.mg.germs);
		}
		Host.Run (2f);
		// After the third germ, the counter is 2 and the laser tool is inactive.
		Assert.Equal (2, r.mg.counter);
		Assert.False (tools [1].activeSelf);
		// Tube on the wound grows the medicine to scale one and puts the tube back under the tray.
		MouseDrag (tools [2], r.wound);
		Host.Run (5f);
		Assert.Equal (Vector3.one, tools [2].GetComponent<TeethReplacement_Tube> ().med.transform.localScale);
		Assert.Same (r.mg.tray.transform, tools [2].transform.parent);
		for (int i = 0; i < 3; i++) {
			Assert.Equal (3, r.mg.counter);
			Assert.Equal ("move", tools [3].tag);
			// Each plant takes a drag and a mouse up. After 1.5 the plant is down from two
			// children to one, the tweezer keeps its "move" tag and its image takes raycasts
			// again.
			MouseDrag (tools [3], r.plants [i]);
			tools [3].GetComponent<TeethReplacement_ToolDrag> ().OnMouseUp ();
			Host.Run (1.5f);
			Assert.Equal (1, r.plants [i].transform.childCount);
			Assert.True (tools [3].GetComponent<Image> ().raycastTarget);
		}
		Host.Run (2f);
		Assert.Equal (4, r.mg.counter);
		// New tooth on the gap: it is parented to the gap, the manager's tooth gets
		// newToothSprite, the popup closes and selection moves on.
		MouseDrag (tools [4], r.gap);
		Host.Run (1.2f);
		Assert.Same (r.gap.transform, tools [4].transform.parent);
		Assert.Same (r.man.newToothSprite, r.man.tooth.sprite);
		Assert.False (r.panel.activeSelf);
		AssertNextTool (r.man);
		Assert.True (r.man.greenOxygen.activeSelf);
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Error"));

		// A separate plier component, outside the replacement scene, driven by a single
		// OnMouseDrag.
		var old = Make<ToothReplace_Plier> ("OldPlier");
		old.movingPlier = Make ("MovingPlier", null, typeof (SpriteRenderer), typeof (Animator));
		old.movingPlier.GetComponent<Animator> ().enabled = false;
		Off (Make ("Closed", old.movingPlier));
		old.badTooth = Make ("BadTooth");
		old.OnMouseDrag ();
		Host.Run (1.5f);
		// After 1.5 the bad tooth is parented to the moving plier, which sits at y 8.8 with its
		// animator on and its Closed child showing.
		Assert.Same (old.movingPlier.transform, old.badTooth.transform.parent);
		Assert.Equal (8.8f, old.movingPlier.transform.localPosition.y, 3);
		Assert.True (old.movingPlier.GetComponent<Animator> ().enabled && old.movingPlier.transform.GetChild (0).gameObject.activeSelf);
	}

	// ---- both end the same way ----

	[Theory]
	[InlineData (false, false)]
	[InlineData (false, true)]
	[InlineData (true, false)]
	[InlineData (true, true)]
	public void CrownAndReplacementEndWithNextToolOrGameFinished (bool replace, bool career) {
		// The career flag is set before the scene is built.
		MyUtils.SetBool (MyConstants.CAREER_MODE, career);
		GameplayMainManager man;
		GameObject panel;
		Action last;
		if (replace) {
			Replace r = ReplaceScene ();
			// Setting counter 4 for replacement, or toolNo 5 for the crown, starts the flow at its
			// last step, so only the final drop is driven.
			r.mg.counter = 4;
			man = r.man; panel = r.panel;
			last = () => MouseDrag (r.mg.tools [4], r.gap);
		} else {
			Crown c = CrownScene ();
			c.tc.toolNo = 5;
			man = c.man; panel = c.panel;
			last = () => DragCrownTool (c.tools [5], c.spots [6]);
		}
		Host.Run (1.1f);
		// The popup is opened directly instead of by dragging the bottom tool onto the opener.
		panel.SetActive (true);
		Host.Run (1f);
		last ();
		Host.Run (4.5f);
		Assert.False (panel.activeSelf);
		// In career mode, selection stays on tool 0, the "Ad: SHOW_UNITY" line is logged, the
		// career popup shows, "UnlockChar2" is set and the green oxygen stays off. Otherwise the
		// next tool is selected and no ad line is logged.
		if (career) {
			Assert.Equal (0, man.currentSelectedTool);
			Assert.True (Logged ("Ad: SHOW_UNITY") && man.careerModePopup.activeSelf);
			Assert.True (MyUtils.GetBool ("UnlockChar2"));
			Assert.False (man.greenOxygen.activeSelf);
		} else {
			AssertNextTool (man);
			Assert.False (Logged ("Ad: SHOW_UNITY"));
		}
	}
}
