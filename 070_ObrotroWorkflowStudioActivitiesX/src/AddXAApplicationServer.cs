/*
 * Defines a workflow designer activity for the Add-XAApplicationServer cmdlet named in its
 * CTXPSCmdletInfo attribute. Each parameter is stored in a static DependencyProperty and reached
 * through a CLR wrapper. The wrapper's attributes set the localized label, the property grid
 * editor, and the parameter name and kind. Applications holds a bound XAApplication[] tagged as
 * InputObject, ServerName and BrowserName are plain strings, and WhatIf is a switch kept as
 * checked text. AddXAApplicationServerValidator reads ServerNameProperty and ApplicationsProperty
 * when the workflow is validated.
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
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;




namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// An activity wrapping the cmdlet Add-XAApplicationServer.
    /// </summary>
    [ActivityValidator(typeof(AddXAApplicationServerValidator))] //Activity Validator
    [Designer(typeof(Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner))] //Activity Designer
    [System.Drawing.ToolboxBitmap(typeof(AddXAApplicationServer), "Resources.000_AddApplicationServer_h32bit_16.png")] //Activity Toolbox Icon
    [Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner(ImageResourceName = "Resources.000_AddApplicationServer_h32bit_32.png", AssemblyType = typeof(AddXAApplicationServer))] //Activity Designer Icon
    [CTXPSCmdletInfo("Add-XAApplicationServer", "Obrotro.XenApp.Commands")]
    [LocDisplayName("AddApplicationServer_DisplayName", typeof(AddXAApplicationServer))]
    [LocDescription("AddApplicationServer_Description", typeof(AddXAApplicationServer))]
    [ActivityTreePath("ActivityTreePath", typeof(AddXAApplicationServer))]
    public class AddXAApplicationServer : XenAppActivityBase
    {
        /// <summary>
        /// Constructor, calls InitializeComponent
        /// </summary>
        public AddXAApplicationServer()
            : base()
        {
            // Sets Name to addApplicationServer, so every new instance starts with that name.
            this.InitializeComponent();
        }

        #region OptionalProperties
        /// <summary>
        /// Keys registered once per type by name and owner. The wrappers below use GetValue and
        /// SetValue with these keys, so each activity instance keeps its own values.
        /// </summary>
        public static DependencyProperty BrowserNameProperty = DependencyProperty.Register("BrowserName", typeof(System.String), typeof(AddXAApplicationServer));
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(System.String), typeof(AddXAApplicationServer));
        /// <summary>
        /// Registered as String rather than Boolean, so the stored value is the text that passed
        /// IsValidBooleanValue in the setter.
        /// </summary>
        public static DependencyProperty WhatIfProperty = DependencyProperty.Register("WhatIf", typeof(System.String), typeof(AddXAApplicationServer));
        /// <summary>
        /// Typed Object so the property can hold any assigned value or binding. The bind type is
        /// given separately by the BindTypes attribute on Applications.
        /// </summary>
        public static DependencyProperty ApplicationsProperty = DependencyProperty.Register("Applications", typeof(System.Object), typeof(AddXAApplicationServer));
        #endregion

        #region PSActivityBaseProperties
        /// <summary>
        /// Overridden only to add Browsable(false), which hides Output from the property grid.
        /// Reads and writes go straight to the base property.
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
        /// Browsable(false) keeps BrowserName out of the property grid.
        /// DesignerSerializationVisibility.Visible still lets a value set in code be serialized
        /// with the workflow.
        /// </summary>
        [LocCategory("PropParameters", typeof(AddXAApplicationServer))]
        [LocDescription("PropDescription_BrowserName", typeof(AddXAApplicationServer))]
        [LocDisplayName("PropDisplayName_BrowserName", typeof(AddXAApplicationServer))]
        [CTXPSParameterInfo("BrowserName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public String BrowserName
        {
            get
            {
                return (String)GetValue(BrowserNameProperty);
            }
            set
            {
                base.SetValue(BrowserNameProperty, value);
            }
        }

        /// <summary>
        /// Shown in the grid. The validator reports it missing when IsNullOrEmpty is true for this
        /// value and property.
        /// </summary>
        [LocCategory("PropParameters", typeof(AddXAApplicationServer))]
        [LocDescription("PropDescription_ServerName", typeof(AddXAApplicationServer))]
        [LocDisplayName("PropDisplayName_ServerName", typeof(AddXAApplicationServer))]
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
        /// Uses plain DisplayName, Description and Category instead of the localized attributes.
        /// Browsable(false) hides the switch from the grid.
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
                // Each read copies GlobalUtilities.BoolValues into a new array and assigns it to
                // the static DropDownList.listEntries. Because that field is static and shared,
                // whichever getter ran last decides what the drop-down lists.
                string[] items = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(items, 0);
                CustomActivities.Editors.DropDownList.listEntries = items;
                return (String)GetValue(WhatIfProperty);
            }
            set
            {
                // Assigning null does nothing and leaves the stored value unchanged.
                if (value != null)
                {
                    DependencyProperty propProperty = WorkflowStudio.Activities.XenAppActivityLibrary.AddXAApplicationServer.WhatIfProperty;
                    string actualPropValue;
                    string errorMessage;
                    string propertyName;
                    // The value stored now is handed to the helper together with the new text,
                    // this activity and the property key.
                    object originalValue = GetValue(propProperty);

                    // actualPropValue is the string the helper returns for the new text, and
                    // propertyName receives the name shown in the message box below.
                    actualPropValue = WorkflowStudio.CustomActivities.Editors.EditorHelper.GetStringPropertyValueWithTextEditor(value, originalValue, this, propProperty, out errorMessage, out propertyName);
                    // Only text accepted by IsValidBooleanValue is stored. Any other text shows a
                    // modal error box and returns early, so the earlier value is kept.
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
        /// The pipeline input, tagged as the InputObject parameter of kind Object, with BindTypes
        /// naming XAApplication[]. The validator checks IsBindingSet here, so a literal value
        /// assigned without a binding is still reported as missing.
        /// </summary>
        [Obrotro.WorkflowStudio.CustomActivities.Editors.BindTypes(new System.Type[] { (typeof(XAApplication[])) })]
        [CTXPSParameterInfo("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object)]
        [LocCategory("PropParameters", typeof(AddXAApplicationServer))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("PropDisplayName_Applications", typeof(AddXAApplicationServer))]
        [LocDescription("PropDescription_Applications", typeof(AddXAApplicationServer))]
        public object Applications
        {
            get
            {
                return base.GetValue(ApplicationsProperty);
            }
            set
            {
                base.SetValue(ApplicationsProperty, value);
            }
        }

        #endregion

        #region Component Designer generated code

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "addApplicationServer";
        }
        #endregion
    }
}
