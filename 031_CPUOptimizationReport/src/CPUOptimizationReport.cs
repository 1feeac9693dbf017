/*
 * Builds a CPU report for a server farm: for each selected server it finds, in the summary
 * database, the session with the highest ratio of CPU time to total time, and records that
 * session's user and application along with the server's CPU management setting. The public
 * properties carry the report's arguments, which GetObjectData and the serialization constructor
 * save and restore by field name. RetrieveDataSet reaches the farm over COM through the first
 * selected machine that answers, trying the local machine first. It then queries the database
 * through OLE DB for each matching server, sorts the collected rows and copies at most
 * NumberOfServers of them into the summary table. It ends by adding a parameters table and the
 * selection list, and Render hands the finished data to the format object.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Resources;
using System.Reflection;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using MetaFrameCOM;
using PolicyReport;
using ObjectSelector = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;


namespace CPUOptimizationReport
{
	/// <summary>
	/// Provides Textual CPU Reports based on SDB
	/// </summary>
	[Serializable]
	[ReportType]
	[Description("ReportName", "ReportDescription")]
	public class CPUOptimizationReport : DataSetReportType, ISerializable
	{
		/// <summary>
		/// Default constructor.
		/// Sets the menber variables to their default value.
		/// </summary>
		public CPUOptimizationReport()
		{
			// Only the field initializers and this line run here: the server selection starts with
			// FilterType.None, and the other arguments keep their initial values of 10 servers and
			// highest-CPU order.
			m_ServerSelection.FilterType = FilterType.None;
		}
		/// <summary>
		/// Shared by every instance; the report reads its messages and table texts through it.
		/// </summary>
		public static ResourceManager Resources
		{
			get
			{
				return c_Resources;
			}
		}


		public CPUOptimizationReport(SerializationInfo info, StreamingContext context)
		{
          // m_Version is preset so it holds the current version if reading stops early. Values are
          // read in the order GetObjectData writes them. A SerializationException, such as a
          // missing key, ends reading without logging: fields read before it keep their stored
          // values and later ones keep their initial values.
          m_Version = c_CurrentVersion;
			try
			{
				m_DB = (DatabaseConnection)info.GetValue("m_DB", typeof(DatabaseConnection));
				m_Farm = (ObjectSingleSelection)info.GetValue("m_Farm", typeof(ObjectSingleSelection));
				m_OrderBy = (OrderByEnum)info.GetValue("m_OrderBy", typeof(OrderByEnum));
				m_NumberOfServers = info.GetInt32("m_NumberOfServers");
				m_ServerSelection = (ObjectSelection)info.GetValue("m_ServerSelection", typeof(ObjectSelection));
				m_Span = (Interval)info.GetValue("m_Span", typeof(Interval));
                // The stored version is read last, so for data without this key m_Version stays at
                // c_CurrentVersion.
                m_Version = info.GetInt32("m_Version");
			}
			catch (SerializationException)
			{

			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_DB", m_DB);
			info.AddValue("m_Farm", m_Farm);
			info.AddValue("m_OrderBy", m_OrderBy);
			info.AddValue("m_NumberOfServers", m_NumberOfServers);
			info.AddValue("m_ServerSelection", m_ServerSelection);
			info.AddValue("m_Span", m_Span);
            // The constant is written rather than m_Version, so a restored object is saved again
            // as version 1.
            info.AddValue("m_Version", c_CurrentVersion);
		}


		/// <summary>
		/// Written into saved settings and into the rpt-ver column of the parameters table.
		/// </summary>
		private const int c_CurrentVersion = 1;

		/// <summary>
		/// The WI database on which to report;
		/// </summary>
		private DatabaseConnection m_DB;
		/// <summary>
		/// The farm to report on
		/// </summary>
		private ObjectSingleSelection m_Farm = new ObjectSingleSelection();
		/// <summary>
		/// Order by to report
		/// </summary>
		private OrderByEnum m_OrderBy = OrderByEnum.HighestCPUUsage;
        /// <summary>
        /// Number of servers
        /// </summary>
        private int m_NumberOfServers = 10;
        /// <summary>
        /// The span to process
        /// </summary>
        private Interval m_Span;
        /// <summary>
        /// The selected servers and folders on which to report.
        /// </summary>
        private ObjectSelection m_ServerSelection = new ObjectSelection();
		/// <summary>
		/// The version of the stored settings
		/// </summary>
		private int m_Version = 1;
		/// <summary>
		/// The localised strings of the report
		/// </summary>
		private static ResourceManager c_Resources = new ResourceManager("CPUOptimizationReport.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());
		/// <summary>
		/// All formats that are supported by this report
		/// </summary>
		private static IReportFormat[] c_AllFormats = { HTMLFormat.Instance, CSVFormat.Instance };

        /// <summary>
        /// enxtract the render function
        /// </summary>
        public override string Render(Stream dataSet, string path, IReportFormat format)
        {
            // The format must implement ICPUOptimizationReportFormat; for any other IReportFormat
            // this cast throws InvalidCastException.
            return ((ICPUOptimizationReportFormat)format).RenderCPUOptimizationReport(dataSet, path, this);
        }
        /// <summary>
        /// Validates the report.
        /// </summary>
        /// <returns>Null if everything being ok; otherwise a special object 
        ///          describing the problems.</returns>
        public override Obrotro.CMI.ReportCentre.Interface.ValidationError Validate()
        {
            // Returning null reports no problems for any argument values; invalid selections are
            // detected later in RetrieveDataSet.
            return null;
        }
		/// <summary>
		/// The default format to use for rendering the report.
		/// </summary>
		public override IReportFormat DefaultFormat
		{
			get
			{
				// Index 0 of c_AllFormats, the HTML format.
				return c_AllFormats[0];
			}
		}
		/// <summary>
		/// All formats in which the report can be rendered
		/// </summary>
		public override IReportFormat[] Formats
		{
			get
			{
				return c_AllFormats;
			}
		}
		/// <summary>
		/// Data set based report.
		/// Create the DataSet used for rendering the report.
		/// </summary>
		protected override DataSet RetrieveDataSet()
		{
			try
			{
			// Checks that the farm and server selections still resolve; if not, the error is
			// logged and null is returned instead of a data set.
			if (!ReportParams.SelectionsStillValid(new ObjectSelection[] { m_Farm, m_ServerSelection }))
			{
				LogError(Resources.GetString("ErrorInvalidSpec"));
				return null;
			}

            #region Collecting Variables

			// Maps each selected server name to its farm-relative folder prefix. The first entry
			// for a name is kept, so a server reached through several folders is added once.
			Hashtable serverlist = new Hashtable();

			// This provides the selected server's name
            // Used for getting right server into every single report
			ObjectSelector.SelectedObject[] objSelectedArray;
			objSelectedArray = m_ServerSelection.Selection;


			// This provides the appropriate folder's relative name
            // The name gets changed into farm relative name
			ArrayList SelectedServers;
			// The loop below pairs entry k of this list with objSelectedArray[k], so it relies on
			// the result having the same order and length as Selection. A null entry is resolved
			// from the selected object itself, and a non-null entry is read as a list of path
			// strings.
			SelectedServers = ReportParams.ProcessObjectSelection(m_ServerSelection);

			int k = 0;
			foreach (ArrayList objselectedserverlist in SelectedServers)
			{
				if (objselectedserverlist == null)
				{
					string x = objSelectedArray[k].Name;
					if (!serverlist.ContainsKey(x))
					{
						string v = ReportParams.FarmRelativeName(objSelectedArray[k].FullName);
						// Keeps everything up to and including the last slash. For a name with no
						// slash, LastIndexOf gives -1 and v becomes the empty string.
						v = v.Substring(0, v.LastIndexOf("/")+1);
						serverlist.Add(x, v);
					}
				}
				else
				{
					foreach (string s1 in objselectedserverlist)
					{
						// Example: for "Farm/Folder/SRV1", q is 11, the key is "SRV1" and the
						// value is "Farm/Folder/".
						int q = s1.LastIndexOf("/");
						string x = s1.Substring(q+1);
						if (!serverlist.ContainsKey(x))
						{
							string v = s1.Substring(0,q+1);
							serverlist.Add(x, v);
						}
					}
				}
				k++;
			}
			

            string CmdSession_update;	// Last connection timestamp
            string CmdSession_timesum;	// This is for User and Application

			


			// Both prefixes end in '=' and get a numeric id appended later: the server id for the
			// connection timestamp, and the session id for the user and application ids.
			CmdSession_update = "SELECT TIMESTAMP FROM SDB_CONNECTIONHISTORY WHERE FK_SERVERID=";
			CmdSession_timesum = "SELECT FK_APPNAMEID, FK_USERID FROM SDB_SESSION WHERE PK_SDB_SESSIONID=";
            

			// Create the dataset

			DataSet reportDataSet = new DataSet(RootElementName);

			// Create the destination data table

            // One for the final report
			DataTable highestavecputable = new DataTable("highest-ave-cpu-summary");
			// The summary table holds text only and is filled last, from the sorted temporary
			// rows.
			highestavecputable.Columns.Add("Server", typeof(string));
            highestavecputable.Columns.Add("CPUman", typeof(string));
			highestavecputable.Columns.Add("HighestAveCPU", typeof(string));
			highestavecputable.Columns.Add("User", typeof(string));
			highestavecputable.Columns.Add("Application", typeof(string));
			reportDataSet.Tables.Add(highestavecputable);


			// Another one for store temporary datas
			DataTable sorttable = new DataTable("temporary-storage");
			sorttable.Columns.Add("Server", typeof(string));
            sorttable.Columns.Add("CPUman", typeof(string));
			sorttable.Columns.Add("HighestAveCPU", typeof(string));
			// A numeric copy of the percentage, so that sorting by CPU compares numbers rather
			// than formatted text.
			sorttable.Columns.Add("HighestAveCPUDouble", typeof(double));
			sorttable.Columns.Add("User", typeof(string));
			sorttable.Columns.Add("Application", typeof(string));
			// Both tables belong to the returned data set, so the unsorted temporary rows are part
			// of the output too.
			reportDataSet.Tables.Add(sorttable);


			bool specifyALL = false;
			// get current time

			DateTime now = DateTime.Now;

			// m_Span says "all" is longer than the DB is old - just create an interval long enough
			DateTime si = m_Span.GetStart(now);
			DateTime ei = m_Span.GetEnd(now);

			// The end is capped at the current time. The session query later drops its SESSIONEND
			// bound exactly when ei equals now.
			if (ei > now)
			{
				ei = now;
			}


			// Parameters for Report Parameter table
			TimeSpan us = ei - si;
            // Example: a seven-day span gives us.Days = 7 and usString "7"; partial days are
            // truncated.
            string usString = us.Days.ToString();
            // A start of DateTime.MinValue marks the all-time span. specifyALL then switches to
            // the unbounded session query, and the days text becomes the localised all-days
            // string.
            if (si == DateTime.MinValue)
			{
				specifyALL = true;
				usString = Resources.GetString("AllDays");;
			}
			string FarmName = "";
			// Farm-wide CPU management text. It stays Disabled unless the farm reports
			// TRIVALUE_ENABLED, and it is also used for any server whose flags defer to the farm.
			string CpuMgmt = Resources.GetString("Disabled");

            // Shown when no server matches in the database; otherwise it is overwritten by the
            // last matched server's update time.
            DateTime update_time = DateTime.Now;

            #endregion
			// The filtered selection; inside the loop it decides which farm servers get a row.
			ObjectSelector.SelectedObject[] farmlist = m_ServerSelection.FilteredSelection;

			//Need to process the "Local" setting first
			ObjectSelector.SelectedObject[] servers = m_ServerSelection.FilteredSelection;
			ArrayList sortedServers = new ArrayList(servers.Length);
			bool farmDone = false;
			bool alldone = false;
			string localName = System.Environment.MachineName;
			// Sets the order in which machines are asked for the farm object: the local machine
			// goes first, and the rest keep their selection order.
			foreach(ObjectSelector.SelectedObject server in servers)
			{
				if (localName.Equals(server.Name))
				{
					sortedServers.Insert(0, server.Name);
				}
				else
				{
					sortedServers.Add(server.Name);
				}
			}
			servers = null; //don't need this anymore

			// Iterate through each selected server
			foreach(string x in sortedServers)
			{   
				// Each attempt gets its own ComMgr, which is disposed when the attempt ends,
				// whether it succeeded or not.
				using (ComMgr comMgr = new ComMgr())
				{
					try
					{
						// Creates the farm COM object on machine x. With throwOnError true, an
						// unknown ProgID or unreachable machine throws instead of returning null.
						Type srvMgrType =
							Type.GetTypeFromProgID("MetaFrameCOM.MetaFrameFarm", x, true);
						object metaFrameFarmObj = Activator.CreateInstance(srvMgrType);
						// If the object does not implement IMetaFrameFarm6, nothing is processed
						// and farmDone stays false, so the next machine is tried.
						IMetaFrameFarm6 farm = metaFrameFarmObj as IMetaFrameFarm6;
						if (farm != null)
						{

							try
							{
								// Client security is set on each interface before it is used; the
								// same is done for the server list, the resource settings and each
								// server below.
								ComUtil.SetClientSecurity(farm, typeof(IMetaFrameFarm6), comMgr);

								farm.Initialize(MetaFrameObjectType.MetaFrameWinFarmObject);
								FarmName = farm.FarmName;

								// Case of Server
								object [] serverEnumerator = ComUtil.SetSecurityForList(farm.Servers, typeof(IMetaFrameServers),  typeof(IMetaFrameServer5), comMgr);
		
								// CPU management Display settings
								IMetaFrameServerResMgmt pNewFrameResMgmt = farm.ServerResMgmt as IMetaFrameServerResMgmt;
								ComUtil.SetClientSecurity(pNewFrameResMgmt, typeof(IMetaFrameServerResMgmt), comMgr);
								MetaFrameTriValue cpuenable = pNewFrameResMgmt.CpuMgmtEnable;
								// Any value other than TRIVALUE_ENABLED leaves the farm text as
								// Disabled.
								if(cpuenable == MetaFrameTriValue.TRIVALUE_ENABLED)
									CpuMgmt = Resources.GetString("Enabled");

								// Connect to DB (enable the later joint table search)
								OleDbConnection conn = new
									OleDbConnection(DBMSInfo.DecryptConnectionString(m_DB.ConnectionString));
								// Loop the which IMetaFrameServer Object
								foreach( IMetaFrameServer5 s in serverEnumerator )
								{
									IMetaFrameServer5 frameServer = s as IMetaFrameServer5;
									ComUtil.SetClientSecurity(frameServer, typeof(IMetaFrameServer5), comMgr);

									// Setup - Server name, Farm name and the Last Update Time
									string svrname = "";
									string fmname = "";
									svrname = frameServer.ServerName;

									fmname = frameServer.FarmName;

									// A farm server gets a row only when its name matches a
									// selected server; a name that appears twice in the selection
									// is matched twice and gets two rows.
									for(int j = 0; j < farmlist.Length; j++)
									{
										if (svrname.Equals(farmlist[j].Name))
										{
											string infoName;
											int infoVer;
											infoName = frameServer.WinServerObject4.MFWinName;

											infoVer = frameServer.WinServerObject4.MFWinVerMajor;

											//If check come to here, the selected servers are those in farm

											if((infoName.Equals("ENT")||infoName.Equals("PLT")) && (infoVer >= 4))
											{
												// Initialize		   

                                                // PK_SDB_SESSIONID
												int pk_session = 0;
                                                // CPU_PERCENT
												double cpu_percent = 0.0;
                                                // PK_SERVER_ID
												int sid = 0;
                                                // FK_APPNAMEID and FK_USERID
												int appid = 0;
												int userid = 0;

												string appname = "";
												string username = "";
                                                string cpuold = Resources.GetString("Disabled");

                                                IMetaFrameServerResMgmt pTmpFrameResMgmt = frameServer.ServerResMgmt as IMetaFrameServerResMgmt;
                                                ComUtil.SetClientSecurity(pTmpFrameResMgmt, typeof(IMetaFrameServerResMgmt), comMgr);
                                                MetaFrameTriValue oldcpu = pTmpFrameResMgmt.CpuMgmtEnable;
                                                // Example: a value with only bit 0 set gives
                                                // Enabled. A value with 0x01000000 set takes the
                                                // farm-wide CpuMgmt text instead, and this second
                                                // test wins when both bits are set. With neither bit
                                                // set, the text stays Disabled.
                                                if( 1 == ((int)oldcpu & 0x00000001))
                                                    cpuold = Resources.GetString("Enabled");
                                                if(  0x01000000 == ((int)oldcpu & 0x01000000))
                                                    cpuold = CpuMgmt;

												// Because the low version of SDB, we have to creat this dataset
												DataSet MiscDataSet = new DataSet();


												// First, get the serverid
												// As we need to convert the time to GMT 			

												string cmd = "\r\nSELECT\r\n\tPK_SERVERID,\r\n\tUPDATETIME\r\nFROM\r\n\tLU_SERVER,\r\n\tLU_SERVERNAME,\r\n    LU_FARMNAME\r\nWHERE\r\n\tPK_SERVERNAMEID = FK_SERVERNAMEID\r\nAND\r\n\tSERVERNAME = ?\r\nAND\r\n\tFARMNAME = ?";

												OleDbDataAdapter MyCommand;
												MyCommand = new
													OleDbDataAdapter(cmd,conn);	
												// The server and farm names are bound as positional
												// OLE DB parameters, in the order of the two ?
												// marks; a null farm name is sent as an empty
												// string.
												MyCommand.SelectCommand.Parameters.AddWithValue("SERVERNAME", svrname);
												MyCommand.SelectCommand.Parameters.AddWithValue("FARMNAME", fmname ?? "");
												// A timeout of 0 lets the command run without a time
												// limit; every query below uses the same setting.
												MyCommand.SelectCommand.CommandTimeout = 0;

												MyCommand.Fill(MiscDataSet, "Server");
												// With no matching row, sid stays 0 and the queries
												// below run for server id 0.
												if(MiscDataSet.Tables["Server"].Rows.Count > 0)
												{
													sid = Convert.ToInt32(MiscDataSet.Tables["Server"].Rows[0]["PK_SERVERID"]);
													DateTime updateTime=(DateTime)MiscDataSet.Tables["Server"].Rows[0]["UPDATETIME"];
													// A value read with unspecified kind is treated by
													// ToLocalTime as UTC and shifted to local time.
													update_time = updateTime.ToLocalTime();
												}

												// set update_time to local time

												// To my knowledge, we have to do two loops for retrieving the cpu percentage

												// First Loop - Find the session with the highest CPU percentage

												if( ! specifyALL)
												{
													// Both bounds are converted to UTC before
													// formatting, so session times are compared in UTC.
													string startime = " ' " + ReportFormatting.SQLDate( si.ToUniversalTime() ) +" ' ";
													string endtime = " ' " + ReportFormatting.SQLDate( ei.ToUniversalTime() ) +" ' ";
													// we need to adapt currectly datetime based on different database

													DBMSInfo.DatabaseTypeEnum database_type= DBMSInfo.GetDatabaseType(conn);

													String startRequon;
													// The start bound is wrapped in TO_DATE for Oracle. SQL Server and unknown types get the
													// quoted string as it is.
													switch( database_type)
													{
														case DBMSInfo.DatabaseTypeEnum.Oracle7:
														case DBMSInfo.DatabaseTypeEnum.Oracle8:
                                                            startRequon = "TO_DATE(" + startime  + ",'YYYY-mM-dD hH24:mI:sS')"; //Transfers the IS0 string into YYYY-MM-DD HH:MM:SS.sss
															break;
														case DBMSInfo.DatabaseTypeEnum.SQLServer:
                                                            startRequon = startime;
															break;
														case DBMSInfo.DatabaseTypeEnum.Oracle9:
                                                            startRequon = "TO_DATE(" + startime + ",'YYYY-mM-dD hH24:mI:sS')"; //Transfers the IS0 string into YYYY-MM-DD HH:MM:SS.sss
															break;
														default:
															startRequon = startime;
															break;
													}


                                                    String filter;
													
													// ei equals now only when the span ends at or after
													// the current time; sessions then only need to start
													// after the bound. Otherwise they must also end
													// before ei.
													if(ei==now)
													{
														filter = 
                                                            " AND TOTALTIMESUM>0 AND SESSIONSTART > " + startRequon +
															" GROUP BY PK_SDB_SESSIONID";
													}
													else
													{
														filter = 
															" AND TOTALTIMESUM>0 AND SESSIONSTART > "+startRequon+
															"AND SESSIONEND < "+endtime+
															" GROUP BY PK_SDB_SESSIONID";
													}

													// CPU_PERCENT is CPUTIMESUM divided by TOTALTIMESUM
													// for each session, sorted in descending order, so
													// row 0 is the session with the highest ratio.
													// TOTALTIMESUM>0 keeps zero out of the divisor.
													// Example: 30 CPU units over 120 total gives 0.25.
													cmd =
                                                        "\r\nSELECT\r\n\tPK_SDB_SESSIONID,\r\n\tMAX(CPUTIMESUM/TOTALTIMESUM) CPU_PERCENT\r\nFROM\r\n\tSDB_SESSION\r\nWHERE\r\n\tFK_SERVERID=" + sid+
															filter+
															"\r\nORDER BY CPU_PERCENT DESC";

													MyCommand = new OleDbDataAdapter(cmd,conn);
													MyCommand.SelectCommand.CommandTimeout = 0;

													MyCommand.Fill(MiscDataSet, "SessionID");

													// With no sessions in range, pk_session stays 0 and
													// cpu_percent stays 0.0, but the server still gets a
													// row with a zero percentage.
													if(MiscDataSet.Tables["SessionID"].Rows.Count > 0)
													{
														pk_session = Convert.ToInt32(MiscDataSet.Tables["SessionID"].Rows[0]["PK_SDB_SESSIONID"]);
														cpu_percent = Convert.ToDouble(MiscDataSet.Tables["SessionID"].Rows[0]["CPU_PERCENT"]);
													}
												}
												else
												{
													// No specifc time = All days
													// we could avoid a SQL for all days
													// start time = last update time

													cmd = "\r\nSELECT\r\n\tPK_SDB_SESSIONID,\r\n\tMAX(CPUTIMESUM/TOTALTIMESUM) CPU_PERCENT\r\nFROM\r\n\tSDB_SESSION\r\nWHERE\r\n\tFK_SERVERID="+sid+"\r\nAND\r\n\tTOTALTIMESUM > 0\r\nGROUP BY PK_SDB_SESSIONID ORDER BY CPU_PERCENT DESC";

													MyCommand = new OleDbDataAdapter(cmd,conn);
													MyCommand.SelectCommand.CommandTimeout = 0;

													MyCommand.Fill(MiscDataSet, "SessionID");

													if(MiscDataSet.Tables["SessionID"].Rows.Count > 0)
													{
														pk_session = Convert.ToInt32(MiscDataSet.Tables["SessionID"].Rows[0]["PK_SDB_SESSIONID"]);
														cpu_percent = Convert.ToDouble(MiscDataSet.Tables["SessionID"].Rows[0]["CPU_PERCENT"]);
													}
												}

												// For all-time reports, si is replaced by the first
												// TIMESTAMP row returned for this server. Because si
												// is shared across servers, the parameters table
												// shows the value from the last server queried.
												if(specifyALL)
												{
													cmd = CmdSession_update + sid;

													MyCommand = new OleDbDataAdapter(cmd,conn);
													MyCommand.SelectCommand.CommandTimeout = 0;

													MyCommand.Fill(MiscDataSet, "TIMESTAMP");

													if(MiscDataSet.Tables["TIMESTAMP"].Rows.Count > 0)
													{
														si = (DateTime)MiscDataSet.Tables["TIMESTAMP"].Rows[0]["TIMESTAMP"];
													}
												}


												// Looks up the user and application ids of the
												// chosen session; when no row comes back, both ids
												// stay 0.
												cmd =
													CmdSession_timesum + pk_session;

												MyCommand = new OleDbDataAdapter(cmd,conn);
												MyCommand.SelectCommand.CommandTimeout = 0;

												MyCommand.Fill(MiscDataSet, "UserAPPID");

												if(MiscDataSet.Tables["UserAPPID"].Rows.Count > 0)
												{
													userid = Convert.ToInt32(MiscDataSet.Tables["UserAPPID"].Rows[0]["FK_USERID"]);
													appid = Convert.ToInt32(MiscDataSet.Tables["UserAPPID"].Rows[0]["FK_APPNAMEID"]);
												}

												// Both lookup tables are matched by id. If either id
												// has no match, no row is returned and both names
												// stay empty; the copy step later replaces them with
												// the localised no-user and no-application texts.
												cmd = "\r\nSELECT\r\n\tAPPNAME,\r\n\tUSERNAME\r\nFROM\r\n\tLU_APPNAME,\r\n    LU_USER\r\nWHERE\r\n\tPK_APPNAMEID="+appid+"\r\nAND\r\n\tPK_USERID="+userid;

												MyCommand = new OleDbDataAdapter(cmd,conn);
												MyCommand.SelectCommand.CommandTimeout = 0;
												MyCommand.Fill(MiscDataSet, "APPNAME");

												if(MiscDataSet.Tables["APPNAME"].Rows.Count > 0)
												{
													appname = (string)MiscDataSet.Tables["APPNAME"].Rows[0]["APPNAME"];
													// An application name of a single space is shown as
													// Desktop.
													if(appname.Equals(" "))
														appname = "Desktop";
													username = (string)MiscDataSet.Tables["APPNAME"].Rows[0]["USERNAME"];
												}


												// Do not forget the Top N number
												DataRow ServerRow = sorttable.NewRow();
												// The row is added before its fields are set; every
												// column here has no constraints, so the empty row
												// is accepted.
												sorttable.Rows.Add(ServerRow);
                                                    

												ServerRow["Server"]= svrname;
                                                ServerRow["CPUman"]= cpuold;
												// The P format writes the ratio as a percentage in
												// the current culture; for example, 0.25 becomes 25
												// percent with two decimals.
												ServerRow["HighestAveCPU"] = string.Format("{0}", cpu_percent.ToString("P"));
												ServerRow["HighestAveCPUDouble"] = cpu_percent;
												ServerRow["User"] = username;
												ServerRow["Application"] = appname;
											}
										}
									}
								}


								// Close and dispose connection
								conn.Close();
								conn = null;

								// Start to export the data to final report.
								int topN_count_2 = 1;

								// Any OrderBy other than HighestCPUUsage, which here means
								// ServerNameEnum, sorts by server name in ascending order.
								string orderby = "HighestAveCPUDouble DESC";

								if (m_OrderBy.Equals(OrderByEnum.HighestCPUUsage))
								{
									orderby = "HighestAveCPUDouble DESC";
								}
								else
								{
									orderby = "Server ASC";
								}

								// An empty filter selects every temporary row, sorted by the
								// chosen expression.
								DataRow[] foundRows = reportDataSet.Tables["temporary-storage"].Select("", orderby);

								// topN_count_2 starts at 1 and must not exceed m_NumberOfServers,
								// so at most that many rows are copied. Example: with 10 and 15
								// collected rows, rows 0 to 9 are copied; with 0 or a negative
								// value, none are.
								for (int krow = 0; krow < foundRows.Length && ((m_NumberOfServers) >= topN_count_2); topN_count_2++, krow++)
								{

									DataRow ServerRow = highestavecputable.NewRow();
									highestavecputable.Rows.Add(ServerRow);


									ServerRow["Server"]= foundRows[krow]["Server"];
                                    ServerRow["CPUman"]= foundRows[krow]["CPUman"];
									ServerRow["HighestAveCPU"] = foundRows[krow]["HighestAveCPU"];

									// Empty names from the lookups are replaced with localised
									// placeholder text here, not in the temporary table.
									if(foundRows[krow]["User"].Equals(""))
										ServerRow["User"] = Resources.GetString("NoUserExist");
									else
										ServerRow["User"] = foundRows[krow]["User"];

									if(foundRows[krow]["Application"].Equals(""))
										ServerRow["Application"] = Resources.GetString("NoAppExist");
									else
										ServerRow["Application"] = foundRows[krow]["Application"];



								}


							}
							catch (COMException e)
							{
								//set all for now
								uint errCode = (uint)e.ErrorCode;

								switch (errCode)
								{
									case 0x80040154:
									case 0x80010105:
									case 0x800706BA:
										break;
									default:
										break;
								}
								// Every COM error is rethrown, so the outer handler logs its stack
								// trace and the next machine is tried.
								throw;
							}
							catch (Exception e)
							{
								// alldone keeps the unexpected-error warning to at most one per
								// run. The exception is then rethrown: a SystemException is
								// absorbed by the outer handler and the next machine is tried,
								// while any other type reaches the outermost handler, which ends
								// the report with null.
								if (!alldone)
								{
									string errMsg = Resources.GetString("ErrorUnexpectedError");
									LogWarning(errMsg + "\n" + e.Message);
									alldone = true;
								}
								throw;

							}

                            // Reached only when the whole farm was processed without an exception.
                            // It stops the loop so that no later machine is asked again.
                            farmDone = true;
 
						}

					}
					catch (COMException e)
					{
						//set all for now
						uint errCode = (uint)e.ErrorCode;

						switch (errCode)
						{
							case 0x80040154:
							case 0x80010105:
							case 0x800706BA:
								break;
							default:
								break;
						}
						// A COM failure while creating or using the farm object is logged as a
						// warning, and the loop continues with the next machine.
						LogWarning(e.StackTrace);
					}
					catch (SystemException)
					{
					}

                    // Other system exceptions are dropped without logging. After a successful farm
                    // the loop ends here; otherwise the next machine is tried. If no machine
                    // succeeds, the report still returns, with an empty summary table.
                    if (farmDone)
						break;
				}
			}

            #region Report Parameter Panel

            // Report Parameter Table
            DataTable parametersTable = new DataTable("report-parameters");

			#region schema
			//Report Parameter Table - Schema

            reportDataSet.Tables.Add(parametersTable);
			// The parameters table gets a single row, built from the values collected above.
			parametersTable.Columns.Add("rpt-ver", typeof(int));	// Version
			parametersTable.Columns.Add("farm", typeof(string));	//Farm name
			parametersTable.Columns.Add("start-time", typeof(string));
			parametersTable.Columns.Add("end-time", typeof(string));
            parametersTable.Columns.Add("update-time", typeof(string));
			parametersTable.Columns.Add("start-time-datetime", typeof(DateTime));
			parametersTable.Columns.Add("end-time-datetime", typeof(DateTime));
			parametersTable.Columns.Add("farm-enabled", typeof(string));
			parametersTable.Columns.Add("generated-at", typeof(string));
			parametersTable.Columns.Add("generated-by", typeof(string));	// Logs
			parametersTable.Columns.Add("top-n", typeof(int));
			parametersTable.Columns.Add("days-display", typeof(string));	// how long data covered
            #endregion

            DataRow parametersRow = parametersTable.NewRow();
            parametersTable.Rows.Add(parametersRow);

			parametersRow["rpt-ver"] = c_CurrentVersion;	// To determine the version
			parametersRow["farm"] = FarmName;

            if (specifyALL == false)
            {
                // DateTime values stored in these string columns are converted to text by the
                // DataRow.
                parametersRow["start-time"] = si;
                parametersRow["end-time"] = ei;
            }
            else
            {
				string NoData = Resources.GetString("NoData");
				string AllData = Resources.GetString("AllData");

				// In the all-time case, si stays DateTime.MinValue when no server returned a
				// timestamp, and the AllData text then shows the NoData string in place of a date.
				if(si == DateTime.MinValue)	
					parametersRow["start-time"] = string.Format(AllData, NoData);
				else	
					parametersRow["start-time"] = string.Format(AllData, si);

                parametersRow["end-time"] = string.Format(AllData, ei);
            }

			// Holds the last matched server's update time, or the time of the run when no server
			// matched.
			parametersRow["update-time"] = update_time.ToString();

            // Because we need have a real time data calculation
            // So it is convient to sort the data in this level.

            parametersRow["start-time-datetime"]= si;
            parametersRow["end-time-datetime"]= ei;

			// The farm-wide CPU management text, not the per-server one.
			parametersRow["farm-enabled"]=CpuMgmt;
			parametersRow["generated-at"] = ReportParams.FormatGenerationTime(now);
			parametersRow["generated-by"] = ReportParams.UserString();

			// The requested limit, not the number of rows actually copied.
			parametersRow["top-n"] = m_NumberOfServers;
			parametersRow["days-display"] = usString;

            DataTable selectsTable = reportDataSet.Tables.Add("selected-servers");
            selectsTable.Columns.Add("selection", typeof(string));

            // The selection list goes into its own table so the rendered report can show what was
            // chosen.
            ReportParams.AddSelectionToTable(m_ServerSelection, selectsTable);
            #endregion

            return reportDataSet;
			}
			catch (Exception ex)
			{
				string errMsg = Resources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
				LogError(errMsg);
				return null;
			}
		}
		protected override string RootElementName
		{
			get
			{
				// Used as the DataSet name when RetrieveDataSet builds the data set.
				return "cpu-performance";
			}
		}

		/// <summary>
		/// The attributes give each argument its localised name and description, its category and
		/// its display order; the ordinals run from 10 to 60.
		/// </summary>
		[Description("SDBName", "SDBDescription")]
		[ArgumentOrdinal(10)]
		[ArgumentCategory(typeof(SDBParams))]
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

		[Description("FarmSelectionName", "FarmSelectionDescription")]
		[SelectionType("FARM")]
		[FilteredType("FARM")]
		[ArgumentOrdinal(20)]
		[ArgumentCategory(typeof(FarmParams))]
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
		/// This argument accepts both servers and server folders; RetrieveDataSet expands folders
		/// into server paths.
		/// </summary>
		[SelectionType("SERVER")]
		[FilteredType("SERVER")]
		[ArgumentCategory(typeof(ServerParams))]
		[Description("ServerSelectionName", "ServerSelectionDescription")]
		[SelectionType("SERVERFOLDER")]
		[ArgumentOrdinal(30)]
		public ObjectSelection ServerSelection
		{
			get
			{
				return m_ServerSelection;
			}
			set
			{
				m_ServerSelection = value;
			}
		}

		[Description("SpanName", "SpanDescription")]
		[ArgumentCategory(typeof(ReportSelectionParams))]
		[ArgumentOrdinal(40)]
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

		[Description("NumberOfServersName", "NumberOfServersDesc")]
		[ArgumentCategory(typeof(ReportSelectionParams))]
		[ArgumentOrdinal(50)]
		public int NumberOfServers
		{
			get
			{
				return m_NumberOfServers;
			}
			set
			{
				m_NumberOfServers = value;
			}
		}

		[Description("OrderByName", "OrderByDescription")]
		[ArgumentCategory(typeof(ReportSelectionParams))]
		[ArgumentOrdinal(60)]
		public OrderByEnum EnumArg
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

		[System.ComponentModel.TypeConverter("Obrotro.CMI.ReportCentre.Interface.GlobalisedEnumConverter, RCInterfaceV1")]
		public enum OrderByEnum
		{
			/// <summary>
			/// These numeric values are what gets stored for m_OrderBy in saved settings, so
			/// changing them changes how stored settings are read back.
			/// </summary>
			[Description("ServerNameEnum")]
			ServerNameEnum = 0,
			[Description("HighestCPUUsage")]
			HighestCPUUsage = 1
        }
	}
}
