namespace Analytics
{
	/// <summary>
	/// Returns with the result of the app's request to record the event. 
	/// </summary>
	public enum EventRecordStatus
	{
		/// <summary>
		/// Explicit values keep each status number fixed even if members are reordered.
		/// </summary>
		Failed = 0,
		Recorded = 1,
		UniqueCountExceeded = 2,
		ParamsCountExceeded = 3,
		LogCountExceeded = 4,
		LoggingDelayed = 5
	}
}
