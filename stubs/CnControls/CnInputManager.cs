/*
 * Stands in for the virtual joystick package's input manager: the axes come from the
 * engine's Input.GetAxis (held arrow keys).
 */
using UnityEngine;

namespace CnControls {

	public static class CnInputManager {

		public static float GetAxis (string axisName) {
			return Input.GetAxis (axisName);
		}
	}
}
