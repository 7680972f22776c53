/*
 * Shared values: the character being played, animation times, and the PlayerPrefs keys.
 * Each key is its own name, except UNLOCK_CHAR_n, which is the key that
 * GameplayMainManager.UnlockCharacter writes ("UnlockChar" + n).
 */
public static class MyConstants {

	public static int CHARACTER_INT = 1;

	// Seconds the nurse's story stays before she leaves and a mini game starts.
	public static float NURSE_ANIM_TIME = 2f;
	// Seconds a tool takes to move back to its place (used as tween time and as wait).
	public static float moveBackSpeed = 0.5f;
	public static float moveBackSpeedMain = 0.5f;

	public static string CAREER_MODE = "CAREER_MODE";
	public static string CAREER_MODE_LEVEL = "CAREER_MODE_LEVEL";
	public static string CAREER_MODE_SELECTED_LEVEL = "CAREER_MODE_SELECTED_LEVEL";
	public static string SELECTED_CHARACTER = "SELECTED_CHARACTER";
	public static string SELECTED_LEVEL = "SELECTED_LEVEL";
	public static string RATE_CLICKED = "RATE_CLICKED";

	public static string GAMEPLAY_NORMAL = "GAMEPLAY_NORMAL";
	public static string GAMEPLAY_GOLDENTOOTH = "GAMEPLAY_GOLDENTOOTH";
	public static string GAMEPLAY_TOOTHCROWN = "GAMEPLAY_TOOTHCROWN";
	public static string GAMEPLAY_TOOTHREPLACE = "GAMEPLAY_TOOTHREPLACE";

	public static string EMMA = "EMMA";
	public static string MARRIE = "MARRIE";
	public static string MASON = "MASON";
	public static string JASON = "JASON";

	public static string UNLOCK_CHAR_1 = "UnlockChar1";
	public static string UNLOCK_CHAR_2 = "UnlockChar2";
	public static string UNLOCK_CHAR_3 = "UnlockChar3";
	public static string UNLOCK_CHAR_4 = "UnlockChar4";
}
