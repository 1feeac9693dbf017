/*
 * A workflow activity that removes users from a desktop group by running Set-XdDesktopGroup with a
 * modified copy of that group. ExtraParameterValidation resolves DesktopGroup into desktopGroup
 * and the connection into connObject. It then collects into UserList the group members whose names
 * match the User pattern, and throws if none match. When the non-browsable Group property is read
 * as the cmdlet's Group parameter, it removes the collected users from desktopGroup.Users and
 * returns the group. For that reason Group must not be read before ExtraParameterValidation has
 * set desktopGroup.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Text.RegularExpressions;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using SDK = Obrotro.PS.Commands;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System.Management.Automation.Runspaces;
using System.Drawing;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    [ActivityValidator(typeof(UnAssignUserValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(UnAssignUser))]
    [LocDisplayName("ActivityName_UnAssignUser", typeof(UnAssignUser))]
    [LocDescription("ActivityDesc_UnAssignUser", typeof(UnAssignUser))]
    [CTXPSCmdletInfo("Set-XdDesktopGroup", "XDCommands")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_UnAssignUser_h32bit_32.png", AssemblyType = typeof(UnAssignUser))]
    [ToolboxBitmap(typeof(UnAssignUser), "Resources.000_UnAssignUser_h32bit_16.png")]
    [ActivityReferenceAssemblies(new string[] { "XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4" })]
    public class UnAssignUser : XenDesktopActivityBase
    {
        #region parameters

        // DesktopGroup is registered as object so that any of the BindTypes shapes can be bound;
        // ExtraParameterValidation reduces the bound value to a single XdDesktopGroup.
        public static readonly DependencyProperty DesktopGroupProperty = DependencyProperty.Register("DesktopGroup", typeof(object), typeof(UnAssignUser));
        // User has no CTXPSParameterInfo, so it is never passed to the cmdlet; it only selects
        // which members to remove.
        public static readonly DependencyProperty UserProperty = DependencyProperty.Register("User", typeof(string), typeof(UnAssignUser));

        [BindTypes(new Type[] { typeof(SDK.XdDesktopGroup), typeof(SDK.XdDesktopGroup[]), typeof(System.Collections.Generic.List<SDK.XdDesktopGroup>), typeof(System.Collections.ObjectModel.Collection<SDK.XdDesktopGroup>) })]
        [LocCategory("Parameters", typeof(UnAssignUser))]
        [LocDisplayName("PropName_UnAssignUser_DesktopGroup", typeof(UnAssignUser))]
        [LocDescription("PropDesc_UnAssignUser_DesktopGroup", typeof(UnAssignUser))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object DesktopGroup
        {
            get { return this.GetValue(DesktopGroupProperty); }
            set { this.SetValue(DesktopGroupProperty, value); }
        }

        [LocCategory("Parameters", typeof(UnAssignUser))]
        [LocDisplayName("PropName_UnAssignUser_User", typeof(UnAssignUser))]
        [LocDescription("PropDesc_UnAssignUser_User", typeof(UnAssignUser))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string User
        {
            get { return (string)(this.GetValue(UserProperty)); }
            set { this.SetValue(UserProperty, value); }
        }

        // Group is the only value this class maps to a cmdlet parameter, and it is hidden from the
        // property grid.
        [CTXPSParameterInfo("Group", CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object)]
        [Browsable(false)]
        public object Group
        {
            // Reading this property changes state: each read removes the UserList entries from
            // desktopGroup.Users before returning the group.
            get
            {
                // Every entry in UserList was taken from desktopGroup.Users itself, so each Remove
                // targets an element that belongs to that collection.
                foreach (SDK.XdUser u in UserList)
                {
                    desktopGroup.Users.Remove(u);
                }
                return desktopGroup;
            }
            
        }

        /// <summary>
        /// This member cannot be data bound.  It gets set when the activities are 
        /// validated.
        /// </summary>
        private List<SDK.XdUser> UserList = new List<SDK.XdUser>();
        SDK.XdDesktopGroup desktopGroup;                     // this member gets set up when we want to actually invoke the CmdLet
        // Set only by a successful ExtraParameterValidation and read by AddParameters.
        SDK.XdAdminConnection connObject;
     

        #endregion (parameter)

        public UnAssignUser()
        {
            this.InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "unAssignUser";
        }


        /// <summary>Validate common (all XD cmdlets) and specific parameters</summary>
        protected override void ExtraParameterValidation()
        {
            // check the specific parameters

            if (this.DesktopGroup != null)
            {
                // GetAs writes the converted group through ref; null means the bound value could
                // not be treated as an XdDesktopGroup.
                GetAs<SDK.XdDesktopGroup>(this.DesktopGroup, ref this.desktopGroup);

                if (desktopGroup == null)
                {
                    throw new Exception(string.Format(Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, LocalUtilities.GetPropertyName(() => DesktopGroup))));
                }
            }
            else
            {
                // DesktopGroup is mandatory here: a null value stops the activity before the
                // connection is even resolved.
                throw new Exception(string.Format(Resources.ERR_MandatoryParameterNotProvided, GlobalUtilities.GetPropertyDisplayName(this, LocalUtilities.GetPropertyName(() => DesktopGroup))));
            }

            // The connection is resolved the same way as in GetDesktopGroup, and a missing or
            // wrong-typed connection throws.
            object c = this.GetConnectionObject();
            if (c != null)
            {
                GetAs<SDK.XdAdminConnection>(c, ref this.connObject);
                if (connObject == null)
                {
                    throw new Exception(string.Format(Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, LocalUtilities.GetPropertyName(() => XenDesktopConnection))));
                }
            }
            else
            {
                throw new Exception(Resources.ERR_NoXenDesktopConnection);
            }

            // Each user name is tested against User as a wildcard pattern, ignoring case.
            // currentOp always starts with "*", so the -like branch is the one taken. Example:
            // User "Smith" becomes "*smith", then "^\*smith$", then "^.*smith$". That matches
            // "jsmith" and "smith" but not "smithj". A null or empty User gives "^.*$", which
            // selects every user in the group.
            string currentOp;
            // addedOp is set again for every user; only the IsConditionTrue branch reads it.
            string addedOp;
            // back up the users, and remove the selected ones
            foreach (SDK.XdUser xu in desktopGroup.Users)
            {
                currentOp = "*";

                if (this.User != null && this.User.Length > 0)
                {
                    // The User text is lowercased and prefixed with "*". A "?" in User matches
                    // exactly one character, for example "sm?th" becomes "^.*sm.th$".
                    currentOp = "*" + this.User.ToLower();
                }

                addedOp = " -eq ";

                if (currentOp.Contains("*") || currentOp.Contains("?"))
                {
                    // Regex.Escape turns "*" and "?" into "\*" and "\?", which the next two lines
                    // replace with ".*" and "."; other characters stay literal, so "a.b" matches
                    // only the name "a.b".
                    currentOp = string.Format("^{0}$", Regex.Escape(currentOp.ToLower()));
                    currentOp = currentOp.Replace("\\*", ".*");
                    currentOp = currentOp.Replace("\\?", ".");
                    addedOp = " -like ";

                    // The anchored pattern must match the whole lowercased name, so "smith" with
                    // User "Smith" matches, but "smithj" does not.
                    if (Regex.IsMatch(xu.Name.ToLower(), currentOp, RegexOptions.IgnoreCase))
                    {
                        UserList.Add(xu);
                    }
                }
                else
                {
                    if (GlobalUtilities.IsConditionTrue(xu.Name.ToLower() + addedOp + currentOp))
                    {
                        UserList.Add(xu);
                    }
                }
            }

            // Having no matches is an error, so the cmdlet is never run when no user would be
            // removed.
            if (UserList.Count == 0)
            {
                throw new Exception(string.Format(Resources.ERR_NoUserFound, GlobalUtilities.GetPropertyDisplayName(this, LocalUtilities.GetPropertyName(() => User))));
            }
        }

        /// <summary>xxx adds the XD object as a parameter xxxx.</summary>
        /// <param name="cmd"></param>
        protected override void AddParameters(Command cmd)
        {
            // Base parameters are added first, then the connection resolved in
            // ExtraParameterValidation is passed as AdminConnection.
            base.AddParameters(cmd);

            // some extra stuff to pass in
            AddGenericParameter(cmd, "AdminConnection", connObject);
        }
    }
}
