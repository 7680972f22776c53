/*
 * Saved values over PlayerPrefs; a bool is stored as 1 (true) or 0 (false).
 */
using UnityEngine;

public static class MyUtils {

	public static bool GetBool (string key) {
		return PlayerPrefs.GetInt (key) == 1;
	}

	public static void SetBool (string key, bool value) {
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}

	public static int GetInt (string key) {
		return PlayerPrefs.GetInt (key);
	}

	public static void SetInt (string key, int value) {
		PlayerPrefs.SetInt (key, value);
	}
}
