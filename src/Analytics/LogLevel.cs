namespace Analytics
{
	/// <summary>
	/// The levels of logging
	/// </summary>
	public enum LogLevel
	{
		/// <summary>
		/// No logs
		/// </summary>
		None = 0,
		/// <summary>
		/// Only logs that are considered critical, like "ConfigureWithAppID" error log.
		/// </summary>
		CriticalOnly = 1,
		/// <summary>
		/// Only debug logs. This level will not print our errors.
		/// </summary>
		Debug = 2,
		/// <summary>
		/// All logs
		/// </summary>
		All = 3
	}

}
