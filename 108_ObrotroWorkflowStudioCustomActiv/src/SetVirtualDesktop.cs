/*
 * Defines a workflow activity that runs the Set-XdVirtualDesktop PowerShell cmdlet on one or more
 * desktop objects. ExtraParameterValidation turns the bound Desktop value into the desktopObjs
 * list and resolves the connection. It then parses the optional maintenance-mode and SID strings,
 * requires a user name and SID to be given together, and writes whichever values were supplied
 * onto every desktop object. AddParameters then sends those desktops and the connection to the
 * command, so validation must run first. MaintenanceMode stays a string in the designer and
 * becomes a bool only at run time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Management.Automation.Runspaces;
using System.Security.Principal;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

using Obrotro.PS.Commands;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(SetVirtualDesktop), "Resources.000_SetVirtualDesktop_h32bit_16.png")]
    [LocDescription("ActivityDesc_SetVirtualDesktop", typeof(SetVirtualDesktop))]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(SetVirtualDesktop))]
    [ActivityReferenceAssemblies("XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4")]
    [LocDisplayName("ActivityName_SetVirtualDesktop", typeof(SetVirtualDesktop))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_SetVirtualDesktop_h32bit_32.png", AssemblyType = typeof(SetVirtualDesktop))]
    [CTXPSCmdletInfo("Set-XdVirtualDesktop", "XDCommands")]
    [ActivityValidator(typeof(SetVirtualDesktopValidator))]
    public class SetVirtualDesktop : XenDesktopActivityBase
    {
        /// <summary>
        /// Connection set by ExtraParameterValidation and sent by AddParameters; it is null until
        /// validation runs.
        /// </summary>
        private XdAdminConnection connObject;
                                  
        #region parameters
    
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "setVirtualDesktop";
        }

        /// <summary>
        /// Backing store for AdminAddress; the wrapper below reads and writes only this dependency
        /// property.
        /// </summary>
        public static DependencyProperty AdminAddressProperty = DependencyProperty.Register("AdminAddress", typeof(string), typeof(SetVirtualDesktop));
        [LocDisplayName("PropName_SetVirtualDesktop_AdminAddress", typeof(SetVirtualDesktop))]
        [LocDescription("PropDesc_SetVirtualDesktop_AdminAddress", typeof(SetVirtualDesktop))]
        [LocCategory("OptionalParameters", typeof(SetVirtualDesktop))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        [Browsable(true)]
        [CTXPSParameterInfo(@"AdminAddress", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string AdminAddress
        {
            get
            {
                return ((string)(base.GetValue(SetVirtualDesktop.AdminAddressProperty)));
            }
            set
            {
                base.SetValue(SetVirtualDesktop.AdminAddressProperty, value);
            }
        }

        /// <summary>
        /// Kept as a string so the designer can hold text or a variable reference; it is trimmed
        /// and parsed into a nullable bool only in ExtraParameterValidation.
        /// </summary>
        public static DependencyProperty MaintenanceModeProperty = DependencyProperty.Register("MaintenanceMode", typeof(string), typeof(SetVirtualDesktop));
        [LocDisplayName("PropName_SetVirtualDesktop_MaintenanceMode", typeof(SetVirtualDesktop))]
        [LocDescription("PropDesc_SetVirtualDesktop_MaintenanceMode", typeof(SetVirtualDesktop))]
        [LocCategory("OptionalParameters", typeof(SetVirtualDesktop))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]        
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]        
        public string MaintenanceMode
        {
            get
            {
                // Each read copies GlobalUtilities.BoolValues into a new array and puts it in the
                // static DropDownList.listEntries. The drop-down therefore offers the boolean
                // choices, and the last property read decides what that shared list holds.
                string[] newValues = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(newValues, 0);
                DropDownList.listEntries = newValues;                
                return ((string)(base.GetValue(SetVirtualDesktop.MaintenanceModeProperty)));
            }
            set
            {
                DependencyProperty dp = SetVirtualDesktop.MaintenanceModeProperty;
                string propertyName, enteredValue;
                // Assigning null is ignored, so this setter cannot clear a stored value.
                // Otherwise, the editor helper resolves the value, and only a result that passes
                // IsValidBooleanValue is stored. Any other value shows an error box and keeps the
                // previous value.
                if (value != null)
                {                    
                    // Handle Variables if any
                    string outValue = EditorHelper.GetStringPropertyValueWithTextEditor(
                        value, base.GetValue(dp), 
                        this, dp, out propertyName, out enteredValue);

                    // Validation
                    if (GlobalUtilities.IsValidBooleanValue(outValue))
                        base.SetValue(dp, outValue);
                    else
                        System.Windows.Forms.MessageBox.Show(string.Format("The \"" + enteredValue + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), 
                            "Invalid Property Value", 
                            System.Windows.Forms.MessageBoxButtons.OK, 
                            System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Must be paired with AssignedUserSID; ExtraParameterValidation throws if only one of the
        /// two is given.
        /// </summary>
        public static DependencyProperty AssignedUserNameProperty = DependencyProperty.Register("AssignedUserName", typeof(string), typeof(SetVirtualDesktop));
        [LocDisplayName("PropName_SetVirtualDesktop_AssignedUserName", typeof(SetVirtualDesktop))]
        [LocDescription("PropDesc_SetVirtualDesktop_AssignedUserName", typeof(SetVirtualDesktop))]
        [LocCategory("OptionalParameters", typeof(SetVirtualDesktop))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]        
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        public string AssignedUserName
        {
            get
            {
                return ((string)(base.GetValue(SetVirtualDesktop.AssignedUserNameProperty)));
            }
            set
            {
                base.SetValue(SetVirtualDesktop.AssignedUserNameProperty, value);
            }
        }


        /// <summary>
        /// Parsed into a SecurityIdentifier at run time after trimming; a blank or whitespace-only
        /// value counts as not given.
        /// </summary>
        public static DependencyProperty AssignedUserSIDProperty = DependencyProperty.Register("AssignedUserSID", typeof(string), typeof(SetVirtualDesktop));
        [LocDisplayName("PropName_SetVirtualDesktop_AssignedUserSID", typeof(SetVirtualDesktop))]
        [LocDescription("PropDesc_SetVirtualDesktop_AssignedUserSID", typeof(SetVirtualDesktop))]
        [LocCategory("OptionalParameters", typeof(SetVirtualDesktop))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]        
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        public string AssignedUserSID
        {
            get
            {
                return ((string)(base.GetValue(SetVirtualDesktop.AssignedUserSIDProperty)));
            }
            set
            {
                base.SetValue(SetVirtualDesktop.AssignedUserSIDProperty, value);
            }
        }

        /// <summary>
        /// Mandatory input: a single desktop or an array, List or Collection of them, as listed in
        /// BindTypes; ExtraParameterValidation turns whatever is bound into desktopObjs.
        /// </summary>
        public static DependencyProperty DesktopProperty = DependencyProperty.Register("Desktop", typeof(object), typeof(SetVirtualDesktop));
        [LocDisplayName("PropName_SetVirtualDesktop_Input", typeof(SetVirtualDesktop))]
        [LocDescription("PropDesc_SetVirtualDesktop_Input", typeof(SetVirtualDesktop))]
        [LocCategory("Parameters", typeof(SetVirtualDesktop))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [BindTypes(new System.Type[] { typeof(XdVirtualDesktop), typeof(XdVirtualDesktop[]), typeof(List<XdVirtualDesktop>), typeof(Collection<XdVirtualDesktop>) })]
        public object Desktop
        {
            get
            {
                return base.GetValue(SetVirtualDesktop.DesktopProperty);
            }
            set
            {
                base.SetValue(SetVirtualDesktop.DesktopProperty, value);
            }
        }


        #endregion parameters

        #region Input/Output

        /// <summary>
        /// Overridden only to attach designer attributes; it reads and writes the base Output
        /// unchanged.
        /// </summary>
        [LocCategory("ReadOnly", typeof(SetVirtualDesktop))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]        
        [ReadOnly(true)]
        [Output]
        [Browsable(true)]
        [LocDescription("PropDesc_SetVirtualDesktop_Output", typeof(SetVirtualDesktop))]
        [LocDisplayName("PropName_SetVirtualDesktop_Output", typeof(SetVirtualDesktop))]
        [ShowInWFSEditors]
        [BindTypes(new System.Type[] { typeof(XdVirtualDesktop), typeof(Collection<XdVirtualDesktop>) })]
        public override object Output
        {
            get
            {
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid, and the getter always returns null, although the setter
        /// still stores the value in the base.
        /// </summary>
        [Browsable(false)]
        public override object Input
        {
            get
            {
                return null;
            }

            set
            {
                base.Input = value;
            }
        }
        #endregion

        /// <summary>
        /// Starts empty and is refilled by ExtraParameterValidation; AddParameters sends its
        /// contents as an array.
        /// </summary>
        private List<XdVirtualDesktop> desktopObjs = new List<XdVirtualDesktop>();

        public SetVirtualDesktop()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks run in this order: Desktop first, then the connection, then the optional fields.
        /// A missing Desktop is therefore reported before a missing connection, and no desktop
        /// object is changed unless every check passes.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            // Desktop
            if (Desktop != null)
            {
                base.GetAsList<XdVirtualDesktop>(Desktop, ref desktopObjs);
                // A null list and an empty list are both rejected; for example, binding an empty
                // collection fails here with a wrong-type error.
                if (desktopObjs == null || desktopObjs.Count == 0)
                    throw new Exception(string.Format(Properties.Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, "Desktop")));
            }
            else
                throw new Exception(string.Format(Properties.Resources.ERR_MandatoryParameterNotProvided, GlobalUtilities.GetPropertyDisplayName(this, "Desktop")));

            // Connection
            object connection = GetConnectionObject();
            if (connection != null)
            {
                base.GetAs<XdAdminConnection>(connection, ref connObject);
                if (connObject == null)
                    throw new Exception(string.Format(Properties.Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, "XenDesktopConnection")));
            }
            else
                throw new Exception(Properties.Resources.ERR_NoXenDesktopConnection);

            // Null locals mean "not provided"; only the values that end up non-null are written
            // onto the desktops.
            string userName = AssignedUserName;
            SecurityIdentifier userSid = null;
            bool? maintenanceMode = null;

            // Maintenance mode
            string maintenanceValue = MaintenanceMode;
            // Whitespace-only text is treated as not provided. For example, " true " is trimmed to
            // "true" and parsed, while "   " leaves maintenanceMode null.
            if (maintenanceValue != null && maintenanceValue.Trim().Length > 0)
            {
                maintenanceValue = maintenanceValue.Trim();
                if (!GlobalUtilities.IsValidBooleanValue(maintenanceValue))
                    throw new Exception(string.Format(Properties.Resources.ERR_InvalidBooleanType, maintenanceValue, GlobalUtilities.GetPropertyDisplayName(this, "MaintenanceMode")));
                maintenanceMode = GlobalUtilities.GetBooleanValue(maintenanceValue);
            }

            // Assigned user SID
            string sidValue = AssignedUserSID;
            if (sidValue != null && sidValue.Trim().Length > 0)
            {
                sidValue = sidValue.Trim();
                // A malformed SID string makes the constructor throw; the catch replaces that
                // exception with a resource message naming the entered value and the property.
                try
                {
                    userSid = new SecurityIdentifier(sidValue);
                }
                catch
                {
                    throw new Exception(string.Format(Properties.Resources.ERR_InvalidSecurityIdentifier, sidValue, GlobalUtilities.GetPropertyDisplayName(this, "AssignedUserSID")));
                }
            }

            // User name and SID go together
            bool hasUserName = !string.IsNullOrEmpty(userName);
            // Throws when exactly one of the two is present. The user name is not trimmed, so a
            // name of only spaces counts as present and needs a SID, whereas a SID of only spaces
            // counts as absent.
            if (hasUserName != (userSid != null))
                throw new Exception(string.Format(Properties.Resources.ERR_BothOrNeitherProvided,
                    GlobalUtilities.GetPropertyDisplayName(this, "AssignedUserName"),
                    GlobalUtilities.GetPropertyDisplayName(this, "AssignedUserSID")));

            // When nothing optional was given, the desktops are left as they are and only the
            // connection and desktops go to the command.
            if (hasUserName || userSid != null || maintenanceMode.HasValue)
            {
                // Overwrites only the fields that were supplied, on every object in desktopObjs;
                // for example, if only MaintenanceMode is true, the user fields are left as they
                // were.
                foreach (XdVirtualDesktop desktop in desktopObjs)
                {
                    if (hasUserName)
                        desktop.AssignedUserName = userName;
                    if (userSid != null)
                        desktop.AssignedUserSid = userSid;
                    if (maintenanceMode.HasValue)
                        desktop.MaintenanceMode = maintenanceMode.Value;
                }
            }
        }

        protected override void AddParameters(Command cmd)
        {
            base.AddParameters(cmd);
            // The list is copied to an array here; if ExtraParameterValidation has not run, this
            // is an empty array.
            base.AddGenericParameter(cmd, "Desktop", desktopObjs.ToArray());
            // Passes the connection resolved during validation; it is null if validation was
            // skipped.
            base.AddGenericParameter(cmd, "AdminConnection", connObject);
        }
    }
}
