/*
 * Gender values for GameAnalytics user data, with Undefined as the zero default.
 */
namespace GameAnalyticsSDK
{
	/// <summary>
	/// Describes the gender of the user.
	/// </summary>
	public enum GAGender
	{
		Undefined = 0,
		male = 1,
		female = 2,
	}
}
