namespace ApplicationAvailability
{
	/// <summary>
	/// The values of the "UpCode" column of the chart data: 0 down, 1 up, 2 unknown, as the
	/// application availability chart reads them.
	/// </summary>
	public enum UpCode
	{
		UP_FALSE = 0,
		UP_TRUE = 1,
		UP_UNKNOWN = 2
	}
}
