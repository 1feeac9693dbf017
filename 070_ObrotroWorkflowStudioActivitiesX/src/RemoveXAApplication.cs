/*
 * Defines a workflow activity tied, through its CTXPSCmdletInfo attribute, to the
 * Remove-XAApplication cmdlet, with each cmdlet parameter held as a workflow dependency property
 * and tagged with CTXPSParameterInfo. BrowserName and Applications store whatever value they are
 * given, while the PassThru and WhatIf switches are strings that must pass a boolean check before
 * they are stored. Before returning, the getters of those two switches fill the shared
 * DropDownList with the boolean choices, so their editor offers those choices. The validator type
 * shown here adds no rules of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Xml.Serialization;

using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

using System.Management.Automation;
using Obrotro.XenApp.Commands;

using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Class for the Remove-XAApplication activity.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(RemoveXAApplication), "Resources.005_delete_app_h32bit_16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.005_delete_app_h32bit_32.png", AssemblyType = typeof(RemoveXAApplication))]
    [CTXPSCmdletInfo("Remove-XAApplication", "Obrotro.XenApp.Commands")]
    [LocDisplayName("ActRemoveApplication", typeof(RemoveXAApplication))]
    [LocDescription("ActRemoveApplication_Desc", typeof(RemoveXAApplication))]
    [ActivityValidator(typeof(RemoveXAApplicationValidator))]
	[Obrotro.WorkflowStudio.Common.ActivityTreePath("ActivityTreePath", typeof(RemoveXAApplication))]
    public class RemoveXAApplication : XenAppActivityBase
    {
        /// <summary>
        /// Gives each new activity its default name. It is called only from the constructor.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "removeApplication";
        }

        /// <summary>
        /// Activity constructor
        /// </summary>
        public RemoveXAApplication()
        {
            // Without this call, a new activity would not get the "removeApplication" name.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the value of the Output dependency property.
        /// </summary>
        /// <value>The activity output.</value>
        [Browsable(false)]
        public override object Output
        {
            // Output only forwards to the base property. The override exists to carry
            // Browsable(false), which hides the output from the property grid.
            set { base.Output = value; }
            get { return base.Output; }
        }

        /// <summary>
        /// Gets or sets the value of the BrowserName dependency property.
        /// </summary>
        /// <value>Type: System.String; Value not required.</value>
        public static DependencyProperty BrowserNameProperty = DependencyProperty.Register("BrowserName", typeof(string), typeof(RemoveXAApplication));

        /// <summary>
        /// Browsable(false) hides BrowserName from the property grid, but
        /// DesignerSerializationVisibility.Visible keeps it in the serialized workflow. The String
        /// attribute type marks it as a plain text parameter, not a switch.
        /// </summary>
        [CTXPSParameterInfo("BrowserName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Browsable(false)]
        [LocDisplayName("PropDisplayName_BrowserName", typeof(RemoveXAApplication))]
        [LocDescription("PropDescription_BrowserName", typeof(RemoveXAApplication))]
        [LocCategory("PropParameters", typeof(RemoveXAApplication))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string BrowserName
        {
            // The value is kept in the dependency property store and not in a field, so workflow
            // binding and serialization go through BrowserNameProperty.
            get { return ((string)(base.GetValue(RemoveXAApplication.BrowserNameProperty))); }
            set { base.SetValue(RemoveXAApplication.BrowserNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the PassThru dependency property.
        /// </summary>
        /// <value>Type: System.String; Value not required.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("PassThru", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DisplayName("PassThru")]
        [Description("Passes the objects processed by this cmdlet through the pipeline.")]
        [Category("Parameters")]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public string PassThru
        {
            get
            {
                // GetLength(0) sizes the new array to the first dimension of BoolValues, so the
                // CopyTo on the next line fills the whole array.
                string[] entries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                // The drop-down gets its own copy, so the editor never holds the BoolValues array
                // itself.
                GlobalUtilities.BoolValues.CopyTo(entries, 0);
                // listEntries is a static field shared by every DropDownList editor. Each getter
                // therefore resets it right before the editor reads it, and WhatIf does the same.
                DropDownList.listEntries = entries;

                return ((string)(base.GetValue(RemoveXAApplication.PassThruProperty)));
            }
            set
            {
                // A null value is ignored, so assigning null keeps the previously stored switch
                // value and does not clear it.
                if (value != null)
                {
                    DependencyProperty prop = PassThruProperty;
                    string myPropertyName = null;
                    string myReferenceName = null;

                    // EditorHelper receives the raw input and the currently stored value. It
                    // returns the string that gets validated, and it fills myReferenceName, which
                    // is used in the error message below.
                    string propVal = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop), this, prop, out myPropertyName, out myReferenceName);

                    // Only a resolved string that IsValidBooleanValue accepts reaches the property
                    // store.
                    if (GlobalUtilities.IsValidBooleanValue(propVal))
                    {
                        base.SetValue(prop, propVal);
                    }
                    else
                    {
                        // A rejected value is not stored and the old value stays in place. The
                        // modal box shows the raw input, not the resolved string, so the user sees
                        // exactly what was typed.
                        System.Windows.Forms.MessageBox.Show(String.Format("The \"" + myReferenceName + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the WhatIf dependency property.
        /// </summary>
        /// <value>Type: System.String; Value not required.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("WhatIf", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [Description("Describes what would happen if you executed the command without actually executing the command.")]
        [Category("Parameters")]
        [DisplayName("WhatIf")]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public string WhatIf
        {
            // Works the same way as the PassThru getter: it loads the boolean choices into the
            // shared drop-down and then returns the stored string.
            get
            {
                string[] entries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(entries, 0);
                DropDownList.listEntries = entries;

                return ((string)(base.GetValue(RemoveXAApplication.WhatIfProperty)));
            }
            // Follows the same rules as the PassThru setter: null is ignored, the resolved value
            // is checked as a boolean, and on failure an error box appears and nothing is stored.
            set
            {
                if (value != null)
                {
                    DependencyProperty prop = WhatIfProperty;
                    string myPropertyName = null;
                    string myReferenceName = null;

                    string propVal = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop), this, prop, out myPropertyName, out myReferenceName);

                    if (GlobalUtilities.IsValidBooleanValue(propVal))
                    {
                        base.SetValue(prop, propVal);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(String.Format("The \"" + myReferenceName + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// PassThru property
        /// </summary>
        public static DependencyProperty PassThruProperty = DependencyProperty.Register("PassThru", typeof(string), typeof(RemoveXAApplication));
        /// <summary>
        /// WhatIf property
        /// </summary>
        public static DependencyProperty WhatIfProperty = DependencyProperty.Register("WhatIf", typeof(string), typeof(RemoveXAApplication));

        /// <summary>
        /// Gets or sets the value of the Application dependency property.
        /// </summary>
        /// <value>Type: Object; Value not required.</value>
        public static DependencyProperty ApplicationsProperty = DependencyProperty.Register("Applications", typeof(object), typeof(RemoveXAApplication));

        /// <summary>
        /// The property is named Applications but is tagged with the cmdlet parameter name
        /// InputObject, as an object array. Unlike the switches, it is visible in the grid and
        /// lists XAApplication[] as its bindable type.
        /// </summary>
        [CTXPSParameterInfo("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObjectArray)]
        [Browsable(true)]
        [LocDisplayName("PropDisplayName_Applications", typeof(RemoveXAApplication))]
        [LocDescription("PropDescription_Applications", typeof(RemoveXAApplication))]
        [LocCategory("PropParameters", typeof(RemoveXAApplication))]
        [BindTypes(new Type[] { typeof(Obrotro.XenApp.Commands.XAApplication[]) })]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object Applications
        {
            // The declared type is object, so the property can hold a bound value from another
            // activity as well as an array.
            get { return ((object)(base.GetValue(RemoveXAApplication.ApplicationsProperty))); }
            set { base.SetValue(RemoveXAApplication.ApplicationsProperty, value); }
        }
    }
    #region Activity's Validator class
    /// <summary>
    /// Implements the validator for remove-XAApplication activity.
    /// </summary>
    public partial class RemoveXAApplicationValidator : ActivityValidator
    { }
    #endregion 
}
