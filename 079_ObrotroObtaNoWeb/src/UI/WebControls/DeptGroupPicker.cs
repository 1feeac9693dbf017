using System;
using System.Data;
using System.Web.UI;
using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Web.UI;
using Properties = Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    #region class DeptGroupPicker
    /// <summary>
    /// Filter-bar control for choosing a department or a saved device group. The radios post
    /// k_QS_TOGGLE, the selects post k_QS_DEPTID and k_QS_GROUPID, and the checkbox posts
    /// k_QS_NORECURSE. The static getters read these back.
    /// </summary>
    public class DeptGroupPicker : System.Web.UI.Control, IFBControl
    {
        #region member constants

        private const string _labelDeptID = "fb_labelDept";
        private const string _labelGroupID = "fb_labelGroup";
        private const string _radioDeptID = "fb_rdoDept";
        private const string _radioGroupID = "fb_rdoGroup";
        private const string _selectDeptID = "fb_cboDept";
        private const string _selectGroupID = "fb_cboGroup";
        private const string _spanDeptID = "fb_spnDept";
        private const string _spanGroupID = "fb_spnGroup";

        // bits that we use for the SelectedFilter member
        private const uint DeptNoRecurseBit = 0x40000000;
        /// <summary>
        /// GroupFilterBit is the sign bit, so a packed group filter is negative as an int, while
        /// DeptNoRecurseBit (bit 30) keeps a department filter positive. Example: group 5 packs to
        /// 0x80000005 (-2147483643), and department 12 with no-recurse packs to 0x4000000C
        /// (1073741836).
        /// </summary>
        private const uint GroupFilterBit = 0x80000000;

        #endregion member constants

        #region member fields

        private bool _allowEditGroups = true;
        /// <summary>
        /// -1 means not yet resolved; the Selected*ID getters load the value on first read.
        /// </summary>
        private int _deptID = -1;
        private int _groupID = -1;
        private bool _showGroupPicker = true;
        private bool _showPopupPicker = false;
        private bool _showRootOnly = true;
        /// <summary>
        /// Unknown means the Toggle getter has not yet resolved the state.
        /// </summary>
        private ToggleState _toggle = ToggleState.Unknown;
        private bool _rootOnly = false;
        private bool _rootOnlyChecked = false;
        private bool _disabled = false;
        private bool _addSelectRow = false;

        #endregion member fields

        #region enum ToggleState

        /// <summary>
        /// The numeric values match the radio values "0" and "1" posted under k_QS_TOGGLE, which
        /// GetSelectedToggle casts back.
        /// </summary>
        private enum ToggleState
        {
            Unknown = -1,
            Dept = 0,
            Group = 1
        }

        #endregion enum ToggleState

        #region public members

        /// <summary>
        /// Sets whether or not the user can add/delete/edit groups
        /// through the group picker.
        ///
        /// Defaults to true.
        /// </summary>
        public bool AllowEditGroups
        {
            get { return _allowEditGroups; }
            set { _allowEditGroups = value; }
        }

        //
        // IFBControl implementation
        //
        public bool OwnRow
        {
            // Always true: the picker takes a whole filter-bar row.
            get { return true; }
        }

        /// <summary>
        /// The boolean variable responsible to hide all the child departments and
        /// only show the root level departments in the drop-down if set to true.
        /// </summary>
        public bool RootOnly
        {
            get
            {
                // Until the SelectedFilter setter runs, this reads the query string on every call,
                // because the flag is never set here.
                if (!_rootOnlyChecked)
                {
                    // set the root only based on the qs value
                    //
                    _rootOnly = UrlUtility.GetQSValue(FilterBar.k_QS_NORECURSE) != null;
                }

                return _rootOnly;
            }
        }


        /// <summary>
        /// Resolved once, from the query string or the user's department; a resolved value of -1 is
        /// read again on each access.
        /// </summary>
        public int SelectedDeptID
        {
            get
            {
                if (_deptID == -1)
                {
                    _deptID = GetSelectedDeptID();
                }
                return _deptID;
            }
        }


        /// <summary>
        /// Packed department/group value, laid out as at GroupFilterBit. Without the group picker
        /// the getter returns the plain department id with no flag bits. With the group picker it
        /// reads the query string through GetSelectedFilter, so values given to the setter are not
        /// what it returns.
        /// </summary>
        public int SelectedFilter
        {
            get
            {
                if (!ShowGroupPicker)
                {
                    return SelectedDeptID;
                }
                else
                {
                    return GetSelectedFilter();
                }
            }

            set
            {
                // The int is promoted to long against the uint mask, so a negative value still has
                // this bit set.
                if ((value & GroupFilterBit) != 0)
                {
                    // Turn on the Group radio button next to the Group dropdown
                    _toggle = ToggleState.Group;

                    // get the group id (without the mask)
                    _groupID = value & 0x7FFFFFFF;
                }
                else
                {
                    _toggle = ToggleState.Dept;
                    if ((value & DeptNoRecurseBit) != 0)
                    {
                        _rootOnly = true;
                        // Clears only bit 30: 0x4000000C gives 12.
                        _deptID = value & (~(int)DeptNoRecurseBit);
                    }
                    else
                    {
                        _rootOnly = false;
                        _deptID = value;
                    }
                    // Marks RootOnly as set explicitly, so its getter stops reading the query
                    // string. Group values leave this flag unset.
                    _rootOnlyChecked = true;
                }
            }
        }


        /// <summary>
        /// 0 when the query string has no group id.
        /// </summary>
        public int SelectedGroupID
        {
            get
            {
                if (_groupID == -1)
                {
                    _groupID = GetSelectedGroupID();
                }
                return _groupID;
            }
        }

        /// <summary>
        /// If false, the GroupPicker will only show the Department Items.
        ///
        /// Defaults to true.
        /// </summary>
        public bool ShowGroupPicker
        {
            get { return _showGroupPicker; }
            set { _showGroupPicker = value; }
        }


        /// <summary>
        /// If true, this option will show the popup picker image on the
        /// Filter Bar control.
        ///
        /// Defaults to false.
        /// </summary>
        public bool ShowPopupPicker
        {
            get { return _showPopupPicker; }
            set { _showPopupPicker = value; }
        }


        /// <summary>
        /// If false, the "restrictive" checkbox will not be displayed.
        /// This means that in the case the "|all sub-nodes" option is set
        /// on the client, the user won't be able to explicitly modify the
        /// values for their session state.
        ///
        /// Defaults to true.
        /// </summary>
        public bool ShowRootOnly
        {
            get { return _showRootOnly; }
            set { _showRootOnly = value; }
        }

        /// <summary>
        /// return the toggle state of the drop-down menu
        /// </summary>
        private ToggleState Toggle
        {
            get
            {
                // Without the group picker there are no radios to post a toggle, so the department
                // view is forced.
                if (ToggleState.Unknown == _toggle)
                {
                    if (ShowGroupPicker)
                        _toggle = GetSelectedToggle();
                    else
                        _toggle = ToggleState.Dept;
                }

                return _toggle;
            }
        }

        /// <summary>
        /// Set the Disabled attribute of the controls that are being rendered.
        /// </summary>
        public bool Disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }

        /// <summary>
        /// Add a select row
        /// </summary>
        public bool AddSelectRow
        {
            get { return _addSelectRow; }
            set { _addSelectRow = value; }
        }

        #endregion public members

        #region public methods
        /// <summary>
        /// A static method to return the query string value of "norecurse" from
        /// the query string if it exists; otherwise returns false.
        /// </summary>
        /// <returns>
        /// true if norecurse exists in the query string; otherwise false
        /// </returns>
        public static bool GetRootOnly()
        {

            // set the root only based on the qs value
            //
            return UrlUtility.GetQSValue(FilterBar.k_QS_NORECURSE) != null;
        }

        /// <summary>
        /// A static method to return the Department ID value.
        ///
        /// This method does not take into account the Group radio value.
        /// </summary>
        /// <returns>
        /// The department id from the query string; or the users's dept node
        /// </returns>
        public static int GetSelectedDeptID()
        {
            CoreIdentity identity = (CoreIdentity)System.Web.HttpContext.Current.User.Identity;
            // Falls back to the department node stored in the user's session when the query string
            // has no dept id.
            return Convert.ToInt32(UrlUtility.GetQSValue(FilterBar.k_QS_DEPTID, (int)identity.Session[CookieKeys.DNode]));
        }

        /// <summary>
        /// A static method to get the filter value.  This method takes into
        /// account the value of the radio button in setting the value
        /// </summary>
        /// <param name="checkNoRecurse">
        /// checkNoRecurse tells this method whether to set the norecurse bit
        /// </param>
        /// <returns>
        /// Returns a value that can be used for a filter
        /// If the value is positive, it should be treated as a department id filter.
        /// if the value is negative then it should be treated as a group filter.
        /// </returns>
        public static int GetSelectedFilter()
        {
            return GetSelectedFilter(true);
        }
        /// <summary>
        /// Passing false drops the no-recurse bit even when the checkbox was posted. A toggle value
        /// other than 0 or 1 yields 0.
        /// </summary>
        public static int GetSelectedFilter(bool checkNoRecurse)
        {
            int selectedFilter = 0;
            ToggleState toggle = GetSelectedToggle();

            if (toggle == ToggleState.Dept)
            {
                selectedFilter = GetSelectedDeptID();
                if (checkNoRecurse && GetRootOnly())
                {
                    selectedFilter = selectedFilter | (int)DeptNoRecurseBit;
                }
            }
            else if (ToggleState.Group == toggle)
            {
                // The constant cast needs unchecked to compile, since 0x80000000 exceeds
                // int.MaxValue.
                selectedFilter = GetSelectedGroupID() | unchecked((int)GroupFilterBit);
            }

            return selectedFilter;
        }

        /// <summary>
        /// A static method to return the group id from the query string
        ///
        /// The method ignores the values of the group/dept radio button;
        /// ie: it just gets the groupid if one is specified
        /// </summary>
        /// <returns>groupid</returns>
        public static int GetSelectedGroupID()
        {
            return Convert.ToInt32(UrlUtility.GetQSValue(FilterBar.k_QS_GROUPID, 0));
        }

        /// <summary>
        /// A static method that returns the value for the toggle
        ///
        /// The toggle is the radio button which represents which radio button is active:
        ///
        ///    Department: _x_ Approach1   _/_ ___________________
        ///
        ///    Group:      _/_ Approach2   _x_ ___________________
        ///
        /// In: Approach 1, _x_ is the toggle - In Appoach 2, _/_ is the toggle
        /// </summary>
        private static ToggleState GetSelectedToggle()
        {
            // A missing toggle defaults to 0, the department view.
            return (ToggleState)Convert.ToInt32(UrlUtility.GetQSValue(FilterBar.k_QS_TOGGLE, 0));
        }
        #endregion public methods

        //
        // Control implementation
        //
        # region control rendering
        protected override void Render(HtmlTextWriter writer)
        {
            // Render order fixes the layout: popup image, radios, the ":" separator, then the
            // selects. Both select spans are always written, with the inactive one hidden.
            if (ShowPopupPicker)
            {
                RenderPopupPicker(writer);
            }

            RenderDeptRadioButton(writer);

            if (ShowGroupPicker)
            {
                RenderGroupRadioButton(writer);
            }

            writer.Write(":&nbsp;");

            RenderDeptSelect(writer);

            if (ShowGroupPicker)
            {
                RenderGroupSelect(writer);
            }
        }

        private void RenderDeptRadioButton(HtmlTextWriter writer)
        {
            // if we are not showing the group picker, do not show the selection radio button
            if (ShowGroupPicker)
            {
                // AddAttribute queues attributes for the next RenderBeginTag. Everything added
                // before the Input call lands on the radio, and the Id/For pair added after it
                // lands on the label below.
                writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, "d");
                if (ToggleState.Dept == Toggle)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Checked, string.Empty);
                }

                if (Disabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
                }

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "form");
                writer.AddAttribute(HtmlTextWriterAttribute.Id, _radioDeptID);
                // Both radios share the k_QS_TOGGLE name, so only the checked one posts its value.
                writer.AddAttribute(HtmlTextWriterAttribute.Name, FilterBar.k_QS_TOGGLE);

                if (!Disabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "fb_onToggle(true);");
                }

                writer.AddAttribute(HtmlTextWriterAttribute.Type, "radio");
                writer.AddAttribute(HtmlTextWriterAttribute.Value, "0");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();

                writer.AddAttribute(HtmlTextWriterAttribute.Id, _labelDeptID);
                writer.AddAttribute(HtmlTextWriterAttribute.For, _radioDeptID);
            }
            else
            {
                // Without the group picker there is no radio, and the label is rendered without id
                // or for.
                writer.Write("&nbsp;");
            }

            // Bold marks the active choice; it is skipped when there is only one choice.
            if ((ToggleState.Dept == Toggle) && ShowGroupPicker)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Label);
            writer.Write(Properties.Web_UI.DeptGroupPicker_Department);
            writer.RenderEndTag();

            if (ShowGroupPicker)
            {
                writer.Write("&nbsp;" + Properties.Web_UI.DeptGroupPicker_Or);
            }
        }

        private void RenderDeptSelect(HtmlTextWriter writer)
        {
            // Hidden rather than omitted, so both selects always exist in the page.
            if (Toggle == ToggleState.Group)
            {
                writer.AddStyleAttribute("display", "none");
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Id, _spanDeptID);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);

            writer.AddAttribute(HtmlTextWriterAttribute.Id, _selectDeptID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, FilterBar.k_QS_DEPTID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "mtext");
            writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, "d");

            if (!Disabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onchange, "fb_onSelectChange();");
            }

            if (Disabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Select);

            //
            // add the options to the select
            //
            CoreIdentity identity = (CoreIdentity)Context.User.Identity;
            // Options are limited to the user's own department and the departments nested under
            // it.
            int usersDeptId = (int)identity.Session[CookieKeys.DNode];

            // put all of the cached departments into an array
            // these all are the departments that the user can read.
            DataTable table = CacheUtility.GetDeptCache();
            if (table.Rows.Count > 0)
            {
                int rgt = 0;
                int lft = 0;
                int depth = 0;
                string path = string.Empty; // dept path

                // The "full" format shows paths relative to the user's department; any other
                // format shows names indented by depth.
                Boolean deptNameOnly = (string.Compare(CacheUtility.GetDeptRenderFormat(), "full") == 0);

                // add empty option to dropdown
                if (AddSelectRow)
                {
                    RenderOption(writer, Properties.Web_UI.DeptGroupPicker_SelectDepartment, "0", true);
                }

                // Rows are sorted by dept_path. The first loop scans up to the user's row, and the
                // second loop continues from the row after it, so rows sorted before the user's
                // department are never offered.
                DataView dv = new DataView(table, "", "dept_path", DataViewRowState.CurrentRows);
                int i = 0;

                for ( ; i < table.Rows.Count; ++i)
                {
                    // If no row matches, i ends at the row count and the second loop renders
                    // nothing.
                    if (usersDeptId == (int)dv[i]["deptid"])
                    {
                        // render the user's department;
                        string usersDeptName = System.Web.HttpUtility.HtmlEncode(dv[i]["dept_name"].ToString());
                        rgt = (int)dv[i]["rgt"];
                        lft = (int)dv[i]["lft"];

                        string text;
                        if (deptNameOnly)
                        {
                            text = System.Web.HttpUtility.HtmlEncode(dv[i]["dept_path"].ToString());
                            int deptIndex = text.LastIndexOf(usersDeptName);
                            // Strips the path prefix that comes before the user's department name.
                            // Example: with path "A/B" and name "B", "A/" is kept in path and the
                            // option reads "B", and a later row "A/B/C" reads "B/C". An index of 0
                            // or -1 leaves path empty, so full paths are shown.
                            if (deptIndex > 0)
                            {
                                path = text.Substring(0, deptIndex);
                                text = text.Replace(path, string.Empty);
                            }
                        }
                        else
                        {
                            // for other formats: remember the depth, the sub nodes
                            // are indented relative to it
                            depth = (int)dv[i]["depth"];
                            text = usersDeptName; // dept name
                        }

                        int deptId = (int)dv[i]["deptid"];

                        RenderOption(writer, text, deptId.ToString(), deptId == SelectedDeptID);

                        // Step past the user's row, since break skips the loop increment.
                        i++; // skip this row - it's rendered already
                        break;
                    }
                }

                // render all the rest nodes
                for ( ; i < table.Rows.Count; ++i)
                {
                    // Nested-set test: a department lies under the user's department when its
                    // lft/rgt interval is strictly inside the user's.
                    if (((int)dv[i]["lft"] > lft) && ((int)dv[i]["rgt"] < rgt))
                    {
                        string text;
                        if (deptNameOnly)
                        {
                            text = System.Web.HttpUtility.HtmlEncode(dv[i]["dept_path"].ToString());
                            if (path.Length > 0)
                            {
                                text = text.Replace(path, string.Empty);
                            }
                        }
                        else
                        {
                            // add spaces according to the depth below the user's department
                            text = string.Empty;
                            // Two &nbsp; per level below the user's department: a row at depth 3
                            // under a user at depth 1 gets four.
                            for (int j = 0; j < (int)dv[i]["depth"] - depth; j++)
                            {
                                text += "&nbsp;&nbsp;";
                            }
                            text += System.Web.HttpUtility.HtmlEncode(dv[i]["dept_name"].ToString()); // dept name
                        }

                        int deptId = (int)dv[i]["deptid"];
                        RenderOption(writer, text, deptId.ToString(), deptId == SelectedDeptID);
                    }
                }
            }
            else
            {
                RenderOption(writer, Properties.Web_UI.DeptGroupPicker_NoDeptAvailable, "0");
            }

            writer.RenderEndTag(); // select

            if (ShowRootOnly)
            {
                writer.Write("&nbsp;");
                // The label wraps the checkbox, so attributes added after the label's
                // RenderBeginTag go onto the input.
                writer.AddAttribute(HtmlTextWriterAttribute.For, "fb_cbxNoRecurse");
                writer.RenderBeginTag(HtmlTextWriterTag.Label);

                if (!Disabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "fb_onSelectChange();");
                }

                // The checked state follows RootOnly, so it reflects either the setter or the
                // posted k_QS_NORECURSE.
                if (RootOnly)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Checked, string.Empty);
                }

                if (Disabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Id, "fb_cbxNoRecurse");
                writer.AddAttribute(HtmlTextWriterAttribute.Name, FilterBar.k_QS_NORECURSE);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
                writer.Write("<nobr>" + Properties.Web_UI.DeptGroupPicker_RootOnly + "</nobr>");
                writer.RenderEndTag();
            }

            writer.RenderEndTag(); // span
        }

        private void RenderGroupRadioButton(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, "o");
            if (ToggleState.Group == Toggle)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Checked, string.Empty);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "form");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, _radioGroupID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, FilterBar.k_QS_TOGGLE);
            if (!Disabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "fb_onToggle(false);");
            }

            if (Disabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "radio");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Id, _labelGroupID);
            writer.AddAttribute(HtmlTextWriterAttribute.For, _radioGroupID);

            if (Toggle == ToggleState.Group)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Label);
            writer.Write(Properties.Web_UI.DeptGroupPicker_Group);
            writer.RenderEndTag();
        }

        private void RenderGroupSelect(HtmlTextWriter writer)
        {
            if (ToggleState.Dept == Toggle)
            {
                writer.AddStyleAttribute("display", "none");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, _spanGroupID);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);

            writer.AddAttribute(HtmlTextWriterAttribute.Id, _selectGroupID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, FilterBar.k_QS_GROUPID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "mtext");
            writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, "r");

            if (Disabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
            }

            if (!Disabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onchange, "fb_onSelectChange();");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Select);

            DataTable table = CacheUtility.GetGroupCache();
            if (table.Rows.Count > 0)
            {
                int id;

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    id = (int)table.Rows[i]["groupid"];
                    string name;
                    name = System.Web.HttpUtility.HtmlEncode((string)table.Rows[i]["name"]);
                    // Private groups are listed with a " [private]" suffix.
                    if ((int)table.Rows[i]["private"] != 0)
                    {
                        name += " [private]";
                    }
                    RenderOption(writer, name, id.ToString(), id == SelectedGroupID);
                }
            }
            else
            {
                RenderOption(writer, Properties.Web_UI.DeptGroupPicker_NoGroupsAvailable, "0");
            }

            writer.RenderEndTag();

            if (!Disabled)
            {
                // There is no way to get to the group management UI without this,
                // other than directly typing the URL in.
                CorePrincipal user = Context.User as CorePrincipal;
                // The link needs the control enabled, AllowEditGroups set, and a CorePrincipal
                // holding ManagePublicDeviceGroups.
                if (AllowEditGroups && user != null && user.HasRolePerms(RolePermissions.ManagePublicDeviceGroups))
                {
                    writer.Write("&nbsp;");
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, UrlUtility.MakeRequestTop("smgr/group/groups.aspx"));
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "black");
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.Write(Properties.Web_UI.DeptGroupPicker_EditGroups);
                    writer.RenderEndTag();
                }
            }
            writer.RenderEndTag(); // span
        }

        private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue)
        {
            RenderOption(writer, optionText, optionValue, false);
        }
        private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue, bool selected)
        {
            if (selected)
            {
                // The attribute's presence selects the option; its value is empty.
                writer.AddAttribute(HtmlTextWriterAttribute.Selected, string.Empty);
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Value, optionValue);

            writer.RenderBeginTag(HtmlTextWriterTag.Option);
            writer.Write(optionText);
            writer.RenderEndTag(); // option
        }

        private void RenderPopupPicker(HtmlTextWriter writer)
        {
            writer.Write("&nbsp;");
            string root = string.Empty;
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            // Without an HttpContext the image path starts at "/_common".
            if (context != null)
            {
                root = context.Request.ApplicationPath.TrimEnd('/');
            }


            //
            // now write the image which represents the popup picker
            //
            writer.AddStyleAttribute("cursor", "hand");
            writer.AddAttribute(HtmlTextWriterAttribute.Title, Properties.Web_UI.DeptGroupPicker_QuickPicker);
            // bool.ToString gives "True" or "False"; lowering it produces a JavaScript literal.
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, string.Format("top.showFilterPicker({0});", ShowGroupPicker.ToString().ToLower()));
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, root + "/_common/images/detach.gif");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
            //
            // finished rendering the popup picker
            //
        }

        #endregion control rendering
    }
    #endregion class DeptGroupPicker
}
