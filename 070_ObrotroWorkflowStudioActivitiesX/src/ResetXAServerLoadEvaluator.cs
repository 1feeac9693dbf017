/*
 * Defines a workflow activity linked through CTXPSCmdletInfo to the Reset-XAServerLoadEvaluator
 * cmdlet. Its parameters are exposed as dependency properties that the designer edits and
 * serializes. Each one pairs a CLR wrapper with a static DependencyProperty registered against
 * this type, and CTXPSParameterInfo names the cmdlet parameter and its kind. The PassThru and
 * WhatIf wrappers fill a shared drop-down list in their getters and, in their setters, keep only
 * values GlobalUtilities accepts as booleans. ResetXAServerLoadEvaluatorValidator requires Servers
 * to be bound.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.XenApp.Commands;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;


namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// These attributes supply the activity's localized name and description, its toolbox and
    /// designer images, the validator run against it and its place in the activity tree. The cmdlet
    /// attribute carries the command name and a second string.
    /// </summary>
    [CTXPSCmdletInfo("Reset-XAServerLoadEvaluator", "Obrotro.XenApp.Commands")]
    [LocDisplayName("ActResetServerLoadEvaluator", typeof(ResetXAServerLoadEvaluator))]
    [LocDescription("ActResetServerLoadEvaluator", typeof(ResetXAServerLoadEvaluator))]
    [ToolboxBitmap(typeof(ResetXAServerLoadEvaluator), "Resources.000_DetachServer_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_DetachServer_h32bit_32.png", AssemblyType = typeof(ResetXAServerLoadEvaluator))]
    [ActivityValidator(typeof(ResetXAServerLoadEvaluatorValidator))]
    [ActivityTreePath("ActivityTreePath", typeof(ResetXAServerLoadEvaluator))]
    public class ResetXAServerLoadEvaluator : XenAppActivityBase
    {
        /// <summary>
        /// Gives each new instance the name "resetServerLoadEvaluator"; the constructor runs it.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "resetServerLoadEvaluator";
        }

        public ResetXAServerLoadEvaluator()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Overridden only to hide Output from the property grid; get and set pass straight through
        /// to the base class.
        /// </summary>
        [Browsable(false)]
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
        /// Registered and serialized but hidden from the property grid, so it is set from code or
        /// markup rather than the grid. It maps to the ServerName cmdlet parameter as a string.
        /// </summary>
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Parameters")]
        [CTXPSParameterInfo("ServerName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [DisplayName(@"ServerName")]
        [Description("Specifies the names of the servers.")]
        public string ServerName
        {
            get
            {
                return ( (string) (base.GetValue(ServerNameProperty)));
            }
            set
            {
                base.SetValue(ServerNameProperty, value);
            }
        }
        /// <summary>
        /// Registered with ResetXAServerLoadEvaluator as owner. The wrapper above reads and writes
        /// the value only through this field, so the two must stay paired.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(string), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.ResetXAServerLoadEvaluator));


        /// <summary>
        /// The only string parameter shown in the grid; its category, label and description come
        /// from localized resources.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParameters", typeof(ResetXAServerLoadEvaluator))]
        [LocDescription("PropDescription_BrowserName", typeof(ResetXAServerLoadEvaluator))]
        [CTXPSParameterInfo("BrowserName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropDisplayName_BrowserName", typeof(ResetXAServerLoadEvaluator))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string BrowserName
        {
            get
            {
                return ( (string) (base.GetValue(BrowserNameProperty)));
            }
            set
            {
                base.SetValue(BrowserNameProperty, value);
            }
        }
        public static DependencyProperty BrowserNameProperty = DependencyProperty.Register("BrowserName", typeof(string), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.ResetXAServerLoadEvaluator));


        /// <summary>
        /// Hidden from the grid but serialized, and mapped as a switch parameter. Its value is kept
        /// as a string, not a bool.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Parameters")]
        [DisplayName("PassThru")]
        [CTXPSParameterInfo("PassThru", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [Description("Passes the objects processed by this cmdlet through the pipeline.")]
        public string PassThru
        {
            get
            {
                // Each read copies GlobalUtilities.BoolValues into the static
                // DropDownList.listEntries, so the drop-down editor offers the boolean choices.
                // Because that list is shared, the last getter to run decides what any
                // DropDownList shows.
                string[] listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
                DropDownList.listEntries = listEntries;
                
                return ( (string) (base.GetValue(PassThruProperty)));
            }
            set
            {
                // Assigning null is ignored and the stored value stays. Otherwise
                // EditorHelper.GetStringPropertyValueWithTextEditor produces both the value to
                // store and the display name used in messages.
                if (value != null)
                {
                    DependencyProperty dp = PassThruProperty;
                    string errorString = null, displayname = null;
                    string newValue = EditorHelper.GetStringPropertyValueWithTextEditor(
                            value, base.GetValue(dp), this, dp, out errorString, out displayname);

                    // An invalid value is not stored and no exception is thrown. Instead, a
                    // message box names the property and shows the value as passed in, not
                    // newValue.
                    if (GlobalUtilities.IsValidBooleanValue(newValue))
                        base.SetValue(dp, newValue);
                    else
                        System.Windows.Forms.MessageBox.Show(String.Format(
                             "The " + "\"" + displayname + "\"" + " property value of '{0}' is not a boolean value. Please provide a boolean value.", value), 
                                 "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }
        public static DependencyProperty PassThruProperty = DependencyProperty.Register("PassThru", typeof(string), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.ResetXAServerLoadEvaluator));


        /// <summary>
        /// Follows the same pattern as PassThru: hidden, serialized, mapped as a switch parameter
        /// and edited with the drop-down.
        /// </summary>
        [Category("Parameters")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Describes what would happen if you executed the command without actually executing the command.")]
        [DisplayName("WhatIf")]
        [CTXPSParameterInfo("WhatIf", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        public string WhatIf
        {
            get
            {
                string[] listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
                // Refreshes the shared drop-down entries on every read, as PassThru does.
                DropDownList.listEntries = listEntries;
                
                return ( (string) (base.GetValue(WhatIfProperty)));
            }
            set
            {
                if (value != null)
                {
                    DependencyProperty dp = WhatIfProperty;
                    string errorString = null, displayname = null;
                    string newValue = EditorHelper.GetStringPropertyValueWithTextEditor(
                            value, base.GetValue(dp), this, dp, out errorString, out displayname);

                    // Same rule as PassThru: a non-boolean value is rejected with a message box
                    // and the old value is kept.
                    if (GlobalUtilities.IsValidBooleanValue(newValue))
                        base.SetValue(dp, newValue);
                    else
                        System.Windows.Forms.MessageBox.Show(String.Format(
                             "The " + "\"" + displayname + "\"" + " property value of '{0}' is not a boolean value. Please provide a boolean value.", value), 
                                 "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }
        public static DependencyProperty WhatIfProperty = DependencyProperty.Register("WhatIf", typeof(string), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.ResetXAServerLoadEvaluator));


        /// <summary>
        /// Typed as object so it can hold a binding; BindTypes names XAServer[] as the type to
        /// bind. It is passed to the cmdlet as InputObject.
        /// </summary>
        [BindTypes(typeof(XAServer[]))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("PropParameters", typeof(ResetXAServerLoadEvaluator))]
        [LocDescription("PropRemoveServers_Servers_Desc", typeof(ResetXAServerLoadEvaluator))]
        [LocDisplayName("PropDisplayName_Servers", typeof(ResetXAServerLoadEvaluator))]
        [CTXPSParameterInfo("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object)]
        public object Servers
        {
            get
            {
                return base.GetValue(ServersProperty);
            }
            set
            {
                this.SetValue(ServersProperty, value);
            }
        }
        /// <summary>
        /// The validator checks IsBindingSet on this property, so a literal value stored here still
        /// fails validation.
        /// </summary>
        public static DependencyProperty ServersProperty = DependencyProperty.Register("Servers", typeof(object), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.ResetXAServerLoadEvaluator));
    }
}
