/*
 * Stands in for the UI TweenRotation component: tweens localEulerAngles from from to to.
 */
using UnityEngine;

public class TweenRotation : UITweener {

	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor) {
		transform.localEulerAngles = from + (to - from) * factor;
	}
}
