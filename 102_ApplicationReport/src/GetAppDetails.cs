/*
 * Builds the application report: one table row for each selected published application, read from
 * the first farm server that answers over COM. FillResultSet sets up the columns and the server
 * order, with the local machine first. It then calls GetData, which walks the servers until one
 * yields a farm object. GetData fills rows either by scanning every farm application or by
 * fetching each one by its DN. The rows are sorted and copied into the result DataSet; if no
 * server answered, a single error table is produced instead. The shared state is m_comMgr,
 * m_comFactory and m_UseDN, and GetData must set the last two before any row-filling method runs.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Globalization;

using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

using static global::ApplicationReport.ApplicationReport;

namespace ApplicationReport
{
    internal partial class GetAppDetails : IDisposable
    {
        /// <summary>
        /// Localised cell texts are loaded once for the type and reused for every row. Those
        /// containing a format placeholder, such as the scale and instances-allowed texts, are
        /// passed to string.Format later.
        /// </summary>
        private static string c_NoDataForApp = Resources.GetString("NoDataForApp");
        private static string c_NotApplicable = Resources.GetString("NotApplicable");
        private static string c_Blank = Resources.GetString("BlankCell");
        private static string c_Enabled = Resources.GetString("Enabled");
        private static string c_Disabled = Resources.GetString("Disabled");
        private static string c_Scale = Resources.GetString("Scale");
        private static string c_FullScreen = Resources.GetString("FullScreen");
        private static string c_HideTitleBar = Resources.GetString("HideTitleBar");
        private static string c_MaxOnStartup = Resources.GetString("MaxOnStartup");
        private static string c_IntegrateDesktop = Resources.GetString("IntegrateDesktop");
        private static string c_IntegrateStartMenu = Resources.GetString("IntegrateStartMenu");
        private static string c_MaskBrowser = Resources.GetString("MaskBrowser");
        private static string c_MaskPN = Resources.GetString("MaskPN");
        private static string c_SoundBasic = Resources.GetString("SoundBasic");
        private static string c_SoundNone = Resources.GetString("SoundNone");
        private static string c_SoundUnknown = Resources.GetString("SoundUnknown");
        private static string c_Encrypt128 = Resources.GetString("Encrypt128");
        private static string c_Encrypt40 = Resources.GetString("Encrypt40");
        private static string c_Encrypt56 = Resources.GetString("Encrypt56");
        private static string c_EncryptBasic = Resources.GetString("EncryptBasic");
        private static string c_EncryptLogon = Resources.GetString("EncryptLogon");
        private static string c_EncryptUnknown = Resources.GetString("EncryptUnknown");
        private static string c_AnonymousUsers = Resources.GetString("AnonymousUsers");
        private static string c_InstancesNone = Resources.GetString("InstancesNone");
        private static string c_InstancesAllowed = Resources.GetString("InstancesAllowed");
        private static string c_CPUPriLowest = Resources.GetString("CPUPriorityLowest");
        private static string c_CPUPriLow = Resources.GetString("CPUPriorityLow");
        private static string c_CPUPriNormal = Resources.GetString("CPUPriorityNormal");
        private static string c_CPUPriHigh = Resources.GetString("CPUPriorityHigh");
        private static string c_CPUPriHighest = Resources.GetString("CPUPriorityHighest");
        private static string c_InstancesPerUserOne = Resources.GetString("InstancesPerUserOne");
        private static string c_InstancesPerUserMultiple = Resources.GetString("InstancesPerUserMultiple");
        /// <summary>
        /// Joins the parts of every multi-value cell, for example "a; b; c".
        /// </summary>
        private static string c_Separator = "; ";

        /// <summary>
        /// Owning report: supplies the server and application selections, the HideServers,
        /// HideUsers and ordering options, and logging.
        /// </summary>
        private ApplicationReport m_Report;
        /// <summary>
        /// Used to set client security on each COM object before it is read, and to wrap COM
        /// collections for enumeration; it is disposed with this object.
        /// </summary>
        private ComMgr m_comMgr;
        /// <summary>
        /// Replaced for each server GetData tries. GetServers, GetAlternatePackage and
        /// GetAppsForFarm depend on it, so they only work after GetData has assigned it.
        /// </summary>
        private IComFactory m_comFactory;
        /// <summary>
        /// Set by GetData from the first selected application only, and read by GetApplications to
        /// pick the lookup strategy for the whole run.
        /// </summary>
        private bool m_UseDN;

        #region Constructors and Destructors
        /// <summary>
        /// Creates the COM manager at once, so it must be released through Dispose.
        /// </summary>
        public GetAppDetails(ApplicationReport report)
        {
            m_Report = report;
            m_comMgr = new ComMgr();
        }

        /// <summary>
        /// Only the managed COM manager is released; when called from the finalizer (disposing
        /// false) nothing is done.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose of managed resources.
                m_comMgr.Dispose();
                m_comMgr = null;
            }
        }

        /// <summary>
        /// Suppressing finalization after a full dispose stops the finalizer from running the no-op
        /// path later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~GetAppDetails()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Builds the schema in tmpData, fills it through GetData, then adds a sorted copy named
        /// "ApplicationData" to results. On failure it clears every table already in results and
        /// adds an "Error" table holding one localised message, which is also logged.
        /// </summary>
        public void FillResultSet(DataSet results)
        {
            DataTable tmpData = new DataTable("ApplicationData");
            tmpData.Columns.Add("Name", typeof(System.String));
            tmpData.Columns.Add("Folder", typeof(System.String));
            tmpData.Columns.Add("TypeId", typeof(System.String));
            tmpData.Columns.Add("Type", typeof(System.String));
            tmpData.Columns.Add("Description", typeof(System.String));
            tmpData.Columns.Add("CmdLine", typeof(System.String));
            tmpData.Columns.Add("Location", typeof(System.String));
            tmpData.Columns.Add("WorkingDir", typeof(System.String));
            tmpData.Columns.Add("UNCPath", typeof(System.String));
            tmpData.Columns.Add("ContentLocation", typeof(System.String));
            tmpData.Columns.Add("PackagedApp", typeof(System.String));
            tmpData.Columns.Add("Appearance", typeof(System.String));
            tmpData.Columns.Add("ClientOpts", typeof(System.String));
            tmpData.Columns.Add("Status", typeof(System.String));
            tmpData.Columns.Add("Limitations", typeof(System.String));
            tmpData.Columns.Add("AGeAccess", typeof(System.String));
            tmpData.Columns.Add("AccessControl", typeof(System.String));
            tmpData.Columns.Add("StreamedAppName", typeof(System.String));
            tmpData.Columns.Add("CmdLineArguments", typeof(System.String));

            // Server and user columns exist only when not hidden; BlankRow and the InitRow helpers
            // check the same flags before touching them.
            if (!m_Report.HideServers)
            {
                tmpData.Columns.Add("Servers", typeof(System.String));
                tmpData.Columns.Add("ServersCount", typeof(System.Int32));
            }

            if (!m_Report.HideUsers)
            {
                tmpData.Columns.Add("Users", typeof(System.String));
                tmpData.Columns.Add("UsersCount", typeof(System.Int32));
            }

            // Clone copies the columns but not the rows, giving an empty table with the same
            // schema to receive the sorted rows.
            DataTable appInfoResults = tmpData.Clone();

            //add the local server as the first server in the list so it is
            //queried first!
            ArrayList serverList = new ArrayList(m_Report.MFCOMServerSelection.FilteredSelection.Length);
            SelectedObject[] servers = m_Report.MFCOMServerSelection.FilteredSelection;
            string machineName = Environment.MachineName;
            foreach (SelectedObject server in servers)
            {
                // The name comparison is exact and case-sensitive. A match is inserted at index 0,
                // so with servers "A", "LOCAL", "B" on machine LOCAL the order becomes LOCAL, A,
                // B.
                if (machineName.Equals(server.Name))
                {
                    serverList.Insert(0, server.Name);
                }
                else
                {
                    serverList.Add(server.Name);
                }
            }
            servers = null;

            // GetData returns true as soon as one server has been queried; rows are still present
            // for apps it did not find, holding the no-data placeholders.
            if (GetData(tmpData, serverList))
            {
                //Sort By Application or Folder
                string sortBy = "Name, Folder";
                // The default order is application name then folder; the folder ordering option
                // swaps the two keys.
                if (m_Report.EnumArg == ApplicationReport.OrderByEnum.ApplicationFolderEnum)
                {
                    sortBy = "Folder, Name";
                }

                // Select with an empty filter returns all rows in sortBy order; LoadDataRow with
                // true adds each one to the result table as an unchanged row.
                foreach (DataRow dRow in tmpData.Select("", sortBy))
                {
                    appInfoResults.LoadDataRow(dRow.ItemArray, true);
                }

                results.Tables.Add(appInfoResults);
            }
            else
            {
                // Clearing first means a failed run leaves only the error table in results, not
                // partial data.
                results.Tables.Clear();
                DataTable errors = new DataTable("Error");
                errors.Columns.Add("Text", typeof(System.String));
                string text = Resources.GetString("FailedToConnect");
                DataRow dRow = errors.NewRow();
                dRow["Text"] = text;
                errors.LoadDataRow(dRow.ItemArray, true);
                results.Tables.Add(errors);
                m_Report.LogError(text);
            }
        }

        /// <summary>
        /// Prepares the row bookkeeping, then tries each server in order. It returns true after the
        /// first server whose farm object could be created and queried, and false if none could.
        /// The applications hashtable maps browser name to its DataRow, so the same key always
        /// reaches the same row.
        /// </summary>
        private bool GetData(DataTable appInfoResults, ArrayList serverList)
        {
            bool bNotifiedUnexpectedError = false;

            //need to know what fields to populate between servers so store these for later
            SelectedObject[] selectedApps = m_Report.ApplicationSelection.FilteredSelection;
            Hashtable applications = new Hashtable(selectedApps.Length);

            //specific "use DN" optimization
            if (selectedApps.Length > 0)
            {
                // Only the first selection is checked: a non-empty AppDN there switches the whole
                // run to per-DN lookups.
                string appDN = ((ApplicationProxy)selectedApps[0]).AppDN;
                m_UseDN = (appDN != null) && !appDN.Equals(String.Empty);
            }

            //prepopulate with "no data" rows so selected apps that are not found still show up.
            if (!m_UseDN)
            {
                // In the scan path, a placeholder row is created up front for each selected app,
                // so apps not found on the farm still show with the no-data text. Filtered apps
                // are skipped, and a repeated browser name gets only one row.
                foreach (SelectedObject app in selectedApps)
                {
                    ApplicationProxy appProxy = (ApplicationProxy)app;
                    //IsFilteredApp may be missing from older versions of ApplicationProxy so check at runtime
                    if ((typeof(ApplicationProxy).GetMethod("IsFilteredApp") == null) || !appProxy.IsFilteredApp())
                    {
                        if (!applications.ContainsKey(appProxy.BrowserName))
                        {
                            DataRow dRow = appInfoResults.NewRow();
                            BlankRow(dRow, appProxy);
                            applications.Add(appProxy.BrowserName, dRow);
                            appInfoResults.Rows.Add(dRow);
                        }
                    }
                }
            }

            foreach (String server in serverList)
            {
                try
                {
                    // throwOnError is true, so an unknown ProgID or unreachable server raises an
                    // exception; the outer handlers treat that as a signal to try the next server.
                    Type catalogType = Type.GetTypeFromProgID("MetaFrameCOM.MetaFrameFarm", server, true);
                    object catalogClsObj = Activator.CreateInstance(catalogType);
                    // If the created object does not expose the farm interface, the cast gives
                    // null and the loop moves on without an exception.
                    MetaFrameCOM.IMetaFrameFarm6 catalog = catalogClsObj as MetaFrameCOM.IMetaFrameFarm6;
                    if (catalog != null)
                    {
                        try
                        {
                            // Security is set on the farm object before Initialize, since every
                            // later call goes through it.
                            m_comMgr.SetClientSecurity(catalog);
                            catalog.Initialize(MetaFrameCOM.MetaFrameObjectType.otFARM);
                            // The factory is bound to the server that just answered, so later
                            // lookups go to that same server.
                            m_comFactory = new ComFactory(server);
                            GetApplications(catalog, selectedApps, applications, appInfoResults);
                        }
                        catch (Exception e)
                        {
                            // The warning is logged at most once per GetData call. After a
                            // rethrown exception lands in one of the handlers below, the loop
                            // carries on to the next server and later failures are not logged
                            // again.
                            if (!bNotifiedUnexpectedError)
                            {
                                string unexpectedError = Resources.GetString("ErrorUnexpectedError");
                                m_Report.LogWarning(unexpectedError + "\n" + e.Message);
                                bNotifiedUnexpectedError = true;
                            }
                            // Rethrowing keeps the original exception. A COMException or other
                            // SystemException is caught just below and the next server is tried;
                            // any other exception leaves GetData.
                            throw;
                        }
                        //we queried whatever server this is going to be so don't worry about checking if we can't talk with the next servers.
                        //this is now the primary server if we have found servers else we continue - the primary server might be offline so we'll
                        //need to move to the next one to see if it's alive else we bail out below.
                        return true;
                    }
                }
                catch (COMException)
                {
                    //this server could not be queried so try the next one
                }
                catch (SystemException)
                {
                }
            }

            // Reached only when every server failed or returned no usable farm object;
            // FillResultSet then builds the error table.
            return false;
        }

        /// <summary>
        /// Fills a placeholder row. Name combines the application and browser names, Folder and
        /// CmdLine hold the no-data text, and every other text column holds the blank-cell text.
        /// The fill methods later overwrite only the fields they obtain non-empty values for.
        /// </summary>
        private void BlankRow(DataRow dRow, ApplicationProxy appProxy)
        {
            dRow["Name"] = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.ReportFormatting.ApplicationAndBrowserName(appProxy.Name, appProxy.BrowserName);
            dRow["Folder"] = c_NoDataForApp;
            dRow["Description"] = c_Blank;
            dRow["TypeId"] = c_Blank;
            dRow["Type"] = c_Blank;
            dRow["CmdLine"] = c_NoDataForApp;
            dRow["Location"] = c_Blank;
            dRow["WorkingDir"] = c_Blank;
            dRow["Appearance"] = c_Blank;
            dRow["ClientOpts"] = c_Blank;
            dRow["Status"] = c_Blank;
            dRow["UNCPath"] = c_Blank;
            dRow["ContentLocation"] = c_Blank;
            dRow["PackagedApp"] = c_Blank;
            dRow["Limitations"] = c_Blank;
            dRow["AGeAccess"] = c_Blank;
            dRow["AccessControl"] = c_Blank;
            dRow["StreamedAppName"] = c_Blank;
            dRow["CmdLineArguments"] = c_Blank;
           
            // The count columns stay DBNull here; only the fill methods write numbers into them.
            if (!m_Report.HideServers) dRow["Servers"] = c_Blank;
            if (!m_Report.HideUsers) dRow["Users"] = c_Blank;
            //Don't set ServerCount or UserCount to blank as they are set only when data is found.
        }

        /// <summary>
        /// Null or empty values are ignored, so the placeholder from BlankRow stays. An empty
        /// Description keeps the blank-cell text, and an empty access-control result leaves its
        /// cell blank.
        /// </summary>
        private void SetField(DataRow dRow, string fieldName, string value)
        {
            if (!String.IsNullOrEmpty(value))
                dRow[fieldName] = value;
        }

        /// <summary>
        /// The member names are written to TypeId and also form the resource key
        /// "ApplicationType_&lt;name&gt;" for the Type column. Renaming a member therefore changes
        /// both the data and the resource that is looked up.
        /// </summary>
        public enum ApplicationType
        {
            Unknown,
            Content,
            InstalledApplication,
            InstallationManagerPackagedApplication,
            StreamedToServer,
            DesktopApplication,
            StreamedToDesktop,
            StreamedToDesktop_FailOverTo_InstalledApplication,
            StreamedToDesktop_FailOverTo_InstallationManagerPackagedApplication,
            StreamedToDesktop_FailOverTo_StreamedToServer,
        };

        /// <summary>
        /// Writes the common fields, then the type columns, then the fields for that type. Types
        /// without a case in the switch, such as Unknown and the streamed kinds, keep placeholders
        /// for everything except the common and type columns.
        /// </summary>
        private void InitRow(MetaFrameCOM.IMetaFrameApplication6 app, DataRow dRow)
        {
            InitRow_CommonFields(app, dRow);

            ApplicationType appType = GetApplicationType(app);
            SetField(dRow, "TypeId", appType.ToString());
            SetField(dRow, "Type", Resources.GetString("ApplicationType_" + appType.ToString()));

            switch (appType)
            {
                case ApplicationType.Content:                                   InitRow_Content(app, dRow);                                         break;
                case ApplicationType.InstalledApplication:                      InitRow_InstalledApplication(app, dRow);                            break;
                case ApplicationType.InstallationManagerPackagedApplication:    InitRow_InstallationManagerPackagedApplication(app, dRow);          break;
                case ApplicationType.DesktopApplication:                        InitRow_DesktopApplication(app, dRow);                              break;
            }
        }

        /// <summary>
        /// Fields read the same way for every application type. UsersCount is written even when
        /// GetUsers returns an empty string, so the count column is never left null on this path.
        /// </summary>
        private void InitRow_CommonFields(MetaFrameCOM.IMetaFrameApplication6 app, DataRow dRow)
        {
            SetField(dRow, "Description", app.Description);
            // Any non-zero EnableApp value counts as enabled.
            SetField(dRow, "Status", app.EnableApp == 0 ? c_Disabled : c_Enabled);
            SetField(dRow, "AGeAccess", GetAgeAccessCondition(app));
            SetField(dRow, "AccessControl", GetAccessControl(app));

            if (!m_Report.HideUsers)
            {
                int count;
                SetField(dRow, "Users", GetUsers(app, out count));
                dRow["UsersCount"] = count;
            }
        }

        /// <summary>
        /// Content items have no window, client or limit settings, so those cells are marked not
        /// applicable. Only the content address is read, after security has been set on the content
        /// object.
        /// </summary>
        private void InitRow_Content(MetaFrameCOM.IMetaFrameApplication6 app, DataRow dRow)
        {
            SetField(dRow, "Appearance", c_NotApplicable);
            SetField(dRow, "ClientOpts", c_NotApplicable);
            SetField(dRow, "Limitations", c_NotApplicable);

            MetaFrameCOM.IMetaFrameContent content = app.ContentObject;
            m_comMgr.SetClientSecurity(content);
            SetField(dRow, "ContentLocation", content.ContentAddress);
        }

        /// <summary>
        /// The command line and working directory come from the installed-app object and are
        /// skipped when it is null. The appearance, client options and limitations helpers read
        /// other app objects directly.
        /// </summary>
        private void InitRow_InstalledApplication(MetaFrameCOM.IMetaFrameApplication6 app, DataRow dRow)
        {
            // Security must be set before any property is read from the sub-object.
            MetaFrameCOM.IMetaFrameWinApp6 winApp = app.WinAppObject6;
            if (winApp != null)
            {
                m_comMgr.SetClientSecurity(winApp);

                SetField(dRow, "CmdLine", winApp.DefaultInitProg);
                SetField(dRow, "WorkingDir", winApp.DefaultWorkDir);
            }

            // Server list and count are gathered only when the server columns exist, matching the
            // schema check in FillResultSet.
            if (!m_Report.HideServers)
            {
                int count;
                SetField(dRow, "Servers", GetServers(app, out count));
                dRow["ServersCount"] = count;
            }

            SetField(dRow, "Appearance", GetAppearance(app));
            SetField(dRow, "ClientOpts", GetClientOptions(app));
            SetField(dRow, "Limitations", GetLimitations(app));
        }

        /// <summary>
        /// Packaged apps show the package name in place of a command line; the remaining fields are
        /// the same as for installed apps.
        /// </summary>
        private void InitRow_InstallationManagerPackagedApplication(MetaFrameCOM.IMetaFrameApplication6 app, DataRow dRow)
        {
            SetField(dRow, "PackagedApp", GetInstallationMgrAppName(app));

            if (!m_Report.HideServers)
            {
                int count;
                SetField(dRow, "Servers", GetServers(app, out count));
                dRow["ServersCount"] = count;
            }

            SetField(dRow, "Appearance", GetAppearance(app));
            SetField(dRow, "ClientOpts", GetClientOptions(app));
            SetField(dRow, "Limitations", GetLimitations(app));
        }

        /// <summary>
        /// Published desktops get servers, appearance, client options and limitations, but no
        /// command line or package name.
        /// </summary>
        private void InitRow_DesktopApplication(MetaFrameCOM.IMetaFrameApplication6 app, DataRow dRow)
        {
            if (!m_Report.HideServers)
            {
                int count;
                SetField(dRow, "Servers", GetServers(app, out count));
                dRow["ServersCount"] = count;
            }

            SetField(dRow, "Appearance", GetAppearance(app));
            SetField(dRow, "ClientOpts", GetClientOptions(app));
            SetField(dRow, "Limitations", GetLimitations(app));
        }

        /// <summary>
        /// Returns three parts joined by the separator: the instance limit, the CPU priority and
        /// the per-user instance rule. For example, limit 3, high priority and
        /// AllowMultiInstancePerUser 1 gives the allowed text with 3 filled in, then the
        /// high-priority text, then the multiple-per-user text.
        /// </summary>
        private string GetLimitations(MetaFrameCOM.IMetaFrameApplication6 app)
        {
            string limitations;
            int instanceLimit = app.WinAppObject2.InstanceLimit;
            // A negative limit means no limit is shown; zero and above are formatted into the
            // allowed-instances text.
            if (instanceLimit < 0)
            {
                limitations = c_InstancesNone;
            }
            else
            {
                limitations = string.Format(CultureInfo.CurrentCulture, c_InstancesAllowed, instanceLimit) ;
            }
            limitations += c_Separator;
            // Each known priority level maps to its text; any other value falls back to the
            // normal-priority text.
            MetaFrameCOM.MFWinAppCPUPriorityLevel priFlag = app.WinAppObject2.CPUPriority;
            if (priFlag == MetaFrameCOM.MFWinAppCPUPriorityLevel.WINAPP_CPUPRI_NORMAL)
            {
                limitations += c_CPUPriNormal;
            }
            else if (priFlag == MetaFrameCOM.MFWinAppCPUPriorityLevel.WINAPP_CPUPRI_LOWEST)
            {
                limitations += c_CPUPriLowest;
            }
            else if (priFlag == MetaFrameCOM.MFWinAppCPUPriorityLevel.WINAPP_CPUPRI_LOW)
            {
                limitations += c_CPUPriLow;
            }
            else if (priFlag == MetaFrameCOM.MFWinAppCPUPriorityLevel.WINAPP_CPUPRI_HIGHEST)
            {
                limitations += c_CPUPriHighest;
            }
            else if (priFlag == MetaFrameCOM.MFWinAppCPUPriorityLevel.WINAPP_CPUPRI_HIGH)
            {
                limitations += c_CPUPriHigh;
            }
            else
            {
                limitations += c_CPUPriNormal;
            }
            limitations += c_Separator;
            // Only the value 1 means several instances per user; any other value, including 0 or
            // 2, shows the one-per-user text.
            int multiInstances = app.WinAppObject2.AllowMultiInstancePerUser;
            if (multiInstances != 1)
            {
                limitations += c_InstancesPerUserOne;
            }
            else
            {
                limitations += c_InstancesPerUserMultiple;
            }
            return limitations;
        }

        /// <summary>
        /// Lists each alternate package as "StartIP-EndIP Location", joined by the separator. An
        /// empty collection gives an empty string.
        /// </summary>
        private string GetAlternatePackage(MetaFrameCOM.IMetaFrameApplication6 app)
        {
            System.Text.StringBuilder packages = new System.Text.StringBuilder();
            // Goes through the per-server factory, so it depends on GetData having set
            // m_comFactory.
            ReadOnlyCollection<MetaFrameCOM.IMetaFrameAppPackage> packageDetails = m_comFactory.GetAlternatePackages(m_comMgr, app.StreamedAppObject);
            foreach (MetaFrameCOM.IMetaFrameAppPackage package in packageDetails)
            {
                if (packages.Length > 0)
                {
                    packages.Append(c_Separator);
                }
                // The separator is added only between entries, never before the first one.
                packages.Append(package.StartIP);
                packages.Append("-");
                packages.Append(package.EndIP);
                packages.Append(" ");
                packages.Append(package.PackageLocation);
            }
            return packages.ToString();
        }

        /// <summary>
        /// Maps the access flags to one of three texts. With the overload flag set: AllowAll if the
        /// age or session flag is also set, otherwise AllowNonAgeOnly. Without the overload flag:
        /// AllowAgeOnly if the age or session flag is set.
        /// </summary>
        private string GetAccessControl(MetaFrameCOM.IMetaFrameApplication6 app)
        {
            MetaFrameCOM.MFAccessControlFlag accessFlag = app.AccessConditionFlag;
            if ((accessFlag & MetaFrameCOM.MFAccessControlFlag.OVER_LOAD_FLAG) != 0)
            {
                if (((accessFlag & MetaFrameCOM.MFAccessControlFlag.AGE_ACCESS_FLAG) != 0) ||
                    ((accessFlag & MetaFrameCOM.MFAccessControlFlag.ACCESS_SESSION_FLAG) != 0))
                {
                    return Resources.GetString("AccessControl_AllowAll");
                }
                else
                {
                   return Resources.GetString("AccessControl_AllowNonAgeOnly");
                }
            }
            else
            {
                if (((accessFlag & MetaFrameCOM.MFAccessControlFlag.AGE_ACCESS_FLAG) != 0) ||
                    ((accessFlag & MetaFrameCOM.MFAccessControlFlag.ACCESS_SESSION_FLAG) != 0))
                {
                    return Resources.GetString("AccessControl_AllowAgeOnly");
                }
                else
                {
                    // With none of the three flags set, the empty result is ignored by SetField
                    // and the cell keeps its blank text.
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Describes which access conditions apply. The age flag means all conditions. Without the
        /// session flag the conditions are unused, so the result is not applicable. Otherwise the
        /// configured condition names are joined.
        /// </summary>
        private string GetAgeAccessCondition(MetaFrameCOM.IMetaFrameApplication6 app)
        {
            MetaFrameCOM.MFAccessControlFlag accessFlag = app.AccessConditionFlag;
            // The age flag is tested first, so when both flags are set the result is the
            // all-conditions text.
            if ((accessFlag & MetaFrameCOM.MFAccessControlFlag.AGE_ACCESS_FLAG) != 0)
            {
                return Resources.GetString("AgeAccessCondition_All");
            }
            else if ((accessFlag & MetaFrameCOM.MFAccessControlFlag.ACCESS_SESSION_FLAG) == 0)
            {
                //another setting affects whether this is used so return n/a.
                return c_NotApplicable;
            }
            else
            {
                string agesBuf = String.Empty;
                // The COM value is cast to Array and each element to string; names such as "X" and
                // "Y" give "X; Y".
                foreach (string ageName in (Array)app.AccessSessionConditions)
                {
                    if (!String.IsNullOrEmpty(agesBuf))
                    {
                        agesBuf += c_Separator;
                    }

                    agesBuf += ageName;
                }
                // The session flag was set but no names came back, so an explicit none text is
                // shown instead of an empty cell.
                if (String.IsNullOrEmpty(agesBuf))
                {
                    return Resources.GetString("AgeAccessCondition_None");
                }
                return agesBuf;
            }
        }

        /// <summary>
        /// Lists anonymous access, users and groups in one string. The count covers users only: it
        /// starts at -1 when anonymous access is on, so anonymous plus two users gives a count of
        /// 1.
        /// </summary>
        private string GetUsers(MetaFrameCOM.IMetaFrameApplication6 app, out int count)
        {
            count = 0;
            // When users are hidden, this returns empty with count 0.
            if (m_Report.HideUsers)
            {
                return String.Empty;
            }
            // Where the anonymous setting is read depends on the object type: the PN attribute bit
            // on packages, the content object on condensed files, and the application itself for
            // everything else.
            bool anonUsers = false;
            if (app.AppType == MetaFrameCOM.MetaFrameObjectType.otWINAPP_PACKAGE)
            {
                if ((Convert.ToInt32(app.WinAppObject.PNAttributes) & Convert.ToInt32(MetaFrameCOM.MFWinAppPNAttribute.WINAPP_PNATTR_ADVANCED_PN)) != 0)
                {
                    anonUsers = true;
                }
            }
            else if (app.AppType == MetaFrameCOM.MetaFrameObjectType.otCONDENSED_FILE)
            {
                if (app.ContentObject.AllowAnonymousConnections != 0)
                {
                    anonUsers = true;
                }
            }
            else
            {
                if (app.AllowAnonymousConnections != 0)
                {
                    anonUsers = true;
                }
            }
            MetaFrameCOM.IMetaFrameUsers users = app.Users;
            string userBuf = String.Empty;
            if (anonUsers)
            {
                userBuf = c_AnonymousUsers;
                // The anonymous text is listed first, and the separator logic below then treats it
                // like any other entry.
                count = -1;
            }
            // An enumeration failure does not stop the row. The exception message is added to the
            // cell text, and the group list below is still tried.
            try
            {
                foreach (MetaFrameCOM.IMetaFrameUser user in m_comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameUsers, MetaFrameCOM.IMetaFrameUser>(users))
                {
                    if (userBuf.Length > 0)
                    {
                        userBuf += c_Separator;
                    }
                    // A non-empty AAName prefixes the entry, so a user "bob" under "DOM" shows as
                    // "DOM/bob".
                    if (user.AAName.Length > 0)
                    {
                        userBuf += user.AAName + "/";
                    }
                    userBuf += user.UserName;
                    count++;
                }
            }
            catch (Exception e)
            {
                // Users listed before the failure are kept, and the message is added after them.
                if (userBuf.Length > 0)
                {
                    userBuf += c_Separator;
                }
                userBuf += e.Message;
            }
            // Groups are added to the same string using the same AAName prefix rule, but they do
            // not change the count.
            try
            {
                MetaFrameCOM.IMetaFrameGroups groups = app.Groups;
                foreach (MetaFrameCOM.IMetaFrameGroup group in m_comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameGroups, MetaFrameCOM.IMetaFrameGroup>(groups))
                {
                    if (userBuf.Length > 0)
                    {
                        userBuf += c_Separator;
                    }
                    if (group.AAName.Length > 0)
                    {
                        userBuf += group.AAName + "/";
                    }
                    userBuf += group.GroupName;
                }
            }
            catch (Exception e)
            {
                if (userBuf.Length > 0)
                {
                    userBuf += c_Separator;
                }
                userBuf += e.Message;
            }
            return userBuf;
        }


        /// <summary>
        /// Builds the appearance text from the window size or mode, then the title-bar and maximise
        /// flags, the colour, the desktop-integration flags and the description mask. It returns
        /// empty when the WinApp3 object is null.
        /// </summary>
        private string GetAppearance(MetaFrameCOM.IMetaFrameApplication6 app)
        {
            string appearance;
            MetaFrameCOM.IMetaFrameWinApp3 winApp3 = app.WinAppObject3;
            if (winApp3 == null)
            {
                return string.Empty;
            }
            // The known modes give fixed text; any other mode uses the stored width and height,
            // for example "1024x600; ".
            switch (winApp3.DefaultWindowType)
            {
                case MetaFrameCOM.MFWinWindowType.WINAPP_CW_SCALE:
                    appearance = string.Format(CultureInfo.CurrentCulture, c_Scale, winApp3.DefaultWindowScale) + c_Separator;
                    break;
                case MetaFrameCOM.MFWinWindowType.WINAPP_CW_FULLSCREEN:
                    appearance = c_FullScreen + c_Separator;
                    break;
                case MetaFrameCOM.MFWinWindowType.WINAPP_CW_RES_640_480:
                    appearance = "640x480" + c_Separator;
                    break;
                case MetaFrameCOM.MFWinWindowType.WINAPP_CW_RES_800_600:
                    appearance = "800x600" + c_Separator;
                    break;
                case MetaFrameCOM.MFWinWindowType.WINAPP_CW_RES_1024_768:
                    appearance = "1024x768" + c_Separator;
                    break;
                case MetaFrameCOM.MFWinWindowType.WINAPP_CW_RES_1280_1024:
                    appearance = "1280x1024" + c_Separator;
                    break;
                case MetaFrameCOM.MFWinWindowType.WINAPP_CW_RES_1600_1200:
                    appearance = "1600x1200" + c_Separator;
                    break;
                default:
                    appearance = winApp3.DefaultWindowWidth.ToString(CultureInfo.CurrentCulture) + "x" + winApp3.DefaultWindowHeight.ToString(CultureInfo.CurrentCulture) + c_Separator;
                    break;
            }
            string buf = "";
            // The flag values are cast to the attribute enum so they can be combined with the
            // bitwise tests.
            if (((MetaFrameCOM.MFWinAppAttributes)winApp3.MFAttributes & MetaFrameCOM.MFWinAppAttributes.WINAPP_HIDETITLEBAR_FLAG) != 0)
            {
                buf = c_HideTitleBar;
            }

            // When both flags are set they are joined with " + ", giving the hide-title-bar text +
            // the maximise text, and then a separator.
            if (((MetaFrameCOM.MFWinAppAttributes)winApp3.MFAttributes & MetaFrameCOM.MFWinAppAttributes.WINAPP_MAXONSTARTUP_FLAG) != 0)
            {
                if (buf.Length > 0)
                {
                    buf += " + ";
                }
                buf += c_MaxOnStartup;
            }
            if (buf.Length > 0)
            {
                appearance += buf + c_Separator;
            }
            // The colour enum name is used as a resource key, so every colour value needs a
            // matching resource string.
            buf = app.WinAppObject.DefaultWindowColor.ToString();
            appearance += Resources.GetString(buf) + c_Separator;
            buf = "";
            // The integration texts are joined with " + " and appended with no trailing separator.
            if ((app.WinAppObject.DesktopIntegrate & MetaFrameCOM.MFWinAppDesktopIntegrate.WINAPP_DESKTOP_INTEGRATE_DESKTOP) != 0)
            {
                buf = c_IntegrateDesktop;
            }
            if ((app.WinAppObject.DesktopIntegrate & MetaFrameCOM.MFWinAppDesktopIntegrate.WINAPP_DESKTOP_INTEGRATE_SM) != 0)
            {
                if (buf.Length > 0)
                {
                    buf += " + ";
                }
                buf += c_IntegrateStartMenu;
            }
            appearance += buf;

            // The browser mask takes precedence over the PN mask and is appended directly, with no
            // separator before it.
            MetaFrameCOM.MFWinAppProgDescriptionFlags winAppAttr = app.WinAppObject.PublishingFlags;
            if ((winAppAttr & MetaFrameCOM.MFWinAppProgDescriptionFlags.WINAPP_BROWSER_DESCRIPTION) != 0)
            {
                appearance += c_MaskBrowser;
            }
            else if ((winAppAttr & MetaFrameCOM.MFWinAppProgDescriptionFlags.WINAPP_PN_DESCRIPTION) != 0)
            {
                appearance += c_MaskPN;
            }
            return appearance;
        }

        /// <summary>
        /// Returns two parts joined by the separator: sound, then encryption. Values not listed map
        /// to the unknown texts.
        /// </summary>
        private string GetClientOptions(MetaFrameCOM.IMetaFrameApplication6 app)
        {
            string clientOpts;
            // The dedicated sound type is the one shown with the basic-sound text.
            if (app.WinAppObject.DefaultSoundType == MetaFrameCOM.MFWinSoundType.WINAPP_DEDICATED)
            {
                clientOpts = c_SoundBasic;
            }
            else if (app.WinAppObject.DefaultSoundType == MetaFrameCOM.MFWinSoundType.WINAPP_NONE)
            {
                clientOpts = c_SoundNone;
            }
            else
            {
                clientOpts = c_SoundUnknown;
            }
            clientOpts += c_Separator;
            // Each encryption level maps to its own text; anything else shows the
            // unknown-encryption text.
            if (app.WinAppObject.DefaultEncryption == MetaFrameCOM.MFWinEncryptionLevel.WINAPP_ENCRYPT_128)
            {
                clientOpts += c_Encrypt128;
            }
            else if (app.WinAppObject.DefaultEncryption == MetaFrameCOM.MFWinEncryptionLevel.WINAPP_ENCRYPT_40)
            {
                clientOpts += c_Encrypt40;
            }
            else if (app.WinAppObject.DefaultEncryption == MetaFrameCOM.MFWinEncryptionLevel.WINAPP_ENCRYPT_56)
            {
                clientOpts += c_Encrypt56;
            }
            else if (app.WinAppObject.DefaultEncryption == MetaFrameCOM.MFWinEncryptionLevel.WINAPP_ENCRYPT_BASIC)
            {
                clientOpts += c_EncryptBasic;
            }
            else if (app.WinAppObject.DefaultEncryption == MetaFrameCOM.MFWinEncryptionLevel.WINAPP_ENCRYPT_LOGON)
            {
                clientOpts += c_EncryptLogon;
            }
            else
            {
                clientOpts += c_EncryptUnknown;
            }
            return clientOpts;
        }

        /// <summary>
        /// Joins the names of servers bound to the app and counts them. If the lookup fails
        /// partway, the servers already read stay in both the count and the text, and the error
        /// message is added at the end.
        /// </summary>
        private string GetServers(MetaFrameCOM.IMetaFrameApplication6 app, out int count)
        {
            count = 0;
            string serverBuf = string.Empty;
            try
            {
                // Uses the per-server factory set in GetData, together with the COM manager for
                // security.
                ReadOnlyCollection<MetaFrameCOM.IMetaFrameAppSrvBinding2> appServerList = m_comFactory.GetServerBindingsForApp(m_comMgr, app);
                foreach (MetaFrameCOM.IMetaFrameAppSrvBinding2 appSrv in appServerList)
                {
                    if (serverBuf.Length > 0)
                    {
                        serverBuf += c_Separator;
                    }
                    serverBuf += appSrv.ServerName;
                    count++;
                }
            }
            catch (Exception e)
            {
                // The error is shown in the cell instead of being thrown, so one failing app does
                // not abort the report.
                if (serverBuf.Length > 0)
                {
                    serverBuf += c_Separator;
                }
                serverBuf += e.Message;
            }

            // Both branches give the same result, serverBuf or an empty string.
            if (serverBuf.Length > 0)
            {
                return serverBuf;
            }
            return string.Empty;
        }

        /// <summary>
        /// Dispatches on m_UseDN, which GetData has already set from the first selected
        /// application.
        /// </summary>
        private void GetApplications(MetaFrameCOM.IMetaFrameFarm6 farm, SelectedObject[] selectedApps, Hashtable appData, DataTable appInfoResults)
        {
            if (m_UseDN)
            {
                GetApplicationsUsingDN(farm, selectedApps, appData, appInfoResults);
            }
            else
            {
                GetApplicationsWithoutDN(farm, selectedApps, appData, appInfoResults);
            }
        }

        /// <summary>
        /// Scans the farm's applications once and fills the placeholder rows GetData created,
        /// matching them by browser name. Farm apps that were not selected are ignored.
        /// </summary>
        private void GetApplicationsWithoutDN(MetaFrameCOM.IMetaFrameFarm6 farm, SelectedObject[] selectedApps, Hashtable appData, DataTable appInfoResults)
        {
            // Counts down matches so the scan can stop early. If the selection held filtered apps
            // or repeated browser names, fewer rows exist than this count, and the whole farm list
            // is walked instead.
            int remainingApps = selectedApps.Length;
            ComApplicationCollection farmApps = m_comFactory.GetAppsForFarm(m_comMgr);
            foreach (MetaFrameCOM.IMetaFrameApplication6 app in farmApps)
            {
                // Properties are read only after LoadData has filled the object.
                app.LoadData(0);

                // Folders appear in the same collection and are skipped.
                if (app.AppType != MetaFrameCOM.MetaFrameObjectType.otFOLDER)
                {
                    if (appData.ContainsKey(app.BrowserName))
                    {
                        DataRow dRow = (DataRow)appData[app.BrowserName];
                        // Overwrites the no-data folder text with the parent folder DN before the
                        // other fields are filled.
                        dRow["Folder"] = app.ParentFolderDN;
                        InitRow(app, dRow);

                        //When we have all the apps we need to stop looking
                        if (--remainingApps == 0)
                        {
                            break; // End of for
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds each row directly from the selected application's DN, without a farm-wide scan. A
        /// row is added to the table and the hashtable only after its fields are filled, so an
        /// exception mid-fill leaves that row out.
        /// </summary>
        private void GetApplicationsUsingDN(MetaFrameCOM.IMetaFrameFarm6 farm, SelectedObject[] selectedApps, Hashtable appData, DataTable appInfoResults)
        {
            foreach (SelectedObject app in selectedApps)
            {
                ApplicationProxy appProxy = (ApplicationProxy)app;
                // A repeated browser name is processed once; later entries with the same name are
                // skipped.
                if (!appData.ContainsKey(appProxy.BrowserName))
                {
                    DataRow dRow = appInfoResults.NewRow();
                    BlankRow(dRow, appProxy);

                    // The lookup always asks for the package object type and uses the DN held by
                    // the proxy.
                    MetaFrameCOM.IMetaFrameApplication6 tmpApp = farm.GetApplication(MetaFrameCOM.MetaFrameObjectType.otWINAPP_PACKAGE, appProxy.AppDN) as MetaFrameCOM.IMetaFrameApplication6;
                    // Security is set before LoadData, because LoadData is the first call made on
                    // the returned object.
                    m_comMgr.SetClientSecurity(tmpApp);
                    tmpApp.LoadData(0);
                    dRow["Folder"] = tmpApp.ParentFolderDN;
                    InitRow(tmpApp, dRow);

                    // Registering the key here is what makes the duplicate check above work for
                    // later entries.
                    appData.Add(appProxy.BrowserName, dRow);
                    appInfoResults.Rows.Add(dRow);
               }
            }
        }
    }
}
