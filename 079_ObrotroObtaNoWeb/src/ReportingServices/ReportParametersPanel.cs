/*
 * Reads the parameter list that the reporting provider returns for a report and renders an HTML
 * form of picker controls for those parameters. It also fills each parameter's current value from
 * one of several sources: the request, an optional host callback, the user's session, or built-in
 * defaults. BuildParamsList runs at most once per instance, from OnLoad or the HasAllParams
 * getter, and fills ParamList and the _hasAllParams flag. Render then draws the required and
 * grouping parameters in one table and the optional ones in a second table. For each parameter it
 * looks up the value in ParamList and the control type in an XML file. The renderers share a
 * row-cell counter and the ID of the last device picker, so the order in which parameters are
 * rendered changes both the layout and how the pickers are linked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.DirectoryServices;
using System.Globalization;
using System.Resources;
using System.Reflection;

using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Web.Navigation;
using Obrotro.ObtaNo.BusinessLogic;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Web.UI;
using Obrotro.ObtaNo.Web.UI.WebControls;
using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
    /// <summary>
    /// Summary description for ReportParametersPanel.
    /// </summary>
    public class ReportParametersPanel : System.Web.UI.WebControls.WebControl, IFBControl
    {
        //-----------------------------------------------------------------------------
        #region Constants
        private const String CALENDAR = "/_common/images/calendar.gif";
        /// <summary>
        /// Image paths relative to the application root. ImagePath prefixes them with the
        /// application path before they are handed to pickers as button and clear-button images.
        /// </summary>
        private const String ACT_RCONTROL = "/_common/images/act_rcontrol.gif";
        private const String ACT_DELETE = "/_common/images/act_delete.gif";
        private const String USER = "/_common/images/user.gif";
        private const String CARDFILE = "/_common/images/cardfile.gif";
        private const String AAM_TEST = "/_common/images/active_mon.gif";
        /// <summary>
        /// CSS class put on both parameter tables that Render writes.
        /// </summary>
        private const String PanelCssClass = "rsparamspanel";

        /// <summary>
        /// Prefix used both for the names of rendered form fields and for the keys that
        /// GetSubmittedValue reads back, so a parameter "Start" is written and read as "rp:Start".
        /// RenderDevicePicker repeats this prefix as a literal in _devicePickerID, so the two must
        /// change together.
        /// </summary>
        private static readonly string _paramQueryStringPrefix = "rp:";

        #endregion

        //-----------------------------------------------------------------------------
        #region Member Variables

        private bool _defaultParams;
        /// <summary>
        /// Result of BuildParamsList. It starts true and is cleared when a parameter, other than
        /// ParamLabels or ParamValues, ends up with no value and is neither nullable nor allowed to
        /// be blank.
        /// </summary>
        private bool _hasAllParams;
        private bool _isDisabled;
        /// <summary>
        /// Guard that makes the parameter list build only once per control instance. It is set only
        /// when the report server state is Ready.
        /// </summary>
        private bool _paramsBuilt;
        /// <summary>
        /// Set by RenderOptionalParams when it writes the collapsible header and opens the optional
        /// tbody. It tells that method to close the tbody, and tells RenderParameter to start
        /// checking values for auto-expansion.
        /// </summary>
        private bool _optionalParams;
        /// <summary>
        /// Latched to true once any optional parameter has a value that bDisplayOptionalParams
        /// accepts. It makes RenderOptionalParams emit a script call that expands the optional
        /// section.
        /// </summary>
        private bool _displayOptionalParams;
        /// <summary>
        /// Re-read from REQUEST_METHOD on each BuildParamsList call. It decides whether
        /// GetSubmittedValue reads the query string (GET) or the posted form (any other method).
        /// </summary>
        private bool _isFormGet;
        /// <summary>
        /// Backing list for ParamList. It is created lazily, so it is empty rather than null when
        /// nothing was built.
        /// </summary>
        private List<RPParameterValue> _paramList;
        private string _reportPath;
        private XmlDataDocument _xmlDoc;
        private string _xmlPath;
        /// <summary>
        /// Count of cells written into the currently open table row, shared by the three group
        /// renderers. Some pickers overwrite it with 2 or 4 to force the row to close early. Each
        /// group resets it to 0 when it finishes.
        /// </summary>
        private int _paramsInRow;
        /// <summary>
        /// Field name ("rp:" plus ID) of the last device picker rendered. Host, application,
        /// published application and test pickers rendered later read it to link themselves to that
        /// device picker.
        /// </summary>
        private string _devicePickerID;
        private string _appPath;
        /// <summary>
        /// Cached result of the reporting provider call. The build and every render pass iterate
        /// this same array.
        /// </summary>
        private RPReportParameter[] _reportParams;
        /// <summary>
        /// Optional host hook. BuildParamsList consults it for parameters that have no special
        /// handling by name.
        /// </summary>
        private FillParamValueCallback _valueCallback;

        //-----------------------------------------------------------------------------
        #endregion

        //-----------------------------------------------------------------------------
        #region Constructors

        public ReportParametersPanel()
        {
            // DefaultParams starts true, so missing Start and End values receive defaults.
            // _isFormGet stays true only until BuildParamsList reads the request method.
            _defaultParams = true;
            _isFormGet = true;
            _reportPath = string.Empty;
            _xmlPath = string.Empty;
            _devicePickerID = string.Empty;
            // Empty strings rather than null, so the Length checks in ImagePath and elsewhere work
            // before any setter is called.
            _appPath = string.Empty;
        }

        //-----------------------------------------------------------------------------
        #endregion

        //-----------------------------------------------------------------------------
        #region Public Properties

        /// <summary>
        /// Gets and sets if the report should be displayed with
        /// default parameters or values copied over from the query
        /// string or form post. This defaults to true.
        /// </summary>
        public bool DefaultParams
        {
            // Read only in BuildParamsList, and only when a Start or End value is missing. Setting
            // it to false leaves those values empty.
            get { return this._defaultParams; }
            set { this._defaultParams = value; }
        }

        /// <summary>
        /// Gets and sets if the controls are disabled.
        /// </summary>
        public bool IsDisabled
        {
            // Copied into the Disabled property of the picker controls that the rendering methods
            // create.
            get { return this._isDisabled; }
            set { this._isDisabled = value; }
        }

        /// <summary>
        /// Gets if the passed query string or form post has
        /// all the parameters required to run a report.
        /// </summary>
        public bool HasAllParams
        {
            get
            {
                // Calling this before OnLoad triggers the build early. After a successful build
                // the answer is fixed. While the report server is not Ready, nothing is built and
                // the field keeps its default of false.
                BuildParamsList();
                return this._hasAllParams;
            }
        }

        /// <summary>
        /// Gets the OwnRow flag from IFBControl
        /// </summary>
        public bool OwnRow
        {
            // Always display this control on a separate row
            get { return true; }
        }

        /// <summary>
        /// Gets the parameters that were passed via query string or form post.
        /// </summary>
        public List<RPParameterValue> ParamList
        {
            get
            {
                // Lazy creation lets BuildParamsList and external callers add entries without a
                // null check.
                if (this._paramList == null)
                {
                    this._paramList = new List<RPParameterValue>();
                }
                return this._paramList;
            }
        }

        /// <summary>
        /// Gets or sets the application path that is prefixed to
        /// all locally hosted image urls.
        /// </summary>
        public string AppPath
        {
            // When left empty, ImagePath fills it from the current request's application path on
            // first use.
            get { return this._appPath; }
            set { this._appPath = value; }
        }

        /// <summary>
        /// Gets or sets the PATH to the report object on the
        /// reporting services server.
        /// </summary>
        public string ReportPath
        {
            // Read when ReportParams is first accessed. Changing it afterwards does not refresh
            // the cached parameter array.
            get { return this._reportPath; }
            set { this._reportPath = value; }
        }

        // Populates and caches the report parameter collection.
        private RPReportParameter[] ReportParams
        {
            get
            {
                // The provider is created and queried only on first access. Later reads, including
                // every render loop, reuse the same array.
                if (this._reportParams == null)
                {
                    IReportingProvider rp = RSUtility.CreateReportingProvider();
                    this._reportParams = rp.GetReportParameters(this.ReportPath);
                }
                return this._reportParams;
            }
        }

        private XmlDataDocument XmlDoc
        {
            get
            {
                if (this._xmlDoc == null)
                {
                    // Built once, on the first RenderParameter call, from XmlPath. XmlPath must
                    // therefore be set before rendering.
                    this._xmlDoc = new XmlDataDocument();
                    // With no resolver, loading the document does not fetch external DTDs or
                    // entities that it references.
                    this._xmlDoc.XmlResolver = null;
                    this._xmlDoc.Load(this.XmlPath);
                }

                return this._xmlDoc;
            }
        }

        // The path to the XML file with rendering information for the control.
        public string XmlPath
        {
            // Path of the XML file whose Param elements map a parameter name (Text attribute) to a
            // control type (Type attribute).
            get { return this._xmlPath; }
            set { this._xmlPath = value; }
        }

        /// <summary>
        /// When set, it is called in BuildParamsList for each parameter without special handling by
        /// name. Returning true keeps the value it wrote; returning false falls back to the
        /// submitted request value.
        /// </summary>
        public FillParamValueCallback ValueCallback
        {
            get { return this._valueCallback; }
            set { this._valueCallback = value; }
        }

        // Internal Lib
        private String ImagePath(String baseImage)
        {
            // First check to see if the property was set.
            if (this._appPath.Length == 0)
            {
                // Try and set it from the user context.
                HttpContext context = HttpContext.Current;
                // The application path is resolved once and stored in _appPath, so later calls
                // reuse it. Without an HTTP context, the field stays empty and the base path is
                // returned unchanged.
                if (context != null)
                {
                    // Trimming the trailing slash avoids a double slash. An application at "/web"
                    // yields "/web/_common/images/calendar.gif", and a root application "/"
                    // becomes "", yielding "/_common/images/calendar.gif".
                    this._appPath = context.Request.ApplicationPath.TrimEnd('/');
                }
            }
            return this._appPath + baseImage;
        }

        //-----------------------------------------------------------------------------
        #endregion

        #region Private Methods

        // Is the passed form a GET or POST.
        private void BuildParamsList()
        {
            // Fills ParamList with one entry per qualifying report parameter and computes
            // _hasAllParams. For each parameter, the value comes from one of these: a fixed source
            // for special names, the callback, the request, or a default chosen by name. The
            // request method is re-read on every call, even when the build itself is skipped.
            _isFormGet = (this.Context.Request.ServerVariables["REQUEST_METHOD"] == "GET");

            // Only build the params list once, and only when reporting services 
            // server configuration is ready.
            if (!_paramsBuilt &&                                       
                (RSUtility.ReportServerState == RSServerState.Ready))
            {
                // The flag is set before the loop runs. If a step throws partway through,
                // ParamList stays partial and is not rebuilt on later calls.
                _paramsBuilt = true;

                _hasAllParams = true;  // default to true

                // Parameters are processed in the order the provider returns them. ParamList keeps
                // that order.
                foreach (RPReportParameter rp in this.ReportParams)
                {
                    // Only process if the query parameter flag is set
                    // or if report parameter name begins with "GroupBy".
                    // This is done so fake report parameters like GroupBy2_1
                    // that were added in the MSI file to the rdl to support
                    // the 4 position "Group By" control are ignored.
                    if (rp.QueryParameter || (rp.Name.ToLower().StartsWith("groupby")) ||
                        string.Compare(rp.Name, "BaseUrl", true) == 0)
                    {
                        // altName becomes the entry's AlternateValue. Date handling stores a day
                        // offset here, and Exe handling stores the process name without its
                        // architecture suffix.
                        String altName = string.Empty;
                        String paramValue = string.Empty;

                        if (string.Compare(rp.Name, "BaseUrl", true) == 0)
                        {
                            // BaseUrl ignores anything submitted. It is always the full URL of the
                            // application's "/app" path.
                            paramValue = UrlUtility.MakeFullRequestTop(UrlUtility.AppPath() + "/app");
                        }
                        else if (string.Compare(rp.Name, "PersonID", true) == 0)
                        {
                            // PersonID and CompId come from the session held by the current
                            // identity, never from the request. The identity must be a
                            // CoreIdentity, or the cast throws.
                            paramValue = ((Obrotro.ObtaNo.Web.Security.CoreIdentity)Context.User.Identity).Session[Obrotro.ObtaNo.Web.CookieKeys.PID].ToString();
                        }
                        else if (string.Compare(rp.Name, "CompId", true) == 0)
                        {
                            paramValue = ((Obrotro.ObtaNo.Web.Security.CoreIdentity)Context.User.Identity).Session[Obrotro.ObtaNo.Web.CookieKeys.CompID].ToString();
                        }
                        else if (string.Compare(rp.Name, "DrillQSItems", true) == 0)
                        {
                            // DrillQSItems is built from the selected tab name, lowercased. The
                            // value is URL-encoded twice, so one decode still leaves it encoded: a
                            // tab named "my tab" becomes "my+tab" after the first pass and
                            // "my%2btab" after the second.
                            String currentTabName = XmlTabstripInfoProvider.UserTabstrip.SelectedTab.Name.ToLower();

                            // Don't store the page or page #. The overview page is
                            // assumed.
                            paramValue = "tab=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(currentTabName));

                            // Browse tab attributes must survive the drill process as well. They can be passed 
                            // unconditionally.
                            if (String.Compare(currentTabName, "browse") == 0)
                            {
                                // The browseqs value is read without the "rp:" prefix and appended
                                // after the same double encoding. When it is absent, "&browseqs="
                                // is appended with an empty value.
                                String browseqs = GetSubmittedValue("browseqs");

                                paramValue
                                    += String.Format("&{0}={1}",
                                        "browseqs",
                                        HttpUtility.UrlEncode(
                                            HttpUtility.UrlEncode(browseqs)));
                            }
                        }
                        else
                        {
                            // If they provided a value callback host, get the value from them.
                            bool valueFilled = false;

                            // The callback may set both the value and the alternate value. If it
                            // returns false, the request lookup below replaces the value, but any
                            // alternate value the callback wrote is kept.
                            if (ValueCallback != null)
                                valueFilled = ValueCallback(rp.Name, ref paramValue, ref altName);

                            // If they didn't provide a callback or it failed, do a basic check
                            // against the querystring/post buffer.
                            if (!valueFilled)
                                paramValue = GetSubmittedValue(_paramQueryStringPrefix + rp.Name);

                            // Make sure there is a value for each required field
                            if (paramValue.Length == 0)
                            {
                                // An empty value starts the default rules. GroupBy parameters are
                                // handled by their numeric suffix, and all other parameters by
                                // name.
                                if (rp.Name.ToLower().StartsWith("groupby"))
                                {
                                    // Set the default value to the first option
                                    string tempValue = rp.Name.Substring(7, rp.Name.Length - 7);
                                    // Worked example: for "GroupBy2" the suffix is "2", so the
                                    // default is ValidValues[1], the second option, and "GroupBy1"
                                    // takes the first. A suffix that does not parse as an integer
                                    // skips the parameter. ValidValues must hold at least that
                                    // many entries, or this throws.
                                    int groupIdx;
                                    // Skipping with continue means the parameter is neither added
                                    // to ParamList nor counted against _hasAllParams.
                                    if (!int.TryParse(tempValue, out groupIdx))
                                        continue;
                                    paramValue = rp.ValidValues[groupIdx - 1].Value;
                                }
                                else
                                {
                                    // Names not listed here keep the empty value. The nullable and
                                    // blank check below then decides whether they count as
                                    // missing.
                                    switch (rp.Name.ToLower())
                                    {
                                        case "start":
                                        case "end":

                                            // With DefaultParams false, Start and End stay empty.
                                            // Unless they are nullable or allow blanks,
                                            // HasAllParams then reports false.
                                            if (DefaultParams)
                                            {
                                                bool isStartDate = (string.Compare(rp.Name, "Start", true) == 0);
                                                // Only "Start" (in any case) counts as the start
                                                // date. "End" gets today with an alternate value of
                                                // "0", and Start gets seven days back with "-7".
                                                paramValue = GetDefaultDateValues(isStartDate, ref altName);
                                            }
                                            break;

                                        case "filter":
                                            // We're going to set this to the AD default. Unfortunately this
                                            // isn't a good way to do it when you have multiple AD's to contend
                                            // with.
                                            int filter = Obrotro.ObtaNo.Web.UI.WebControls.DeptGroupPicker.GetSelectedFilter();
                                            // The default filter is the dept group picker's
                                            // selected filter, written as integer text.
                                            paramValue = filter.ToString();
                                            break;

                                        case "usergroup":
                                            // This is here because I couldn't get the MSI to set report parameters
                                            // with a GetUserGroupList query as its default value provider. The reason
                                            // is that the MSI doesn't set the impersonation account in the right part
                                            // of the report datasource string and predictably the install fails partway
                                            // through.
                                            using (DataTable ugList =
                                                Obrotro.ObtaNo.Web.UI.UserGroupPicker.GetUserGroupList())
                                            {

                                                // The first user group row supplies the default. An
                                                // empty list produces "0" rather than leaving the
                                                // value empty.
                                                if (ugList.Rows.Count > 0)
                                                {
                                                    paramValue = ugList.Rows[0]["usergroupid"].ToString();
                                                }
                                                else
                                                {
                                                    // Not sure if we actually want a zero value here. Something
                                                    // to consider after we address Jira EMA-649.
                                                    paramValue = "0";
                                                }
                                            }
                                            break;

                                        case "topn":
                                            // "20" matches the first option offered by
                                            // RenderTopNPicker.
                                            paramValue = "20";
                                            break;

                                        case "category":
                                            // This is here because I couldn't get the MSI to set report parameters
                                            // with a GetCategoryList query as its default value provider. The reason
                                            // is that the MSI doesn't set the impersonation account in the right part
                                            // of the report datasource string and predictably the install fails partway
                                            // through.
                                            using (DataTable categoryList =
                                                Obrotro.ObtaNo.Web.UI.CategoryLister.GetCategoryList())
                                            {

                                                if (categoryList.Rows.Count > 0)
                                                {
                                                    // The first category's pkgid is the default. With no
                                                    // rows the value stays empty, so Category is added
                                                    // only if it is nullable or allows blanks.
                                                    paramValue = categoryList.Rows[0]["pkgid"].ToString();
                                                }
                                            }
                                            break;

                                        case "nettype":
                                            // Force the network type to be "local"
                                            // if the user is not viewing external sites.

                                            Obrotro.ObtaNo.Web.Security.CorePrincipal cPrincEx = (Obrotro.ObtaNo.Web.Security.CorePrincipal)HttpContext.Current.User;
                                            // Users with the ViewExternalSites permission keep an
                                            // empty value. All others get "1". The current user
                                            // must be a CorePrincipal, or the cast throws.
                                            if (cPrincEx.HasRolePerms(RolePermissions.ViewExternalSites))
                                            {
                                                break;
                                            }
                                            paramValue = "1";
                                            break;

                                        case "localecode":
                                            // The locale code default is the two-letter code from
                                            // the data layer, not from the request.
                                            paramValue = Obrotro.ObtaNo.Data.DataUtility.TwoLetterCode;
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // A value was supplied, either by the callback or by the request.
                                // Some names are still checked or rewritten.
                                switch (rp.Name.ToLower())
                                {
                                    case "start":
                                    case "end":
                                        bool isStartDate = (string.Compare(rp.Name, "Start", true) == 0);

                                        // Validate the date
                                        try
                                        {
                                            // The date is parsed with the current culture, and
                                            // diff is the whole-day distance from today, truncated
                                            // toward zero. A submitted date seven days back gives
                                            // diff -7 and altName "-7". An accepted value keeps
                                            // its submitted text and is not reformatted.
                                            DateTime paramDate = DateTime.Parse(paramValue);
                                            TimeSpan delta = paramDate - DateTime.Today;
                                            int diff = delta.Days;
                                            // Dates outside this window of days around today are
                                            // replaced by the defaults from GetDefaultDateValues,
                                            // as are unparseable ones.
                                            if ((diff < -35000) || (diff > 2600))
                                            {
                                                paramValue = GetDefaultDateValues(isStartDate, ref altName);
                                            }
                                            else
                                            {
                                                altName = diff.ToString();
                                            }
                                        }
                                        catch
                                        {
                                            // The bare catch also turns null-free garbage such as
                                            // "abc" into the default date and offset.
                                            paramValue = GetDefaultDateValues(isStartDate, ref altName);
                                        }
                                        break;
                                    case "exe":

                                        // The last occurrence of " (x64)" is located. For
                                        // "tool.exe (x64)", archIdx is 8 and altName becomes
                                        // "tool.exe", while the value itself stays "tool.exe
                                        // (x64)". A suffix at position 0 is not stripped because
                                        // of the > 0 test.
                                        int archIdx = paramValue.LastIndexOf(" (x64)");

                                        if (archIdx > 0)
                                        {
                                            // Copy over the process name alone to alternate
                                            // value. This effectively discards the architecture 
                                            // string for the process name encoding.
                                            //
                                            // This is suitable for the report pages since in between
                                            // them in navigation the architecture value should remain
                                            // intact, and we're using the alternate parameter value
                                            // because that's the cleanest way to pass extra data between
                                            // parameter state.
                                            //
                                            // We don't want to munge the main exe value to remove 
                                            // architecture, since on return trips to the picker there's a 
                                            // chance we could get mixed up as to which is which with 
                                            // multiple architectures of a process within an application 
                                            // in a particular timeframe.
                                            //
                                            // We don't need to worry about the application version part,
                                            // since its a separate parm in the case for a real exe.
                                            altName = paramValue.Substring(0, archIdx);
                                        }
                                        break;

                                    case "nettype":
                                        // Force the network type to be "local"
                                        // if the user is not viewing external sites.
                                        Obrotro.ObtaNo.Web.Security.CorePrincipal cPrincNet = (Obrotro.ObtaNo.Web.Security.CorePrincipal)HttpContext.Current.User;
                                        // Applies the same rule as the empty-value case to
                                        // submitted values: for users without the
                                        // ViewExternalSites permission, whatever was submitted is
                                        // replaced with "1".
                                        if (!cPrincNet.HasRolePerms(RolePermissions.ViewExternalSites))
                                        {
                                            paramValue = "1";
                                        }
                                        break;

                                    default:
                                        break;
                                }

                            }

                        }

                        // If the param value is still empty, abort making sure
                        // all parameters are filled out.
                        if (paramValue.Length > 0 || 
                            rp.Nullable || 
                            rp.AllowBlank)
                        {
                            // A new entry is added each time, with no check for an existing entry
                            // of the same name. RenderParameter later uses the first match by
                            // exact name.
                            RPParameterValue rpp = new RPParameterValue();
                            rpp.Name = rp.Name;
                            rpp.Value = paramValue;
                            rpp.AlternateValue = altName;
                            this.ParamList.Add(rpp);
                        }
                        else
                        {
                            // ParamLabels and ParamValues are compared case-sensitively and never
                            // make HasAllParams false, even when they are required and empty.
                            if ((rp.Name != "ParamLabels") && (rp.Name != "ParamValues" ))
                                _hasAllParams = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Start defaults to today minus seven days and End to today. The alternate value is the
        /// day offset from today, so "-7" for Start and "0" for End.
        /// </summary>
        private string GetDefaultDateValues(bool isStartDate, ref string paramAltValue)
        {

            DateTime paramDate;

            // Default Start param to 1 week ago and End to today
            paramDate = DateTime.Today;
            if (isStartDate)
                paramDate = paramDate.AddDays(-7);
            TimeSpan delta = paramDate - DateTime.Today;
            paramAltValue = delta.Days.ToString();
            // The quoted hyphens are literal, so the separator does not follow the culture's date
            // separator. The text parses back in the date branch of BuildParamsList.
            return paramDate.ToString("yyyy'-'MM'-'dd");

        }

        /// <summary>
        /// Reads one value from either the query string (GET) or the posted form (other methods),
        /// never both. A missing key yields an empty string. _isFormGet must already be set, which
        /// BuildParamsList does before calling this.
        /// </summary>
        private string GetSubmittedValue(string keyName)
        {
            String val = string.Empty;
            if (_isFormGet)
            {
                // Check query string
                val = (string)UrlUtility.GetQSValue(keyName, string.Empty);
            }
            else
            {
                // Check form post
                if (Context.Request.Form[keyName] != null)
                {
                    // The Form indexer returns null for an absent key, hence the check above.
                    val = Context.Request.Form[keyName].ToString();
                }
            }

            return val;
        }

        #endregion

	    //-----------------------------------------------------------------------------
        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            // BuildParamsList runs after the base load, so ParamList and HasAllParams are ready
            // for the page before Render.
            base.OnLoad(e);

            // Do this here so paramList can be queried before any
            // output is rendered.
            BuildParamsList();
        }

        /// <summary>
        /// Writes nothing when the report has no parameters. Otherwise it writes two tables: the
        /// required and grouping rows first, then the optional section. It finishes with a hidden
        /// "report" field.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {

            if (this.ReportParams != null && this.ReportParams.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
                writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "2");
                writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "2");
                writer.AddAttribute(HtmlTextWriterAttribute.Class, PanelCssClass);
                writer.RenderBeginTag(HtmlTextWriterTag.Table);

                // Order matters: each group leaves _paramsInRow at 0, and a device picker in an
                // earlier group sets _devicePickerID for pickers in later groups.
                RenderRequiredParams(writer);
                RenderGroupingParams(writer);

                writer.RenderEndTag();

                // Optional Params
                writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
                writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "2");
                writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "2");
                writer.AddAttribute(HtmlTextWriterAttribute.Class, PanelCssClass);
                writer.RenderBeginTag(HtmlTextWriterTag.Table);

                RenderOptionalParams(writer);

                writer.RenderEndTag();

                // The hidden field carries RSUtility.CurrentReportPath, not the ReportPath
                // property. It has no "rp:" prefix, so GetSubmittedValue never reads it as a
                // parameter.
                RenderHidden(writer, "report", RSUtility.CurrentReportPath);
            }
        }

        //-----------------------------------------------------------------------------
        #endregion

	    //-----------------------------------------------------------------------------
        #region Rendering Methods

        private void RenderImageButton(
            HtmlTextWriter writer, 
            string buttonID, 
            String imagePath, 
            string onClick)
        {
            // Writes a single image-type input with the given ID, source and click script, styled
            // as a raised silver button.
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, buttonID);
            writer.AddAttribute(HtmlTextWriterAttribute.Src, imagePath);
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onClick);
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "silver");
            writer.AddStyleAttribute("border", "2px outset");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        private void RenderHidden(HtmlTextWriter writer, string hiddenName, string hiddenValue)
        {
            // Writes a hidden input whose name and value are exactly the arguments, without the
            // "rp:" prefix.
            writer.AddAttribute(HtmlTextWriterAttribute.Name, hiddenName);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, hiddenValue);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        private void RenderLabelCell(HtmlTextWriter writer, string labelText)
        {
            // Right-aligned label cell. Callers append the colon to the text.
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.Write(labelText);
            writer.RenderEndTag();
        }

        /// <summary>
        /// Lays out non-nullable parameters, except GroupBy, TopN and LocaleCode, three cells per
        /// row. When RenderParameter writes nothing, such as for hidden types, the parameter is
        /// still counted as a cell.
        /// </summary>
        private void RenderRequiredParams(HtmlTextWriter writer)
        {
            foreach (RPReportParameter reportParam in this.ReportParams)
            {
                // Only display required parameters
                if (!reportParam.Nullable &&
                    !reportParam.Name.ToLower().StartsWith("groupby") &&
                    (reportParam.Name.ToLower() != "topn") &&
                    (reportParam.Name.ToLower() != "localecode"))
                {
                    if (_paramsInRow == 0)
                    {
                        writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    }

                    RenderParameter(writer, reportParam, false);

                    // Pickers may raise the counter first. End sets it to 2, so the increment
                    // reaches 3 and closes the row. Pickers that set 4 close the row after their
                    // own cell.
                    if (++_paramsInRow >= 3)
                    {
                        writer.RenderEndTag();
                        _paramsInRow = 0;
                    }
                }
            }

            // Closes a partly filled last row, for example when only two parameters were rendered.
            if (_paramsInRow > 0)
            {
                writer.RenderEndTag();
            }

            // Reset so the next group starts a fresh row.
            _paramsInRow = 0;
        }

        private void RenderGroupingParams(HtmlTextWriter writer)
        {
            // Every GroupBy parameter and TopN are drawn here regardless of whether they are
            // nullable, three per row like the required group.
            foreach (RPReportParameter reportParam in this.ReportParams)
            {
                if (reportParam.Name.ToLower().StartsWith("groupby") ||
                    (reportParam.Name.ToLower() == "topn"))
                {
                    if (_paramsInRow == 0)
                    {
                        writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    }

                    RenderParameter(writer, reportParam, false);

                    if (++_paramsInRow >= 3)
                    {
                        writer.RenderEndTag();
                        _paramsInRow = 0;
                    }
                } 
            }

            // End the Tr tag if any odd parameters
            // are left behind due to layout.
            if (_paramsInRow > 0)
            {
                writer.RenderEndTag();
            }

            _paramsInRow = 0;
        }

        /// <summary>
        /// Draws nullable parameters except GroupBy, four cells per row, inside a tbody that starts
        /// hidden.
        /// </summary>
        private void RenderOptionalParams(HtmlTextWriter writer)
        {
            foreach (RPReportParameter reportParam in this.ReportParams)
            {
                // Don't display optional groupby params
                if (reportParam.Nullable && !reportParam.Name.ToLower().StartsWith("groupby"))
                {
                    // The header and tbody are written once, just before the first qualifying
                    // optional parameter whose name is not BaseUrl.
                    if (!this._optionalParams && reportParam.Name != "BaseUrl")
                    {
                        // Toggle between optional parameters that are displayed and hidden
                        writer.RenderBeginTag(HtmlTextWriterTag.Thead);

                        // A thead row with a plus icon, a minus icon and a bold caption spanning
                        // 20 columns.
                        writer.AddAttribute(HtmlTextWriterAttribute.Style, "display:block");
                        writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                        writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "20");
                        writer.AddAttribute(HtmlTextWriterAttribute.Align, "Left");
                        writer.RenderBeginTag(HtmlTextWriterTag.Th);

                        writer.AddAttribute(HtmlTextWriterAttribute.Id, "OptionalParamPlus");
                        writer.AddAttribute(HtmlTextWriterAttribute.Style, "display:inline;vertical-align:middle");
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                        writer.AddAttribute(HtmlTextWriterAttribute.Src, "../../../_common/images/plus.gif");
                        // The click handler calls the page script function toggleOptionalParams,
                        // which must exist on the hosting page. The plus icon starts visible and
                        // the minus icon hidden.
                        writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "toggleOptionalParams('OptionalParamPlus','OptionalParamMinus','plus')");
                        writer.AddAttribute(HtmlTextWriterAttribute.Alt, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_DisplayOptionalParameters);
                        writer.AddAttribute(HtmlTextWriterAttribute.Style, "vertical-align:middle");
                        writer.RenderBeginTag(HtmlTextWriterTag.Img);
                        writer.RenderEndTag();   // img
                        writer.RenderEndTag(); // span

                        writer.AddAttribute(HtmlTextWriterAttribute.Id, "OptionalParamMinus");
                        // The minus icon starts hidden. The script swaps the two icons.
                        writer.AddAttribute(HtmlTextWriterAttribute.Style, "display:none;vertical-align:middle");
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                        writer.AddAttribute(HtmlTextWriterAttribute.Src, "../../../_common/images/minus.gif");
                        writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "toggleOptionalParams('OptionalParamPlus','OptionalParamMinus','minus')");
                        writer.AddAttribute(HtmlTextWriterAttribute.Alt, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_HideOptionalParameters);
                        writer.AddAttribute(HtmlTextWriterAttribute.Style, "vertical-align:middle");
                        writer.RenderBeginTag(HtmlTextWriterTag.Img);
                        writer.RenderEndTag();    // img
                        writer.RenderEndTag(); // span

                        writer.AddAttribute(HtmlTextWriterAttribute.Style, "vertical-align:middle");
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                        writer.WriteLine("&nbsp;<b>" + Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_OptionalParameters + "</b>");
                        writer.RenderEndTag(); // span

                        writer.RenderEndTag();  // th
                        writer.RenderEndTag();  // tr
                        writer.RenderEndTag();      // thead

                        // This tbody gets closed after the loop
                        writer.AddAttribute(HtmlTextWriterAttribute.Id, "OptionalParamTbody");
                        // The tbody starts collapsed. Only the client-side toggle, or the script
                        // written at the end when a value is present, shows it.
                        writer.AddAttribute(HtmlTextWriterAttribute.Style, "display:none");
                        writer.RenderBeginTag(HtmlTextWriterTag.Tbody);

                        // Setting this also enables the value check in RenderParameter, so only
                        // optional parameters can trigger auto-expansion.
                        this._optionalParams = true;
                    }

                    if (_paramsInRow == 0)
                    {
                        writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    }

                    RenderParameter(writer, reportParam, true);

                    // Threshold 4 here versus 3 in the other groups. End sets the counter to 2 and
                    // reaches 3, so it does not close an optional row.
                    if (++_paramsInRow >= 4)
                    {
                        writer.RenderEndTag();
                        _paramsInRow = 0;
                    }
                }
            }

            // End the Tr tag if any odd parameters
            // are left behind due to layout.
            if (_paramsInRow > 0)
            {
                writer.RenderEndTag();
            }

            // The tbody is closed only when it was opened, which is when at least one qualifying
            // optional parameter existed.
            if (this._optionalParams)
            {
                writer.RenderEndTag();  // tbody
            }

            // Should we show or hide the optional parameters?
            if (this._displayOptionalParams)
            {
                // Written inside the optional table. It runs the same toggle as clicking the plus
                // icon, expanding the section on load.
                writer.WriteLine("<script language='javascript'>toggleOptionalParams('OptionalParamPlus','OptionalParamMinus','plus')</script>");
            }
        }

        /// <summary>
        /// Returns true when an optional parameter's value is worth showing expanded. Empty values
        /// never qualify. BaseUrl and PersonID never qualify, and Category qualifies unless its
        /// value is "0". Names are matched case-sensitively, so "category" falls to the default
        /// case.
        /// </summary>
        private Boolean bDisplayOptionalParams(RPReportParameter reportParam, String paramValue)
        {
            Boolean bVal = false;

            if (paramValue.Length > 0)
            {

                switch (reportParam.Name)
                {
                    // Skip if we are going to display the parameter anyway
                    case "BaseUrl":
                    case "PersonID":
                        bVal = false;
                        break;

                    // Skip if we set the value to 0
                    case "Category":
                        // "0" is the value the user group default uses when no row exists, and
                        // here it is treated as "nothing chosen" for Category as well.
                        if (paramValue == "0")
                        {
                            bVal = false;
                        }
                        else
                        {
                            bVal = true;
                        }
                        break;

                    default:
                        bVal = true;
                        break;
                }
            }

            return bVal;
        }

        /// <summary>
        /// Finds the parameter's value in ParamList and its control type in the XML file, then
        /// hands off to one type-specific renderer. Most renderers write a label cell and a value
        /// cell. Some also change _paramsInRow or _devicePickerID.
        /// </summary>
        private void RenderParameter(HtmlTextWriter writer, RPReportParameter reportParam, bool bOptionalParam)
        {
            String paramControlType = string.Empty;
            String paramValue       = string.Empty;
            // Passed to the application pickers as true. Only the ImageFlags branch of
            // RenderAppPicker turns it off locally.
            bool hasBeginTag        = true;

            // Get the param value from the valuelist.
            foreach (RPParameterValue rpv in this.ParamList)
            {
                // The match is by exact, case-sensitive name, and the first entry wins. With no
                // match, the value stays empty.
                if (rpv.Name == reportParam.Name)
                {
                    paramValue = rpv.Value;

                    // Conditionally display optional params
                    if (this._optionalParams  && !this._displayOptionalParams)
                    {
                        _displayOptionalParams = bDisplayOptionalParams(reportParam, paramValue);
                    }
                    break;
                }
            }

            // Get the parameter type metadata from the XML file
            XmlNodeList matches = XmlDoc.SelectNodes(
                @"//Param[@Text='" + reportParam.Name + "']");

            // A missing element or missing Type attribute leaves the type empty, which selects the
            // text-box default below.
            if (matches != null && matches.Count > 0)
            {
                XmlNode paramType = matches[0].Attributes.GetNamedItem("Type");

                if (paramType != null)
                {
                    paramControlType = paramType.Value;
                }
            }

            // Type names from the XML are matched case-insensitively. Each handled case returns,
            // so only the default falls through to break.
            switch (paramControlType.ToLower())
            {
                case "datepicker":
                case "datepickerdays":
                    RenderDatePicker(writer, reportParam, paramValue);
                    return;

                case "deptgrouppicker":
                    RenderDeptGroupPicker(writer, reportParam, paramValue, bOptionalParam);
                    return;

                case "usergrouppicker":
                    RenderUserGroupPicker(writer, reportParam, paramValue, bOptionalParam);
                    return;

                case "categorylister":
                    RenderCategoryList(writer, reportParam, paramValue);
                    return;

                case "nettypelister":
                    RenderNetTypeList(writer, reportParam, paramValue, bOptionalParam);
                    return;

                case "devicepicker":
                    RenderDevicePicker(writer, reportParam, paramValue, bOptionalParam);
                    return;

                case "userpicker":
                    RenderUserPicker(writer, reportParam, paramValue, bOptionalParam);
                    return;

                case "hostpicker":
                    RenderHostPicker(writer, reportParam, paramValue, bOptionalParam);
                    return;

                case "vhostpicker":
                    RenderVHostPicker(writer, reportParam, paramValue, bOptionalParam);
                    return;

                case "apppicker":
                    RenderAppPicker(writer, reportParam, paramValue, hasBeginTag, bOptionalParam);
                    return;

                case "pubapppicker":
                    RenderPubAppPicker(writer, reportParam, paramValue, hasBeginTag, bOptionalParam);
                    return;

                case "portpicker":
                    RenderPortPicker(writer, reportParam, paramValue, bOptionalParam);
                    return;

                case "groupbypicker":
                    RenderGroupByPicker(writer, reportParam, paramValue);
                    return;

                case "testpicker":
                    RenderTestPicker(writer, reportParam, paramValue, bOptionalParam);
                    return;

                case "topnpicker":
                    RenderTopNPicker(writer, reportParam, paramValue, bOptionalParam);
                    return;

                case "ptlister":
                    RenderPTList(writer, reportParam, paramValue, bOptionalParam);
                    return;

                // These types write no cells at all, but the group loop still counts them toward
                // the row.
                case "baseurl":
                case "personid":
                case "hidden":
                    // Don't render hidden parameters
                    return;

                // Any unknown or absent type becomes a labelled text box of size 15, named with
                // the "rp:" prefix so its value is read back on the next request.
                default:

                    // Default to a simple text box in case 
                    // the type is missing from the XML file.
                    RenderLabelCell(writer, reportParam.Name + ":");
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);

                    ParameterTextBox ptb = new ParameterTextBox();

                    ptb.ID = reportParam.Name;
                    ptb.Name = _paramQueryStringPrefix + reportParam.Name;
                    ptb.Attributes["class"] = "form";
                    ptb.Size = 15;
                    ptb.Value = paramValue;

                    ptb.RenderControl(writer);

                    writer.RenderEndTag();
                    break;
            }
        }

        /// <summary>
        /// Writes a label cell and a date picker cell. The label is localized for Start, End and
        /// Date, and any other name is shown as is.
        /// </summary>
        private void RenderDatePicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue)
        {
            String label = reportParam.Name;

            switch (label.ToLower(CultureInfo.InvariantCulture))
            {
                case "start":
                    label = Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_Start;
                    break;

                case "end":
                    label = Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_End;
                    // Forces the row counter so the caller's increment lands on 3. In the required
                    // group this ends the row right after End, so Start and End sit together at
                    // the row's end.
                    _paramsInRow = 2;
                    break;

                case "date":
                    label = Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_Date;
                    break;
            }

            RenderLabelCell(writer, label + ":");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            DatePicker dp = new DatePicker();

            dp.ID = reportParam.Name;
            dp.Name = _paramQueryStringPrefix + reportParam.Name;

            dp.TextBoxCssClass = "form";
            dp.TextBoxSize = "10";
            // Calendar button image, resolved against the application path.
            dp.ButtonImage = ImagePath(CALENDAR);
            dp.ButtonStyle = "background-color: buttonface;border: 2px outset;";

            if (this.IsDisabled)
            {
                dp.Disabled = true;
            }

            if (paramValue.Length > 0)
            {
                try
                {
                    // A stored value such as "2024-01-31" from GetDefaultDateValues parses here.
                    // Day offsets fall through to the catch below.
                    dp.Value = DateTime.Parse(paramValue);
                }
                catch
                {
                    // A value that is not a date is read as a whole number of days from today, so
                    // "-7" shows the date a week ago. A value that is neither a date nor an
                    // integer is shown as empty.
                    int days;
                    if (int.TryParse(paramValue, out days))
                        dp.Value = DateTime.Today.AddDays(days);
                    else
                        dp.Value = DateTime.MinValue;
                }
            }
            else
            {
                // MinValue marks "no date", matching the non-date fallback above.
                dp.Value = DateTime.MinValue;
            }

            dp.RenderControl(writer);

            writer.RenderEndTag();
        }

        private void RenderDeptGroupPicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bOptionalParam)
        {
            // No label cell. The picker spans four columns.
            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "4");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            DeptGroupPicker dgp = new DeptGroupPicker();
            dgp.ShowRootOnly = true;

            // An empty value makes Convert.ToInt32 throw a FormatException. The value therefore
            // has to be numeric text, which the Filter default in BuildParamsList supplies when
            // the parameter is named Filter.
            dgp.SelectedFilter = Convert.ToInt32(paramValue);

            if (this.IsDisabled)
            {
                dgp.Disabled = true;
            }

            dgp.RenderControl(writer);
            writer.RenderEndTag();

            // Setting 4 means the caller's increment exceeds both row thresholds, so the row ends
            // after this picker in any group.
            _paramsInRow = 4;
        }

        private void RenderUserGroupPicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bOptionalParam)
        {

            // A localized label cell plus a value cell spanning four columns. The row closes after
            // it for the same reason as the dept group picker.
            RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_UserGroup + ":");
            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "4");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            UserGroupPicker ugp = new UserGroupPicker();

            ugp.ID = reportParam.Name;
            ugp.Name = _paramQueryStringPrefix + reportParam.Name;

            ugp.SelectCssClass = "form";
            ugp.Value = paramValue;

            if (this.IsDisabled)
            {
                ugp.Disabled = true;
            }

            ugp.RenderControl(writer);
            writer.RenderEndTag();

            _paramsInRow = 4;
        }

        private void RenderCategoryList(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue)
        {

            // A category drop-down named with the prefix. Its value is the pkgid chosen earlier or
            // submitted.
            RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_Category + ":");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            CategoryLister cl = new CategoryLister();

            cl.ID = reportParam.Name;
            cl.Name = _paramQueryStringPrefix + reportParam.Name;

            cl.SelectCssClass = "form";
            cl.Value = paramValue;

            if (this.IsDisabled)
            {
                cl.Disabled = true;
            }

            cl.RenderControl(writer);
            writer.RenderEndTag();
        }

        private void RenderNetTypeList(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bOptionalParam)
        {

            // Site type list. BuildParamsList may already have forced its value to "1" for users
            // without the external-sites permission.
            RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_SiteType + ":");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            NetTypeLister ntl = new NetTypeLister();

            ntl.ID = reportParam.Name;
            ntl.Name = _paramQueryStringPrefix + reportParam.Name;

            ntl.SelectCssClass = "form";
            ntl.Value = paramValue;

            if (this.IsDisabled)
            {
                ntl.Disabled = true;
            }

            ntl.RenderControl(writer);
            writer.RenderEndTag();
        }

        private void RenderUserPicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bOptionalParam)
        {

            // A text box plus a picker button. A clear button is added only when the parameter is
            // rendered in the optional group.
            RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_User + ":");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            UserPicker up = new UserPicker();

            up.ID = reportParam.Name;
            up.Name = _paramQueryStringPrefix + reportParam.Name;

            up.TextBoxCssClass = "form";
            up.TextBoxSize = "15";

            up.ButtonImage = ImagePath(USER);
            up.ButtonClearImage = ImagePath(ACT_DELETE);
            up.ButtonStyle = "background-color: buttonface;border: 2px outset;";
            up.Value = paramValue;

            if (bOptionalParam)
            {
                up.ShowClearButton = true;
            }

            if (this.IsDisabled)
            {
                up.Disabled = true;
            }

            up.RenderControl(writer);
            writer.RenderEndTag();
        }

        private void RenderDevicePicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bOptionalParam)
        {

            // A device text box with picker and clear buttons. It also records its field name for
            // pickers rendered later.
            RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_Device + ":");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            DevicePicker dp = new DevicePicker();

            dp.ID = reportParam.Name;
            dp.Name = _paramQueryStringPrefix + reportParam.Name;

            dp.TextBoxCssClass = "form";
            dp.TextBoxSize = "15";

            dp.ButtonImage = ImagePath(ACT_RCONTROL);
            dp.ButtonClearImage = ImagePath(ACT_DELETE);
            dp.ButtonStyle = "background-color: buttonface;border: 2px outset;";

            // Strip the arch info from the paramValue when setting the
            // device picker value;
            int archSep = paramValue.IndexOf('.');
            // Only the text before the first '.' is shown, so "abc.def" displays as "abc". A value
            // starting with '.' or without a dot is shown whole.
            if (archSep > 0)
            {
                dp.Value = paramValue.Substring(0, archSep);
            }
            else
            {
                dp.Value = paramValue;
            }

            // Find the talking devicepicker if it exists
            switch(reportParam.Name)
            {
                // Names are matched case-sensitively. Any other name gets the default picker type.
                case "Device":
                    dp.DevicePickerType = DevicePickerRenderType.DPRT_Device;
                    break;

                case "XenAppDevice":
                    dp.DevicePickerType = DevicePickerRenderType.DPRT_XenAppDevice;
                    break;

                case "VDADevice":
                    dp.DevicePickerType = DevicePickerRenderType.DPRT_VDADevice;
                    break;

                case "XA_VDA_Device":
                    dp.DevicePickerType = DevicePickerRenderType.DPRT_XA_VDADevice;
                    break;

                default:
                    dp.DevicePickerType = DevicePickerRenderType.DPRT_Default;
                    break;
            }
            
            if (bOptionalParam)
            {
                dp.ShowClearButton = true;
            }

            if (this.IsDisabled)
            {
                dp.Disabled = true;
            }

            dp.RenderControl(writer);

            // _devicePickerID is never cleared within this control. Every linking picker rendered
            // after a device picker, in any later group, points at it, and those rendered before
            // it do not.
            writer.RenderEndTag();

            
            // Save the ID of the device picker on this report
            // in case a host picker or the like appears later
            // in the list of parameters.
            _devicePickerID = "rp:" + dp.ID;
        }

        private void RenderHostPicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bOptionalParam)
        {

            RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_Host + ":");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            HostPicker hp = new HostPicker();

            // Renders the host box and the browse button together in one cell.
            hp.RenderFlags = HostPickerRenderFlags.RenderHostBox | HostPickerRenderFlags.RenderButton;
            hp.PickerType = "host";

            // Note: since we are hiding the textbox, it needs to be the same width
            // as the sibling devicepicker's text box or files to the right (like in the
            // case of the device/exe report will be misaligned to the closing table
            // columns of the first grouping of parameters) (THFWB17421)
            hp.TextBoxSize = "19";

            hp.ID = reportParam.Name;
            hp.Name = _paramQueryStringPrefix + reportParam.Name;

            hp.TextBoxCssClass = "form";
            hp.ButtonImage = ImagePath(CARDFILE);
            hp.ButtonClearImage = ImagePath(ACT_DELETE);
            hp.ButtonStyle = "background-color: buttonface;border: 2px outset;";

            hp.Value = paramValue;

            // Links the host picker to a device picker only if one was already rendered earlier in
            // this pass.
            if (!String.IsNullOrEmpty(_devicePickerID))
            {
                hp.DevicePickerID = _devicePickerID;
            }

            if (bOptionalParam)
            {
                hp.ShowClearButton = true;
            }

            if (this.IsDisabled)
            {
                hp.Disabled = true;
            }

            hp.RenderControl(writer);

            writer.RenderEndTag();
        }

        private void RenderVHostPicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bOptionalParam)
        {

            // One parameter name renders the host box and any other renders the transaction box.
            // Both branches use the same fixed IDs, so the two separately rendered parts carry
            // matching IDs.
            HostPicker vhp = new HostPicker();

            // Set the IDs here, we won't know which is which until we check the report param name
            vhp.TextBoxID                = "Vhost";
            vhp.TransBoxID               = "Transaction";

            // Compared case-insensitively. Only "Vhost" renders the host box, and every other name
            // is treated as the transaction part.
            if (String.Compare("Vhost", reportParam.Name, true) == 0)
            {
                RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_Host + ":");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                vhp.RenderFlags         = HostPickerRenderFlags.RenderHostBox;
                vhp.PickerType          = "vhost";

                vhp.Value               = paramValue;

                // Only the name is set from the parameter. The element ID comes from the fixed
                // TextBoxID above.
                vhp.Name                = _paramQueryStringPrefix + reportParam.Name;
                vhp.TextBoxCssClass     = "form";
            }
            else
            {
                // Transaction 
                RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_Transaction + ":");
                // The transaction part spans three columns, and setting the counter to 4 ends the
                // row after it.
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "3");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                vhp.RenderFlags         = HostPickerRenderFlags.RenderTransBox | 
                                          HostPickerRenderFlags.RenderButton;
                vhp.PickerType          = "vhost";

                vhp.TransBoxName        = _paramQueryStringPrefix + reportParam.Name;
                vhp.TransBoxValue       = paramValue;
                vhp.TransBoxCssClass    = "form";

                this._paramsInRow = 4;
            }

            if (this.IsDisabled)
            {
                vhp.Disabled = true;
            }

            // Button images are set after the branch, so both parts share them.
            vhp.ButtonImage         = ImagePath(CARDFILE);
            vhp.ButtonClearImage    = ImagePath(ACT_DELETE);
            vhp.ButtonStyle         = "background-color: buttonface;border: 2px outset;";

            if (bOptionalParam)
            {
                vhp.ShowClearButton = true;
            }

            vhp.RenderControl(writer);

            writer.RenderEndTag();
        }

        /// <summary>
        /// Renders one part of a shared application picker, chosen by the parameter name:
        /// Application, Exe, AppVer or ImageFlags. The parts use fixed box IDs so they can find
        /// each other in the page.
        /// </summary>
        private void RenderAppPicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bHasBeginTag,
            bool bOptionalParam)
        {

            AppPicker ap = new AppPicker();

            // Set property defaults that apply to all renders
            ap.AppBoxID = "Application";

            // Comparisons are case-insensitive. The Application part renders only the application
            // box, with no button.
            if (String.Compare("Application", reportParam.Name, true) == 0)
            {
                // If the App parameter renders, it implies
                // the app box is going to be rendered
                RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_Process + ":");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                ap.RenderFlags = AppPickerRenderFlags.RenderAppBox;

                ap.AppBoxName = _paramQueryStringPrefix + reportParam.Name;
                ap.AppBoxValue = paramValue;
                ap.AppBoxCssClass = "form";
            }
            else if (String.Compare("Exe", reportParam.Name, true) == 0)
            {
                // Add the ExeBox and have it open the picker
                bool renderBtn = true;

                // Find out if an AppVer parameter will be rendered
                // and if so, don't render the button here
                RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_FileName + ":");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                // Scans the report's full parameter list. When an AppVer parameter exists, the
                // button is left to the AppVer part, so Exe renders only its box.
                foreach (RPReportParameter tempRep in this.ReportParams)
                {
                    if (String.Compare("AppVer", tempRep.Name, true) == 0)
                    {
                        renderBtn = false;
                        break;
                    }
                }

                if (renderBtn)
                {
                    ap.RenderFlags = AppPickerRenderFlags.RenderExeBox | 
                                        AppPickerRenderFlags.RenderButton;
                }
                else
                {
                    ap.RenderFlags = AppPickerRenderFlags.RenderExeBox;
                }

                ap.ExeBoxID = reportParam.Name;
                ap.ExeBoxName = _paramQueryStringPrefix + reportParam.Name;
                ap.ExeBoxValue = paramValue;
                ap.ExeBoxCssClass = "form";
                
            }
            else if (String.Compare("AppVer", reportParam.Name, true) == 0)
            {
                // Add the VersionBox and force it down to 
                // another row.
                RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_Version + ":");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                // The version part carries the browse button and sets fixed Exe and ImageFlags box
                // IDs, so it can reach those boxes rendered by other parameters.
                ap.RenderFlags = AppPickerRenderFlags.RenderVersionBox |
                                    AppPickerRenderFlags.RenderButton;
                ap.VersionBoxID = reportParam.Name;
                ap.VersionBoxName = _paramQueryStringPrefix + reportParam.Name;
                ap.VersionBoxValue = paramValue;
                ap.VersionBoxCssClass = "form";
                ap.ShowVersion = true;

                // Set the Exe ID on the first render, when we know for sure that
                // there will be an Exe parameter. We must do this manually here
                // instead of relying on the default, since we need to override the
                // hostpickers default expectation of "rp:Exe"
                ap.ExeBoxID = "Exe";

                // Ditto for ImageFlags parameter
                ap.ImageFlagsBoxID = "ImageFlags";
            }
            else if (String.Compare("ImageFlags", reportParam.Name, true) == 0)
            {
                // Add a hidden ImageFlags setting for the report's benefit
                bHasBeginTag = false;

                // Attributes added to the writer apply to the next tag it begins, which here is
                // the first tag the picker itself renders, since no td was opened.
                writer.AddAttribute(HtmlTextWriterAttribute.Width, "0");
                writer.AddAttribute(HtmlTextWriterAttribute.Height, "0");
                
                // ImageFlags renders only its hidden field. bHasBeginTag was cleared above, so no
                // cell is closed afterwards.
                ap.RenderFlags = AppPickerRenderFlags.RenderImageFlags;
                
                ap.ImageFlagsBoxID = reportParam.Name;
                ap.ImageFlagsBoxName = _paramQueryStringPrefix + reportParam.Name;
                ap.ImageFlagsBoxValue = paramValue;
            }
            
            if (!String.IsNullOrEmpty(_devicePickerID))
            {
                ap.DevicePickerID = _devicePickerID;
            }

            ap.ButtonImage = ImagePath(CARDFILE);
            ap.ButtonClearImage = ImagePath(ACT_DELETE);
            ap.ButtonStyle = "background-color: buttonface;border: 2px outset;";

            if (bOptionalParam)
            {
                ap.ShowClearButton = true;
            }

            if (this.IsDisabled)
            {
                ap.Disabled = true;
            }

            ap.RenderControl(writer);

            // Closes the td opened by the label branches.
            if (bHasBeginTag)
                writer.RenderEndTag();
        }

        private void RenderPubAppPicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bHasBeginTag,
            bool bOptionalParam)
        {

            // Only a parameter named PubApp (any case) gets a label and a td, rendering every part
            // of the published application picker.
            PubAppPicker ap = new PubAppPicker();

            // Set property defaults that apply to all renders
            ap.AppBoxID = "PubApp";

            if (String.Compare("PubApp", reportParam.Name, true) == 0)
            {
                // If the App parameter renders, it implies
                // the app box is going to be rendered
                RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_PubApp + ":");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                ap.RenderFlags = PubAppPickerRenderFlags.RenderAll;

                ap.AppBoxName = _paramQueryStringPrefix + reportParam.Name;
                ap.AppBoxValue = paramValue;
                ap.AppBoxCssClass = "form";
            }
            
            // Links to an earlier device picker, as the host and application pickers do.
            if (!String.IsNullOrEmpty(_devicePickerID))
            {
                ap.DevicePickerID = _devicePickerID;
            }

            ap.ButtonImage = ImagePath(CARDFILE);
            ap.ButtonClearImage = ImagePath(ACT_DELETE);
            ap.ButtonStyle = "background-color: buttonface;border: 2px outset;";

            if (bOptionalParam)
            {
                ap.ShowClearButton = true;
            }

            if (this.IsDisabled)
            {
                ap.Disabled = true;
            }

            ap.RenderControl(writer);

            if (bHasBeginTag)
                writer.RenderEndTag();
        }

        private void RenderPortPicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bOptionalParam)
        {

            // The label depends on the name: "Port" (any case) gets the port label, and any other
            // name the port-name label.
            if (String.Compare("Port", reportParam.Name, true) == 0)
            {
                RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_Port + ":");
            }
            else
            {
                RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_PortName + ":");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            PortPicker pp = new PortPicker();

            // The fixed PortBoxID lets the port-name part and the port part refer to the same port
            // box.
            pp.PortBoxID = "Port";

            if (String.Compare("Port", reportParam.Name, true) == 0)
            {
                pp.RenderFlags = PortPickerRenderFlags.RenderPortBox;

                pp.PortBoxSize = "12";
                pp.PortBoxName = _paramQueryStringPrefix + reportParam.Name;
                pp.PortBoxValue = paramValue;
                pp.PortBoxCssClass = "form";
            }
            else
            {
                // The port-name part has a wider box and the browse button. Setting the counter to
                // 4 ends the row after it.
                pp.PortNameBoxSize = "20";
                pp.RenderFlags = PortPickerRenderFlags.RenderPortNameBox | 
                                 PortPickerRenderFlags.RenderButton;
                pp.PortNameBoxID = reportParam.Name;
                pp.PortNameBoxName = _paramQueryStringPrefix + reportParam.Name;
                pp.PortNameBoxValue = paramValue;

                pp.PortNameBoxCssClass = "form";
                this._paramsInRow = 4;
            }

            pp.ButtonImage = ImagePath(CARDFILE);
            pp.ButtonClearImage = ImagePath(ACT_DELETE);
            pp.ButtonStyle = "background-color: buttonface;border: 2px outset;";

            if (bOptionalParam)
            {
                pp.ShowClearButton = true;
            }

            if (this.IsDisabled)
            {
                pp.Disabled = true;
            }

            pp.RenderControl(writer);

            writer.RenderEndTag();
        }

        private void RenderGroupByPicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue)
        {
            // Labels come from the named resource set in this assembly, under the key "params_"
            // plus the parameter name. GetString returns null for a missing key, so the label
            // shows just ":".
            ResourceManager  resMng = new ResourceManager("Obrotro.ObtaNo.Web.Properties.Web_ReportingServices", this.GetType().Assembly);
            RenderLabelCell(writer, resMng.GetString("params_" + reportParam.Name) + ":");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            GroupByPicker gbp = new GroupByPicker();

            // Each valid value becomes an option whose text is looked up under "params_" plus its
            // label, keeping the report's value and order.
            foreach (RPValidValue rpv in reportParam.ValidValues)
            {
                string valueString = resMng.GetString("params_" + rpv.Label);
                gbp.Options.Add(valueString, rpv.Value);
            }

            gbp.ID = reportParam.Name;
            gbp.Name = _paramQueryStringPrefix + reportParam.Name;

            gbp.CssClass = "form";
            // The value is either the submitted choice or the suffix-based default from
            // BuildParamsList.
            gbp.Value = paramValue;

            if (this.IsDisabled)
            {
                gbp.Disabled = true;
            }

            gbp.RenderControl(writer);

            writer.RenderEndTag();
        }

        private void RenderTestPicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bOptionalParam)
        {

            TestPicker tp = new TestPicker();

            // Both parts share the fixed TestBoxID "ATMTest", so the monitoring-point part can
            // find the test box.
            tp.TestBoxID = "ATMTest";

            if (String.Compare("ATMTest", reportParam.Name, true) == 0)
            {
                // Find out if the MP parameter was passed
                // If it was, move the browse button back here
                // Otherwise, render it here.
                bool renderBrowse = true;

                RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_AtmTest + ":");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                // When the report also has an ATMMP parameter, the browse button is left to that
                // part and the test part renders only its box.
                foreach (RPReportParameter tempRep in this.ReportParams)
                {
                    if (String.Compare("ATMMP", tempRep.Name, true) == 0)
                    {
                        renderBrowse = false;
                        break;
                    }
                }

                if (renderBrowse)
                {
                    tp.RenderFlags = TestPickerRenderFlags.RenderTestBox |
                        TestPickerRenderFlags.RenderButton;
                }
                else
                {
                    tp.RenderFlags = TestPickerRenderFlags.RenderTestBox;
                }

                tp.TestBoxName = _paramQueryStringPrefix + reportParam.Name;
                tp.TestBoxValue = paramValue;
                tp.TestBoxCssClass = "form";
            }
            else if (String.Compare("ATMMP", reportParam.Name, true) == 0)
            {
                // Add the MPBox and force it down to 
                // another row.
                RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_AtmMonitoringPoint + ":");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                // The monitoring-point part renders its own box and the browse button.
                tp.RenderFlags = TestPickerRenderFlags.RenderMPBox |
                                    TestPickerRenderFlags.RenderButton;
                tp.MPBoxID = reportParam.Name;
                tp.MPBoxName = _paramQueryStringPrefix + reportParam.Name;
                tp.MPBoxValue = paramValue;
                tp.MPBoxCssClass = "form";
                tp.ShowMP = true;
            }

            // Links to an earlier device picker if one was rendered before this parameter.
            if (!String.IsNullOrEmpty(_devicePickerID))
            {
                tp.DevicePickerID = _devicePickerID;
            }

            tp.ButtonImage = ImagePath(AAM_TEST);
            tp.ButtonClearImage = ImagePath(ACT_DELETE);
            tp.ButtonStyle = "background-color: buttonface;border: 2px outset;";

            if (bOptionalParam)
            {
                tp.ShowClearButton = true;
            }

            if (this.IsDisabled)
            {
                tp.Disabled = true;
            }

            tp.RenderControl(writer);

            writer.RenderEndTag();
        }

        private void RenderTopNPicker(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bOptionalParam)
        {

            RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_Top + ":");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            TopNPicker intv = new TopNPicker();

            // Option values are the row limits. The "All" option uses a large value instead of a
            // distinct marker, and "20" matches the default from BuildParamsList.
            intv.Options.Add("20", "20");
            intv.Options.Add("50", "50");
            intv.Options.Add("100", "100");
            intv.Options.Add(Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_RenderTopNPickerAll, "10000000");

            intv.ID = reportParam.Name;
            intv.Name = _paramQueryStringPrefix + reportParam.Name;

            intv.CssClass = "form";
            intv.Value = paramValue;

            if (this.IsDisabled)
            {
                intv.Disabled = true;
            }

            intv.RenderControl(writer);

            writer.RenderEndTag();
        }

        private void RenderPTList(
            HtmlTextWriter writer,
            RPReportParameter reportParam,
            String paramValue,
            bool bOptionalParam)
        {

            RenderLabelCell(writer, Obrotro.ObtaNo.Web.Properties.Web_ReportingServices.params_ProcessType + ":");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            ProcessTypeLister ptl = new ProcessTypeLister();

            // Fixed option texts with values -1, 0 and 1. No clear button or Disabled flag is set
            // on this control.
            ptl.Options.Add("All", "-1");
            ptl.Options.Add("Applications", "0");
            ptl.Options.Add("Services", "1");

            ptl.ID = reportParam.Name;
            ptl.Name = _paramQueryStringPrefix + reportParam.Name;

            ptl.CssClass = "form";
            ptl.Value = paramValue;

            ptl.RenderControl(writer);
            writer.RenderEndTag();
        }

        #endregion

        #region Report Parameter Value Callback Delegate Prototype

        /// <summary>
        /// Contract for ValueCallback. It receives the parameter name and may write the value and
        /// the alternate value by reference. Returning true keeps what it wrote. Returning false
        /// makes BuildParamsList replace the value with the submitted one while keeping the
        /// alternate value.
        /// </summary>
        public delegate bool FillParamValueCallback(string paramName, ref string paramValue, ref string paramAltValue);

        #endregion
    }
}
