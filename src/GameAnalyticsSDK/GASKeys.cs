/*
 * Enums for GameAnalytics events: error severity levels, resource flow direction and progression
 * status. Each has Undefined at zero, so a default-valued field reads as unset.
 */
namespace GameAnalyticsSDK
{
	/// <summary>
	/// Game analytics error severity.
	/// </summary>
	public enum GAErrorSeverity
	{
		Undefined = 0,
		Debug = 1,
		Info = 2,
		Warning = 3,
		Error = 4,
		Critical = 5,
	}

	/// <summary>
	///  Resource currency types.
	/// </summary>
	public enum GAResourceFlowType
	{
		Undefined = 0,
		Source = 1,
		Sink = 2,
	}

	/// <summary>
	/// Progression statusses.
	/// </summary>
	public enum GAProgressionStatus
	{
		Undefined = 0,
		Start = 1,
		Complete = 2,
		Fail = 3,
	}
}
