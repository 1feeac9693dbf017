/*
 * Base page for the web console that, during OnInit, sends the user to setup when the database
 * configuration is not initialized, or to badconfig.aspx when it is bad. It then checks browser
 * support and authorizes using the RolePerms and PersonPerms values that derived pages override,
 * as AdminPage does. It also sets the session's querystring-monitoring flag from MonitorQSValues,
 * and OnUnload restores that flag to true afterwards. At render time, a BASE tag pointing at the
 * full request top is spliced in before the closing HEAD tag.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Text.RegularExpressions;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Licensing;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Utility;
using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Web.ReportingServices;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// Base class for the pages of the web console.
    /// </summary>
    public class CorePage : System.Web.UI.Page
    {
        private DBHelper _dbHelper;
        /// <summary>
        /// Created on first access and reused for the rest of this page instance.
        /// </summary>
        public DBHelper DBHelp
        {
            get
            {
                if (null == _dbHelper)
                    _dbHelper = new DBHelper();
                return _dbHelper;
            }
        }

        public CoreIdentity Identity
        {
            get { return (User == null) ? null : User.Identity as CoreIdentity; }
        }

        private bool _monitorQSValues = true;
        public bool MonitorQSValues
        {
            // True only when the shared monitor is enabled and this page has not switched
            // monitoring off.
            get { return QSMonitor.Instance.Enabled && _monitorQSValues; }
            set { _monitorQSValues = value; }
        }

        /// <summary>
        /// Null by default; OnInit passes this value and RolePerms to AuthManager.Authorize, and
        /// derived pages override it to demand a permission.
        /// </summary>
        public virtual string PersonPerms { get { return null; } }
        
        private IReportingProvider _reportingProvider;
        public IReportingProvider ReportingProvider
        {
            get
            {
                if (null == _reportingProvider)
                    _reportingProvider = RSUtility.CreateReportingProvider();

                return _reportingProvider;
            }
        }

        public virtual string RolePerms { get { return null; } }

        public string TwoLetterCode
        {
            get { return DataUtility.TwoLetterCode; }
        }

        public CorePage()
        {
        }

        protected void Authorize(string rolePerms, string personPerms)
        {
            AuthManager.Authorize(rolePerms, personPerms);
        }

        protected override object LoadPageStateFromPersistenceMedium()
        {
            // With view state disabled, persisted state is not loaded at all and null is returned.
            if( !this.EnableViewState )
                return null;
            else
                return base.LoadPageStateFromPersistenceMedium();
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if( !DBConfig.IsInitialized() )
            {
                // Redirect with endResponse true stops processing of this request, so the later
                // init steps do not run against an uninitialized configuration.
                Response.Redirect(Application["SPECT_TOP_LOC"] + "/setup/", true);
                return;
            }
            else if (DBConfig.IsBadConfig())
            {
                string relScriptName = Request.ServerVariables["SCRIPT_NAME"];

                // The check skips the redirect when badconfig.aspx itself is being requested,
                // which would otherwise redirect to itself repeatedly.
                if (relScriptName.IndexOf("badconfig.aspx") < 0)
                {
                    UrlUtility.SmartRedir("badconfig.aspx", "bTarget");
                    return;
                }
            }

            BrowserUtility.CheckBrowserSupport();
            Authorize(RolePerms, PersonPerms);

            // only monitor session querystring values if necessary
            if (null != Identity)
                Identity.Session.MonitorQSValues = MonitorQSValues;

            // only monitor app browse and mru querystring values if necessary
            if (MonitorQSValues)
                QSMonitor.Instance.Store();
        }

        protected override void OnUnload(EventArgs e)
        {
            base.OnUnload (e);
            // Resets the session flag so that a page which turned monitoring off does not leave it
            // off for later requests.
            if (null != Identity)
                Identity.Session.MonitorQSValues = true;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            string requestedTop = UrlUtility.MakeFullRequestTop("");
            string baseTag = String.Format("<BASE HREF=\"{0}\"/>", requestedTop);
 
            WriteToHeaderTag(baseTag);
            base.Render(writer);
        }

        private void WriteToHeaderTag(string tag)
        {
            foreach(Control c in Controls)
            {
                LiteralControl lc = c as LiteralControl;
                // Only the first top-level literal control containing the marker, compared
                // case-insensitively, is changed; if none holds it, no BASE tag is written.
                if(null != lc && lc.Text.ToUpper().IndexOf("</HEAD>") > -1)
                {
                    lc.Text = InsertTag(lc.Text, tag, "</HEAD>");
                    break;
                }
            }
        }

        private string InsertTag(string stringSrc, string stringToAdd, string stringMarker)
        {
            // The marker is treated as a regex pattern, and "$0" re-emits the matched text in its
            // original case; "...</head>" becomes "...<BASE HREF=\"x\"/></head>". Every match in
            // the string is replaced.
            string result = Regex.Replace(stringSrc, stringMarker, stringToAdd+"$0", RegexOptions.IgnoreCase);
            
            return result;
        }

        public string GetSafeJavaScriptResourceString(string resourceKey)
        {
            return ResourceObjectUtility.GetSafeJavaScriptResourceString(this.AppRelativeVirtualPath, resourceKey);
        }

        public string GetSafeJavaScriptResourceStringFormat(string resourceKey, params object[] varparams)
        {
            return ResourceObjectUtility.GetSafeJavaScriptResourceStringFormat(this.AppRelativeVirtualPath, resourceKey, varparams);
        }

        public string GetSafeHTMLAttributeResourceString(string resourceKey)
        {
            return ResourceObjectUtility.GetSafeHTMLAttributeResourceString(this.AppRelativeVirtualPath, resourceKey);
        }

        public string GetSafeHTMLAttributeResourceStringFormat(string resourceKey, params object[] varparams)
        {
            return ResourceObjectUtility.GetSafeHTMLAttributeResourceStringFormat(this.AppRelativeVirtualPath, resourceKey, varparams);
        }
    }

    /// <summary>
    /// This is a base class for all of the pages within the administration area.
    /// It overrides the check for the ManageServerSettings person permission.
    /// </summary>
    public class AdminPage : CorePage
    {
        public override string PersonPerms { get { return PersonPermissions.ManageServerSettings; } }
    }
}
