/*
 * Builds a server memory utilisation report for one farm as a DataSet and passes it to an output
 * format for rendering. The public properties hold the report's settings, each tagged with an
 * ordinal, a category and a description. Validate checks those settings one category at a time.
 * RetrieveDataSet resolves the time span, runs the query inside a Database job, and adds a
 * report-parameters table and a selected-servers table. The settings are saved and restored by
 * field name through ISerializable.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Resources;
using System.Reflection;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using DescriptionAttribute = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute;

namespace ServerMemoryUtilisation
{
	[Serializable()]
	[ReportType()]
	[Description("ReportName", "ReportDescription")]
	public class ServerMemoryUtilisation : DataSetReportType, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// GetObjectData always writes this value, whatever m_Version holds.
		/// </summary>
		private const int c_CurrentVersion = 2;
		
		private DatabaseConnection m_DB;
		private int m_topN  = 10;

			private ObjectSingleSelection m_Farm = new ObjectSingleSelection();
		private ObjectSelection m_ServerSelection = new ObjectSelection();
		private int m_topMem  = 10;

		private Interval m_Span;
			/// <summary>
			/// New instances start at the current version, while the deserializing constructor
			/// first sets 1 and replaces it only if the stream holds an m_Version entry.
			/// </summary>
			private int m_Version = c_CurrentVersion;
		private bool m_showFolderContents;


		/// <summary>
		/// Filled once by the static constructor, and entry 0 is what DefaultFormat returns.
		/// </summary>
		static IReportFormat[] c_AllFormats;
		static ResourceManager  c_Resources;

		public override string Render (Stream dataSet, string path, IReportFormat format)
		{
			// The format must implement IServerMemoryUtilisationFormat, or this cast throws
			// InvalidCastException.
			return ((IServerMemoryUtilisationFormat)format).RenderServerMemoryUtilisation (dataSet, path, this);
		}
		public static ResourceManager Resources
		{
			get
			{
				return c_Resources;
			}
		}

		public ServerMemoryUtilisation ()
		{
			// A deserialized instance replaces this whole selection object when the stream holds
			// one, so this setting only lasts for newly built reports.
			m_ServerSelection.FilterType = FilterType.Descendants;
		}

		static ServerMemoryUtilisation ()
		{
			c_Resources = 
				new ResourceManager ("ServerMemoryUtilisation.Localisation.LocalisedStrings",				// Name of the default resource set
				                     Assembly.GetExecutingAssembly());		// Assembly that contains the default resource set
			// HTML comes first, which makes it the default format.
			c_AllFormats = new IReportFormat[] { HTMLFormat.Instance, CSVFormat.Instance };
		}

			public ServerMemoryUtilisation (SerializationInfo info, StreamingContext context)
		{
			// Field initializers have already run here, so this line is what marks a stream that
			// has no version entry as version 1.
			m_Version = 1;	// need to init this
			// Reads stop at the first missing name, because the SerializationException is
			// swallowed. Fields read before that point keep their stored values and later ones
			// keep their defaults. For example, a stream that lacks m_showFolderContents leaves it
			// false, while m_Version still holds the stored value.
			try
			{
				m_DB = (DatabaseConnection)info.GetValue ("m_DB", typeof (DatabaseConnection));
				m_topN = info.GetInt32 ("m_topN");
				m_Farm = (ObjectSingleSelection)info.GetValue ("m_Farm", typeof (ObjectSingleSelection));
				m_ServerSelection = (ObjectSelection)info.GetValue ("m_ServerSelection", typeof (ObjectSelection));
				m_topMem = info.GetInt32 ("m_topMem");
				m_Span = (Interval)info.GetValue ("m_Span", typeof (Interval));
				m_Version = info.GetInt32 ("m_Version");
				m_showFolderContents = info.GetBoolean("m_showFolderContents");
			}
			catch (SerializationException)
			{}
		}

			public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			info.AddValue ("m_DB", m_DB);
			info.AddValue ("m_topN", m_topN);
			info.AddValue ("m_Farm", m_Farm);
			info.AddValue ("m_ServerSelection", m_ServerSelection);
			info.AddValue ("m_topMem", m_topMem);
			info.AddValue ("m_Span", m_Span);
            // An older instance that is saved again is stamped with the current version.
            info.AddValue("m_Version", c_CurrentVersion);
			info.AddValue("m_showFolderContents", m_showFolderContents);
		}


		protected override DataSet RetrieveDataSet ()
		{
			try
			{
				// If either selection no longer validates, the error is logged and null is
				// returned before any database work starts.
				if (! (ReportParams.SelectionsStillValid (new ObjectSelection[] { m_Farm, m_ServerSelection } ))) 
				{
					LogError (Resources.GetString ("ErrorInvalidSpec"));
					return null;
				}

				DataSet ds = new DataSet (RootElementName);
				// Only the first entry of the farm's filtered selection is used. Its name labels
				// the job, the query and the farm column.
				string farm = Farm.FilteredSelection [0].Name;
				Database db = new Database (m_DB.ConnectionString, this);
				db.CreateJob (farm);

				// Sanitize timestamp and collect back-in-time information, inclusive
				DateTime now = DateTime.Now;
				// Both ends are computed from the same now, so the span is consistent. A MinValue
				// start is treated as an open start below.
				DateTime start = m_Span.GetStart (now);
				DateTime end = m_Span.GetEnd (now);
				DateTime historyNoDBUpdates = DateTime.MinValue;

				DataTable parameters = new DataTable ("report-parameters");
				parameters.Columns.Add ("rpt-ver", typeof (int));
				parameters.Columns.Add ("farm", typeof (string));
				parameters.Columns.Add ("start-time", typeof (string));
				parameters.Columns.Add ("end-time", typeof (string));
				parameters.Columns.Add ("update-time", typeof (string));
				// These two columns are to test the string time against
				parameters.Columns.Add ("start-time-datetime", typeof (DateTime));
				parameters.Columns.Add ("end-time-datetime", typeof (DateTime));
				parameters.Columns.Add ("generated-at", typeof (string));
				parameters.Columns.Add ("generated-by", typeof (string));
				parameters.Columns.Add ("top-n", typeof (int));
					parameters.Columns.Add ("top-mem", typeof (int));
				DataRow r;

				r = parameters.NewRow ();
				r ["farm"] = farm;

				bool didChangeStart = false;

				// Records that the span had no lower bound before the query runs, because the
				// query may replace start through its ref argument.
				if (start == DateTime.MinValue) {
					didChangeStart = true;
				}

				r ["top-n"] = TopN;
				r ["top-mem"] = TopMem;
				r ["generated-at"] = ReportParams.FormatGenerationTime (now);
				r ["generated-by"] = ReportParams.UserString ();

				parameters.Rows.Add (r);

				// At this point fetch the data
				db.SendParametersAndRunSQL (farm, ref start, ref end, ref historyNoDBUpdates, m_ServerSelection, m_topN, m_topMem, m_showFolderContents, ds);

				// Fixup timestamp fields
				string noData = Resources.GetString("NoData");
				// For an open start, both times are formatted into the AllData string. If the
				// query left start at MinValue, the NoData text goes into it instead of a date.
				if (didChangeStart)
				{
					string allData = Resources.GetString("AllData");
					if (start == DateTime.MinValue)
						r ["start-time"] = String.Format(allData, noData);
					else
						r ["start-time"] = String.Format(allData, start);
					r ["end-time"] = String.Format(allData, end);
				}
				else
				{
					r ["start-time"] = start;
					r ["end-time"] = end;
				}
				// MinValue means the query reported no update time, so the NoData text is shown.
				if (historyNoDBUpdates == DateTime.MinValue)
					r ["update-time"] = noData;
				else
					r ["update-time"] = historyNoDBUpdates;

				// These hold the same start and end as DateTime values, taken after the query has
				// run.
				r["start-time-datetime"] = start;
				r["end-time-datetime"] = end;

				// This is set to 1 whatever the serialization version is.
				r ["rpt-ver"] = 1;

				ds.Tables.Add (parameters);

				db.DeleteJob ();

				// Lists the server selection entries, one row each, in a single string column.
				DataTable dt = ds.Tables.Add ("selected-servers");
				dt.Columns.Add ("selection", typeof (string));
				ReportParams.AddSelectionToTable (m_ServerSelection, dt);

				return ds;
			}
			catch (Exception e)
			{
				// Any failure is logged with its message and returns null, the same as an invalid
				// selection.
				string excStr = Resources.GetString ("ErrorUnexpectedError") + "\n" + e.Message;
				LogError (excStr);
				return null;
			}
		}
		public override ValidationError Validate ()
		{
				ValidationError pe;

			// Checks four categories in a fixed order. An error that cannot continue is returned
			// at once, and otherwise the first continuable error is kept and returned at the end.
			// With no errors, the result is null. For example, a continuable SDB warning followed
			// by a blocking Farm error returns the Farm error.
			ValidationError retVal = null;
			pe = ((ICategoryDescriptor)new SDBParams ()).Validate (this);
			if (pe != null)
			{
				if (! pe.CanContinue)
					return pe;
				else if (retVal == null)
					retVal = pe;
			}
			pe = ((ICategoryDescriptor)new FarmParams ()).Validate (this);
			if (pe != null)
			{
				if (! pe.CanContinue)
					return pe;
				else if (retVal == null)
					retVal = pe;
			}
			pe = ((ICategoryDescriptor)new ServerParams ()).Validate (this);
			if (pe != null)
			{
				if (! pe.CanContinue)
					return pe;
				else if (retVal == null)
					retVal = pe;
			}
			pe = ((ICategoryDescriptor)new ReportSelectionParams ()).Validate (this);
			if (pe != null)
			{
				if (! pe.CanContinue)
					return pe;
				else if (retVal == null)
					retVal = pe;
			}

			return retVal;
		}
		public override IReportFormat DefaultFormat
		{
			get { return c_AllFormats [0]; }
		}

		public override IReportFormat [] Formats
		{
			get { return c_AllFormats; }
		}


		protected override string RootElementName
		{
			// Becomes the DataSet name in RetrieveDataSet.
			get { return "server-memory-utilisation-output"; }
		}

		/// <summary>
		/// Each property's category matches one of the four ICategoryDescriptor types checked in
		/// Validate.
		/// </summary>
		[ArgumentOrdinal (5)]
		[ArgumentCategory (typeof (SDBParams))]
		[Description ("SDBName", "SDBDescription")]
		public DatabaseConnection DB
		{
			get { return m_DB; }
			set { m_DB = value; }
		}
		[SelectionType ("FARM")]
		[FilteredType ("FARM")]
		[Description ("FarmSelectionName", "FarmSelectionDescription")]
		[ArgumentOrdinal (10)]
		[ArgumentCategory (typeof (FarmParams))]
		public ObjectSingleSelection Farm
		{
			get { return m_Farm; }
			set { m_Farm = value; }
		}

		/// <summary>
		/// Tagged with both SERVER and SERVERFOLDER selection types.
		/// </summary>
		[SelectionType ("SERVER")]
		[FilteredType ("SERVER")]
		[ArgumentCategory (typeof (ServerParams))]
		[Description ("ServerSelectionName", "ServerSelectionDescription")]
		[SelectionType ("SERVERFOLDER")]
		[ArgumentOrdinal (20)]
		public ObjectSelection ServerSelection
		{
			get { return m_ServerSelection; }
			set { m_ServerSelection = value; }
		}
		[ArgumentCategory (typeof (ReportSelectionParams))]
		[Description ("SpanName", "SpanDescription")]
		[ArgumentOrdinal (30)]
		public Interval Span
		{
			get { return m_Span; }
			set { m_Span = value; }
		}
		[ArgumentOrdinal (40)]
		[Description ("TopNName", "TopNDescription")]
		[ArgumentCategory (typeof (ReportSelectionParams))]
		public int TopN
		{
			get { return m_topN; }
			set { m_topN = value; }
		}
		/// <summary>
		/// Passed to the query next to TopN and written to the top-mem column.
		/// </summary>
		[Description ("TopMem", "TopMemDescription")]
		[ArgumentOrdinal (42)]
		[ArgumentCategory (typeof (ReportSelectionParams))]
		public int TopMem
		{
			get { return m_topMem; }
			set { m_topMem = value; }
		}
		/// <summary>
		/// Passed straight to the query.
		/// </summary>
		[ArgumentCategory(typeof(ReportSelectionParams))]
		[Description("ShowFolderContentsName", "ShowFolderContentsDescription")]
		[ArgumentOrdinal(50)]
		public bool ShowFolderContents
		{
			get { return m_showFolderContents; }
			set { m_showFolderContents = value; }
		}
	}
}
