using System;

namespace Obrotro.CMI.ReportCentre.ReportTypes.ReportLib
{
	/// <summary>
	/// Utility class to manage the number  of columns on a chart report. Defaults to hours within limits.
	/// </summary>
	public class Granularity
	{
		public enum GranularityEnum
		{
			Auto = 0,

			Hours = 1,

			Days = 2
		}

		/// <summary>
		/// Auto ignores the caller's multiplier: under 31 hours gives hourly columns, up to 31 days
		/// daily, beyond that 7, 14 or 28 day slices. E.g. 100 days: 100/7 is about 14.3, not over
		/// 31, so weekly, giving 15 columns and a 168-hour slice.
		/// </summary>
		public static int HowManyColumns(TimeSpan ts, GranularityEnum type, int multiplier, out TimeSpan timeSlice)
		{
			int retVal=0;
			if (type == GranularityEnum.Auto)
			{
				multiplier = 1;
				if (ts.TotalHours < 31)		// short spans are split by hour
				{
					type = GranularityEnum.Hours;
				}
				else
				{
					type = GranularityEnum.Days;
					if (ts.TotalDays > 31)						// If over 1 month
					{
						multiplier = 7;							// Default to weekly
						if (ts.TotalDays/14 > 31)				// If over 14 months
							multiplier = 28;					// Default to monthly
						else if (ts.TotalDays/7 > 31)			// If over 7 months
							multiplier = 14;					// Default to bi-weekly
						else
							multiplier = 7;						// Default to weekly
					}
				}
			}

			int totalCount=0;
			double dCount=0;
			int baseCount=24;

															// SPLITTING THE TIME SPAN BY HOURS
			if (type==GranularityEnum.Hours)
			{
				dCount = ts.TotalHours;									
				baseCount=1;
			}
															// SPLITTING THE TIME SPAN BY DAYS
			else									
			{
				dCount = ts.TotalDays;
			}

			totalCount = (int)dCount;						// check if it comes out even, if not round up
			if (dCount-totalCount != 0)						// this is necessary if time span is 9.25 days, columns = 9 rows = 246
				totalCount += 1;							// hourly split, without rounding up the last 6 hours will be lost


			// Partial slices round up, e.g. 10 hours at multiplier 3 gives 4 columns of 3 hours.
			if (multiplier > 1)	//  ADD MULTIPLE TO THE END
			{
				baseCount = baseCount*multiplier;
				retVal	 = totalCount/multiplier;
				if (totalCount%multiplier != 0)				// if it doesn't come out even check to see remainder
					retVal+=1;								// if remainder then we have to round up else lose data
			}
			else
				retVal=totalCount;

			// The slice is counted in hours: 1 or 24 times the multiplier, e.g. 336 hours for
			// bi-weekly.
			timeSlice = new TimeSpan(0,baseCount,0,0);

			return retVal;
		}

	}
}
