namespace ApplicationUsage
{
	using Obrotro.CMI.ReportCentre.Interface;
	using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
	using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
	using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
	using System;
	using System.Data;
	using System.IO;
	using System.Reflection;
	using System.Resources;
	using System.Runtime.Serialization;
	using System.Text;

	/// <summary>
	/// Definition of Application Usage report.
	/// </summary>
	[DescriptionAttribute("ReportName", "ReportDescription")]
	[ReportTypeAttribute()]
	[Serializable]
	public class ApplicationUsage : DataSetReportType, ISerializable
	{
		/// <summary>
		/// Result of CheckForContentAndStreamApps; only OnlyContentAndStreamApps stops the report.
		/// </summary>
		internal enum AppComposition { NoContentAndStreamApps, SomeContentAndStreamApps, OnlyContentAndStreamApps };

		/// <summary>
		/// Version of the most recent serialization method. This
		/// is used to allow the deserializer to work out which 
		/// fields to expect when the report is passed back and forth
		/// to the browser. The constructor that accepts a SerializationInfo
		/// object needs to use this value to determine the length of the
		/// array of values it reads from the SerializationInfo as well as
		/// set defaults for these values.
		/// </summary>
		private const int c_CurrentVersion = 2;

		/// <summary>
		/// These initial values also apply to fields missing from an older serialized stream.
		/// </summary>
		private DatabaseConnection m_DB = null;
		private ObjectSingleSelection m_Farm = new ObjectSingleSelection();
		private int m_TopN = 10;
		private bool m_ShowUnusedApps = true;
		private bool m_ProduceGraph = false;
		private ObjectSelection m_ApplicationSelection = new ObjectSelection();
		private Interval m_Span = null;
		private GranularityEnum m_Granularity = GranularityEnum.AutoEnum;
		private int m_Version = c_CurrentVersion;
		private bool m_showFolderContents = false;

		/// <summary>
		/// The report name's and descriptor's resource manager
		/// </summary>
		private static readonly ResourceManager c_Resources = new ResourceManager("ApplicationUsage.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());

		/// <summary>
		/// Allowed formats for this report
		/// </summary>
		private static readonly IReportFormat[] c_AllFormats = new IReportFormat[2]
		{
			HTMLFormat.Instance,
			CSVFormat.Instance,
		};


		/// <summary>
		/// Resource manager for localised strings.
		/// </summary>
		public static ResourceManager Resources
		{
			get { return c_Resources; }
		}

		/// <summary>
		/// Create new report. 
		/// </summary>
		public ApplicationUsage()
		{
			// ComboStringCondition helps us to select all applications
			// in the chosen folders and sub-folders, managed and unmanaged.
			m_ApplicationSelection.FilterType = FilterType.Descendants;
		}

		/// <summary>
		/// Render the specified application usage data set into the specified format.
		/// </summary>
		/// <param name="dataSet">Source data set.</param>
		/// <param name="path">Output (file) path.</param>
		/// <param name="format">Output format.</param>
		/// <returns>File(s) to output (path may be modified).</returns>
		public override string Render(Stream dataSet, string path, IReportFormat format)
		{
			// The format must implement IApplicationUsageFormat, or the cast throws
			// InvalidCastException.
			return ((IApplicationUsageFormat)format).RenderApplicationUsage(dataSet, path, this);
		}

		/// <summary>
		/// Check the parameter values are valid.
		/// </summary>
		public override ValidationError Validate()
		{
			// A result that cannot continue is returned at once. Otherwise the first continuable
			// result is kept, and later ones are dropped. Checks run in order: database, farm,
			// applications, report options.
			ValidationError myRetval;
			ValidationError retval = null;

			myRetval = ((ICategoryDescriptor)new SDBParams()).Validate(this);
			if (myRetval != null)
			{
				if (!myRetval.CanContinue)
				{
					return myRetval;
				}
				else if (retval == null)
				{
					retval = myRetval;
				}
			}

			myRetval = ((ICategoryDescriptor)new FarmParams()).Validate(this);
			if (myRetval != null)
			{
				if (!myRetval.CanContinue)
				{
					return myRetval;
				}
				else if (retval == null)
				{
					retval = myRetval;
				}
			}

			myRetval = ((ICategoryDescriptor)new ApplicationParams()).Validate(this);
			if (myRetval != null)
			{
				if (!myRetval.CanContinue)
				{
					return myRetval;
				}
				else if (retval == null)
				{
					retval = myRetval;
				}
			}

			myRetval = ((ICategoryDescriptor)new ReportSelectionParams()).Validate(this);
			if (myRetval != null)
			{
				if (!myRetval.CanContinue)
				{
					return myRetval;
				}
				else if (retval == null)
				{
					retval = myRetval;
				}
			}

			return retval;
		}

		/// <summary>
		/// Specifies a suitable format and order;
		/// the first in the list is the default format.
		/// </summary>
		public override IReportFormat DefaultFormat
		{
			// The order of c_AllFormats matters: its first entry, HTML, is the default.
			get { return c_AllFormats[0]; }
		}

		/// <summary>
		/// Should return all formats supported by the report type.
		/// </summary>
		public override IReportFormat[] Formats
		{
			get { return c_AllFormats; }
		}

		/// <summary>
		/// Name of the root element of the output data set.
		/// </summary>
		protected override string RootElementName
		{
			get { return "application-usage-output"; }
		}

		/// <summary>
		/// Run the query against the server
		/// </summary>
		/// <returns>Dataset of results</returns>
		protected override DataSet RetrieveDataSet()
		{
			try
			{
				// Check the farm and application selections are still valid
				if (!ReportParams.SelectionsStillValid(new ObjectSelection[] { m_Farm, m_ApplicationSelection }))
				{
					LogError(Resources.GetString("ErrorInvalidSpec"));
					return null;
				}

				// Ensure the selection does not consist only of content and streamed applications.
				AppComposition compType = CheckForContentAndStreamApps();
				// Selections that mix ordinary apps with content or streamed apps still run; only
				// a selection with no ordinary app is rejected.
				if (compType == AppComposition.OnlyContentAndStreamApps)
				{
					LogError(Resources.GetString("ErrorInvalidSpec"));
					return null;
				}

				DataSet dataSet = new DataSet(this.RootElementName);
				// Uses only the first filtered farm. An empty farm selection throws here and is
				// reported through the catch below.
				String farmName = Farm.FilteredSelection[0].Name;
				Database db = new Database(m_DB.ConnectionString, this);
				db.CreateJob(farmName);

				//
				// Work out times
				//
				DateTime genTime = DateTime.Now;
				// Both ends are taken from the same genTime, so relative spans line up with the
				// generation time shown in the output.
				DateTime startDate = m_Span.GetStart(genTime);
				DateTime endDate = m_Span.GetEnd(genTime);
				// DateTime.MinValue marks "no update time"; the query may replace it through the
				// ref argument.
				DateTime lastUpdate = DateTime.MinValue;

				//
				// For the maximum span, but minimum granularity, we need 10 columns.
				//

				int howManyColumns = 10, onColumns = 1;
				TimeSpan timespan = new TimeSpan(0);
				Boolean noLowerBound = false;

				// A start of DateTime.MinValue means the span has no lower bound. No column count
				// is computed, so the query gets 10 columns and a zero timespan.
				if (startDate == DateTime.MinValue)
				{
					noLowerBound = true;
				}
				else
				{
					switch (m_Granularity)
					{
						case GranularityEnum.AutoEnum:
							// Auto and Hour use a multiplier of 1.
							howManyColumns = Granularity.HowManyColumns(endDate - startDate, Granularity.GranularityEnum.Auto, 1, out timespan);
							break;
						case GranularityEnum.HourEnum:
							howManyColumns = Granularity.HowManyColumns(endDate - startDate, Granularity.GranularityEnum.Hours, 1, out timespan);
							break;
						case GranularityEnum.Week4Enum:
							// Week granularities reuse the day calculation with a days-per-column
							// multiplier, e.g. Week2Enum gives 2 * 7 = 14 days per column. Unknown
							// values fall to default and use single days.
							onColumns = 4 * 7;
							goto case GranularityEnum.DayEnum;
						case GranularityEnum.Week2Enum:
							onColumns = 2 * 7;
							goto case GranularityEnum.DayEnum;
						case GranularityEnum.WeekEnum:
							onColumns = 7;
							goto case GranularityEnum.DayEnum;
						case GranularityEnum.DayEnum:
						default:
							howManyColumns = Granularity.HowManyColumns(endDate - startDate, Granularity.GranularityEnum.Days, onColumns, out timespan);
							break;
					}
				}

				DataTable paramsTbl = new DataTable("report-parameters");
				paramsTbl.Columns.Add("rpt-ver", typeof(int));
				paramsTbl.Columns.Add("farm", typeof(string));
				paramsTbl.Columns.Add("start-time", typeof(string));
				paramsTbl.Columns.Add("end-time", typeof(string));
				paramsTbl.Columns.Add("start-time-datetime", typeof(DateTime));
				paramsTbl.Columns.Add("end-time-datetime", typeof(DateTime));
				paramsTbl.Columns.Add("update-time", typeof(string));
				paramsTbl.Columns.Add("generated-at", typeof(string));
				paramsTbl.Columns.Add("generated-by", typeof(string));
                paramsTbl.Columns.Add("top-n", typeof(int));
                paramsTbl.Columns.Add("show-unused-apps", typeof(bool));

				DataRow parmsRow = paramsTbl.NewRow();
				// Version of the output data layout, separate from c_CurrentVersion, which governs
				// serialization.
				parmsRow["rpt-ver"] = 1;
				parmsRow["farm"] = farmName;
				parmsRow["generated-at"] = ReportParams.FormatGenerationTime(genTime);
				parmsRow["generated-by"] = ReportParams.UserString();
                parmsRow["top-n"] = TopN;
                // When unused apps are hidden, this column stays DBNull rather than false.
                if (this.m_ShowUnusedApps)
                    parmsRow["show-unused-apps"] = m_ShowUnusedApps;
				paramsTbl.Rows.Add(parmsRow);

				//
				// Run the SQL
				//
				db.SendParametersAndRunSQL(farmName, ref startDate, ref endDate, ref lastUpdate,
					m_ApplicationSelection, m_TopN, m_ProduceGraph, m_ShowUnusedApps, howManyColumns, timespan, 
					m_showFolderContents, dataSet);

				//
				// Insert other parameters into the reset of the dataset.
				//
				string none = Resources.GetString("NoData");
				if (noLowerBound)
				{
					string all = Resources.GetString("AllData");
					// The start may still be DateTime.MinValue after the query; the "NoData" text
					// then goes into the "AllData" format.
					if (startDate == DateTime.MinValue)
					{
						parmsRow["start-time"] = String.Format(all, none);
					}
					else
					{
						parmsRow["start-time"] = String.Format(all, startDate);
					}
					parmsRow["end-time"] = String.Format(all, endDate);
				}
				else
				{
					// These columns are string columns, so the dates are stored as text; the
					// -datetime columns below keep the typed values.
					parmsRow["start-time"] = startDate;
					parmsRow["end-time"] = endDate;
				}

				if (lastUpdate == DateTime.MinValue)
				{
					parmsRow["update-time"] = none;
				}
				else
				{
					parmsRow["update-time"] = lastUpdate;
				}

				parmsRow["start-time-datetime"] = startDate;
				parmsRow["end-time-datetime"] = endDate;

				dataSet.Tables.Add(paramsTbl);

				db.DeleteJob();

				//
				// Add the selection
				//
				DataTable selectedAppsTable = dataSet.Tables.Add("selected-apps");
				selectedAppsTable.Columns.Add("selection", typeof(String));
				ReportParams.AddSelectionToTable(m_ApplicationSelection, selectedAppsTable, true, typeof(ApplicationProxy));

				return dataSet;
			}
			catch (Exception x)
			{
				// Every failure is logged, and null is returned instead of a partial data set.
				string error = Resources.GetString("ErrorUnexpectedError") + "\n" + x.Message;
				LogError(error);
				return null;
			}
		}

		/// <summary>
		/// Find out whether the selection contains content and streamed applications.
		/// </summary>
		/// <returns>The compositional extent of the selected application types.</returns>
		internal AppComposition CheckForContentAndStreamApps()
		{
			bool hasContentApp = false, hasApp = false, hasStreamApp = false;

			SelectedObject[] selectedObjects = m_ApplicationSelection.FilteredSelection;
			foreach (SelectedObject so in selectedObjects)
			{
				// Every filtered object must be an ApplicationProxy, as declared by FilteredType
				// on ApplicationSelection; anything else throws InvalidCastException.
				ApplicationProxy app = (ApplicationProxy)so;
				// An app flagged as both content and streamed counts as content; either flag makes
				// it not an ordinary app.
				if (app.IsContent) hasContentApp = true;
				else if (app.IsStreamed) hasStreamApp = true;
				else hasApp = true;
				// Once an ordinary app and a content or streamed app have both been seen, the
				// result cannot change, so the scan stops.
				if (hasApp && (hasStreamApp || hasContentApp)) break;
			}
			if (hasApp)
			{
				if (hasContentApp || hasStreamApp) return AppComposition.SomeContentAndStreamApps;
			}
			else if ((hasContentApp && !hasStreamApp) || (!hasContentApp && hasStreamApp) || (hasContentApp && hasStreamApp))
			{
				return AppComposition.OnlyContentAndStreamApps;
			}
			return AppComposition.NoContentAndStreamApps;
		}

		/// <summary>
		/// Constructor to rebuild serialized object.
		/// <seealso cref="GetObjectData"/>
		/// </summary>
		/// <param name="info">Information object.</param>
		/// <param name="context">Serialization context.</param>
		public ApplicationUsage(SerializationInfo info, StreamingContext context)
		{
			// Streams written before m_Version existed leave it at 1. If a key is missing,
			// GetValue throws SerializationException, which is swallowed. Fields read before that
			// point keep the stored values and the rest keep their field initialisers. New fields
			// must therefore be read after all existing ones.
			m_Version = 1;
			try
			{
				m_DB = (DatabaseConnection)info.GetValue("m_DB", typeof(DatabaseConnection));
				m_Farm = (ObjectSingleSelection)info.GetValue("m_Farm", typeof(ObjectSingleSelection));
				m_TopN = info.GetInt32("m_TopN");
				m_ShowUnusedApps = info.GetBoolean("m_ShowUnusedApps");
				m_ProduceGraph = info.GetBoolean("m_ProduceGraph");
				m_ApplicationSelection = (ObjectSelection)info.GetValue("m_ApplicationSelection", typeof(ObjectSelection));
				m_Span = (Interval)info.GetValue("m_Span", typeof(Interval));
				m_Granularity = (GranularityEnum)info.GetValue("m_Granularity", typeof(GranularityEnum));
				m_Version = info.GetInt32("m_Version");
				m_showFolderContents = info.GetBoolean("m_showFolderContents");
			}
			catch (SerializationException) { }
		}

		/// <summary>
		/// Serialize object.
		/// </summary>
		/// <param name="info">Information object.</param>
		/// <param name="context">Serialization context.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_DB", m_DB);
			info.AddValue("m_Farm", m_Farm);
			info.AddValue("m_TopN", m_TopN);
			info.AddValue("m_ShowUnusedApps", m_ShowUnusedApps);
			info.AddValue("m_ProduceGraph", m_ProduceGraph);
			info.AddValue("m_ApplicationSelection", m_ApplicationSelection);
			info.AddValue("m_Span", m_Span);
			info.AddValue("m_Granularity", m_Granularity);
			// Always writes c_CurrentVersion rather than m_Version, so re-saving a report read
			// from an older stream stores it at the current version.
			info.AddValue("m_Version", c_CurrentVersion);
			info.AddValue("m_showFolderContents", m_showFolderContents);
		}

		/// <summary>
		/// Database connection to get data from.
		/// </summary>
		[ArgumentCategoryAttribute(typeof(SDBParams))]
		[ArgumentOrdinal(5), DescriptionAttribute("SDBName", "SDBDescription")]
		public DatabaseConnection DB
		{
			get { return m_DB; }
			set { m_DB = value; }
		}

		/// <summary>
		/// Get farm
		/// </summary>
		[ArgumentCategoryAttribute(typeof(FarmParams)), ArgumentOrdinalAttribute(10)]
		[DescriptionAttribute("FarmSelectionName", "FarmSelectionDescription")]
		[SelectionTypeAttribute("FARM")]
		[FilteredTypeAttribute("FARM")]
		public Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSingleSelection Farm
		{
			get { return m_Farm; }
			set { m_Farm = value; }
		}

		/// <summary>
		/// Application selection.
		/// </summary>
		[ArgumentCategoryAttribute(typeof(ApplicationParams)), ArgumentOrdinalAttribute(20)]
		[DescriptionAttribute("ApplicationSelectionName", "ApplicationSelectionDescription")]
		[SelectionTypeAttribute("APPFOLDER")]
		[SelectionTypeAttribute("MFAPP", typeof(ApplicationProxy))]
		[FilteredType("MFAPP", typeof(ApplicationProxy))]
		public ObjectSelection ApplicationSelection
		{
			get { return m_ApplicationSelection; }
			set { m_ApplicationSelection = value; }
		}

		/// <summary>
		/// Report time span.
		/// </summary>
		[ArgumentCategoryAttribute(typeof(ReportSelectionParams)), ArgumentOrdinalAttribute(30)]
		[DescriptionAttribute("SpanName", "SpanDescription")]
		public Interval Span
		{
			get { return m_Span; }
			set { m_Span = value; }
		}
		
		/// <summary>
		/// Top N applications
		/// </summary>
		[ArgumentCategoryAttribute(typeof(ReportSelectionParams)), ArgumentOrdinalAttribute(40)]
		[DescriptionAttribute("TopNName", "TopNDescription")]
		public int TopN
		{
			get { return m_TopN; }
			set { m_TopN = value; }
		}

        /// <summary>
        /// Show unused apps
        /// </summary>
        [ArgumentCategoryAttribute(typeof(ReportSelectionParams)), ArgumentOrdinalAttribute(60)]
        [DescriptionAttribute("ShowUnusedAppsName", "ShowUnusedAppsDescription")]
        public bool ShowUnusedApps
        {
            get { return this.m_ShowUnusedApps; }
            set { this.m_ShowUnusedApps = value; }
        }

        /// <summary>
        /// Produce a graph.
        /// </summary>
        [ArgumentCategoryAttribute(typeof(ReportSelectionParams)), ArgumentOrdinalAttribute(61)]
        [DescriptionAttribute("ProduceGraphName", "ProduceGraphDescription")]
        public bool ProduceGraph
        {
            get { return m_ProduceGraph; }
            set { m_ProduceGraph = value; }
        }

		/// <summary>
		/// Show folder contents.
		/// </summary>
		[ArgumentCategoryAttribute(typeof(ReportSelectionParams)), ArgumentOrdinalAttribute(70)]
		[DescriptionAttribute("ShowFolderContentsName", "ShowFolderContentsDescription")]
		public bool ShowFolderContents
		{
			get { return m_showFolderContents; }
			set { m_showFolderContents = value; }
		}

		/// <summary>
		/// Level of accuracy;
		/// allows for multi-language conversion of automatic enums.
		/// </summary>
		[System.ComponentModel.TypeConverter("Obrotro.CMI.ReportCentre.Interface.GlobalisedEnumConverter, RCInterfaceV1")]
		public enum GranularityEnum
		{
			/// <summary>
			/// Saved reports store this value, so keep existing members in place and add new ones
			/// at the end.
			/// </summary>
			[DescriptionAttribute("AutoEnum")]
			AutoEnum,
			[DescriptionAttribute("HourEnum")]
			HourEnum,
			[DescriptionAttribute("DayEnum")]
			DayEnum,
			[DescriptionAttribute("WeekEnum")]
			WeekEnum,
			[DescriptionAttribute("Week2Enum")]
			Week2Enum,
			[DescriptionAttribute("Week4Enum")]
			Week4Enum
		}
	}

	/// <summary>
	/// The application proxy class.
	/// </summary>
	[Serializable]
	class ApplicationProxy : SelectedObject
	{
		string m_BrowserName;
		bool m_IsContent;
		bool m_IsStreamed;
		long m_UID;

		public ApplicationProxy()
			: base()
		{
			//NOP
		}

		// Getters and setters
		public string BrowserName { get { return m_BrowserName; } set { m_BrowserName = value; } }
		public long UID { get { return m_UID; } set { m_UID = value; } }
		public bool IsContent { get { return m_IsContent; } set { m_IsContent = value; } }
		public bool IsStreamed { get { return m_IsStreamed; } set { m_IsStreamed = value; } }

		public bool IsFilteredApp()
		{
			// True for the same two kinds that CheckForContentAndStreamApps treats as not ordinary
			// apps.
			return this.IsStreamed || this.IsContent;
		}
	}
}
