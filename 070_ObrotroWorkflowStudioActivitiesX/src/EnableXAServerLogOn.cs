/*
 * Defines a workflow designer activity for the Enable-XAServerLogOn cmdlet named in its
 * CTXPSCmdletInfo attribute. Each parameter lives in a static DependencyProperty behind a CLR
 * wrapper whose attributes set the label, the editor and the parameter tagging. The target server
 * comes either from ServerName as text or from Server bound to an XAServer[] as InputObject.
 * EnableXAServerLogOnValidator requires exactly one of the two. PassThru and WhatIf are switches
 * held as strings, and their accessors share the same drop-down loading and boolean check.
 */
using System;
using System.Collections.Generic;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.XenApp.Commands;
using System.Diagnostics;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Management.Automation;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;




namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// An activity wrapping the cmdlet Enable-XAServerLogOn.
    /// </summary>
    [ActivityValidator(typeof(EnableXAServerLogOnValidator))] //Activity Validator
    [Designer(typeof(Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner))] //Activity Designer
    [System.Drawing.ToolboxBitmap(typeof(EnableXAServerLogOn), "Resources.000_EnableServerLogons_h32bit_16.png")] //Activity Toolbox Icon
    [Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner(ImageResourceName = "Resources.000_EnableServerLogons_h32bit_32.png", AssemblyType = typeof(EnableXAServerLogOn))] //Activity Designer Icon
    [CTXPSCmdletInfo("Enable-XAServerLogOn", "Obrotro.XenApp.Commands")]
    [LocDisplayName("EnableServerLogOn_DisplayName", typeof(EnableXAServerLogOn))]
    [LocDescription("EnableServerLogOn_Description", typeof(EnableXAServerLogOn))]
    [ActivityTreePath("ActivityTreePath", typeof(EnableXAServerLogOn))]
    public class EnableXAServerLogOn : XenAppActivityBase
    {
        /// <summary>
        /// Constructor, calls InitializeComponent
        /// </summary>
        public EnableXAServerLogOn()
            : base()
        {
            // Gives every new instance the name enableServerLogOn.
            this.InitializeComponent();
        }

        #region OptionalProperties
        /// <summary>
        /// Registered per owner type, so these keys are separate from same-named properties on
        /// other activities such as AddXAApplicationServer.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(System.String), typeof(EnableXAServerLogOn));
        /// <summary>
        /// Both switches are registered as String, so the value kept is text that passed
        /// IsValidBooleanValue, not a bool.
        /// </summary>
        public static DependencyProperty PassThruProperty = DependencyProperty.Register("PassThru", typeof(System.String), typeof(EnableXAServerLogOn));
        public static DependencyProperty WhatIfProperty = DependencyProperty.Register("WhatIf", typeof(System.String), typeof(EnableXAServerLogOn));
        /// <summary>
        /// Typed Object so it can hold a binding. The bind type XAServer[] is stated on the Server
        /// wrapper.
        /// </summary>
        public static DependencyProperty ServerProperty = DependencyProperty.Register("Server", typeof(System.Object), typeof(EnableXAServerLogOn));
        #endregion

        #region PSActivityBaseProperties
        /// <summary>
        /// Only hides Output from the property grid. Get and set pass straight to the base.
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

        #endregion

        #region Optional

        /// <summary>
        /// The text way to name the target server. It is visible in the grid and is checked by
        /// GlobalUtilities.StringValidates in the validator.
        /// </summary>
        [LocCategory("PropParameters", typeof(EnableXAServerLogOn))]
        [LocDescription("PropDescription_ServerName", typeof(EnableXAServerLogOn))]
        [LocDisplayName("PropDisplayName_ServerName", typeof(EnableXAServerLogOn))]
        [CTXPSParameterInfo("ServerName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public String ServerName
        {
            get
            {
                return (String)GetValue(ServerNameProperty);
            }
            set
            {
                base.SetValue(ServerNameProperty, value);
            }
        }

        /// <summary>
        /// A switch tagged for the PassThru parameter. Browsable(false) hides it from the grid,
        /// while Visible serialization still writes a set value.
        /// </summary>
        [CTXPSParameterInfo("PassThru", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]

        [DisplayName("PassThru")]
        [Description("Passes the objects processed by this cmdlet through the pipeline.")]
        [Category("Parameters")]
        [Browsable(false)]
        public String PassThru
        {
            get
            {
                // Each read refills the static DropDownList.listEntries with a fresh copy of
                // GlobalUtilities.BoolValues. The field is shared by every DropDownList property,
                // so this getter loads it before the value is read.
                string[] items = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(items, 0);
                CustomActivities.Editors.DropDownList.listEntries = items;
                return (String)GetValue(PassThruProperty);
            }
            set
            {
                // A null assignment is ignored and the old value stays.
                if (value != null)
                {
                    DependencyProperty propProperty = WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAServerLogOn.PassThruProperty;
                    string actualPropValue;
                    string errorMessage;
                    string propertyName;
                    // The current stored value is passed to the helper together with the new text,
                    // this activity and the key.
                    object originalValue = GetValue(propProperty);

                    // propertyName comes back from the helper and names the property in the error
                    // box.
                    actualPropValue = WorkflowStudio.CustomActivities.Editors.EditorHelper.GetStringPropertyValueWithTextEditor(value, originalValue, this, propProperty, out errorMessage, out propertyName);
                    // Text rejected by IsValidBooleanValue raises a modal message box and returns
                    // without storing anything, so the previous value remains.
                    if (!WorkflowStudio.Common.GlobalUtilities.IsValidBooleanValue(actualPropValue))
                    {
                        System.Windows.Forms.MessageBox.Show(String.Format("The \"" + propertyName + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }

                    SetValue(propProperty, actualPropValue);
                }
            }
        }

        /// <summary>
        /// Same switch handling as PassThru, with plain attributes and hidden from the grid.
        /// </summary>
        [DisplayName("WhatIf")]
        [Description("Describes what would happen if you executed the command without actually executing the command.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Parameters")]
        [CTXPSParameterInfo("WhatIf", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public String WhatIf
        {
            get
            {
                // Loads the same shared boolean list into the static drop-down entries before
                // returning the value.
                string[] items = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(items, 0);
                CustomActivities.Editors.DropDownList.listEntries = items;
                return (String)GetValue(WhatIfProperty);
            }
            set
            {
                // Same sequence as PassThru: null is ignored, text goes through the helper, and
                // anything failing IsValidBooleanValue shows an error and is not stored.
                if (value != null)
                {
                    DependencyProperty propProperty = WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAServerLogOn.WhatIfProperty;
                    string actualPropValue;
                    string errorMessage;
                    string propertyName;
                    object originalValue = GetValue(propProperty);

                    actualPropValue = WorkflowStudio.CustomActivities.Editors.EditorHelper.GetStringPropertyValueWithTextEditor(value, originalValue, this, propProperty, out errorMessage, out propertyName);
                    if (!WorkflowStudio.Common.GlobalUtilities.IsValidBooleanValue(actualPropValue))
                    {
                        System.Windows.Forms.MessageBox.Show(String.Format("The \"" + propertyName + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    SetValue(propProperty, actualPropValue);
                }
            }
        }

        /// <summary>
        /// The pipeline way to name the target server, tagged as InputObject with BindTypes naming
        /// XAServer[]. Only a binding counts for the validator, because it tests IsBindingSet
        /// rather than the value.
        /// </summary>
        [Obrotro.WorkflowStudio.CustomActivities.Editors.BindTypes(new System.Type[] { (typeof(XAServer[])) })]
        [CTXPSParameterInfo("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object)]
        [LocCategory("PropParameters", typeof(EnableXAServerLogOn))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("PropDisplayName_Server", typeof(EnableXAServerLogOn))]
        [LocDescription("PropDescriptionName_Server", typeof(EnableXAServerLogOn))]
        public object Server
        {
            get
            {
                return base.GetValue(ServerProperty);
            }
            set
            {
                base.SetValue(ServerProperty, value);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Only assigns the default Name and is called once from the constructor.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "enableServerLogOn";
        }
        #endregion
    }
}
