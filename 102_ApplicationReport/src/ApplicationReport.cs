using System;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ApplicationReport {
	/// <summary>
	/// Creates a report on multiple applications
	/// </summary>
	[Serializable]
	[ReportType]
	[Description("ReportName", "ReportDescription")]
	public class ApplicationReport : DataSetReportType, ISerializable
	{
		/// <summary>
		/// Current serialization version (since all the other reports are 1... we'll make this 2).
		/// </summary>
		private const int c_CurrentVersion = 2;

		/// <summary>
		/// The "Sort by" order
		/// </summary>
		private OrderByEnum m_OrderBy;

		/// <summary>
		/// True if we are to hide configured servers
		/// </summary>
        private bool m_HideConfiguredServers = false;

		/// <summary>
		/// True if we are to hide configured users
		/// </summary>
        private bool m_HideConfiguredUsers = false;

		/// <summary>
		/// The list of all formats associated with this report.
		/// </summary>
		private static IReportFormat[] c_AllFormats;

		/// <summary>
		/// The resource manager used for localisation.
		/// </summary>
		private static ResourceManager c_Resources;

		/// <summary>
		/// Selection of the farm
		/// </summary>
		private ObjectSingleSelection m_Farm = new ObjectSingleSelection();

		/// <summary>
		/// Selection of the applications
		/// </summary>
		private ObjectSelection m_ApplicationSelection = new ObjectSelection();

		/// <summary>
		/// Selection of the MFCOM servers
		/// </summary>
		private ObjectSelection m_MFCOMServerSelection = new ObjectSelection();

		/// <summary>
		/// The version this object was serialized with.  Objects serialized before
		/// this member was introduced are treated as version 1.
		/// </summary>
		private int m_Version = c_CurrentVersion;

		/// <summary>
		/// Both multi-selections use partial-match filtering. A published and a streamed
		/// application may share a name, so both can be selected.
		/// </summary>
		public ApplicationReport () :
            base() {
			// filters on ApplicationSelection are a bit of a special case... there are streamed and published apps,
			// and both can have the same name (incredibly) and hence can both be selected.

			m_ApplicationSelection.FilterType = FilterType.Descendants;
			m_MFCOMServerSelection.FilterType = FilterType.Descendants;
		}

		/// <summary>
		/// The resource manager associated with this report type
		/// </summary>
		public static ResourceManager Resources {
			get {
				return c_Resources;
			}
		}

		/// <summary>
		/// The field initializers have already run, so a value missing from the stream keeps its
		/// default. Version is set to 1 first, and the m_Version key is read last. Reads stop at
		/// the first missing key, and every later field keeps its default.
		/// </summary>
		public ApplicationReport (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			m_Version = 1;
			try {
				this.m_OrderBy = (OrderByEnum)info.GetValue ("m_OrderBy", typeof (OrderByEnum));
				this.m_HideConfiguredServers = info.GetBoolean ("m_HideConfiguredServers");
				this.m_HideConfiguredUsers = info.GetBoolean ("m_HideConfiguredUsers");
				this.m_Farm = (ObjectSingleSelection)info.GetValue ("m_Farm", typeof (ObjectSingleSelection));
				this.m_ApplicationSelection = (ObjectSelection)info.GetValue ("m_ApplicationSelection", typeof (ObjectSelection));
				this.m_MFCOMServerSelection = (ObjectSelection)info.GetValue ("m_MFCOMServerSelection", typeof (ObjectSelection));
				this.m_Version = info.GetInt32 ("m_Version");
			} catch (System.Runtime.Serialization.SerializationException) { // old values will be missing.
			}
		}

		/// <summary>
		/// Writes object data for serializing a class to stream
		/// </summary>
		/// <param name="info">Container for stream</param>
		/// <param name="context">Context</param>
		public void GetObjectData (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			info.AddValue ("m_OrderBy", this.m_OrderBy);
			info.AddValue ("m_HideConfiguredServers", this.m_HideConfiguredServers);
			info.AddValue ("m_HideConfiguredUsers", this.m_HideConfiguredUsers);
			info.AddValue ("m_Farm", this.m_Farm);
			info.AddValue ("m_ApplicationSelection", this.m_ApplicationSelection);
			info.AddValue ("m_MFCOMServerSelection", this.m_MFCOMServerSelection);
			// Always writes c_CurrentVersion, not m_Version, so re-saving an object loaded as
			// version 1 stores it as version 2.
			info.AddValue ("m_Version", c_CurrentVersion);
		}

		/// <summary>Perform the operation in RenderReport on the selected format and emit the output</summary>
		/// <param name="dataSet">The data stream to parse</param>
		/// <param name="path">The directory and name of the report (without file extension)</param>
		/// <param name="format">An IReportFormat object.</param>
		override public string Render (Stream dataSet, string path, IReportFormat format) {
            // The format must implement IApplicationReportFormat; any other IReportFormat makes
            // this cast throw.
            return ((IApplicationReportFormat)format).RenderApplicationReport(dataSet, path, this);
		}
		
		/// <summary>
		/// Validates input; calls Validate on the report arguments 
		/// </summary>
		/// <returns>ValidationError. 1 or more problems.</returns>
		override public ValidationError Validate () {
			// Categories are checked in the order farm, applications, servers, options. An error
			// that cannot continue is returned at once. Otherwise the first continuable error is
			// returned after all four checks, or null if none was found.
			ValidationError lastError;
			ValidationError firstError = null;

			// the farm
			lastError = ((ICategoryDescriptor) (new FarmParams ())).Validate (this);
			if (lastError != null) {
				if (! lastError.CanContinue) {
					return lastError;
				}
				if (firstError == null) {
					firstError = lastError;
				}
			}

			// the application selection
			lastError = ((ICategoryDescriptor) (new ApplicationParams ())).Validate (this);
			if (lastError != null) {
				if (! lastError.CanContinue) {
					return lastError;
				}
				if (firstError == null) {
					firstError = lastError;
				}
			}

			// the server selection
			lastError = ((ICategoryDescriptor) (new ServerParams ())).Validate (this);
			if (lastError != null) {
				if (! lastError.CanContinue) {
					return lastError;
				}
				if (firstError == null) {
					firstError = lastError;
				}
			}

			// the report options
			lastError = ((ICategoryDescriptor) (new ReportSelectionParams ())).Validate (this);
			if (lastError != null) {
				if (! lastError.CanContinue) {
					return lastError;
				}
				if (firstError == null) {
					firstError = lastError;
				}
			}

			return firstError;
		}
	
		#region IReport Implementation

		/// <summary>
		/// The default format for this report.
		/// </summary>
		override public IReportFormat DefaultFormat {
			get {
				// Index 0 is set to HTMLFormat in the static constructor, so HTML is the default.
				return c_AllFormats[0];
			}
		}

		/// <summary>
		/// The list of all formats associated with this report.
		/// </summary>
		override public IReportFormat[] Formats {
			get {
				return c_AllFormats;
			}
		}

		#endregion

		#region IGetDataSets Implementation

		/// <summary>
		/// Never throws. Every failure is logged and returns null, so callers must treat null as no
		/// report.
		/// </summary>
		override protected System.Data.DataSet RetrieveDataSet () {
			try {
				// Validate the selections are still valid: the server is offline
				// (or has had a policy change which takes it out of the selection)
				// or doesnt exist anymore, so we stop and dont render a report
				ObjectSelection[] selectionsToValidate = {m_Farm, m_ApplicationSelection, m_MFCOMServerSelection};
				// A stale farm, application or server selection stops the report here with a
				// logged error and no data set.
				if (!ReportParams.SelectionsStillValid (selectionsToValidate)) {
					LogError (Resources.GetString ("ErrorInvalidSpec"));
					return null;
				}

				// Only a selection made up entirely of streamed applications is rejected. A mixed
				// selection goes on, and an empty one counts as NoStreamApps.
				if (CheckForStreamApps () == AppComposition.OnlyStreamApps) {
					LogError (Resources.GetString ("ErrorInvalidSpec"));
					return null;
				}

				System.Data.DataSet dataSet = new System.Data.DataSet (RootElementName);

				// The farm name is read before appDetails exists, so a failure here needs no
				// disposal.
				string farmName = m_Farm.FilteredSelection[0].Name;
				GetAppDetails appDetails = new GetAppDetails (this);
				// The finally block disposes appDetails whether filling succeeds or throws. The
				// outer catch then logs any exception.
				try {

                    appDetails.FillResultSet (dataSet);

					System.Data.DataTable dt = dataSet.Tables.Add ("report-parameters");
					dt.Columns.Add ("rpt-ver", typeof(int));
					dt.Columns.Add ("farm", typeof(string));
					dt.Columns.Add ("generated-at", typeof(string));
					dt.Columns.Add ("generated-by", typeof(string));

					System.Data.DataRow dr = dt.NewRow ();
					// Template version of the output, separate from the serialization version
					// c_CurrentVersion.
					dr["rpt-ver"] = 1; // template version
					dr["farm"] = farmName;
					// Local time, not UTC.
					dr["generated-at"] = ReportParams.FormatGenerationTime (System.DateTime.Now);
					dr["generated-by"] = ReportParams.UserString ();

					dt.Rows.Add (dr);

					System.Data.DataTable selectedAppsTable = dataSet.Tables.Add("selected-apps");
					selectedAppsTable.Columns.Add("selection", typeof(string));
					// The selected applications are listed as ApplicationProxy objects in the
					// single "selection" column.
					ReportParams.AddSelectionToTable(this.m_ApplicationSelection, selectedAppsTable, true, typeof(ApplicationProxy));
				
					return dataSet;
				} finally {
					if (appDetails != null) {
						appDetails.Dispose ();
					}
				}
			} catch (System.Exception theException) {
				// Localised prefix, then a newline, then the exception text.
				string theMessage = Resources.GetString ("ErrorUnexpectedError") + "\n" + theException.Message;
				LogError (theMessage);
				return null;
			}
		}

		override protected string RootElementName {
			// Used as the DataSet name in RetrieveDataSet, so it becomes the root of the output.
			get { return "application-report-output";  }
		}

		#endregion

		/// <summary>
		/// Selection of the farm.
		/// </summary>
		[Description("FarmSelectionName", "FarmSelectionDescription")] 
		[SelectionType("FARM")]
		[ArgumentOrdinal (10)]
		[ArgumentCategory (typeof (FarmParams))]
		[FilteredType("FARM")]
		public ObjectSingleSelection Farm {
			get {
				return m_Farm;
			}
			set {
				this.m_Farm = value;
			}
		}

		/// <summary>
		/// Selection of the applications.
		/// </summary>
		[ArgumentOrdinal (20)]
		[ArgumentCategory (typeof (ApplicationParams))]
		[Description("AppSelectionName", "AppSelectionDescription")]
		[SelectionType("MFAPP", typeof(ApplicationProxy))]
		[SelectionType("APPFOLDER")]
		[FilteredType("MFAPP", typeof(ApplicationProxy))]
		public ObjectSelection ApplicationSelection {
			get {
				return m_ApplicationSelection;
			}
			set {
				this.m_ApplicationSelection = value;
			}
		}

		/// <summary>
		/// The composition of the selected applications
		/// </summary>
		internal enum AppComposition
		{
			/// <summary>
			/// No stream apps were selected
			/// </summary>
			NoStreamApps,

			/// <summary>
			/// Some stream apps were selected
			/// </summary>
			SomeStreamApps,

			/// <summary>
			/// Only stream apps were selected
			/// </summary>
			OnlyStreamApps
		}

		/// <summary>
		/// Check the selected apps to see if they contain only stream apps
		/// </summary>
		internal AppComposition CheckForStreamApps()
		{
			// Returns NoStreamApps for an empty selection. Example: streamed and published gives
			// SomeStreamApps, streamed only gives OnlyStreamApps. The loop stops as soon as both
			// kinds are seen. Every filtered item must be an ApplicationProxy, or the foreach cast
			// throws.
			bool stream = false;
			bool notStream = false;
			foreach (ApplicationProxy selection in m_ApplicationSelection.FilteredSelection)
			{
				if (selection.IsStreamed)
					stream = true;
				else
					notStream = true;
				if (notStream && stream)
					break;
			}
			if (notStream && stream)
				return AppComposition.SomeStreamApps;
			if (stream)
				return AppComposition.OnlyStreamApps;
			return AppComposition.NoStreamApps;
		}
		/// <summary>
		/// Selection of the MFCOM servers.
		/// </summary>
		[SelectionType("SERVER")]
		[SelectionType("SERVERFOLDER")]
		[Description("MFCOMServersName", "MFCOMServersDescription")]
		[FilteredType("SERVER")]
		[ArgumentOrdinal (30)]
		[ArgumentCategory (typeof (ServerParams))]
		public ObjectSelection MFCOMServerSelection {
			get {
				return m_MFCOMServerSelection;
			}
			set {
				this.m_MFCOMServerSelection = value;
			}
		}

		/// <summary>
		/// True if we are to hide configured servers
		/// </summary>
		/// <value>True if we are to hide configured servers</value>
		[Description("HideServersName", "HideServersDescription")]
		[ArgumentOrdinal (40)]
		[ArgumentCategory (typeof (ReportSelectionParams))]
		public bool HideServers {
			get {
				return m_HideConfiguredServers;
			}
			set {
				m_HideConfiguredServers = value;
			}
		}

		/// <summary>
		/// True if we are to hide configured users
		/// </summary>
		/// <value>True if we are to hide configured users</value>
		[Description ("HideUsersName", "HideUsersDescription")]
		[ArgumentOrdinal (50)]
		[ArgumentCategory (typeof (ReportSelectionParams))]
		public bool HideUsers {
			get {
				return m_HideConfiguredUsers;
			}
			set {
				m_HideConfiguredUsers = value;
			}
		}

		/// <summary>
		/// The "Sort by" order
		/// </summary>
		/// <value>The "Sort by" order</value>
		[System.ComponentModel.TypeConverter ("Obrotro.CMI.ReportCentre.Interface.GlobalisedEnumConverter, RCInterfaceV1")]
		public enum OrderByEnum {
			/// <summary>
			/// The sort order is serialized as its underlying value. Reordering or inserting
			/// members changes what saved reports mean. m_OrderBy is never initialised, so it
			/// defaults to ApplicationNameEnum.
			/// </summary>
			[Description ("ApplicationNameEnum")] ApplicationNameEnum,
			[Description ("ApplicationFolderEnum")] ApplicationFolderEnum
		}

		[Description ("OrderByName", "OrderByDescription")]
		[ArgumentOrdinal (60)]
		[ArgumentCategory (typeof (ReportSelectionParams))]
		public OrderByEnum EnumArg {
			get {
				return m_OrderBy;
			}
			set {
				this.m_OrderBy = value;
			}
		}

		/// <summary>
		/// Define list of file formats implemented for this report: Html and csv
		/// </summary>
		static ApplicationReport () {
			// The base name must match the embedded resource name, or GetString fails at lookup
			// time. The static constructor runs before any use of Resources, so it is never null
			// afterwards.
			c_Resources = new ResourceManager ("ApplicationReport.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());

			IReportFormat[] formats = 
				new IReportFormat[2];
			formats[0] = HTMLFormat.Instance;
			formats[1] = CSVFormat.Instance;
			c_AllFormats = formats;
		}
	}
}
