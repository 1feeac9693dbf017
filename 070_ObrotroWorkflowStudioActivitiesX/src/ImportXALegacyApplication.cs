/*
 * Defines a workflow activity that carries the inputs for the Import-XALegacyApplication cmdlet as
 * dependency properties. Each value is kept with GetValue/SetValue on a static DependencyProperty
 * registered against this type, so it can be bound and written to workflow markup. The
 * CTXPSParameterInfo attribute on each property names the cmdlet parameter it feeds. Application
 * feeds InputObject rather than a parameter of its own name. The SkipLogOnCheck and WhatIf getters
 * load the shared boolean list into DropDownList before returning, so the property grid's
 * drop-down offers those choices.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Management.Automation;

using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Common;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;

using Obrotro.XenApp.Commands;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Workflow step that wraps the Import-XALegacyApplication cmdlet from
    /// Obrotro.XenApp.Commands. Each property marked CTXPSParameterInfo is mapped to the cmdlet
    /// parameter named in that attribute.
    /// </summary>
    [CTXPSCmdletInfo("Import-XALegacyApplication", "Obrotro.XenApp.Commands")]

    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_ImportLegacyApplication_h32bit_32.png", AssemblyType = typeof(ImportXALegacyApplication))]
    [LocDisplayName("DisplayName_ImportLegacyApplication", typeof(ImportXALegacyApplication))]
    [LocDescription("Description_ImportLegacyApplication", typeof(ImportXALegacyApplication))]
    [DesignerAttribute(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(ImportXALegacyApplication), "Resources.000_ImportLegacyApplication_h32bit_16.png")]

    [ActivityTreePath("ActivityTreePath", typeof(ImportXALegacyApplication))]
    [ActivityValidator(typeof(ImportXALegacyApplicationValidator))]

    public partial class ImportXALegacyApplication : XenAppActivityBase
    {
        /// <summary>
        /// Gives every new instance the default activity name "importLegacyApplication". The
        /// constructor calls it before anything else runs.
        /// </summary>
        [DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "importLegacyApplication";
        }

        /// <summary>
        /// Only runs InitializeComponent. All parameter values start unset in the dependency
        /// property store until the designer or markup assigns them.
        /// </summary>
        public ImportXALegacyApplication()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the Output property.
        /// </summary>
        [Browsable(false)]
        public override object Output 
        {
          // Browsable(false) hides Output in the property grid. Reads and writes still pass
          // straight to the base property, so bindings and code that use Output see the base
          // value.
          get { return base.Output; }
          set { base.Output = value; }
        }

        #region Dependency Properties
        /// <summary>
        /// The DependencyProperty field is static and shared by all instances. The value itself is
        /// stored per instance through GetValue/SetValue.
        /// </summary>
        public static DependencyProperty BrowserNameProperty = DependencyProperty.Register("BrowserName", typeof(string), typeof(ImportXALegacyApplication));

        /// <summary>
        /// A path of a legacy application that should be executed in a new browser instance or the name of that browser instance<br></br><br></br> Default Set: <br></br> <b>None</b>
        /// </summary>
        [CTXPSParameterInfo("BrowserName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParameters", typeof(ImportXALegacyApplication))]
        [Browsable(false)]
        [LocDisplayName("PropDisplayName_BrowserName", typeof(ImportXALegacyApplication))]
        [LocDescription("PropDescription_BrowserName", typeof(ImportXALegacyApplication))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string BrowserName
        {
            // The cast returns null while nothing has been set, because the property is registered
            // with type string and has no default.
            get { return ((string)(base.GetValue(BrowserNameProperty))); }
            set { base.SetValue(BrowserNameProperty, value); }
        }

        /// <summary>
        /// Holds the path of the file being imported. Unlike BrowserName it is Browsable and uses
        /// OpenFileEditor, so the user picks it from a file dialog.
        /// </summary>
        public static DependencyProperty FilePathProperty = DependencyProperty.Register("FilePath", typeof(string), typeof(ImportXALegacyApplication));

        /// <summary>
        /// A string defining the path to the application that will be imported into XenApp.<br></br><br></br> Default Set: <br></br> <b>None</b>
        /// </summary>
        [CTXPSParameterInfo("FilePath", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        [Editor(typeof(OpenFileEditor), typeof(UITypeEditor))]
        [LocCategory("PropParameters", typeof(ImportXALegacyApplication))]
        [LocDisplayName("PropDisplayName_FilePath", typeof(ImportXALegacyApplication))]
        [LocDescription("PropDescription_FilePath", typeof(ImportXALegacyApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string FilePath
        {
            get { return ((string)(base.GetValue(FilePathProperty))); }
            set { base.SetValue(FilePathProperty, value); }
        }

        /// <summary>
        /// Registered as object rather than bool so it can hold either of the two BindTypes, a
        /// Boolean or a string.
        /// </summary>
        public static DependencyProperty SkipLogOnCheckProperty = DependencyProperty.Register("SkipLogOnCheck", typeof(object), typeof(ImportXALegacyApplication));

        /// <summary>
        /// Indicates whether the application has been launched before logon whether there are issues with the application."<br></br><br></br> Default Set: <br></br> <b>None</b>
        /// </summary>
        [CTXPSParameterInfo("SkipLogOnCheck", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocCategory("PropParameters", typeof(ImportXALegacyApplication))]
        [BindTypes(new Type[] { typeof(Boolean), typeof(String) })]
        [LocDisplayName("DisplayName_SkipLogOnCheck", typeof(ImportXALegacyApplication))]
        [LocDescription("Description_SkipLogOnCheck", typeof(ImportXALegacyApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object SkipLogOnCheck
        {
            get 
            {
                // DropDownList.listEntries is a static field. Each read of this property replaces
                // the list for every DropDownList editor with the boolean values, whichever
                // property was read last.
                DropDownList.listEntries = GlobalUtilities.BoolValues;
                return base.GetValue(SkipLogOnCheckProperty); 
            }
            set 
            {
                // A null assignment is stored as false, so clearing the property turns the switch
                // off rather than leaving it unset.
                if (value != null)
                {
                    // Both branches store the value unchanged. A string such as "True" and a
                    // Boolean true are each kept in the form they arrive in.
                    if (value is String)
                    {
                      base.SetValue(SkipLogOnCheckProperty, value);
                    }
                    else
                    {
                        base.SetValue(SkipLogOnCheckProperty, value);
                    }
                }
                else
                    base.SetValue(SkipLogOnCheckProperty, false);
            }
        }

        /// <summary>
        /// Registered as string, not object, so only text is stored. The setter accepts only text
        /// that passes the boolean check.
        /// </summary>
        public static DependencyProperty WhatIfProperty = DependencyProperty.Register("WhatIf", typeof(string), typeof(ImportXALegacyApplication));

        /// <summary>
        /// Describes what would happen if you executed the command without actually executing the command.<br></br><br></br> Default Set: <br></br> <b>None</b>
        /// </summary>
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [CTXPSParameterInfo("WhatIf", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [System.ComponentModel.Description("Describes what would happen if you executed the command without actually executing the command.")]
        [System.ComponentModel.Category("Parameters")]
        [DisplayName("WhatIf")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string WhatIf
        {
            get
            {
                // Loads the same static boolean list that SkipLogOnCheck uses, so the drop-down
                // offers boolean choices for this property too.
                DropDownList.listEntries = GlobalUtilities.BoolValues;
                return ((string)(base.GetValue(WhatIfProperty)));
            }
            set
            {
                // A null assignment is ignored and leaves the previous value in place.
                if (value != null)
                {
                    DependencyProperty dp = WhatIfProperty;
                    string editorText = null;
                    string propertyName = null;
                    // EditorHelper resolves the incoming value against the value already stored
                    // and returns the text to validate. It also returns, as out parameters, the
                    // editor text and the property name used in the message below.
                    string valueSet = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dp), this, dp, out editorText, out propertyName);
                    // Only text that GlobalUtilities.IsValidBooleanValue accepts is stored.
                    if (GlobalUtilities.IsValidBooleanValue(valueSet))
                    {
                        base.SetValue(dp, valueSet);
                    }
                    else
                    {
                        // For anything else an error dialog appears during the assignment itself,
                        // and the stored value stays as it was.
                        System.Windows.Forms.MessageBox.Show("The \"" + propertyName + "\" property value of '" + value + "' is not a boolean value. Please provide a boolean value.", "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Registered as object, while BindTypes limits bindings to XAApplication.
        /// CTXPSParameterInfo maps it to the cmdlet's InputObject parameter as a PSObject.
        /// </summary>
        public static DependencyProperty ApplicationProperty = DependencyProperty.Register("Application", typeof(object), typeof(ImportXALegacyApplication));

        /// <summary>
        /// An Application object to be imported into the XenApp configuration<br></br><br></br> Default Set: <br></br> <b>None</b>
        /// </summary>
        [CTXPSParameterInfo("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObject)]
        [BindTypes(new Type[] { typeof(XAApplication) })]
        [LocCategory("PropParameters", typeof(ImportXALegacyApplication))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("DisplayName_Application", typeof(ImportXALegacyApplication))]
        [LocDescription("Description_Application", typeof(ImportXALegacyApplication))]
        [Browsable(true)]
        public object Application
        {
            // Stores the value exactly as assigned, with no type check here; only the BindTypes
            // attribute restricts what can be bound.
            get { return ((object)(base.GetValue(ImportXALegacyApplication.ApplicationProperty))); }
            set { base.SetValue(ImportXALegacyApplication.ApplicationProperty, value); }
        }
        #endregion
    }
}
