using System;
using System.Xml.Serialization;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	/// Represents a schedule on the report server.
	/// </summary>
	public class RPSchedule
	{
		/// <summary>
		/// Represents the settings for the schedule
		/// </summary>
		private RPScheduleDefinition _definition;

		/// <summary>
		/// Describes the schedule.
		/// </summary>
		private string _description;

		/// <summary>
		/// The last date and time that the schedule was run. This value is used to schedule the next
		/// run.
		/// </summary>
		private DateTime _lastRunTime;

		/// <summary>
		/// A name that uniquely identifies the schedule.
		/// </summary>
		private string _name;

		/// <summary>
		/// The next date and time that the schedule should run.
		/// </summary>
		private DateTime _nextRunTime;

		/// <summary>
		/// A unique identifier for the schedule that can be used when you pass a 
		/// <see cref="RPSchedule"/> object to a method.
		/// </summary>
		private string _scheduleID;

		/// <summary>
		/// The state of the execution cycle for the schedule.
		/// </summary>
		private RPScheduleState _state;

		/// <summary>
		///  Retrieves or sets the settings for the schedule.
		/// </summary>
		public RPScheduleDefinition Definition
		{
			// Null until assigned; no default definition is created.
			get { return _definition; }
			set	{ _definition = value; }
		}
		
		/// <summary>
		///  Retrieves or sets the description for the schedule.
		/// </summary>
		public string Description
		{
			get	{ return _description; }
			set { _description = value; }
		}
		
		/// <summary>
		///  Retrieves or sets the last date and time that the schedule was run.
		/// </summary>
		/// <value>
		///  This value is used to schedule the next run.
		/// </value>
		public DateTime LastRunTime
		{
			// Holds DateTime.MinValue until set. No time zone conversion happens here for this or
			// NextRunTime.
			get { return _lastRunTime; }
			set	{ _lastRunTime = value; }
		}
		
		/// <summary>
		///  Retrieves or sets a name that uniquely identifies the schedule.
		/// </summary>
		public string Name
		{
			get { return _name; }
			// Name and ScheduleID are separate values; either may be null and neither is checked
			// for uniqueness here.
			set { _name = value; }
		}
		
		/// <summary>
		///  Retrieves or sets the next date and time that the schedule should run.
		/// </summary>
		public DateTime NextRunTime
		{
			get { return _nextRunTime; }
			set { _nextRunTime = value; }
		}

		/// <summary>
		///  Retrieves or sets a unique identifier for the schedule that can be used when you pass a 
		/// <see cref="RPSchedule"/> object to a method.
		/// </summary>
		public string ScheduleID
		{
			get { return _scheduleID; }
			set { _scheduleID = value; }
		}
		
		/// <summary>
		///  Retrieves or sets the state of the execution cycle for the schedule.
		/// </summary>
		public RPScheduleState State
		{
			get { return _state; }
			// Defaults to the enum's zero value until set.
			set { _state = value; }
		}
	}
}
