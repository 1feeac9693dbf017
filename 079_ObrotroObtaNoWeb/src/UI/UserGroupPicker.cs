using System;
using System.Web;
using System.Data;
using System.Web.UI;

namespace Obrotro.ObtaNo.Web.UI
{	
	/// <summary>
	/// Encapsulates an ES Control for displaying a combo box for user group selections.
	/// 
	/// The control consists of a combo box with a pre-loaded set of  user group names 
	/// with their IDs stored in the Value attribute.  Also included on the page is a link
    /// to a page where users can edit the group information.
	///
	/// </summary>
	public class UserGroupPicker : Control, WebControls.IFBControl
	{
		public const int UnCategorized = 1;
        private const string _defaultId = "usergroup";

        private bool _checkQueryString;
        private string _name;
        private bool _disabled;
        private string _selectCssClass = String.Empty;
		private string _selectStyle = String.Empty;
		private string _value = String.Empty;
        private bool _allowEditUserGroups = true;

		/// <summary>
		/// Constructs a new UserGroupPicker control.
		/// </summary>
		public UserGroupPicker()
		{
			_checkQueryString = true;
		}

		/// <summary>
		/// Gets or sets the flag that says this controls state should be read from the query string if it is
		/// not specified.
		///
		/// Defaults to true
		/// </summary>
		public bool CheckQueryString
		{
			get { return _checkQueryString; }
			set { _checkQueryString = value; }
		}

		/// <summary>
		/// Gets or sets the name attribute of the select element.
		/// Defaults to ID
		/// </summary>
		public string Name
		{
			get 
			{	
				if(_name != null)				
					return _name;
			
				return this.ID; 
			}
            set { _name = value; }
		}

		public bool OwnRow
		{
			get { return false; }
		}

		/// <summary>
		/// Gets or sets the CSS class name to use for the select element.
		/// (should begin with a dot)
		/// </summary>
		public string SelectCssClass
		{
			get { return _selectCssClass; }
			set { _selectCssClass = value; }
		}

		internal string SelectID
		{
			get 
			{ 
				// Only a null or empty ID falls back to "usergroup". The result is both the select's id
				// and its query-string key.
				string id = this.ID;
				if(string.IsNullOrEmpty(id))
				{
					id = _defaultId;
				}

				return id;
			}
		}

		/// <summary>
		/// Gets or sets the select element style.
		/// </summary>
		public string SelectStyle
		{
			get { return _selectStyle; }
			set { _selectStyle = value; }
		}

		/// <summary>
		/// Gets or sets the value of the user group to use with the control.
		///
		/// Overrides the user group combo box value
		/// </summary>
		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Gets or sets whether the parent influences this control.
		/// </summary>
		public bool Disabled 
		{ 
			get { return _disabled; }
			set { _disabled = value; }
		}

		/// <summary>
		/// Gets or sets whether the extra line with link to Edit User Group Page should appear
		/// </summary>
		public bool AllowEditUserGroups 
		{ 
			get { return _allowEditUserGroups; }
			set { _allowEditUserGroups = value; }
		}

        #region Protected Methods

        protected override void Render(HtmlTextWriter writer)
		{
			string value = this.Value;
			// The query string is read with SelectID as the key. A missing key becomes empty,
			// which selects no group.
			if(value.Length == 0 && this.CheckQueryString)
			{
				value = Context.Request.QueryString[this.SelectID];
				if(value == null)
				{
					value = string.Empty;
				}
			}

			if(this.SelectCssClass.Length > 0)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Class, this.SelectCssClass);
			}
			if(this.SelectStyle.Length > 0)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Style, this.SelectStyle);
			}
			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.Name);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.SelectID);
			if(this.Disabled)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
			}
			writer.RenderBeginTag(HtmlTextWriterTag.Select);
			this.RenderSelectOptions(writer, value);
			writer.RenderEndTag();

			// The edit link needs four things: the picker is enabled, AllowEditUserGroups is set,
			// the user is a CorePrincipal, and the user has ManagePublicUserGroups. The 'as' cast
			// means any other principal type just hides the link.
			if(this.Disabled == false)
			{
				Security.CorePrincipal user = this.Context.User as Security.CorePrincipal;
				if ((this.AllowEditUserGroups) && (user != null) && 
					(user.HasRolePerms(Security.RolePermissions.ManagePublicUserGroups)))
				{
					writer.Write("&nbsp;");
					writer.AddAttribute(HtmlTextWriterAttribute.Href, UrlUtility.MakeRequestTop("ext/smgr/usergroup/usergroups.aspx"));
					writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "black");
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(Properties.Web_UI.UserGroup_Edit);
					writer.RenderEndTag();
				}
			}
		}

		private void RenderSelectOptions(HtmlTextWriter writer, string selectedValue)
		{
			using (DataTable ugList = GetUserGroupList())
			{
				if(ugList.Rows.Count > 0)
				{
					int groupId;
					string groupName;

					for(int i=0; i < ugList.Rows.Count; ++i)
					{
						// Each row must carry an int "usergroupid" and a string "name". A DBNull
						// in either makes the cast throw.
						groupId = (int) ugList.Rows[i]["usergroupid"];
						groupName = HttpUtility.HtmlEncode((string) ugList.Rows[i]["name"]);

						// The id is compared as a decimal string, so group 12 matches "12" but not
						// "012".
						RenderOption(writer, groupName, groupId.ToString(), groupId.ToString() == selectedValue);
					}
				}
				else
				{
					// With no groups, one placeholder option with value "0" is written, and it is
					// never selected.
					RenderOption(writer, Properties.Web_UI.UserGroup_NoUserGroups, "0");
				}
			}
		}

		/// <summary>
		/// This returns null when there is no current HttpContext. Otherwise it returns the rows
		/// for the session's company and person ids. The caller owns and disposes the table.
		/// </summary>
		public static DataTable GetUserGroupList()
		{
			DataTable returnTable = null;

			HttpContext context = HttpContext.Current;
			if(context != null)
			{
				// The cast throws if the identity is not a CoreIdentity.
				Security.CoreIdentity identity = (Security.CoreIdentity)context.User.Identity;

				Data.DBHelper db = new Data.DBHelper();

				returnTable = db.ExecuteDataTable(
					"es_usergroup_get_filter_bar_list",
					Data.DataUtility.MP("@compid",System.Data.SqlDbType.Int,0,identity.Session.Company.CompID),
					Data.DataUtility.MP("@pid",System.Data.SqlDbType.Int,0,identity.Session.Person.PID));
			}
			return returnTable;
		}

		private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue)
		{
			this.RenderOption(writer, optionText, optionValue, false);
		}

		private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue, bool selected)
		{
			if(selected)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Selected, string.Empty);
			}
			writer.AddAttribute(HtmlTextWriterAttribute.Value, optionValue);
			writer.RenderBeginTag(HtmlTextWriterTag.Option);
			writer.Write(optionText);
			writer.RenderEndTag();
		}
		#endregion
	}
}
