/*
 * Describes a designer activity that fetches information about a LorsaLin device feature, along
 * with the validator that checks where it is placed in a workflow. The activity adds no input
 * parameters of its own. Its class attributes tie it to the "Get-LorsaLin.Feature" cmdlet in the
 * LorsaLinPSSnapIn, and they supply its toolbox image, tree path, designer and validator. It
 * overrides Output only to attach attributes. The validator runs the base checks first, then adds
 * errors about the device connection and the stop-on-error setting.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Diagnostics;

    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro_WorkflowStudio_ActivityLibrary_LorsaLin = Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
    using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

    /// <summary>
    /// This activity retrieves information regarding a LorsaLin device feature
    /// </summary>
    [ActivityTreePathAttribute("ActivityTreePath_LorsaLin_Configuration_NS", typeof(GetLorsaLinFeature))]
    [ToolboxBitmap(typeof(GetLorsaLinFeature), "Resources.000_GetLorsaLinFeature_h32bit_16.png")]
    [CTXPSCmdletInfoAttribute("Get-LorsaLin.Feature", "LorsaLinPSSnapIn")]
    [LocDescription("ActivityDesc_GetLorsaLinFeature", typeof(GetLorsaLinFeature))]
    [ActivityReferenceAssembliesAttribute(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetLorsaLinFeature_h32bit_32.png", AssemblyType = typeof(GetLorsaLinFeature))]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActivityName_GetLorsaLinFeature", typeof(GetLorsaLinFeature))]
    [ActivityValidator(typeof(GetLorsaLinFeatureValidator))]
    public class GetLorsaLinFeature : LorsaLinActivityBase
    {
        #region Private methods

        /// <summary>
        /// Method to initialize the activity
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getLorsaLinFeature";
        }

        #endregion Private methods

        #region Constructors

        /// <summary>
        /// Constructor of the activity
        /// </summary>
        public GetLorsaLinFeature()
        {
            // The constructor's only work is to give every new instance the default Name
            // "getLorsaLinFeature" through InitializeComponent.
            InitializeComponent();
        }

        #endregion Constructors

        #region Activity output

        // The getter and setter just forward to the base class, so the value is stored where
        // LorsaLinActivityBase keeps it. The override exists to attach attributes. BindTypes lists
        // CustomNSFeature as the bindable output type, and ReadOnly stops the property grid from
        // editing it.
        [Browsable(true)]
        [ShowInWFSEditors]
        [Output]
        [BindTypes(new Type[] { typeof(CustomNSFeature) })]
        [LocCategory("Read_Only_Output", typeof(GetLorsaLinFeature))]
        [LocDescription("PropDesc_GetLorsaLinFeature_Output", typeof(GetLorsaLinFeature))]
        [LocDisplayName("PropName_Output", typeof(GetLorsaLinFeature))]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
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
        #endregion Activity output

    }

    /// <summary>
    /// Validator to validate activity when properties change.
    /// </summary>
    public class GetLorsaLinFeatureValidator : ActivityValidator
    {
        #region Protected methods

        /// <summary>
        /// Validate activity
        /// </summary>
        /// <param name="manager">The validation manager.</param>
        /// <param name="obj">The activity object.</param>
        /// <returns>The validation errors.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The base errors are collected first, and every check below appends to this same
            // collection. Nothing already reported by the base validator is lost.
            ValidationErrorCollection baseErrors = base.Validate(manager, obj);
            // The "as" cast yields null for any object that is not this activity type, which makes
            // the guard below skip all of the extra checks.
            GetLorsaLinFeature activity = obj as GetLorsaLinFeature;

            // Validation only happens for this activity type placed inside a parent. Otherwise only
            // the base validator's errors come back.
            if ((activity != null) && (activity.Parent != null))
            {
                // ConnectToDevice activity is not in fragment
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // Passing false as the third argument of ValidationError makes this a hard
                    // error rather than a warning. Error number 101 is shared by all the checks in
                    // this method.
                    baseErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // The connection property is not set and more than one ConnectToDevice
                // activity is in the fragment.
                else if (!GlobalUtilities.BindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty)
                      && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // Passing true makes this a warning, not an error. It is raised only when a
                    // ConnectToDevice activity exists but the connection property has no valid
                    // binding and the helper does not find exactly one such activity to default
                    // to.
                    baseErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // The connection property has a binding that doesn't validate
                if (!GlobalUtilities.OptionalBindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    baseErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // The stop-on-error check runs last, whatever the connection checks found, and it
                // adds to the same collection by reference.
                LocalUtilities.ValidateStopOnError(activity, ref baseErrors);
            }

            // The base validator's results come back unchanged when obj is not this type or has no
            // parent.
            return baseErrors;
        }

        #endregion Protected methods
    }
}
