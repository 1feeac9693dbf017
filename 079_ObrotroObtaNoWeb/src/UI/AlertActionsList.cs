using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.UI.WebControls;
using Obrotro.ObtaNo.Web.Properties;
using Obrotro.ObtaNo.Web.Security;


namespace Obrotro.ObtaNo.Web.UI
{
    /// <summary>
    /// Represents a list of alert actions.  This list will select/deselect actions given as part of a PostBack.
    /// </summary>
    /// <remarks>
    /// Provides easy access to the list via GetActions and SetActions.
    /// </remarks>
    public class AlertActionsList : CheckBoxList
    {
        /// <summary>
        /// Initializes the checkbox and gets the proper list of alert actions from the database
        /// </summary>

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.RegisterRequiresControlState(this);
            // The AlertConfigID query value overrides any AlertRuleID set in markup, and it is
            // read on every init. Convert.ToInt32 throws if the value is not numeric.
            if (Page.Request.QueryString["AlertConfigID"] != null)
            {
                AlertRuleID = Convert.ToInt32(Page.Request.QueryString["AlertConfigID"]);
            }
            Dictionary<int, int> mapped = new Dictionary<int, int>();

            // The company id comes from the session on the current identity. The cast throws if
            // that identity is not a CoreIdentity.
            int compID = (int)((CoreIdentity)HttpContext.Current.User.Identity).Session[CookieKeys.CompID];
            DBHelper alertActions = new DBHelper();
            // The mapping query only runs when one of these flags needs it. Otherwise mapped stays
            // empty, so nothing is filtered out or pre-selected.
            if (MappedOnly || LoadMapping)
            {
                using (DataTable dt = alertActions.ExecuteDataTable("core_actions_list_actions_for_dept_alert_rule",
                           DataUtility.MP("@compid", SqlDbType.Int, 0, compID),
                           DataUtility.MP("@deptid", SqlDbType.Int, 0, _deptID),
                           DataUtility.MP("@alertconfigid", SqlDbType.Int, 0, AlertRuleID),
                           DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)
                               )) 

                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The dictionary works as a set of mapped action ids. Indexer assignment
                        // lets a duplicate row simply overwrite its own entry instead of throwing.
                        mapped[(int)dr["actionid"]] = (int)dr["actionid"];
                    }
                }
            }

            // The list is rebuilt from the database on every init. Posted checkbox state is
            // applied later in the page lifecycle, so it still lands on these new items.
            Items.Clear();

            using (DataTable dt = alertActions.ExecuteDataTable("core_actions_list_actions",
                         DataUtility.MP("@compid", SqlDbType.Int, 0, compID),
                         DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
                
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // With MappedOnly set, actions with no mapping for this department and rule
                    // are left out entirely.
                    if (MappedOnly && !mapped.ContainsKey((int)dr["alertactionid"]))
                        continue;
                    
                    ListItem li = new ListItem();
                    li.Attributes["class"] = CssClass;
                    li.Value = dr["alertactionid"].ToString();

                    DateTime tstamp = (DateTime)dr["tstamp"];
                    // Actions stamped within the last 24 hours of the server clock get the "new"
                    // badge. For example, a stamp 23 hours old is badged and one 25 hours old is
                    // not.
                    if (DateTime.Now - tstamp <= TimeSpan.FromDays(1))
                    {
                        // Only the name is HTML-encoded. The item text is emitted as markup, which
                        // is what lets the badge span render as an element.
                        li.Text = string.Format("{0} {1}", HttpUtility.HtmlEncode(dr["action_name"] as string), "<span class=\"AspWizardContentNewText\">" + Properties.Web.AlertActionList_New + "</span>");
                    }
                    else
                    {
                        li.Text = HttpUtility.HtmlEncode(dr["action_name"] as string);
                    }

                    // Pre-selection here uses the same mapping set that MappedOnly filters on.
                    if (LoadMapping && mapped.ContainsKey((int)dr["alertactionid"]))
                    {
                        li.Selected = true;
                    }

                    Items.Add(li);
                }
            }
        }



        protected override void LoadControlState(object savedState)
        {
            // Slot order must match SaveControlState: 0 base state, 1 department, 2 rule, 3
            // MappedOnly. LoadMapping is not restored from this state.
            object[] state = (object[])savedState;
            base.LoadControlState(state[0]);

            _deptID = Convert.ToInt32(state[1]);
            _alertRuleID = Convert.ToInt32(state[2]);
            _mappedOnly = Convert.ToBoolean(state[3]);
        }



        /// <summary>
        /// Any slot added here needs a matching read at the same index in LoadControlState.
        /// </summary>
        protected override object SaveControlState()
        {
            object[] controlState = new object[4];
            controlState[0] = base.SaveControlState();
            controlState[1] = _deptID;
            controlState[2] = _alertRuleID;
            controlState[3] = _mappedOnly;
            return controlState;
        }



        #region Private Methods
        /// <summary>
        /// Resets the selection to exactly the mapped actions. Any user selection is discarded
        /// first. When neither MappedOnly nor LoadMapping is set, this leaves everything unchecked.
        /// </summary>
        private void LoadSelectionSet()
        {
            //First clear the selected things in the list.
            ClearSelection();

            //Do the query to be able to tell if anything needs to be selected or not
            Dictionary<int, int> mapped = new Dictionary<int, int>();

            int compID = (int)((CoreIdentity)HttpContext.Current.User.Identity).Session[CookieKeys.CompID];
            DBHelper alertActions = new DBHelper();
            if (MappedOnly || LoadMapping)
            {
                using (DataTable dt = alertActions.ExecuteDataTable("core_actions_list_actions_for_dept_alert_rule",
                         DataUtility.MP("@compid", SqlDbType.Int, 0, compID),
                         DataUtility.MP("@deptid", SqlDbType.Int, 0, _deptID),
                         DataUtility.MP("@alertconfigid", SqlDbType.Int, 0, AlertRuleID),
                         DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)
                             ))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        mapped[(int)dr["actionid"]] = (int)dr["actionid"];
                    }
                }
            }

            // set the approprite selection fields
            foreach (ListItem li in Items)
            {
                // Item values are alertactionid integers written in OnInit, so the conversion
                // holds for items this control created.
                if (mapped.ContainsKey(Convert.ToInt32(li.Value)))
                {
                    li.Selected = true;
                }
            }
        }
        #endregion


        #region properties

        /// <summary>
        /// Gets the number of alert actions in this list.
        /// </summary>
        public int AlertActionsCount
        {
            get
            {
                return Items.Count;
            }
        }

        /// <summary>
        /// Gets whether the list holds any alert actions
        /// </summary>
        public bool HasActions
        {
            get
            {
                if (AlertActionsCount == 0)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// -1 is the default until a department is assigned.
        /// </summary>
        private int _deptID = -1;
        /// <summary>
        /// Gets or sets the deptID used to select the mapped alert actions in this list.
        /// </summary>
        public int DeptID
        {
            get
            {
                return _deptID;
            }
            set
            {
                _deptID = value;
                // Setting the department immediately re-queries with the current AlertRuleID and
                // replaces the selection. AlertRuleID and the flags must therefore be set before
                // DeptID.
                LoadSelectionSet();
            }
        }

        private int _alertRuleID = -1;
        /// <summary>
        /// Gets or sets the alertruleID for the rule that is being tested on
        /// </summary>
        public int AlertRuleID
        {
            get
            {
                return _alertRuleID;
            }
            set
            {
                _alertRuleID = value;
            }
        }

        private bool _mappedOnly = false;
        [
        Bindable(true),
            Category("Appearance"),
            DefaultValue(false)
        ]
        /// <summary>
        /// Gets and sets whether the control, when rendering, should render all actions or just mapped actions. 
        /// Default value is false.
        /// </summary>
        public bool MappedOnly
        {
            get
            {
                return _mappedOnly;
            }
            set
            {
                _mappedOnly = value;
            }
        }


        private bool _loadMapping = false;
        [
        DefaultValue(false),
            Bindable(true),
            Category("Appearance")
        ]
        /// <summary>
        /// Get and sets whether the mapped actions should be pre-selected.
        /// </summary>
        public bool LoadMapping
        {
            get
            {
                return _loadMapping;
            }
            set
            {
                _loadMapping = value;
            }
        }
        #endregion


        #region Get/Set
        /// <summary>
        /// Gets the list of actions that are selected, and returns them as a semicolon separated
        /// string.
        /// </summary>
        /// <returns>Semicolon delineated string of the action ids</returns>
        public string GetActions()
        {
            // The output keeps a trailing separator, e.g. actions 3 and 7 checked give "3;7;". No
            // selection gives an empty string.
            StringBuilder result = new StringBuilder();

            foreach (ListItem mi in Items)
            {
                if (mi.Value.Length > 0 && mi.Selected)
                {
                    result.Append(mi.Value);
                    result.Append(";");
                }
            }

            return result.ToString();
        }


        /// <summary>
        /// Sets the values of the controls based on the passed semicolon delineated string of action ids.
        /// </summary>
        /// <param name="encodedActions">A semicolon separated list of the action ids to select.</param>
        public void SetActions(string encodedActions)
        {
            /* 
             * Parse out the actions that we need to select.
             */
            string[] ids = encodedActions.Split(';');

            // Selection is additive: items already checked stay checked. Ids with no matching
            // item, including the empty piece after a trailing semicolon, are skipped. A null
            // argument throws before this loop.
            foreach (string id in ids)
            {
                try
                {
                    Items.FindByValue(id).Selected = true;
                }
                catch
                { ;}
            }

        }

        #endregion

    }
}
