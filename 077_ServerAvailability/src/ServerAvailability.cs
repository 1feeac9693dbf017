/*
 * Builds a server availability report for one farm and a set of servers or server folders over a
 * time span, with an SLA value and a sort order as further inputs. The report's parameters are
 * attributed properties that are persisted through ISerializable along with a version number.
 * RetrieveDataSet first checks that the selections still hold. It then maps each unique server
 * name to its parent folder, creates a database job for the farm, runs the SQL that fills a
 * DataSet, and adds a report-parameters table and a selected-servers table. Render then passes the
 * stream to a format that must implement IServerAvailabilityFormat.
 */
using System;
using System.Resources;
using System.Data;
using System.Collections;
using System.Runtime.Serialization;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using ObjectSelector = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ServerAvailability
{
	[ReportType, Description("ReportName", "ReportDescription"), Serializable]
	public class ServerAvailability : DataSetReportType, ISerializable
	{
		#region Constructor and member variable initializers

		/// <summary>
		/// GetObjectData always writes this version. The deserializing constructor starts from 1,
		/// so a stream that stops before m_Version is treated as version 1.
		/// </summary>
		const int c_CurrentVersion = 2;
		
		/// <summary>
		/// The converter is named by string so the sort options can be shown under localised names.
		/// </summary>
		[System.ComponentModel.TypeConverter("Obrotro.CMI.ReportCentre.Interface.GlobalisedEnumConverter, RCInterfaceV1")]
		public enum OrderByEnum {
			[Description("ServerNameEnum")]ServerNameEnum,
			[Description("AvailabilityEnum")]AvailabilityEnum};
		
		ObjectSingleSelection m_Farm = new ObjectSingleSelection();
		OrderByEnum m_OrderBy = OrderByEnum.AvailabilityEnum;
		DatabaseConnection m_DB;
		ObjectSelection m_ServerSelection = new ObjectSelection();
		double m_SLA;
		Interval m_Span;
		/// <summary>
		/// A newly created report is at the current version; only deserialization lowers it.
		/// </summary>
		int m_Version = c_CurrentVersion;

		public ServerAvailability()
		{
			// A new server selection starts with no filter applied.
			m_ServerSelection.FilterType = FilterType.None;
		}//ctor

		#endregion
        public static ResourceManager Resources
        {
            get { return c_Resources; }
        }

		#region ISerializable Members

		/// <summary>
		/// Fields are read in a fixed order. The first missing entry raises SerializationException,
		/// which is swallowed, so it and every later field keep their initializer values. Because
		/// m_Version is read last, it stays 1 unless every earlier read succeeded.
		/// </summary>
		public ServerAvailability(SerializationInfo info, StreamingContext context)
		{
			m_Version = 1;
			try
			{
				m_DB = (DatabaseConnection)info.GetValue("m_DB", typeof(DatabaseConnection));
				m_Farm = (ObjectSingleSelection)info.GetValue("m_Farm", typeof(ObjectSingleSelection));
				m_OrderBy = (OrderByEnum)info.GetValue("m_OrderBy", typeof(OrderByEnum));
				m_SLA = info.GetDouble("m_SLA");
				m_ServerSelection = (ObjectSelection)info.GetValue("m_ServerSelection", typeof(ObjectSelection));
				m_Span = (Interval)info.GetValue("m_Span", typeof(Interval));
				m_Version = info.GetInt32("m_Version");
			}
			catch(SerializationException)
			{
			}
		}
		
		/// <summary>
		/// c_CurrentVersion is written instead of m_Version, so an object loaded as version 1 is
		/// saved back as version 2.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_DB", m_DB);
			info.AddValue("m_Farm", m_Farm);
			info.AddValue("m_OrderBy", m_OrderBy);
			info.AddValue("m_SLA", m_SLA);
			info.AddValue("m_ServerSelection", m_ServerSelection);
			info.AddValue("m_Span", m_Span);
			info.AddValue("m_Version", c_CurrentVersion);
		}
		
		#endregion

		#region Input parameters

		/// <summary>
		/// ArgumentOrdinal values (10 to 60) order the parameters. The category type is the same
		/// descriptor Validate uses to check this argument.
		/// </summary>
		[Description("SDBName", "SDBDescription"), ArgumentOrdinal(10), ArgumentCategory(typeof(SDBParams))]
		public DatabaseConnection DB
		{
			get { return m_DB; }
			set { m_DB = value; }
		}
		
		[ObjectSelector.SelectionType("FARM"),
		ObjectSelector.FilteredType("FARM"),
		Description("FarmSelectionName", "FarmSelectionDescription"),
		ArgumentOrdinal(20), ArgumentCategory(typeof(FarmParams))
		]
		public ObjectSingleSelection Farm
		{
			get { return m_Farm; }
			set { m_Farm = value; }
		}

		/// <summary>
		/// Both servers and server folders can be selected. Folders are expanded into their servers
		/// by ProcessObjectSelection in RetrieveDataSet.
		/// </summary>
		[ObjectSelector.SelectionType("SERVER"),
		ObjectSelector.FilteredType("SERVER"),
		ObjectSelector.SelectionType("SERVERFOLDER"),
		Description("ServerSelectionName", "ServerSelectionDescription"),
		ArgumentOrdinal(30), ArgumentCategory(typeof(ServerParams))
		]
		public ObjectSelection ServerSelection
		{
			get { return m_ServerSelection; }
			set { m_ServerSelection = value; }
		}
		
		[Description("SpanName", "SpanDescription"), ArgumentOrdinal(40), ArgumentCategory(typeof(ReportSelectionParams))]
		public Interval Span
		{
			get { return m_Span; }
			set { m_Span = value; }
		}

		[Description("SLAName", "SLADescription"), ArgumentOrdinal(50), ArgumentCategory(typeof(ReportSelectionParams))]
		public double SLA
		{
			get { return m_SLA; }
			set { m_SLA = value; }
		}


		[Description("OrderByName", "OrderByDescription"), ArgumentOrdinal(60), ArgumentCategory(typeof(ReportSelectionParams))]
		public OrderByEnum EnumArg
		{
			get { return m_OrderBy; }
			set { m_OrderBy = value; }
		}

		#endregion
		#region Output properties and methods

		public override string Render(System.IO.Stream dataSet, string path, IReportFormat format)
		{
			// The cast throws InvalidCastException if the format does not implement
			// IServerAvailabilityFormat.
			return ((IServerAvailabilityFormat)format).RenderServerAvailability(dataSet, path, this);
		}//Render

		/// <summary>
		/// Categories are checked in argument order. An error with CanContinue false is returned at
		/// once. Otherwise the first continuable error is kept and returned at the end, or null if
		/// none is found. For example, a continuable farm error followed by a fatal server error
		/// returns the server error.
		/// </summary>
		public override ValidationError Validate()
		{
			ValidationError err = null;
			ValidationError validErr = null;
			
			err = ((ICategoryDescriptor)new SDBParams()).Validate(this);
			if (err != null)
			{
				if (!err.CanContinue)
					return err;
				if (validErr == null)
					validErr = err;
			}
			err = ((ICategoryDescriptor)new FarmParams()).Validate(this);
			if (err != null)
			{
				if (!err.CanContinue)
					return err;
				if (validErr == null)
					validErr = err;
			}
			err = ((ICategoryDescriptor)new ServerParams()).Validate(this);
			if (err != null)
			{
				if (!err.CanContinue)
					return err;
				if (validErr == null)
					validErr = err;
			}
			err = ((ICategoryDescriptor)new ReportSelectionParams()).Validate(this);
			if (err != null)
			{
				if (!err.CanContinue)
					return err;
				if (validErr == null)
					validErr = err;
			}
			return validErr;
		}//Validate

		#endregion


        #region IReportType methods
		public override IReportFormat DefaultFormat
		{
			// The HTML format sits first in c_AllFormats, so it is the default.
			get { return c_AllFormats[0]; }
		}//DefaultFormat

		public override IReportFormat[] Formats
		{
			get { return c_AllFormats; }
		}//Formats

        #endregion

        #region DataSetReportType methods
		protected override System.Data.DataSet RetrieveDataSet()
		{
			try
			{
				// Don't allow report generation if the selections are no longer valid
				if (!ReportParams.SelectionsStillValid(m_Farm, m_ServerSelection))
				{
					// A null DataSet tells the caller no report was produced.
					this.LogError(Resources.GetString("ErrorInvalidSpec"));
					return null;
				}

				//Create a hashtable containg this info (ensure unique server names):
				//Server full name => Server parent
				Hashtable serverParents = new Hashtable();
				ObjectSelector.SelectedObject[] selectedServers = m_ServerSelection.Selection;
				// Entries come in the same order as selectedServers, which is why the counter i
				// pairs them. A null entry stands for the selected object itself; a list holds
				// full server names.
				ArrayList servers = ReportParams.ProcessObjectSelection(m_ServerSelection);
				int i = 0;
				foreach (ArrayList serverList in servers)
				{
					if (serverList == null)
					{
						string name = selectedServers[i].Name;
						if (!serverParents.ContainsKey(name))
						{
							// For a farm-relative name like "A/B/srv1" the folder becomes "A/B/".
							// With no "/" at all, LastIndexOf gives -1 and the folder is "".
							string folder = ReportParams.FarmRelativeName(selectedServers[i].FullName);
							//Take off the server at the end of the folder name
							folder = folder.Substring(0, folder.LastIndexOf("/") + 1);
							serverParents.Add(name, folder);
						}
					}
					else
					{
						foreach (string serverfullname in serverList)
						{
							//Find the server parent
							int lastFolder = serverfullname.LastIndexOf("/");

							// The name is the text after the last "/". The ContainsKey check keeps
							// only the first folder seen for a duplicate name, since Hashtable.Add
							// would throw on a repeated key.
							string name = serverfullname.Substring(lastFolder + 1);
							if (!serverParents.ContainsKey(name))
							{
								string folder = serverfullname.Substring(0, lastFolder + 1);
								serverParents.Add(name, folder);
							}
						}
					}
                    // i advances for every entry, expanded or not, to keep the index aligned with
                    // selectedServers.
                    i++;
                }

				DataSet retval = new DataSet(RootElementName);
				//Set the farm name to the filtered name of the farm, as we might have an alias
				//and no default farm name.
				string farm = Farm.FilteredSelection[0].Name;
// Connection string is passed through rather than database name, so Database constructor changed, NB

				Database db = new Database(m_DB.ConnectionString, this);
				// The job must exist before SendParametersAndRunSQL runs; DeleteJob removes it
				// afterwards.
				db.CreateJob(farm);

				//Run the stored procedures
                DateTime genTime = DateTime.Now;
				// Both ends of the span are resolved against the same generation time. They are
				// passed by ref, so the SQL call may replace them, along with lastUpdateTime.
				DateTime adjustedStartTime = m_Span.GetStart(genTime);
				DateTime endTime = m_Span.GetEnd(genTime);
				DateTime lastUpdateTime = DateTime.MinValue;

                #region report metadata
                DataTable rptDetails = new DataTable("report-parameters");
                rptDetails.Columns.Add("rpt-ver", typeof(int));
                rptDetails.Columns.Add("farm", typeof(string));
                rptDetails.Columns.Add("start-time", typeof(string));
                rptDetails.Columns.Add("end-time", typeof(string));
                rptDetails.Columns.Add("update-time", typeof(string));
                rptDetails.Columns.Add("start-time-datetime", typeof(DateTime));
                rptDetails.Columns.Add("end-time-datetime", typeof(DateTime));
                rptDetails.Columns.Add("generated-at", typeof(string));
                rptDetails.Columns.Add("generated-by", typeof(string));
                rptDetails.Columns.Add("SLA", typeof(double));
                DataRow rptDetailsRow = rptDetails.NewRow();
                rptDetailsRow["farm"] = farm;

                bool captureAllData = false;
                // A MinValue start means the span covers all data. This is recorded before the SQL
                // call because that call may overwrite adjustedStartTime.
                if (adjustedStartTime == DateTime.MinValue)
                {
                    captureAllData = true;
                }

                rptDetailsRow["SLA"] = SLA;
                rptDetailsRow["generated-at"] = ReportParams.FormatGenerationTime(genTime);
                rptDetailsRow["generated-by"] = ReportParams.UserString();
                rptDetails.Rows.Add(rptDetailsRow);
                #endregion

                db.SendParametersAndRunSQL(farm, ref adjustedStartTime, ref endTime, ref lastUpdateTime, m_ServerSelection, m_OrderBy, retval, serverParents);

                #region complete report metadata
                string noDataStr = Resources.GetString("NoData");

                if (captureAllData == true)
                {
                    string allDataStr = Resources.GetString("AllData");

                    // If the start is still MinValue after the SQL call, no data was found, so the
                    // AllData text is filled with the NoData string.
                    if (adjustedStartTime == DateTime.MinValue)
                    {
                        rptDetailsRow["start-time"] = string.Format(allDataStr, noDataStr);
                    }
                    else
                    {
                        rptDetailsRow["start-time"] = string.Format(allDataStr, adjustedStartTime);
                    }
                    rptDetailsRow["end-time"] = string.Format(allDataStr, endTime);
                }
                else
                {
                    rptDetailsRow["start-time"] = adjustedStartTime;
                    rptDetailsRow["end-time"] = endTime;
                }
                // A lastUpdateTime still at MinValue means the SQL call reported no update time.
                if (lastUpdateTime == DateTime.MinValue)
                {
                    rptDetailsRow["update-time"] = noDataStr;
                }
                else
                {
                    rptDetailsRow["update-time"] = lastUpdateTime;
                }
                rptDetailsRow["start-time-datetime"] = adjustedStartTime;
                rptDetailsRow["end-time-datetime"] = endTime;
                // rpt-ver is set to 1 here regardless of c_CurrentVersion.
                rptDetailsRow["rpt-ver"] = 1;
                // The table is added only after the SQL call so its times reflect any values that
                // call adjusted.
                retval.Tables.Add(rptDetails);
                #endregion

                //Delete the job
                db.DeleteJob();

				// This table lists the user's selection entries as given, not the expanded server
				// list.
				DataTable ServerSelectionTable = retval.Tables.Add("selected-servers");
				ServerSelectionTable.Columns.Add("selection", typeof(string));
				ReportParams.AddSelectionToTable(m_ServerSelection, ServerSelectionTable);

				return retval;
			}
			catch (Exception e)
			{
				// Any failure is logged with a localised prefix and yields null, the same result
				// as invalid selections.
				string detailMessage = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
				LogError(detailMessage);
				return null;
			}//try/catch
		}

		protected override string RootElementName
		{
			// The DataSet created in RetrieveDataSet takes this name.
			get { return "server-availability-output"; }
		}
		#endregion

		#region Constants and statics

		/// <summary>
		/// Strings are looked up in the resources embedded in this assembly.
		/// </summary>
		static ResourceManager c_Resources = new ResourceManager("ServerAvailability.Localisation.LocalisedStrings",
			typeof(ServerAvailability).Assembly);

		/// <summary>
		/// Order matters here: index 0 is DefaultFormat.
		/// </summary>
		static IReportFormat[] c_AllFormats = new IReportFormat[] 
		{ HTMLFormat.Instance, CSVFormat.Instance };
	
		
		#endregion

	} //class ServerAvailability
}//namespace
