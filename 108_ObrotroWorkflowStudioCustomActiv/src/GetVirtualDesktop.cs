/*
 * Wraps the Get-XdVirtualDesktop cmdlet as a workflow activity whose filters are edited in the
 * designer and whose results are offered through the read-only Output property. Registered and
 * Unregistered are switch-style string properties; both start as the FALSE resource value and
 * accept only text that passes the shared boolean check. Group and AdminAddress are free-text
 * strings. At run time ExtraParameterValidation resolves the admin connection into connObject, and
 * AddParameters then passes it as the AdminConnection argument after the base parameters, so
 * validation must run before the command is built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using Obrotro.PS.Commands;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;


namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    [CTXPSCmdletInfo("Get-XdVirtualDesktop", "XDCommands")]
    [ToolboxBitmap(typeof(GetVirtualDesktop), "Resources.000_GetVirtualDesktop_h32bit_16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetVirtualDesktop_h32bit_32.png", AssemblyType = typeof(GetVirtualDesktop))]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(GetVirtualDesktop))]
    [ActivityReferenceAssemblies(new string[] { "XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4" })]
    [LocDisplayName("ActivityName_GetVirtualDesktop", typeof(GetVirtualDesktop))]
    [LocDescription("ActivityDesc_GetVirtualDesktop", typeof(GetVirtualDesktop))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(GetVirtualDesktopValidator))]
    public class GetVirtualDesktop : XenDesktopActivityBase
    {

        public GetVirtualDesktop()
        {
            InitializeComponent();

            // Both switches start as the FALSE resource value. These assignments go through the
            // property setters, so they run the same boolean check a designer edit would.
            this.Registered = Properties.Resources.FALSE;
            this.Unregistered = Properties.Resources.FALSE;
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getVirtualDesktop";
        }

        #region Dependency Property Definitions
        public static DependencyProperty RegisteredProperty = DependencyProperty.Register("Registered", typeof(string), typeof(GetVirtualDesktop));

        [CTXPSParameterInfo("Registered", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [LocCategory("Parameters", typeof(GetVirtualDesktop))]
        [LocDefaultValue("FALSE")]
        [LocDescription("PropDesc_GetVirtualDesktop_Registered", typeof(GetVirtualDesktop))]
        [LocDisplayName("PropName_GetVirtualDesktop_Registered", typeof(GetVirtualDesktop))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string Registered
        {
            // Each read copies GlobalUtilities.BoolValues into a fresh array and installs it as
            // DropDownList.listEntries, then returns the stored string. This way the drop-down
            // editor lists the boolean choices whenever the property is read.
            get
            {
                string[] options = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(options, 0);
                DropDownList.listEntries = options;
                return (string)base.GetValue(RegisteredProperty);
            }
            set
            {
                // A null assignment is ignored and the current value is kept.
                if (value != null)
                {
                    string v;
                    string p;
                    DependencyProperty dp = RegisteredProperty;
                    // EditorHelper works from the incoming value and the currently stored one. It
                    // returns the string to store in pv and writes the property's display name to
                    // p, which the error message below uses; v is not read afterwards.
                    string pv = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dp), this, dp, out v, out p);

                    // Only values accepted by IsValidBooleanValue are stored. Anything else leaves
                    // the previous value in place and shows a modal error naming the property and
                    // the rejected input; for example, entering maybe reports that the property
                    // value of 'maybe' is not a boolean value.
                    if(GlobalUtilities.IsValidBooleanValue(pv))
                    {
                        base.SetValue(dp, pv);
                    }
                    else
                    {
                        MessageBox.Show(
                            String.Format("The \"" + p + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value),
                            "Invalid Property Value",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
            }
        }

        public static DependencyProperty UnregisteredProperty = DependencyProperty.Register("Unregistered", typeof(string), typeof(GetVirtualDesktop));

        [CTXPSParameterInfo("Unregistered", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [LocCategory("Parameters", typeof(GetVirtualDesktop))]
        [LocDefaultValue("FALSE")]
        [LocDescription("PropDesc_GetVirtualDesktop_Unregistered", typeof(GetVirtualDesktop))]
        [LocDisplayName("PropName_GetVirtualDesktop_Unregistered", typeof(GetVirtualDesktop))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string Unregistered
        {
            // Mirrors Registered: it reloads the shared DropDownList.listEntries with a fresh copy
            // of BoolValues before returning the stored string.
            get
            {
                string[] options = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(options, 0);
                DropDownList.listEntries = options;
                return (string)base.GetValue(UnregisteredProperty);
            }
            set
            {
                // Same null skip and boolean check as Registered: validated text is stored, and
                // anything else shows the error box without changing the value.
                if (value != null)
                {
                    string v;
                    string p;
                    DependencyProperty dp = UnregisteredProperty;
                    string pv = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dp), this, dp, out v, out p);

                    if(GlobalUtilities.IsValidBooleanValue(pv))
                    {
                        base.SetValue(dp, pv);
                    }
                    else
                    {
                        MessageBox.Show(
                            String.Format("The \"" + p + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value),
                            "Invalid Property Value",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
            }
        }

        // Stored as a single string but marked as a StringList parameter; the validator checks it
        // through OptionalStringValidates.
        public static DependencyProperty GroupProperty = DependencyProperty.Register("Group", typeof(string), typeof(GetVirtualDesktop));

        [CTXPSParameterInfo("Group", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        [LocCategory("OptionalParameters", typeof(GetVirtualDesktop))]
        [LocDisplayName("PropName_GetVirtualDesktop_Group", typeof(GetVirtualDesktop))]
        [LocDescription("PropDesc_GetVirtualDesktop_Group", typeof(GetVirtualDesktop))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string Group
        {
            get
            {
                return (string)base.GetValue(GroupProperty);
            }
            set
            {
                base.SetValue(GroupProperty, value);
            }
        }

        // Checked by OptionalStringValidates in the validator; nothing in this class reads it
        // directly.
        public static DependencyProperty AdminAddressProperty = DependencyProperty.Register("AdminAddress", typeof(string), typeof(GetVirtualDesktop));

        [CTXPSParameterInfo("AdminAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocCategory("OptionalParameters", typeof(GetVirtualDesktop))]
        [LocDisplayName("PropName_GetVirtualDesktop_AdminAddress", typeof(GetVirtualDesktop))]
        [LocDescription("PropDesc_GetVirtualDesktop_AdminAddress", typeof(GetVirtualDesktop))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string AdminAddress
        {
            get
            {
                return (string)base.GetValue(AdminAddressProperty);
            }
            set
            {
                base.SetValue(AdminAddressProperty, value);
            }
        }

        // Re-exposes the Output that the base class hides, as a browsable read-only value bindable
        // as one XdVirtualDesktop or a Collection of them.
        [LocCategory("ReadOnly", typeof(GetVirtualDesktop))]
        [LocDisplayName("PropName_GetVirtualDesktop_Output", typeof(GetVirtualDesktop))]
        [LocDescription("PropDesc_GetVirtualDesktop_Output", typeof(GetVirtualDesktop))]
        [Output]
        [BindTypes(new Type[] { typeof(XdVirtualDesktop), typeof(Collection<XdVirtualDesktop>) })]
        [ShowInWFSEditors]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [ReadOnly(true)]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }
        #endregion

        // Set only by ExtraParameterValidation and read by AddParameters; it is null until
        // validation has succeeded.
        private XdAdminConnection connObject;

        // No input objects are required here; only the connection is resolved. A missing
        // connection and one that is not an XdAdminConnection throw with different messages.
        protected override void ExtraParameterValidation()
        {
            object connObj = this.GetConnectionObject();
            if (connObj != null)
            {
                this.GetAs<XdAdminConnection>(connObj, ref connObject);
                if (connObject == null)
                {
                    throw new Exception(String.Format(Properties.Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, "XenDesktopConnection")));
                }
            }
            else
            {
                throw new Exception(Properties.Resources.ERR_NoXenDesktopConnection);
            }
        }

        protected override void AddParameters(Command cmd)
        {
            // Base parameters go first, then AdminConnection is appended using the connection
            // resolved during validation.
            base.AddParameters(cmd);

            this.AddGenericParameter(cmd, "AdminConnection", this.connObject);
        }
    }
}
