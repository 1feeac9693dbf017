/*
 * Renders a DataGrid column whose data rows each hold a link button, a push button or a refbutton,
 * picked from ButtonType and ImageType. Initialize sets the CSS classes and width and clears the
 * cached field descriptor. InitializeCell then creates one control per item row and, when
 * DataTextField is set, hooks OnDataBindColumn to that control's DataBinding event. During binding
 * the handler either sets the link button's text, or builds a script-argument string and an HRef
 * for a refbutton from the row's data item. Every property setter calls OnColumnChanged so the
 * owning grid is told of the change.
 */
namespace Obrotro.ObtaNo.Web.UI.WebControls {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Obrotro.ObtaNo.Data;
    using System.Collections.Specialized;

    public class ButtonColumn : DataGridColumn {
        /// <summary>
        /// Shared by all rows of the column: each binding rebuilds it and hands it to the current
        /// row's refbutton, so it only holds the value of the row being bound.
        /// </summary>
        private string sParamValue = string.Empty;

        [DefaultValue(ButtonColumnType.LinkButton), Description("The type of button contained within the column.")]
        private ButtonColumnType _buttonType;
        [Description("The field bound to the text property of the button."), DefaultValue("")]
        private string _dataTextField = string.Empty;
        private string _buttonID = string.Empty;
        [DefaultValue(""), Description("The field bound to the text property of the button.")]
        private string _clickEvent = string.Empty;
        private string _param = string.Empty;
        private string _commandName = string.Empty;
        private string _href = string.Empty;
        private string _menuName = string.Empty;
        private GridUtility.eImageType _imageType = GridUtility.eImageType.NoImage;
        /// <summary>
        /// Null until HRefParams is set. Keys are data item field names; the values are overwritten
        /// for each row and then substituted into HRef by their position in the collection.
        /// </summary>
        private NameValueCollection hrefparamCollection;

        [Description("The formatting applied to the value bound to the Text property."), DefaultValue("")]
        private string _dataTextFormatString = string.Empty;
        /// <summary>
        /// Looked up on the first row's binding and reused for every later row; Initialize clears
        /// it so the lookup runs again against the next data source.
        /// </summary>
        private PropertyDescriptor textFieldDesc;
        [Description("The text used for the button."), DefaultValue("")]
        private string _text = string.Empty;
        [Description("The title used for the button."), DefaultValue("")]
        private string _title = string.Empty;
        [Description("UrlEncode the parameters when building HRef."), DefaultValue(true)]
        private bool _urlEncodeParameters = true;

        public ButtonColumn() {
        }

        /// <summary>
        /// Null and DBNull give an empty string, an empty format returns ToString(), and otherwise
        /// the value fills the format, e.g. "Item {0}" with 7 gives "Item 7"; a malformed format
        /// string makes string.Format throw FormatException.
        /// </summary>
        private string FormatDataTextValue(object dataTextValue) {
            string emptyText = string.Empty;
            if ((dataTextValue == null) || Convert.IsDBNull(dataTextValue)) {
                return emptyText;
            }
            string dataTextFormatString = this.DataTextFormatString;
            if (dataTextFormatString.Length == 0) {
                return dataTextValue.ToString();
            }
            return string.Format(dataTextFormatString, dataTextValue);
        }

        public override void Initialize() {
            base.Initialize();
            // Without header text the borderless classes always overwrite any class set in markup;
            // with header text a class is only filled in when none was given.
            if (String.IsNullOrEmpty(this.HeaderText)) {
                this.ItemStyle.CssClass = "GridCellNoBorder";
                this.HeaderStyle.CssClass = "GridHeaderNoBorder";
            } else {
                if (string.IsNullOrEmpty(this.ItemStyle.CssClass)) {
                    this.ItemStyle.CssClass = "GridCell";
                }
                if (string.IsNullOrEmpty(this.HeaderStyle.CssClass)) {
                    this.HeaderStyle.CssClass = "GridHeader";
                }
            }

            textFieldDesc = null;
            // Set on every Initialize, so a width given in markup is replaced; the int converts
            // implicitly to a 13-pixel Unit.
            this.ItemStyle.Width = 13;
        }

        public override void InitializeCell(TableCell cell, int columnIndex, ListItemType itemType) {
            base.InitializeCell(cell, columnIndex, itemType);

            // Header and footer cells keep only what the base class puts in them; every other item
            // type gets a button.
            if ((itemType != ListItemType.Header) && (itemType != ListItemType.Footer)) {
                WebControl control = null;
                // A link button wins whatever ImageType is; a push button becomes a refbutton when
                // an image type is set, and a plain Button that carries ClickEvent as its onclick
                // attribute otherwise.
                if (this.ButtonType == ButtonColumnType.LinkButton) {
                    control = new LinkButton() {
                        Text = this.Text,
                        CssClass = "form",
                        CausesValidation = false
                    };
                }
                else if (ImageType != GridUtility.eImageType.NoImage) {
                    control = new refbutton() {
                        Text = this.Text,
                        CssClass = "form",
                        ImageType = this.ImageType,
                        MenuName = this.MenuName,
                        Title = this.Title };
                }
                else {
                    control = new System.Web.UI.WebControls.Button() {
                        Text = this.Text,
                        CssClass = "form",
                        CausesValidation = false
                    };
                    control.Attributes.Add("onclick", this.ClickEvent);
                }
                
                // Without a DataTextField no handler is attached, so the link button keeps its
                // static Text and a refbutton never receives HRef or ParamValues.
                if (this.DataTextField.Length != 0) {
                    control.DataBinding += new EventHandler(this.OnDataBindColumn);
                }
                cell.Controls.Add(control);
            }
        }

        /// <summary>
        /// Placeholders are numbered by position in the collection, not by key. With HRefParams
        /// "id;name", HRef "edit.aspx?i={0}&amp;n={1}" and a row where id=5 and name="a b",
        /// encoding gives "edit.aspx?i=5&amp;n=a+b" before the final UrlUtility.QSSafeEncode pass.
        /// Callers must make sure the collection is not null.
        /// </summary>
        private string BuildHref()
        {
            string encodedRef = this.HRef;

            // An empty collection returns HRef unchanged and skips the QSSafeEncode pass.
            if (hrefparamCollection.Count == 0)
                return encodedRef;

            for (int i = 0; i < hrefparamCollection.Count; i++)
            {
                // A null or empty field value leaves its {i} placeholder in the string as literal
                // text.
                if (!string.IsNullOrEmpty(hrefparamCollection[hrefparamCollection.GetKey(i)]))
                {
                    string paramValue = hrefparamCollection[hrefparamCollection.GetKey(i)];
                    if (_urlEncodeParameters)
                    {
                        paramValue = HttpUtility.UrlEncode(paramValue);
                    }
                    encodedRef = encodedRef.Replace("{" + i + "}", paramValue);
                }
            }

            encodedRef = UrlUtility.QSSafeEncode(encodedRef);

            return encodedRef;
        }

        /// <summary>
        /// The sender is the control built in InitializeCell, and its naming container is the
        /// DataGridItem whose DataItem is the row being bound.
        /// </summary>
        private void OnDataBindColumn(object sender, EventArgs e) {
            string formattedValue = null;
            Control control = (Control)sender;
            DataGridItem container = (DataGridItem)control.NamingContainer;
            object dataItem = container.DataItem;
            string dataTextField;

            if (this.textFieldDesc == null) {
                dataTextField = this.DataTextField;
                // The property is matched ignoring case. Outside design mode a missing field
                // throws; in design mode the sample text below is shown instead.
                this.textFieldDesc = TypeDescriptor.GetProperties(dataItem).Find(dataTextField, true);
                if ((this.textFieldDesc == null) && !DesignMode) {
                    throw new HttpException("Field_Not_Found");
                }
            }

            object dataTextValue;
            if (textFieldDesc != null) {
                dataTextValue = this.textFieldDesc.GetValue(dataItem);
                formattedValue = this.FormatDataTextValue(dataTextValue);
            }
            else {
                formattedValue = "Sample_Databound_Text";
            }
            // Link buttons only take the formatted text, so the image-type and HRef handling below
            // is for the other button kinds only.
            LinkButton button = control as LinkButton;
            if (button != null) {
                button.Text = formattedValue;
                return;
            }

            // Edit, Delete, Copy and Reset pass the raw field value and ignore
            // DataTextFormatString, while Info passes the formatted value. NewItem appends ";" and
            // the alert_configs field, and ExpandColumn passes the row's index in the data source.
            switch (ImageType)
            {
                case GridUtility.eImageType.Edit:
                    sParamValue = DataBinder.Eval(container.DataItem, this.DataTextField).ToString();
                    break;
                case GridUtility.eImageType.Delete:
                    sParamValue = DataBinder.Eval(container.DataItem, this.DataTextField).ToString();
                    break;
                case GridUtility.eImageType.Copy:
                    sParamValue = DataBinder.Eval(container.DataItem, this.DataTextField).ToString();
                    break;
                case GridUtility.eImageType.Info:
                    sParamValue = formattedValue;
                    break;
                case GridUtility.eImageType.NewItem:
                    sParamValue = DataBinder.Eval(container.DataItem, this.DataTextField).ToString();
                    sParamValue = sParamValue + ";" + DataBinder.Eval(container.DataItem, "alert_configs").ToString();
                    break;
                case GridUtility.eImageType.Reset:
                    sParamValue = DataBinder.Eval(container.DataItem, this.DataTextField).ToString();
                    break;
                case GridUtility.eImageType.ExpandColumn:
                    sParamValue = container.DataSetIndex.ToString();
                    break;
                case GridUtility.eImageType.MenuDropDown:
                    // Alert menus get a chain of script calls; other menu names don't reassign
                    // sParamValue in this branch.
                    if (MenuName == "alertMenu")
                    {
                        string PrefixSup, alertTypeId, PrefixAdv, mname, alert_user, alert_source, inst_alertid, tstamp, instid, suppressadvContents, remoteContents, smgrURLRaw;
                        string PrefixSupVal;
                        
                        PrefixSup = "&nbsp;&nbsp;" + Web.Properties.Web_UI_WebControls.DataGridControls_AlertsPrefixSup + " <b>";
                        alertTypeId = DataBinder.Eval(container.DataItem, "alert_typeid").ToString();
                        PrefixSupVal = DataBinder.Eval(container.DataItem, "abbreviation").ToString();
                        mname = DataBinder.Eval(container.DataItem, "mname").ToString();
                        alert_user = DataBinder.Eval(container.DataItem, "alert_user").ToString();
                        alert_source = DataBinder.Eval(container.DataItem, "alert_source").ToString();
                        inst_alertid = DataBinder.Eval(container.DataItem, "inst_alertid").ToString();
                        tstamp = DataBinder.Eval(container.DataItem, "tstamp").ToString();
                        instid = DataBinder.Eval(container.DataItem, "instid").ToString();
                        string ruleTitle = DataBinder.Eval(container.DataItem, "rule_title").ToString();
                        string paramList = DataBinder.Eval(container.DataItem, "param_list").ToString();

                        // Builds a pipe-separated list of four bold, HTML-encoded values followed
                        // by the advanced prefix text. Backslashes in the user name are doubled,
                        // e.g. DOM\bob becomes DOM\\bob, so they survive inside the double-quoted
                        // script literal built below.
                        PrefixAdv = PrefixSup + HttpUtility.HtmlEncode(PrefixSupVal) + "</b>|" + PrefixSup + HttpUtility.HtmlEncode(alert_source) + "</b>|" + PrefixSup + HttpUtility.HtmlEncode(mname) + "</b>|" + PrefixSup + HttpUtility.HtmlEncode(alert_user).Replace(@"\", @"\\") + "</b>|&nbsp;&nbsp;" + Web.Properties.Web_UI_WebControls.DataGridControls_AlertsPrefixAdv;
                        
                        // Each value is URL-encoded on its own, so characters such as & or = in
                        // the data cannot split the query string.
                        suppressadvContents = "suppressadv.aspx?sRedir=default.aspx&sDevice=" + HttpUtility.UrlEncode(mname) + "&sUser=" + HttpUtility.UrlEncode(alert_user) +
                            "&ID=" + HttpUtility.UrlEncode(inst_alertid) + "&aStamp=" + HttpUtility.UrlEncode(tstamp) + "&aType=" + HttpUtility.UrlEncode(alertTypeId) +
                            "&lInstID=" + HttpUtility.UrlEncode(instid) + "&sAlertSource=" + HttpUtility.UrlEncode(alert_source) + "&sRuleTitle=" + HttpUtility.UrlEncode(ruleTitle) + "&sAlertText=" + HttpUtility.UrlEncode(paramList);
                        
                        remoteContents = Convert.ToString(AppUtility.GetApplicationVar("ZTECH_LOC")) +
                            "/ext/smgr/remote/remote_alertdetail.aspx?deviceName=" + HttpUtility.UrlEncode(mname) + "&alertID=" + HttpUtility.UrlEncode(inst_alertid);

                        // A "detached" query value on the current request is carried into the
                        // remote URL; without one, the lower-cased name of the selected tab is
                        // passed instead.
                        string detached = (string)UrlUtility.GetQSValue("detached");
                        if (!string.IsNullOrEmpty(detached))
                        {
                            remoteContents += "&detached=" + HttpUtility.UrlEncode(detached);
                        }
                        else
                        {
                            remoteContents += "&tab=" + HttpUtility.UrlEncode(Obrotro.ObtaNo.Web.Navigation.XmlTabstripInfoProvider.UserTabstrip.SelectedTab.Name.ToLower());
                        } 

                        sParamValue = "setSuppressArgs(\"" + suppressadvContents + "\",'_self');";

                        // The index list passed to setQSArgs depends on the row and the user. A
                        // crash id above zero adds setCrashArgs and indices 1 to 4, and the
                        // ViewRealTimeReports permission adds setRemoteArgs and index 0. Index 5
                        // is always passed: no crash and no permission gives "5", both give
                        // "0,1,2,3,4,5".
                        if (Convert.ToInt32(DataBinder.Eval(container.DataItem, "crashid")) > 0)
                        {
                            sParamValue += " setCrashArgs('" + Convert.ToString(AppUtility.GetApplicationVar("ZTECH_LOC")) + "/ext/staging/dnloadcrashrpt.aspx', " + DataBinder.Eval(container.DataItem, "crashid").ToString() + ");";
                            
                            // The current user must be a CorePrincipal, otherwise the cast throws
                            // InvalidCastException.
                            if (((Obrotro.ObtaNo.Web.Security.CorePrincipal)System.Web.HttpContext.Current.User).HasRolePerms(Obrotro.ObtaNo.Web.Security.RolePermissions.ViewRealTimeReports))
                                sParamValue += "setRemoteArgs('" + remoteContents + "', '_self');" + "setQSArgs('" + _href + "','" + MenuName + "','0,1,2,3,4,5');";
                            else
                                sParamValue += "setQSArgs('" + _href + "','" + MenuName + "','1,2,3,4,5');";
                        }
                        else
                        {
                            if (((Obrotro.ObtaNo.Web.Security.CorePrincipal)System.Web.HttpContext.Current.User).HasRolePerms(Obrotro.ObtaNo.Web.Security.RolePermissions.ViewRealTimeReports))
                                sParamValue += "setRemoteArgs('" + remoteContents + "', '_self');" + "setQSArgs('" + _href + "','" + MenuName + "','0,5');";
                            else
                                sParamValue += "setQSArgs('" + _href + "','" + MenuName + "','5');";
                        }
                        // Appended last, after all the per-row argument calls.
                        sParamValue += "dpSetMenuItems(\"" + PrefixAdv + "\");";
                        smgrURLRaw = ">";
                        sParamValue += "dpSetSubstring(\"" + smgrURLRaw + "\");";
                    }
                    break;
                default:
                    sParamValue = string.Empty;
                    break;
            }

            // Each key is read as a field from the row's data item, so every name given to
            // HRefParams must exist there or DataBinder.Eval throws. The refbutton then gets the
            // substituted HRef; without HRefParams it gets the template unchanged.
            if (hrefparamCollection != null)
            {
                for (int i = 0; i < hrefparamCollection.Count; i++)
                {
                    hrefparamCollection[hrefparamCollection.GetKey(i)] = DataBinder.Eval(container.DataItem, hrefparamCollection.GetKey(i)).ToString();
                }

                if ((control is refbutton))
                {
                    ((refbutton)control).HRef = BuildHref();
                }
            }
            else if (control is refbutton)
            {
                ((refbutton)control).HRef = this.HRef;
            }

            // Set on every binding of a refbutton, even when the switch produced an empty string.
            if (control is refbutton)
            {
                ((refbutton)control).ParamValues = sParamValue;
            }
        }

        public ButtonColumnType ButtonType {
            get { return this._buttonType; }
            set {
                // Only the two defined enum values pass; any other cast integer throws before the
                // field changes.
                if ((value < ButtonColumnType.LinkButton) || (value > ButtonColumnType.PushButton)) {
                    throw new ArgumentOutOfRangeException("value");
                }
                this._buttonType = value;
                this.OnColumnChanged();
            }
        }

        public string DataTextField {
            get { return this._dataTextField; }
            set {
                this._dataTextField = value;
                this.OnColumnChanged();
            }
        }

        public string ButtonID {
            get { return this._buttonID; }
            set {
                this._buttonID = value;
                this.OnColumnChanged();
            }
        }

        public string ClickEvent
        {
            get { return this._clickEvent; }
            set
            {
                this._clickEvent = value;
                this.OnColumnChanged();
            }
        }

        public string Param
        {
            get { return this._param; }
            set
            {
                this._param = value;
                this.OnColumnChanged();
            }
        }

        public string CommandName
        {
            get { return this._commandName; }
            set
            {
                this._commandName = value;
                this.OnColumnChanged();
            }
        }

        public string HRef {
            get { return this._href; }
            set {
                this._href = value;
                this.OnColumnChanged();
            }
        }

        public string MenuName {
            get { return this._menuName; }
            set {
                this._menuName = value;
                this.OnColumnChanged();
            }
        }

        /// <summary>
        /// Write-only, and each set replaces the whole collection. The split keeps empty parts, so
        /// "id;;name" yields the keys "id", "" and "name". NameValueCollection.Add merges duplicate
        /// keys, so "id;id" gives one key, and placeholder numbers follow the distinct keys in
        /// order of first appearance.
        /// </summary>
        public string HRefParams {
            set {
                this.hrefparamCollection = new System.Collections.Specialized.NameValueCollection();

                string[] stringSeparators = new string[] { ";" };
                string[] stringArray = value.Split(stringSeparators, StringSplitOptions.None);

                foreach (string str in stringArray) {
                    this.hrefparamCollection.Add(str, "");
                }

                this.OnColumnChanged();
            }
        }

        /// <summary>
        /// Read twice: in InitializeCell it decides whether a push button becomes a refbutton, and
        /// in OnDataBindColumn it picks how the parameter string is built.
        /// </summary>
        public GridUtility.eImageType ImageType {
            get { return this._imageType; }
            set {
                this._imageType = value;
                this.OnColumnChanged();
            }
        }

        /// <summary>
        /// Only used for the link button's text and the Info parameter; the other image types bind
        /// the raw field value.
        /// </summary>
        public string DataTextFormatString {
            get { return this._dataTextFormatString; }
            set {
                this._dataTextFormatString = value;
                this.OnColumnChanged();
            }
        }

        public string Text {
            get { return this._text; }
            set {
                this._text = value;
                this.OnColumnChanged();
            }
        }

        public string Title {
            get { return this._title; }
            set {
                this._title = value;
                this.OnColumnChanged();
            }
        }

        /// <summary>
        /// Only switches the per-parameter encoding in BuildHref. The QSSafeEncode pass there and
        /// the alert-menu URLs, which always encode their values, don't depend on it.
        /// </summary>
        public bool UrlEncodeParameters {
            get { return _urlEncodeParameters; }
            set {
                _urlEncodeParameters = value;
                this.OnColumnChanged();
            }
        }
    }
}
