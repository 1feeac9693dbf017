using System;
using System.Reflection;
using LSCode = Ironring.Management.MMC.Localisation.LocalisedString;

namespace Obrotro.CMI.ReportCentreExtension.Localisation
{
	/// <summary>
	/// Entry functions for the Localised String code for CMI core.
	/// </summary>
	public sealed class LocalisedString
	{
        // *****************************************************************
        /// <summary>
        /// Registration function for LocalisedString. Must be called before any Loads,
        /// usually performed in the initialise method of the snapin.
        /// </summary>
        /// <returns>N/A</returns>
        // *****************************************************************
        public static void Register ()
        {
            // The flag makes repeated calls harmless, so the assembly is registered with the
            // shared localisation code at most once.
            if ( c_Registered == false )
            {
                // This assembly is registered under this type's full name, which the shared code
                // uses to find its strings.
                LSCode.RegisterAssembly ( System.Reflection.Assembly.GetExecutingAssembly(), typeof ( LocalisedString ).FullName );
                c_Registered = true;
            }
        }

		/// <summary>
		/// Convenience method to load a string from the common prefix and
		/// an id.
		/// </summary>
		/// <param name="prefix"></param>
		/// <param name="id"></param>
		/// <returns>The localized string.</returns>
		public static string Load(string prefix, string id)
		{
			// The null is passed as the params array itself, so the three-argument overload
			// receives args as null rather than an array holding one null.
			return Load ( prefix, id, null );
		}

		/// <summary>
		/// To load the Global strings
		/// </summary>
		/// <param name="id"></param>
		/// <returns>The localized string.</returns>
		public static string LoadGlobal(string id)
		{
			// Uses the GLOBAL prefix, for strings shared across all services.
			return Load ( GLOBAL, id, null );
		}

		/// <summary>
		/// Convenience method to load a string from the common prefix and
		/// an id.
		/// </summary>
		/// <param name="prefix"></param>
		/// <param name="id"></param>
		/// <param name="args"></param>
		/// <returns>The localized string.</returns>
		public static string Load(string prefix, string id, params object[] args)
		{
			// The prefix and id are passed separately; every prefix constant below ends in an
			// underscore that separates it from the id.
			return LSCode.Load ( prefix, id, args );
		}


		/// <summary>
		/// SnapinGlobal is the string to be appended to get localisation strings that apply to the overall snapIn
		/// </summary>
		public const	string	SNAPIN_GLOBAL = "SnapinGlobal_";

        /// <summary>
        /// GLOBALstring to be appended to get localisation strings that span all the services
        /// </summary>
        
        public const	string	GLOBAL = "ReportCentre_Global_";

        /// <summary>
        /// INFORMATION_VIEW_TASKString to be appended to get localisation strings for the information view task description
        /// </summary>

		public const	string	INFORMATION_VIEW_TASK = "ReportCentre_InformationViewTask_";

		/// <summary>
		/// TASKString to be appended to get localisation strings for the ReportCentre Tasks
		/// </summary>

		public const	string	TASK = "ReportCentre_Task_";

        /// <summary>
        /// REPORT_TYPE_GENERATE_TASKString to be appended to get localisation strings for the Report type generate task
        /// </summary>

        public const	string	REPORT_TYPE_GENERATE_TASK = "ReportCentre_ReportTypeGenerateTask_";

        /// <summary>
        /// SCHEDULE_VIEWString to be appended to get localisation strings for the Schedule View
        /// </summary>

        public const	string	SCHEDULE_VIEW = "ReportCentre_ScheduleView_";

        /// <summary>
        /// SCHEDULEString to be appended to get localisation strings for the Schedules
        /// </summary>
        public const	string	SCHEDULE = "ReportCentre_Schedule_";

        /// <summary>
        /// ERRORString to be appended to get localisation strings for the errors
        /// </summary>
        public const	string	ERROR = "ReportCentre_Error_";

        /// <summary>
        /// SPECIFICATIONString to be appended to get localisation strings for the report specification
        /// </summary>

        public const	string	SPECIFICATION = "ReportCentre_Specification_";

        /// <summary>
        /// Static and false by default, so registration state is shared by every use in this
        /// process.
        /// </summary>
        private static bool                      c_Registered;
    }
}
