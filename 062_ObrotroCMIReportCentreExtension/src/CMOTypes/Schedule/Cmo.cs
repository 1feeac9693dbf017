using System;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;

using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI;


namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Schedule
{
	/// <summary>
	/// CMO representing a schedule.
	/// </summary>
	[Serializable()]
    internal class Cmo : CmoBase
	{
		#region Member variables
		/// <summary>
		/// The name is fixed at construction. Every other field is filled by Load, both on
		/// construction and on Reload.
		/// </summary>
		private string m_Name;
		private string m_Comment;
        private DateTime m_LastRun;
        private DateTime m_NextRun;
		private string m_SpecificationName;
		private string m_Description;
        private string m_Status;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="schedule"></param>
		public Cmo(ReportSchedule schedule) : base(CmoType.Instance)
		{
			m_Name = schedule.Name;
			Load(schedule);
			// The constructor closes the schedule it is given, so the caller must not use that
			// schedule afterwards.
			schedule.Close();
		}
		#endregion

		#region ICmo implementation
		/// <summary>
		/// The (possibly not unique) name for the CMO
		/// </summary>
        [CmiDetailColumn(1, 150, "ReportCentre_Global_ScheduleCMO_NameColumn")]
        public override string Name
		{
			get { return m_Name; }
		}

		/// <summary>
		/// The unique name for the CMO
		/// </summary>
		public override string GlobalObjectIdentifier
		{
			// The prefix matches CmoType.Name, so two schedules with the same name would share one
			// identifier.
			get { return "RCSCH:" + Name; }
		}

		/// <summary>
		/// A comment field. Suitably truncated.
		/// </summary>
		[CmiDetailColumn(2, 400, "ReportCentre_Global_ScheduleCMO_CommentColumn", false)]
		public string Comment
		{
			get
			{
				// Each CR LF pair becomes "..." followed by a NUL character; for example, "a\r\nb"
				// becomes "a...\0b". A lone LF is left unchanged. m_Comment must not be null.
				return m_Comment.Replace("\r\n", "...\0");
			}
		}

		/// <summary>
		/// The last time the schedule was run.
		/// </summary>
		[CmiDetailColumn(3, 120, "ReportCentre_Global_ScheduleCMO_LastRunColumn")]
		public TaskDateTime LastRun
		{
            // A last-run time equal to DateTime.MinValue is shown as the localised "never run"
            // text. An unset next run is shown as empty.
            get { return new TaskDateTime(m_LastRun, LocalisedString.Load("ReportCentre_Global_", "$Schedule_Never_Run")); }
		}

        [CmiDetailColumn(4, 120, "ReportCentre_Global_ScheduleCMO_NextRunColumn")]
        public TaskDateTime NextRun
        {
            get { return new TaskDateTime(m_NextRun, ""); }
        }

		/// <summary>
		/// Next most important extended data item to show
		/// </summary>
		[CmiDetailColumn(5, 250, "ReportCentre_Global_ScheduleCMO_DetailsColumn")]
		public override string LocalisedDescription
		{
			get { return m_Description; }
		}
		
		/// <summary>
		/// Least interesting extended data item to show.
		/// </summary>
		[CmiDetailColumn(6, 100, "ReportCentre_Global_ScheduleCMO_StatusColumn")]
		public string Status
		{
			get { return m_Status; }
		}

		/// <summary>
		/// Definition column.
		/// </summary>
		[CmiDetailColumn(7, 200, "ReportCentre_Global_ScheduleCMO_SpecificationColumn")]
		public string Specification
		{
			get { return m_SpecificationName; }
		}

		/// <summary>
		/// Whether the CMO is transient 
		/// </summary>
		override public bool IsTransient
		{
			get { return true; }
		}
		#endregion

		#region ICboBase implementation
		/// <summary>
		/// Returns whether this CMO has a rollover description control.
		/// </summary>
		/// <param name="localisedId">Localisation identifier for rollover control.</param>
		/// <returns></returns>
		override public bool HasRollOverControl(out string localisedId)
		{
			localisedId = "";
			return false;
		}
		#endregion

		#region Icons
		/// <summary>
		/// Large icon for the CMI browser etc.
		/// </summary>
		override public Image LargeIcon
		{
			get { return c_LargeIcon; }
		}

		/// <summary>
		/// Small icon for the CMI browser etc.
		/// </summary>
		override public Image SmallIcon
		{
			get { return c_SmallIcon; }
		}

		/// <summary>
		/// 16 color large icon for the CMI browser etc.
		/// </summary>
		override public Image LargeIcon16Colors
		{
			get { return c_LargeIcon16Color; }
		}

		/// <summary>
		/// 16 color small icon for the CMI browser etc.
		/// </summary>
		override public Image SmallIcon16Colors
		{
			get { return c_SmallIcon16Color; }
		}
		#endregion
		
		/// <summary>
		/// Reloads the schedule. This may be required if during the current CMI session it has
		/// been edited.
		/// </summary>
		public void Reload()
		{
			// The schedule is looked up again by the stored name. If it no longer exists, the
			// previously loaded values are kept. The lookup result is disposed either way.
			using (ReportSchedule schedule = ReportSchedule.Find(m_Name))
			{
				if (schedule != null)
					Load(schedule);
			}
		}

		#region Helper functions
		// Status codes reported for a schedule
		private const int c_StatusReady = 0x41300;
		private const int c_StatusRunning = 0x41301;
		private const int c_StatusDisabled = 0x41302;
		private const int c_StatusHasNotRun = 0x41303;
		private const int c_StatusNoMoreRuns = 0x41304;
		private const int c_StatusNotScheduled = 0x41305;
		private const int c_StatusTerminated = 0x41306;
		private const int c_StatusNoValidTriggers = 0x41307;
		private const int c_StatusNoEventTrigger = 0x41308;
		/// <summary>
		/// The last three codes have the top bit set. Unchecked casts store them as negative int
		/// values so they can be used as switch cases.
		/// </summary>
		private const int c_StatusTriggerNotFound = unchecked((int)0x80041309);
		private const int c_StatusCouldNotStart = unchecked((int)0x80041303);
		private const int c_StatusLogonFailure = unchecked((int)0x8007052E);

		/// <summary>
		/// Loads all the settings for a given schedule.
		/// </summary>
		/// <param name="schedule"></param>
		private void Load(ReportSchedule schedule)
		{
			m_Comment = schedule.Comment;
			// More than one trigger collapses into a single localised label, and a schedule with
			// no triggers shows an empty description.
			if (schedule.TriggerDescriptions.Length > 1)
				m_Description = LocalisedString.Load("ReportCentre_ScheduleView_", "$MultipleTriggers");
			else if (schedule.TriggerDescriptions.Length == 1)
				m_Description = schedule.TriggerDescriptions[0];
			else
				m_Description = string.Empty;
			m_LastRun = schedule.LastRunTime;
            m_NextRun = schedule.NextRunTime;
			m_SpecificationName = schedule.SpecificationName;

			// Any status code not listed below is shown as "-".
			m_Status = "-";
			switch (schedule.Status)
			{
				case c_StatusReady:
					m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_Ready");
					break;
				case c_StatusRunning:
					m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_Running");
					break;
				case c_StatusDisabled:
					m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_Disabled");
					break;
				case c_StatusHasNotRun:
					m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_HasNotRun");
					break;
				case c_StatusNoMoreRuns:
					m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_NoMoreRuns");
					break;
				case c_StatusNotScheduled:
					m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_NotScheduled");
					break;
				case c_StatusTerminated:
					m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_Terminated");
					break;
				case c_StatusNoValidTriggers:
					m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_NoValidTriggers");
					break;
				case c_StatusNoEventTrigger:
					m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_NoEventTrigger");
					break;
				case c_StatusTriggerNotFound:
					m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_TriggerNotFound");
					break;
				case c_StatusCouldNotStart:
					m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_CouldNotStart");
					break;
                case c_StatusLogonFailure:
                    m_Status = LocalisedString.Load("ReportCentre_Global_", "$Schedule_LogonFailure");
                    break;
			}
		}
		#endregion

		#region Rollover panel management
		/// <summary>
		/// Creates a control the user can roll over in the result pane
		/// </summary>
		/// <param name="extension">Object implementing ICmiExtension</param>
		/// <returns>A UserControl to be shown in the result pane</returns>
		public override UserControl CreateRollOverControl(ICmiExtension extension)
		{
			return null;
		}
		#endregion

		#region Members
		// The CMI Large image
		private static readonly Image c_LargeIcon = IconLibrary.GetLargeImage(IconLibrary.IconID.Schedule, false);

		// The CMI small image
		private static readonly Image c_SmallIcon = IconLibrary.GetSmallImage(IconLibrary.IconID.Schedule, false);

		// The CMI Large image
		private static readonly Image c_LargeIcon16Color = IconLibrary.GetLargeImage(IconLibrary.IconID.Schedule, true);

		// The CMI small image
		private static readonly Image c_SmallIcon16Color = IconLibrary.GetSmallImage(IconLibrary.IconID.Schedule, true);
		#endregion
	}

    /// <summary>
    /// Keeps the raw time so that the column sorts chronologically, while showing placeholder text
    /// for DateTime.MinValue. Unset times sort before all set times.
    /// </summary>
    public class TaskDateTime : IComparable
    {
        private DateTime m_time;
        private string m_notSetString;

        public TaskDateTime(DateTime time,  string notSetString)
        {
            m_time = time;
            m_notSetString = notSetString;
        }

        public override string ToString()
        {
            if (m_time.CompareTo(DateTime.MinValue) == 0)
            {
                return m_notSetString;
            }
            else
            {
                return m_time.ToString();
            }
        }

        public int CompareTo(object obj)
        {
            if (obj is TaskDateTime)
            {
                TaskDateTime correspondingTime = (TaskDateTime)obj;
                return m_time.CompareTo(correspondingTime.m_time);
            }
            // This instance sorts before anything that is not a TaskDateTime, including null.
            return -1;
        }
    }
}
