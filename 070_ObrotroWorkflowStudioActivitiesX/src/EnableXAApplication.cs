/*
 * Describes a workflow activity for the Enable-XAApplication cmdlet, which the class attributes
 * name together with its module. Each parameter is stored in a dependency property registered on
 * this class, and the accessors read and write it through base.GetValue and SetValue. Applications
 * is the only parameter shown in the property grid, and its attributes map it to the cmdlet's
 * InputObject. BrowserName, PassThru and WhatIf are hidden but still serialized. The two switches
 * are held as strings: their getters refill the shared DropDownList with the boolean choices, and
 * their setters store only text that passes GlobalUtilities' boolean test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System.Management.Automation;

using Obrotro.XenApp.Commands;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Display name, description and tree path are resource keys resolved against this type. The
    /// validator attribute attaches EnableXAApplicationValidator to the activity, and the two image
    /// names select the toolbox and designer icons embedded in the assembly.
    /// </summary>
    [Obrotro.WorkflowStudio.Common.LocDisplayName("EnableApplication_DisplayName", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication))]
    [Obrotro.WorkflowStudio.Common.LocDescription("EnableApplication_Description", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication))]
    [Obrotro.WorkflowStudio.Common.ActivityTreePath("ActivityTreePath", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(EnableXAApplicationValidator))]
    [ToolboxBitmap(typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication), "Resources.000_EnableApplication_h32bit_16.png")]
    [CTXPSCmdletInfoAttribute("Enable-XAApplication", "Obrotro.XenApp.Commands")]
    [BaseActivityDesigner(ImageResourceName="Resources.000_EnableApplication_h32bit_32.png", AssemblyType=typeof(EnableXAApplication))]
    public class EnableXAApplication : XenAppActivityBase
    {
        #region Activity Properties

        /// <summary>
        /// Static key through which the BrowserName accessors read and write this activity's stored
        /// value.
        /// </summary>
        public static DependencyProperty BrowserNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("BrowserName", typeof(System.String), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication));

        /// <summary>
        /// Hidden from the grid but kept in serialization, and mapped to the cmdlet's BrowserName
        /// string parameter. Unlike the switches below, its setter stores any value, null included,
        /// without checking it.
        /// </summary>
        [Browsable(false)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("BrowserName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocCategory("PropParameters", typeof(EnableXAApplication))]
        [LocDescription("PropDescription_BrowserName", typeof(EnableXAApplication))]
        [LocDisplayName("PropDisplayName_BrowserName", typeof(EnableXAApplication))]
        public System.String BrowserName
        {
            get
            {
                return ((System.String)(base.GetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication.BrowserNameProperty)));
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication.BrowserNameProperty, value);
            }
        }
        /// <summary>
        /// PassThru is registered as a string, not a bool, so it holds the text picked in the
        /// drop-down editor; the setter decides which text is accepted.
        /// </summary>
        public static DependencyProperty PassThruProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PassThru", typeof(System.String), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication));

        [Browsable(false)]
        [Description("Passes the objects processed by this cmdlet through the pipeline.")]
        [Category("Parameters")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("PassThru", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DisplayName("PassThru")]
        public System.String PassThru
        {
            get
            {
                // Each read rebuilds the drop-down choices. BoolValues is copied into a new array
                // of the same length, and that array is placed in the static
                // DropDownList.listEntries, which every property using that editor shares. The
                // list the editor shows is therefore whatever the last such getter put there. The
                // stored string is then returned unchanged, or null if nothing was set.
                string[] listEntries = new string[Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.GetLength(0)];
                Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
                DropDownList.listEntries = listEntries;
                return ((System.String)(base.GetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication.PassThruProperty)));
            }
            set
            {
                // get metadata needed to validate input
                string error_property_name, tmpErrorPropName;
                DependencyProperty error_dependency_property;

                // A null value is ignored, and the stored text stays as it was.
                if (value != null)
                {
                    error_dependency_property = PassThruProperty;
                    // The helper receives the incoming value and the currently stored one. It
                    // returns the text to check and gives back the property name used in the
                    // message. The second out name is not used.
                    string eval = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(error_dependency_property), this, error_dependency_property, out error_property_name, out tmpErrorPropName);
                    // Only text that passes the boolean test is stored, and it is the helper's
                    // returned text that is saved, not the raw value. On failure a message box
                    // quotes the raw value and the earlier setting is kept.
                    if (GlobalUtilities.IsValidBooleanValue(eval))
                        base.SetValue(error_dependency_property, eval);
                    else
                        System.Windows.Forms.MessageBox.Show(String.Format("The \"" + error_property_name + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
             }
        }
        /// <summary>
        /// WhatIf follows the same string-switch pattern as PassThru, with its own registered key.
        /// </summary>
        public static DependencyProperty WhatIfProperty = System.Workflow.ComponentModel.DependencyProperty.Register("WhatIf", typeof(System.String), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication));

        [Browsable(false)]
        [Description("Describes what would happen if you executed the command without actually executing the command.")]
        [Category("Parameters")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("WhatIf", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DisplayName("WhatIf")]
        public System.String WhatIf
        {
            get
            {
                // Loads the shared drop-down list with a fresh copy of the boolean choices on
                // every read, as PassThru's getter does.
                string[] listEntries = new string[Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.GetLength(0)];
                Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
                DropDownList.listEntries = listEntries;
                return ((System.String)(base.GetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication.WhatIfProperty)));
            }
            set
            {
                // get metadata needed to validate input
                string error_property_name, tmpErrorPropName;
                DependencyProperty error_dependency_property;

                if (value != null)
                {
                    error_dependency_property = WhatIfProperty;
                    // Same check as PassThru: the helper's text is stored only if it is boolean,
                    // and otherwise the raw value is reported in a message box.
                    string eval = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(error_dependency_property), this, error_dependency_property, out error_property_name, out tmpErrorPropName);
                    if (GlobalUtilities.IsValidBooleanValue(eval))
                        base.SetValue(error_dependency_property, eval);
                    else
                        System.Windows.Forms.MessageBox.Show(String.Format("The \"" + error_property_name + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
             }
        }
        /// <summary>
        /// Registered as object and, through its attributes, sent to the cmdlet's InputObject as a
        /// PowerShell object array, with XAApplication[] listed as the type it can bind to.
        /// </summary>
        public static DependencyProperty ApplicationsProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Applications", typeof(System.Object), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication));
        [LocDisplayName("PropDisplayName_Applications", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication))]
        [LocDescription("PropDescription_Applications", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication))]
        [LocCategory("PropParameters", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObjectArray)]
        [BindTypes(new Type[] {typeof(Obrotro.XenApp.Commands.XAApplication[])})]
        public System.Object Applications
        {
            get
            {
                return ((System.Object)(base.GetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication.ApplicationsProperty)));
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.EnableXAApplication.ApplicationsProperty, value);
            }
        }

        /// <summary>
        /// Overridden only to hide Output from the property grid; reads and writes go straight to
        /// the base class.
        /// </summary>
        [Browsable(false)]
        public override System.Object Output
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
        #region Constructor

        /// <summary>
        /// Sets the default activity name through InitializeComponent.
        /// </summary>
        public EnableXAApplication()
        {
            this.InitializeComponent();
        }
        #endregion

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            base.Name = "enableApplication";
        }
    }
}
