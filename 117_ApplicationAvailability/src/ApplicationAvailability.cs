using System;
using System.IO;
using System.Text;
using System.Resources;
using System.Data;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;		// provides DataSetReportType

namespace ApplicationAvailability
{
	/// <summary>
	/// ApplicationAvailability
	/// </summary>
	[Serializable]
	[ReportType]
	[Description("ReportName", "ReportDescription")]
	public class ApplicationAvailability : DataSetReportType, ISerializable
	{
		internal enum AppComposition
		{
			NoContentAndStreamApps,
			SomeContentAndStreamApps,
			OnlyContentAndStreamApps
		}

		const int		c_CurrentVersion = 2;					// version of the class
		private int		m_Version = c_CurrentVersion;			// version of this particular instance
		DatabaseConnection				m_DB;					// database connection
		ObjectSingleSelection			m_Farm = new ObjectSingleSelection();	// farm
		[System.ComponentModel.TypeConverter("Obrotro.CMI.ReportCentre.Interface.GlobalisedEnumConverter, RCInterfaceV1")]
		public enum OrderByEnum
		{
			[Description("ApplicationNameEnum")]ApplicationNameEnum,
			[Description("AvailabilityEnum")]AvailabilityEnum			
		}
		OrderByEnum						m_OrderBy;				// display order
		ObjectSelection					m_ApplicationSelection = new ObjectSelection();	// applications
		Interval						m_Span;					// interval
		bool							m_showFolderContents;	// show the folder contents or not

		double							m_SLA;					// SLA percentage
		static ResourceManager s_Resources = new ResourceManager("ApplicationAvailability.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());

		static IReportFormat[]	c_AllFormats = new IReportFormat[] {
			HTMLFormat.Instance,
			CSVFormat.Instance
		};
		
		/// <summary>
		/// Resources
		/// </summary>
		public static ResourceManager Resources
		{
			get
			{
				return s_Resources;
			}
		}

		// Information about report
		/// <summary>
		/// Render the report using the supplied format
		/// </summary>
		/// <param name="dataSet">Data supplied by datasource</param>
		/// <param name="path">Path to temporary directory to store additional files</param>
		/// <param name="format">Format to render report into</param>
		public override string Render(Stream dataSet, string path, IReportFormat format)
		{
			// The format must implement IApplicationAvailabilityFormat, or this cast throws
			// InvalidCastException.
			return ((IApplicationAvailabilityFormat)format).RenderApplicationAvailability(dataSet, path, this);
		}

		/// <summary>
		/// Check report arguments are valid
		/// </summary>
		/// <returns></returns>
		public override ValidationError Validate()
		{
			// Keeps the first non-fatal error and returns at once on the first error whose
			// CanContinue is false. Checks run in the order SDB, farm, application, report
			// selection, and later non-fatal errors are dropped.
			ValidationError	result = null;
			ValidationError	error;
			// validate SDB parameters
			error = new SDBParams().Validate(this);
			if (error != null)
			{
				if (!error.CanContinue)
				{
					return error;
				}
				if (result == null)
				{
					result = error;
				}
			}
			
			// validate farm paramaters
			error = new FarmParams().Validate(this);
			if (error != null)
			{
				if (!error.CanContinue)
				{
					return error;
				}
				if (result == null)
				{
					result = error;
				}
			}

			// validate application paramaters
			error = new ApplicationParams().Validate(this);
			if (error != null)
			{
				if (!error.CanContinue)
				{
					return error;
				}
				if (result == null)
				{
					result = error;
				}
			}
			// validate report selection paramaters (Generic)
			error = new ReportSelectionParams().Validate(this);
			if (error != null)
			{
				if (!error.CanContinue)
				{
					return error;
				}
				if (result == null)
				{
					result = error;
				}
			}
			// return result code
			return result;
		}

		/// <summary>
		/// Default class constructor
		/// </summary>
		public ApplicationAvailability()
		{
			m_ApplicationSelection.FilterType = FilterType.Descendants;
			// fudge !!!
			DateTime	now = DateTime.Now;
			ReportParams.FormatGenerationTime(now);
		}

		/// <summary>
		/// Method to ascertain whether the combination of report parameters
		/// gives only ContentAndStreamApps, no CAS apps a combination of
		/// the 2
		/// </summary>
		internal AppComposition CheckForContentAndStreamApps() {
			
			// assume no content apps exist to start off with, and that no stream apps exist		
			bool isContent	= false;
			bool isStreamed = false;
			bool hasOther = false;

			// step through the selection and flag up content or streamed apps or filtered apps
			foreach ( SelectedObject app in m_ApplicationSelection.FilteredSelection ) {
				// Every filtered item is cast to ApplicationProxy, so any other type throws here.
				ApplicationProxy appProxy = (ApplicationProxy)app;
				// An app flagged as both content and streamed counts only as content.
				if (appProxy.IsContent) {
					// we have a content app
					isContent = true;
				} else if (appProxy.IsStreamed) {
					// we have a stream app
					isStreamed = true;
				} else {
					// we have a 'normal' app
					hasOther = true;
				}

				// if we have everything, exit from the loop
				if ((hasOther)&&((isContent)||(isStreamed)))						
					break;
			}

			// this bit of the if statement picks out the cases where we have a regular app and one or more content or stream apps
			if (hasOther) {
				if ((isContent)||(isStreamed)) {								
					// so the report selection always includes a regular app
					return AppComposition.SomeContentAndStreamApps;
				}
			}			
						
			// When this is reached with either flag set, hasOther is false, so the selection holds
			// only content or streamed apps. An empty selection sets no flag and returns
			// NoContentAndStreamApps.
			if ( ((isContent)&&(!isStreamed))
					|| ((!isContent)&&(isStreamed)!=false)
					|| ((isContent)&&(isStreamed)!=false) ) {

				return AppComposition.OnlyContentAndStreamApps;
			}
			return AppComposition.NoContentAndStreamApps;					
		}

		/// <summary>
		/// Default class deserialize constructor
		/// </summary>
		public ApplicationAvailability(SerializationInfo info, StreamingContext context)
		{
			// Stays 1 if the stored data has no m_Version entry.
			m_Version = 1;
			// all new variables default to false
			try {
				m_showFolderContents		= false;
				m_DB						= (DatabaseConnection)info.GetValue("m_DB", typeof(DatabaseConnection));
				m_Farm						= (ObjectSingleSelection)info.GetValue("m_Farm", typeof(ObjectSingleSelection));
				m_OrderBy					= (OrderByEnum)info.GetValue("m_OrderBy", typeof(OrderByEnum));
				m_SLA						= info.GetDouble("m_SLA");
				m_ApplicationSelection		= (ObjectSelection)info.GetValue("m_ApplicationSelection", typeof(ObjectSelection));
				m_Span						= (Interval)info.GetValue("m_Span", typeof(Interval));
				m_Version					= info.GetInt32("m_Version");
				m_showFolderContents		= info.GetBoolean("m_showFolderContents");
			} 
			catch(SerializationException) 
			{
			}
		}


		/// <summary>
		/// Required class serialize method
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
	    	info.AddValue("m_DB", m_DB);
			info.AddValue("m_Farm", m_Farm);
			info.AddValue("m_OrderBy", m_OrderBy);
			info.AddValue("m_SLA", m_SLA);
			info.AddValue("m_ApplicationSelection", m_ApplicationSelection);
			info.AddValue("m_Span", m_Span);
			// Always writes c_CurrentVersion, so a version 1 instance is stored as version 2 when
			// saved again.
			info.AddValue("m_Version", c_CurrentVersion);
			info.AddValue("m_showFolderContents", m_showFolderContents);
		}

		/// <summary>
		/// SDB properties
		/// </summary>
		[Description("SDBName", "SDBDescription")]
		[ArgumentCategory(typeof(SDBParams))]
		[ArgumentOrdinal(5)]
		public DatabaseConnection DB
		{
			get
			{
				return m_DB;
			}
			set
			{
				m_DB = value;
			}
		}

		/// <summary>
		/// Farm properties
		/// </summary>
		[Description("FarmSelectionName", "FarmSelectionDescription")]
		[ArgumentCategory(typeof(FarmParams))]
		[ArgumentOrdinal(10)]
		[SelectionType("FARM")]
		[FilteredType("FARM")]
		public ObjectSingleSelection Farm
		{
			get
			{
				return m_Farm;
			}
			set
			{
				m_Farm = value;
			}
		}

		/// <summary>
		/// Applications selection
		/// </summary>
		[Description("ApplicationSelectionName", "ApplicationSelectionDescription")]
		[ArgumentCategory(typeof(ApplicationParams))]
		[ArgumentOrdinal(22)]
		[SelectionType("MFAPP", typeof(ApplicationProxy))]
		[SelectionType("APPFOLDER")]
		[FilteredType("MFAPP", typeof(ApplicationProxy))]
		public ObjectSelection ApplicationSelection
		{
			get
			{
				return m_ApplicationSelection;
			}
			set
			{
				m_ApplicationSelection = value;
			}
		}

		/// <summary>
		/// Time Span to report on
		/// </summary>
		[Description("SpanName", "SpanDescription")]
		[ArgumentCategory(typeof(ReportSelectionParams))]
		[ArgumentOrdinal(20)]
		public Interval Span
		{
			get
			{
				return m_Span;
			}
			set
			{
				m_Span = value;
			}
		}
		
		/// <summary>
		/// percentages for SLA
		/// </summary>
		[Description("SLAName", "SLADescription")]
		[ArgumentCategory(typeof(ReportSelectionParams))]
		[ArgumentOrdinal(30)]
		public double SLA
		{
			get
			{
				return m_SLA;
			}
			set
			{
				m_SLA = value;
			}
		}

		/// <summary>
		/// Display Order
		/// </summary>
		[Description("OrderByName", "OrderByDescription")]
		[ArgumentCategory(typeof(ReportSelectionParams))]
		[ArgumentOrdinal(40)]
		public OrderByEnum OrderBy
		{
			get
			{
				return m_OrderBy;
			}
			set
			{
				m_OrderBy = value;
			}
		}
		
		/// <summary>
		/// Get the default format for this report
		/// </summary>
		public override IReportFormat DefaultFormat
		{
			// The HTML format is first in c_AllFormats, so reordering the array changes the
			// default.
			get { return c_AllFormats[0]; }
		}

		/// <summary>
		/// Get an array of formats which this report supports
		/// </summary>
		public override IReportFormat[] Formats
		{
			get { return c_AllFormats; }
		}

		/// <summary>
		/// Execute the query this report is based on to retrieve the data to be formatted.
		/// </summary>
		/// <returns></returns>
		protected override DataSet RetrieveDataSet()
		{
			// database connection is opened and closed by the DB class
			DataSet dataSet;
			string name;
			Database db;
			DateTime now;
			DateTime start;
			DateTime end;
			DateTime update;
			DataTable paramsTable;
			DataRow paramsRow;
			bool haveDefaultStartTime = false;
			string noData;

			try {

				// Check report selection is valid
				ObjectSelection[]	selections = new ObjectSelection[] {
				                                   	m_Farm,
				                                   	m_ApplicationSelection
				                                   };
				// A stale farm or application selection is logged and yields a null dataset.
				if (!ReportParams.SelectionsStillValid(selections))
				{
					LogError(Resources.GetString("ErrorInvalidSpec"));
					return null;
				}

				// Check we can handle the report selection
				if (CheckForContentAndStreamApps()==AppComposition.OnlyContentAndStreamApps)
				{
					// Only a selection made up entirely of content or streamed apps is rejected.
					// Mixed selections go on.
					LogError(Resources.GetString("ErrorInvalidSpec"));
					return null;
				}

				// Create XML document to hold results
				dataSet = new DataSet(RootElementName);

				// get farm selection
				name = Farm.FilteredSelection[0].Name;
				db = new Database(m_DB.ConnectionString, this); 
				
				// register this instance of the report as a running job
				db.CreateJob(name);

				// Taken once, so the span bounds and generated-at all use the same moment.
				now = DateTime.Now;
				start = m_Span.GetStart(now);
				end = m_Span.GetEnd(now);
				update = DateTime.MinValue;

				// create table to house the report attributes
				paramsTable = new DataTable("report-parameters");
				paramsTable.Columns.Add("rpt-ver", typeof(int));
				paramsTable.Columns.Add("farm", typeof(string));
				paramsTable.Columns.Add("start-time", typeof(string));
				paramsTable.Columns.Add("end-time", typeof(string));
				paramsTable.Columns.Add("update-time", typeof(string));
				paramsTable.Columns.Add("start-time-datetime", typeof(DateTime));
				paramsTable.Columns.Add("end-time-datetime", typeof(DateTime));
				paramsTable.Columns.Add("generated-at", typeof(string));
				paramsTable.Columns.Add("generated-by", typeof(string));
				paramsTable.Columns.Add("SLA", typeof(double));
				paramsRow = paramsTable.NewRow();
				paramsRow["farm"] = name;

				// check whether we have a default start time
				if (start == DateTime.MinValue)
				{
					haveDefaultStartTime = true;
				}
				// start, end and update are passed by ref and hold the values the query produced.
				db.SendParametersAndRunSQL(name, ref start, ref end, ref update, m_ApplicationSelection, m_OrderBy, dataSet);
				noData = Resources.GetString("NoData");
				// update report parameters

				if (haveDefaultStartTime)
				{
					string	defaultAllData = Resources.GetString("AllData");
					// Still MinValue after the query, so the "NoData" text is shown in place of a
					// start time.
					if (start == DateTime.MinValue)
					{
						paramsRow["start-time"] = string.Format(defaultAllData, noData);
					}
					else
					{
						paramsRow["start-time"] = string.Format(defaultAllData, start);
					}
					paramsRow["end-time"] = string.Format(defaultAllData, end);
				}
				else
				{
					// Assigning a DateTime to these string columns stores its string conversion.
					paramsRow["start-time"] = start;
					paramsRow["end-time"] = end;
				}

				if (update == DateTime.MinValue)
				{
					paramsRow["update-time"] = noData;
				}
				else
				{
					paramsRow["update-time"] = update;
				}
				// This report data version is separate from c_CurrentVersion, the serialization
				// version (2).
				paramsRow["rpt-ver"] = 1;
				paramsRow["start-time-datetime"] =  start;
				paramsRow["end-time-datetime"] =  end;
				paramsRow["SLA"] =  SLA;
				paramsRow["generated-at"] = ReportParams.FormatGenerationTime(now);
				paramsRow["generated-by"] = ReportParams.UserString();
				paramsTable.Rows.Add(paramsRow);
				dataSet.Tables.Add(paramsTable);
				// Reached only when nothing above threw.
				db.DeleteJob();

				DataTable sTable = dataSet.Tables.Add("selected-apps");
				sTable.Columns.Add("selection", typeof(string));
				ReportParams.AddSelectionToTable(m_ApplicationSelection, sTable, true, typeof(ApplicationProxy));
			} 
			catch (Exception ex) 
			{
				// Return the error message
				string	error = Resources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
				// Any failure is logged with its message and returns null instead of a partial
				// dataset.
				LogError(error);

				// Return a null dataset to indicate failure
				return null;
			}
			// Return the resulting data set
			return dataSet;
		}

		/// <summary>
		/// Element name of the root element of the dataset
		/// </summary>
		protected override string RootElementName
		{
			get
			{
				// Also used as the DataSet name in RetrieveDataSet.
				return "application-availability-output";
			}
		}
	}
}
