/*
 * Defines a LorsaLin activity for saving device configuration, whose CTXPSCmdletInfo attribute
 * names Save-LorsaLin.Config in LorsaLinPSSnapIn, together with the validator the workflow
 * designer runs on it. The validator requires a reachable ConnectToDevice activity, warns when the
 * connection is unbound and ambiguous, checks any connection binding that is set, and finally
 * defers to LocalUtilities.ValidateStopOnError. The activity adds no parameters of its own: it
 * reattaches designer metadata to the inherited Output property and gives every new instance a
 * default name.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using Obrotro.WorkflowStudio.CustomActivities;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.User;

    #region Activity Helper Classes

    // Activity Validator
    public class SaveLorsaLinConfigValidator : ActivityValidator
    {
        /// <summary>
        /// Builds a fresh collection on each call and returns it; entries use number 101 and the
        /// LorsaLinConnection property name so the designer can attach them to that property.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();
            SaveLorsaLinConfig thisActivity = obj as SaveLorsaLinConfig;

            // Anything that is not a SaveLorsaLinConfig, or an activity not yet placed under a
            // parent, yields an empty collection.
            if ((thisActivity != null) && (thisActivity.Parent != null))
            {
                // There has to be a Connect To Device activity in the workflow scope.
                if (!GlobalUtilities.DependentActivityValidates(thisActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // An error, not a warning; because the next test is an else branch, a missing
                    // connection never also produces the multiple-connection warning.
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NoConnectToDeviceActivity),
                        101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!(GlobalUtilities.BindingValidates(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                     && !(GlobalUtilities.OnlyOneDependentActivityValidates(thisActivity, "ConnectToDevice", typeof(LorsaLinActivityBase))))
                {
                    // A warning only: it needs both an unbound or invalid connection property and
                    // more than one ConnectToDevice candidate, so binding the property explicitly
                    // suppresses it.
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity,
                        GlobalUtilities.GetPropertyDisplayName(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)),
                        101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // Independent of the checks above, so an invalid binding is reported even when a
                // ConnectToDevice activity was found.
                if (!GlobalUtilities.OptionalBindingValidates(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidConnectionBinding,
                        GlobalUtilities.GetPropertyDisplayName(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)),
                        101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // The shared stop-on-error check appends to the same collection by ref, after the
                // connection checks.
                LocalUtilities.ValidateStopOnError(thisActivity, ref validationErrors);
            }

            return validationErrors;
        }
    }

    #endregion Activity Helper Classes

    #region Save LorsaLin Config (STA)

    // General Information
    [CTXPSCmdletInfo("Save-LorsaLin.Config", "LorsaLinPSSnapIn")]

    // Appearance
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = @"Resources.000_SaveLorsaLinConfig_h32bit_32.png", AssemblyType = typeof(SaveLorsaLinConfig))]
    [ToolboxBitmap(typeof(SaveLorsaLinConfig), @"Resources.000_SaveLorsaLinConfig_h32bit_16.png")]

    // Designer-Activity Bindings
    [LocDisplayName("ActivityName_SaveLorsaLinConfig", typeof(SaveLorsaLinConfig))]
    [LocDescription("ActivityDesc_SaveLorsaLinConfig", typeof(SaveLorsaLinConfig))]

    // Activity Builder 
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_NS", typeof(SaveLorsaLinConfig))]

    // Activity
    [ActivityValidator(typeof(SaveLorsaLinConfigValidator))]
    public class SaveLorsaLinConfig : LorsaLinActivityBase
    {
        // Every new instance starts with the default name set in InitializeComponent.
        public SaveLorsaLinConfig()
        {
            InitializeComponent();
        }

        #region Activity Properties

        // General Category
        [Browsable(true)]
        [Output]
        [LocDescription("PropDesc_SaveLorsaLinConfig_Output", typeof(SaveLorsaLinConfig))]
        [LocCategory("Read_Only_Output", typeof(SaveLorsaLinConfig))]
        [LocDisplayName("PropName_Output", typeof(SaveLorsaLinConfig))]
        [BindTypes(new Type[] { typeof(string) })]
        [ShowInWFSEditors]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        public override Object Output
        {
            // The override only forwards to the base property; it exists so the attributes above
            // can mark Output as read-only, bindable to string and visible in editors and
            // serialization.
            get
            {
                return (base.Output);
            }
            set
            {
                base.Output = value;
            }
        }

        #endregion Activity Properties

        // DebuggerNonUserCode makes the debugger step over this method; it only assigns the
        // default activity name.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "saveLorsaLinConfig";
        }
    } // End Activity

    #endregion Save LorsaLin Config (STA)
}
