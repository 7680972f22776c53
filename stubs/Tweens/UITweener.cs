/*
 * Stands in for the UI tween components' base class: while enabled it moves a factor between
 * 0 (from) and 1 (to) over duration seconds. Once stops at the end and disables itself, Loop
 * starts over, PingPong goes back and forth. PlayReverse plays back towards from.
 */
using UnityEngine;

public abstract class UITweener : MonoBehaviour {

	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;

	float factor;
	float direction = 1f;

	public void PlayReverse () {
		direction = -1f;
		enabled = true;
	}

	// Protected, not private, so that the engine finds it on the derived components.
	protected void Update () {
		factor += direction * (duration > 0f ? Time.deltaTime / duration : 1f);
		if (style == Style.Loop) {
			if (factor > 1f || factor < 0f) factor -= Mathf.FloorToInt (factor);
		} else if (style == Style.PingPong) {
			if (factor > 1f) { factor = 2f - factor; direction = -1f; }
			else if (factor < 0f) { factor = -factor; direction = 1f; }
		}
		factor = Mathf.Clamp01 (factor);
		OnUpdate (factor);
		if (style == Style.Once && (factor == 1f && direction > 0f || factor == 0f && direction < 0f))
			enabled = false;
	}

	protected abstract void OnUpdate (float factor);
}
