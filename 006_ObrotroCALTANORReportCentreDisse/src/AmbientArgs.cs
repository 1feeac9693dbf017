using System;

namespace Obrotro.CMI.ReportCentre.Dissemination
{
	/// <summary>
	/// The ambience of the disseminator.
	/// </summary>
	public class AmbientArgs
	{
		private string c_SpecificationName = "";
		private string c_ScheduleName = "";
		private string c_ReportType = "";
		/// <summary>
		/// Defaults come from the process environment when the object is constructed; the setters
		/// override them.
		/// </summary>
		private string c_UserName = Environment.UserName;
		/// <summary>
		/// If USERDOMAIN is not set, ExpandEnvironmentVariables leaves the text "%USERDOMAIN%"
		/// unchanged, so the default is never null.
		/// </summary>
		private string c_UserDomainName  = Environment.ExpandEnvironmentVariables("%USERDOMAIN%");

		/// <summary>
		/// Constructor.
		/// </summary>
		public AmbientArgs()
		{
		}

		/// <summary>
		/// The name of the specification being run.
		/// </summary>
		public string SpecificationName
		{
			set { c_SpecificationName = value; }
			get { return c_SpecificationName; }
		}

		/// <summary>
		/// The name of the schedule being run. Empty when the report is run on demand.
		/// </summary>
		public string ScheduleName
		{
			set { c_ScheduleName = value; }
			get { return c_ScheduleName; }
		}

		/// <summary>
		/// The report type of the specification being run.
		/// </summary>
		public string ReportType
		{
			set { c_ReportType = value; }
			get { return c_ReportType; }
		}

		/// <summary>
		/// Indicates whether the report is being run on demand.
		/// </summary>
		public bool IsInteractive
		{
			// Null and empty both count as on demand; any other value, even whitespace, counts as
			// scheduled.
			get { return (this.c_ScheduleName==null || this.c_ScheduleName.Equals(String.Empty)); }
		}

		/// <summary>
		/// The user running the report.
		/// </summary>
		public string UserName
		{
			set { c_UserName = value; }
			get { return c_UserName; }
		}

		/// <summary>
		/// The domain of the user running the report.
		/// </summary>
		public string UserDomainName
		{
			set { c_UserDomainName = value; }
			get { return c_UserDomainName; }
		}
	}
}
