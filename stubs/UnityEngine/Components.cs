/*
 * Engine stand-in (not the engine): the built-in components the scripts use. Camera maps one
 * screen pixel to one world unit (offset by the camera's x and y); Rigidbody2D and the 2D
 * colliders feed Host's physics step; renderers, sound, animation and particles only keep their
 * values and report what they were asked to do.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public Rect rect = new Rect (0, 0, 1, 1);

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					var cam = go.GetComponent<Camera> ();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		/// <summary>
		/// Ignores orthographicSize and rect: one screen pixel is one world unit measured from the
		/// camera position. In Unity the mapping depends on the camera's projection and size.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 p) { Vector3 c = transform.position; return new Vector3 (p.x + c.x, p.y + c.y, c.z + p.z); }
		public Vector3 WorldToScreenPoint (Vector3 p) { Vector3 c = transform.position; return new Vector3 (p.x - c.x, p.y - c.y, p.z - c.z); }
		public Vector3 ViewportToWorldPoint (Vector3 p) { return ScreenToWorldPoint (new Vector3 (p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Vector3 WorldToViewportPoint (Vector3 p) { Vector3 s = WorldToScreenPoint (p); return new Vector3 (s.x / Screen.width, s.y / Screen.height, s.z); }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1f;
		public bool isKinematic;
	}

	public abstract class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;
		internal Vector3 center { get { return transform.position + Vector3.Scale (transform.lossyScale, offset); } }
		internal abstract Vector2 halfExtents { get; }
		internal virtual float radius2D { get { return -1f; } }

		/// <summary>
		/// Boxes stay axis-aligned whatever the transform's rotation, unlike Unity, where colliders
		/// turn with the transform.
		/// </summary>
		internal bool Overlaps (Collider2D other) {
			Vector3 a = center, b = other.center;
			if (radius2D >= 0 && other.radius2D >= 0)
				return ((Vector2)(a - b)).sqrMagnitude < (radius2D + other.radius2D) * (radius2D + other.radius2D);
			if (radius2D >= 0 || other.radius2D >= 0) {
				Collider2D circle = radius2D >= 0 ? this : other, box = circle == this ? other : this;
				Vector3 cc = circle.center, bc = box.center;
				Vector2 h = box.halfExtents;
				float dx = Math.Max (Math.Abs (cc.x - bc.x) - h.x, 0), dy = Math.Max (Math.Abs (cc.y - bc.y) - h.y, 0);
				return dx * dx + dy * dy < circle.radius2D * circle.radius2D && (h.x > 0 && h.y > 0);
			}
			Vector2 ha = halfExtents, hb = other.halfExtents;
			return Math.Abs (a.x - b.x) < ha.x + hb.x && Math.Abs (a.y - b.y) < ha.y + hb.y && ha.x > 0 && ha.y > 0 && hb.x > 0 && hb.y > 0;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
		internal override Vector2 halfExtents { get { Vector3 s = transform.lossyScale; return new Vector2 (Math.Abs (size.x * s.x) / 2, Math.Abs (size.y * s.y) / 2); } }
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal override Vector2 halfExtents { get { return new Vector2 (radius2D, radius2D); } }
		internal override float radius2D { get { Vector3 s = transform.lossyScale; return radius * Math.Max (Math.Abs (s.x), Math.Abs (s.y)); } }
	}

	public class Collision2D {
		public Collider2D collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		internal Collision2D (Collider2D other) { collider = other; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		bool playing;
		/// <summary>
		/// Stays true after Play until Stop is called, even for a clip that does not loop; Unity
		/// sets it back to false once such a clip has finished.
		/// </summary>
		public bool isPlaying { get { return playing; } }
		public void Play () { playing = true; Host.Print ("Sound: play " + (clip ? clip.name : "(none)") + (loop ? " (loop)" : "")); }
		public void Stop () { if (playing) Host.Print ("Sound: stop " + (clip ? clip.name : "(none)")); playing = false; }
		public void PlayOneShot (AudioClip oneShot) { Host.Print ("Sound: " + (oneShot ? oneShot.name : "(none)")); }
	}

	/// <summary>Records the clips it is asked to play; there are no clips.</summary>
	public class Animation : Behaviour {
		public readonly List<string> played = new List<string> ();
		/// <summary>
		/// Always returns true, even though there are no clips. Unity's Animation.Play returns
		/// false when the animation cannot be played.
		/// </summary>
		public bool Play () { played.Add ("default"); return true; }
		public bool Play (string animation) { played.Add (animation); return true; }
		public void PlayQueued (string animation) { played.Add (animation); }
	}

	/// <summary>Records the triggers it is given; there is no state machine.</summary>
	public class Animator : Behaviour {
		public readonly List<string> triggers = new List<string> ();
		public void SetTrigger (string name) { triggers.Add (name); }
	}

	public class ParticleSystem : Component {
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play () { playing = true; }
		public void Stop () { playing = false; }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}
}

namespace UnityEngine.UI {

	public class CanvasRenderer : Component {
		float alpha = 1f;
		public float GetAlpha () { return alpha; }
		public void SetAlpha (float value) { alpha = value; }
	}

	public class Graphic : Behaviour {
		public Color color = Color.white;
		public bool raycastTarget = true;
		[NonSerialized] CanvasRenderer _canvasRenderer;
		public CanvasRenderer canvasRenderer {
			get {
				if (_canvasRenderer == null) _canvasRenderer = GetComponent<CanvasRenderer> () ?? gameObject.AddComponent<CanvasRenderer> ();
				return _canvasRenderer;
			}
		}
		/// <summary>The alpha is set at once: nothing is drawn.</summary>
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha (alpha); }
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1f;
		/// <summary>
		/// Does nothing here; in Unity it resizes the RectTransform to the sprite's pixel size.
		/// </summary>
		public void SetNativeSize () { }
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems { class NamespaceHolder { } }
namespace UnityEngine.Purchasing { class NamespaceHolder { } }
namespace UnityEngine.Advertisements { class NamespaceHolder { } }
namespace UnityEngine.SocialPlatforms { class NamespaceHolder { } }
namespace UnityEngine.SocialPlatforms.GameCenter { class NamespaceHolder { } }
