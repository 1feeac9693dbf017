/*
 * Renders a filter control that narrows alerts either by alert type or by configured alert rule
 * name. It writes raw HTML radio buttons, labels and select lists whose form field names are the
 * FilterBar query string keys, so a submitted filter comes back as query string values. Static
 * helpers parse the toggle and the matching ID from the query string, and the instance properties
 * cache those values on first read, using -1 or Unknown to mean not yet read. Render calls the
 * private helpers in a fixed order, and each select is filled from a stored procedure with a blank
 * option valued 0 placed first. When ShowNamePicker is false, only the type label and type select
 * are written and the toggle is treated as Type.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Properties;
using Obrotro.ObtaNo.Web.Security;

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    public class AlertTypePicker : Control, IFBControl
    {
        public AlertTypePicker()
        {
        }

        /// <summary>
        /// The numeric values matter: Type is 0 and Name is 1, and these are the values written on
        /// the radio buttons and parsed back by GetSelectedToggle. Unknown is only a
        /// not-yet-computed marker for the cached field.
        /// </summary>
        public enum ToggleState { Unknown = -1, Type, Name }

        #region Constants

        /// <summary>
        /// Fixed element IDs, not derived from the control's own ID, so every rendered picker
        /// writes the same IDs.
        /// </summary>
        const string _labelTypeID = "fb_labelAlertType";
        const string _labelNameID = "fb_labelAlertName";
        const string _radioTypeID = "fb_rdoAlertType";
        const string _radioNameID = "fb_rdoAlertName";
        const string _selectTypeID = "fb_cboAlertType";
        const string _selectNameID = "fb_cboAlertName";
        const string _spanTypeID = "fb_spnAlertType";
        const string _spanNameID = "fb_spnAlertName";

        #endregion

        #region Member Variables

        private bool _showNamePicker;
        /// <summary>
        /// -1 marks the cached IDs as not yet read from the query string; the properties below fill
        /// them on first access.
        /// </summary>
        private int _typeID = -1;
        private int _nameID = -1;
        private ToggleState _toggle = ToggleState.Unknown;

        #endregion

        #region Properties

        public bool OwnRow
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Resolved once per instance and then cached. Without the name picker the toggle is always
        /// Type, whatever the query string says, so the type select is never hidden when it is the
        /// only one shown.
        /// </summary>
        private ToggleState Toggle
        {
            get
            {
                if (ToggleState.Unknown == _toggle)
                {
                    if (ShowNamePicker)
                    {
                        _toggle = GetSelectedToggle();
                    }
                    else
                    {
                        _toggle = ToggleState.Type;
                    }
                }

                return _toggle;
            }
        }

        /// <summary>
        /// Reads the query string directly through the static helper, so unlike SelectedToggle it
        /// does not force Type when the name picker is hidden.
        /// </summary>
        public int SelectedFilter
        {
            get
            {
                return GetSelectedFilter();
            }
        }

        public int SelectedTypeID
        {
            get
            {
                if (-1 == _typeID)
                {
                    // Gives 0 when the toggle is Name, which selects the blank option in the type
                    // list; the query string value defaults to 0 when absent.
                    _typeID = (ToggleState.Type == Toggle) ? Convert.ToInt32(UrlUtility.GetQSValue(FilterBar.k_QS_ALERTTYPEID, 0)) : 0;
                }

                return _typeID;
            }
        }

        public int SelectedNameID
        {
            get
            {
                if (-1 == _nameID)
                {
                    _nameID = GetSelectedNameID();
                }

                return _nameID;
            }
        }

        public bool ShowNamePicker
        {
            get
            {
                return _showNamePicker;
            }
            set
            {
                _showNamePicker = value;
            }
        }

        public ToggleState SelectedToggle
        {
            get
            {
                return Toggle;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gives the type ID when the query string toggle is Type (0), the rule ID when it is Name
        /// (1), and 0 for any other value.
        /// </summary>
        public static int GetSelectedFilter()
        {
            int filter = 0;

            ToggleState toggle = GetSelectedToggle();

            if (ToggleState.Type == toggle)
            {
                filter = GetSelectedTypeID();
            }
            else if (ToggleState.Name == toggle)
            {
                filter = GetSelectedNameID();
            }

            return filter;
        }

        private static ToggleState GetSelectedToggle()
        {
            // Defaults to 1 when the toggle key is absent, so a page with no toggle in its query
            // string is read as Name. For example, no key gives 1, which casts to
            // ToggleState.Name.
            return (ToggleState)Convert.ToInt32(UrlUtility.GetQSValue(FilterBar.k_QS_ALERTTOGGLE, 1));
        }

        public static int GetSelectedTypeID()
        {
            int typeID = 0;

            ToggleState toggle = GetSelectedToggle();

            if (ToggleState.Type == toggle)
            {
                // Each helper re-reads the toggle, so an ID left in the query string from the
                // other mode is ignored and 0 is returned instead.
                typeID = Convert.ToInt32(UrlUtility.GetQSValue(FilterBar.k_QS_ALERTTYPEID, 0));
            }

            return typeID;
        }

        public static int GetSelectedNameID()
        {
            int nameID = 0;

            ToggleState toggle = GetSelectedToggle();

            if (ToggleState.Name == toggle)
            {
                nameID = Convert.ToInt32(UrlUtility.GetQSValue(FilterBar.k_QS_ALERTCONFIGID, 0));
            }

            return nameID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The name radio comes first and ends with the "or" text, then the type radio, the
            // colon, and the two selects in type-then-name order.
            if (ShowNamePicker)
            {
                RenderNameRadioButton(writer);
            }
            RenderTypeRadioButton(writer);

            writer.Write(":&nbsp;");

            RenderTypeSelect(writer);

            if (ShowNamePicker)
            {
                RenderNameSelect(writer);
            }
        }

        private void RenderTypeRadioButton(HtmlTextWriter writer)
        {
            if (ShowNamePicker)
            {
                // Attributes added before RenderBeginTag belong to the next tag, so this group all
                // goes to the input element.
                writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, "t");

                if (ToggleState.Type == Toggle)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Checked, string.Empty);
                }

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "form");
                writer.AddAttribute(HtmlTextWriterAttribute.Id, _radioTypeID);
                writer.AddAttribute(HtmlTextWriterAttribute.Name, FilterBar.k_QS_ALERTTOGGLE);
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "fb_onAlertToggle(true);");
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "radio");
                writer.AddAttribute(HtmlTextWriterAttribute.Value, ((int)ToggleState.Type).ToString());
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
                // Added after the input is closed, so the id and for attributes land on the label
                // that follows and tie it to the type radio.
                writer.AddAttribute(HtmlTextWriterAttribute.Id, _labelTypeID);
                writer.AddAttribute(HtmlTextWriterAttribute.For, _radioTypeID);
            }
            else
            {
                writer.Write("&nbsp;");
            }

            // Bold marks the active choice only when there are two choices to tell apart.
            if (ToggleState.Type == Toggle && ShowNamePicker)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Label);
            writer.Write(Properties.Web_UI.AlertTypePicker_AlertType);
            writer.RenderEndTag();
        }

        private void RenderTypeSelect(HtmlTextWriter writer)
        {
            // The select is wrapped in a span with a fixed ID, and hiding the span hides the
            // inactive list while it still renders its options.
            if (Toggle == ToggleState.Name)
            {
                writer.AddStyleAttribute("display", "none");
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Id, _spanTypeID);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);

            writer.AddAttribute(HtmlTextWriterAttribute.Id, _selectTypeID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, FilterBar.k_QS_ALERTTYPEID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "mtext");
            writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, "t");
            writer.AddAttribute(HtmlTextWriterAttribute.Onchange, "fb_onSelectChange();");
            writer.RenderBeginTag(HtmlTextWriterTag.Select);

            DBHelper ealert = new DBHelper();

            // The list depends on the configured feature flags and the current language code.
            using (System.Data.DataTable alertTypes = ealert.ExecuteDataTable(System.Data.CommandType.StoredProcedure, "core_alert_alert_type_list",
                DataUtility.MP("@required_feature_flags", System.Data.SqlDbType.Int, 0, Obrotro.ObtaNo.Configuration.DBConfig.CurrentFeatures),
                DataUtility.MP("@two_letter_code", System.Data.SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
            {
                // A blank row with ID 0 is inserted at the top, so a type ID of 0 (the default)
                // preselects this empty option. The string "0" is stored into the row, and the int
                // cast below expects the column to hold an int.
                System.Data.DataRow dr = alertTypes.NewRow();
                dr["title"] = " ";
                dr["alerttemplateid"] = "0";
                alertTypes.Rows.InsertAt(dr, 0);

                if (alertTypes.Rows.Count > 0)
                {
                    for (int i = 0; i < alertTypes.Rows.Count; i++)
                    {
                        string text = alertTypes.Rows[i]["title"].ToString().Trim();
                        int id = (int)alertTypes.Rows[i]["alerttemplateid"];
                        RenderOption(writer, text, id.ToString(), id == SelectedTypeID);
                    }
                }
                else
                {
                    RenderOption(writer, Properties.Web_UI.AlertTypePicker_NoAlertTypes, "0");
                }
            }
            // Closes the select, then the span around it.
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        private void RenderNameSelect(HtmlTextWriter writer)
        {
            // Hidden while the type filter is active; the type list is hidden in the opposite
            // case.
            if (ToggleState.Type == Toggle)
            {
                writer.AddStyleAttribute("display", "none");
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Id, _spanNameID);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);

            writer.AddAttribute(HtmlTextWriterAttribute.Id, _selectNameID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, FilterBar.k_QS_ALERTCONFIGID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "mtext");
            writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, "t");
            writer.AddAttribute(HtmlTextWriterAttribute.Onchange, "fb_onSelectChange();");

            writer.AddStyleAttribute("min-width", "50px");
            
            writer.RenderBeginTag(HtmlTextWriterTag.Select);

            // The company ID comes from the signed-in user's session, so the rule list is limited
            // to that company's configured alerts.
            CoreIdentity user = (CoreIdentity)Page.User.Identity;
                int compID = user.Session.Company.CompID;
                DBHelper ealert = new DBHelper();

                using (System.Data.DataTable dt = ealert.ExecuteDataTable("core_alert_config_list_configured",
                    DataUtility.MP("@compid", System.Data.SqlDbType.Int, 0, compID),
                    DataUtility.MP("@two_letter_code", System.Data.SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
                {
                    // Same blank top row as the type list, with rule ID 0 matching the default of
                    // SelectedNameID.
                    System.Data.DataRow dr = dt.NewRow();
                    dr["rule_title"] = " ";
                    dr["alertconfigid"] = "0";
                    dt.Rows.InsertAt(dr, 0);

                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string sval = dt.Rows[i]["rule_title"].ToString().Trim();
                            int ival = (int)dt.Rows[i]["alertconfigid"];
                            RenderOption(writer, sval, ival.ToString(), ival == SelectedNameID);
                        }
                    }
                    else
                    {
                        RenderOption(writer, Properties.Web_UI.AlertTypePicker_NoAlertNames, "0");
                    }
                }
            
            
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        private void RenderNameRadioButton(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, "n");

            if (ToggleState.Name == Toggle)
            {
                // An empty Checked attribute is enough to mark the radio as selected.
                writer.AddAttribute(HtmlTextWriterAttribute.Checked, string.Empty);
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "form");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, _radioNameID);
            // Both radios share the toggle key as their name, so they form one group and only the
            // chosen value (0 or 1) is submitted.
            writer.AddAttribute(HtmlTextWriterAttribute.Name, FilterBar.k_QS_ALERTTOGGLE);
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "fb_onAlertToggle(false);");
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "radio");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, ((int)ToggleState.Name).ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Id, _labelNameID);
            writer.AddAttribute(HtmlTextWriterAttribute.For, _radioNameID);

            if (ToggleState.Name == Toggle)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Label);
            writer.Write(Properties.Web_UI.AlertTypePicker_AlertName);
            writer.RenderEndTag();

            // Written after the label to separate the name choice from the type choice that Render
            // writes next.
            writer.Write("&nbsp" + Properties.Web_UI.AlertTypePicker_Or);
        }

        private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue)
        {
            RenderOption(writer, optionText, optionValue, false);
        }

        private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue, bool selected)
        {
            // Selected must be queued before RenderBeginTag so that it attaches to this option.
            if (selected)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Selected, string.Empty);
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Value, optionValue);
            writer.RenderBeginTag(HtmlTextWriterTag.Option);
            // The text is HTML-encoded, so titles from the database are shown literally.
            writer.WriteEncodedText(optionText);
            writer.RenderEndTag();
        }

        #endregion
    }
}
