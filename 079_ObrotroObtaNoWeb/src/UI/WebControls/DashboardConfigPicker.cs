/*
 * Renders a labelled dashboard configuration drop-down inside a span, plus an edit link for users
 * who hold the ManageRealTimeDashboard permission. The option list comes from a stored procedure
 * run for the current user's company. The selected configuration is the id in the query string
 * under FilterBar.k_QS_DASHBOARDCONFIGID, or the first row of that list when the query string
 * gives zero or nothing. The select posts under that same key and calls fb_onSelectChange on
 * change, so a new choice comes back through GetSelectedConfigID on the next request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    public class DashboardConfigPicker : Control, IFBControl
    {
        #region Private members

        private const string _selectConfigID = "fb_cboConfig";
        private const string _spanConfigID = "fb_spnConfig";

        /// <summary>
        /// -1 means not yet looked up; SelectedConfigID fills it on first read and reuses it for
        /// the rest of the instance's life.
        /// </summary>
        private int _configID = -1;

        #endregion

        #region Public properties

        public int SelectedConfigID
        {
            get
            {
                if (-1 == _configID )
                    _configID = GetSelectedConfigID();

                return _configID;
            }
        }

        public bool OwnRow
        {
            get
            {
                // Returns true, unlike the date and group-by pickers, which return false.
                return true;
            }
        }

        #endregion

        #region Public static method

        /// <summary>
        /// Example: a query-string value of 7 returns 7; a missing value gives the default 0, so
        /// the first configid in the list is used, and with an empty list the result stays 0.
        /// </summary>
        public static int GetSelectedConfigID()
        {
            int configID = Convert.ToInt32(UrlUtility.GetQSValue(FilterBar.k_QS_DASHBOARDCONFIGID, 0));
            
            if (0 == configID)
            {
                DataTable tbl = GetConfigurationList();
                
                if (tbl.Rows.Count > 0 )
                    configID = Convert.ToInt32(tbl.Rows[0]["configid"]);
            }

            return configID;
        }

        #endregion

        #region Render methods

        protected override void Render( HtmlTextWriter writer )
        {
            RenderConfigSelect(writer);
        }

        /// <summary>
        /// Renders the dashboard configuration picker.
        /// </summary>
        private void RenderConfigSelect(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, _spanConfigID);
            
            writer.RenderBeginTag(HtmlTextWriterTag.Span);

            writer.RenderBeginTag(HtmlTextWriterTag.Label);
                writer.Write("&nbsp;" + Web_UI.DashboardConfigPicker_SelectConfig);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Id, _selectConfigID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, FilterBar.k_QS_DASHBOARDCONFIGID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "mtext");
            writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, "S");
            writer.AddAttribute(HtmlTextWriterAttribute.Onchange, "fb_onSelectChange();");

            writer.RenderBeginTag(HtmlTextWriterTag.Select);

            DataTable configurationList = GetConfigurationList();

            if (configurationList.Rows.Count > 0)
            {
                int configID;
                string configName;

                for (int i = 0; i < configurationList.Rows.Count; i++)
                {
                    configName = configurationList.Rows[i]["config_name"].ToString();

                    // The direct cast requires configid to come back as an int; SelectedConfigID
                    // is cached after the first row, so the selected id is resolved only once per
                    // render.
                    configID = (int)configurationList.Rows[i]["configid"];
                    
                    RenderOption(writer, configName, configID.ToString(), (configID == SelectedConfigID));
                }
            }
            else
            {
                // With no configurations, a single placeholder option with value 0 is shown, the
                // same value that GetSelectedConfigID treats as no choice.
                RenderOption(writer,Web_UI.DashboardConfigPicker_NoRealtimeAvailable, "0");
            }

            writer.RenderEndTag();

            // The edit link appears only when the user is a CorePrincipal with the
            // dashboard-management permission; any other principal type gets no link.
            CorePrincipal principal = Context.User as CorePrincipal;
            if (principal != null)
            {
                if (principal.HasRolePerms(RolePermissions.ManageRealTimeDashboard) )
                {
                    writer.Write("&nbsp;");
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, UrlUtility.MakeRequestTop("ext/smgr/dashboard/config.aspx"));
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "black");
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                        writer.Write(Web_UI.DashboardConfigPicker_EditConfig);
                    writer.RenderEndTag();
                }
            }

            // Closes the span opened around the label, select and link.
            writer.RenderEndTag();
        }

        #endregion

        #region Private methods

        private static DataTable GetConfigurationList()
        {
            DataTable configurationList = null;
            HttpContext context = HttpContext.Current;

            if (context != null)
            {
                // The cast expects the user identity to be a CoreIdentity; the company id from its
                // session scopes the configuration list.
                CoreIdentity identity = (CoreIdentity)context.User.Identity;
                configurationList = new DBHelper().ExecuteDataTable("es_realtime_get_quick_config_list",
                                                                    DataUtility.MP("@compid", SqlDbType.Int, 0, identity.Session.Company.CompID));
            }

            return configurationList;
        }

        // Render an option tag with attributes.
        //
        private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue)
        {
            RenderOption(writer, optionText, optionValue, false);
        }

        private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue, bool selected)
        {
            if (selected)
                writer.AddAttribute(HtmlTextWriterAttribute.Selected, string.Empty);

            writer.AddAttribute(HtmlTextWriterAttribute.Value, optionValue);
            writer.RenderBeginTag(HtmlTextWriterTag.Option);

            // Configuration names come from the query result, so they are HTML-encoded before they
            // are written.
            writer.WriteEncodedText(optionText);

            writer.RenderEndTag();
        }

        #endregion
    }
}
