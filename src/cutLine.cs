/*
 * Passes its two calls on to the linked grinderAnimationScript: one sets the collision flag and
 * the other returns the grinder.
 */
using UnityEngine;

public class cutLine : MonoBehaviour {
    public grinderAnimationScript _grinderTool;

    public void EnableBool() {
        _grinderTool.hasCollided = true;
    }

    public void GrinderReturn() {
        _grinderTool.GrinderReturn();
    }
}
