/*
 * Defines an activity that sends one service name to a statistics cmdlet and exposes a single
 * servicestats result through a read-only Output property, and also defines its validator. The
 * toolbox and designer icons come from the global LB virtual server statistics resources. The
 * validator checks only activities that have a parent and gathers every finding into one
 * collection. It checks the connection property and the stop-on-error setting, but it does not
 * check the ServiceName binding.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Management.Automation;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;


    /// <summary>
    /// Links this activity to Get-LorsaLin.NSServiceStatistics in LorsaLinPSSnapIn. It reuses the
    /// global LB virtual server statistics images for its toolbox and designer icons.
    /// </summary>
    [CTXPSCmdletInfo("Get-LorsaLin.NSServiceStatistics", "LorsaLinPSSnapIn")]
    [ToolboxBitmap(typeof(GetLorsaLinNSServiceStatistics), "Resources.000_GetLorsaLinGlobalLBVServerStatistics_h32bit_16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetLorsaLinGlobalLBVServerStatistics_h32bit_32.png", AssemblyType = typeof(GetLorsaLinNSServiceStatistics))]
    [LocDisplayName("ActivityName_GetLorsaLinNSServiceStatistics", typeof(GetLorsaLinNSServiceStatistics))]
    [LocDescription("ActivityDesc_GetLorsaLinNSServiceStatistics", typeof(GetLorsaLinNSServiceStatistics))]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Statistics", typeof(GetLorsaLinNSServiceStatistics))]
    [ActivityValidator(typeof(GetLorsaLinNSServiceStatisticsValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    public class GetLorsaLinNSServiceStatistics : LorsaLinActivityBase
    {
        // Registered as object, unlike the string name properties in the other activities, so it
        // can hold a binding; BindTypes on ServiceName limits designer binding to string.
        public static DependencyProperty ServiceNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ServiceName", typeof(object), typeof(GetLorsaLinNSServiceStatistics));

        #region Public Properties

        // Fills the cmdlet's Name parameter, typed String in its parameter info, under the
        // Parameters category.
        [LocDescription("PropDesc_GetLorsaLinNSServiceStatistics_ServiceName", typeof(GetLorsaLinNSServiceStatistics))]
        [LocCategory("Parameters", typeof(GetLorsaLinNSServiceStatistics))]
        [BindTypes(new Type[] { typeof(string) })]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("PropName_GetLorsaLinNSServiceStatistics_ServiceName", typeof(GetLorsaLinNSServiceStatistics))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public object ServiceName
        {
            get
            {
                // Returns the raw stored object, whether a string literal or a bound value, with
                // no cast.
                return base.GetValue(ServiceNameProperty);
            }
            set
            {
                // This setter does not restrict the type; only the designer's BindTypes does.
                base.SetValue(ServiceNameProperty, value);
            }
        }

        // Re-declares the base Output to attach attributes. It can be bound only to a single
        // servicestats, not an array, and is read-only in the grid.
        [LocCategory("Read_Only_Output", typeof(GetLorsaLinNSServiceStatistics))]
        [LocDisplayName("PropName_Output", typeof(GetLorsaLinNSServiceStatistics))]
        [LocDescription("PropDesc_GetLorsaLinNSServiceStatistics_Output", typeof(GetLorsaLinNSServiceStatistics))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] { typeof(servicestats) })]
        [OutputAttribute]
        [ReadOnly(true)]
        [ShowInWFSEditorsAttribute]
        public override object Output
        {
            get
            {
                // Forwards to base, which holds the cmdlet's result.
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }

        #endregion

        // Sets the default activity name through InitializeComponent.
        public GetLorsaLinNSServiceStatistics()
        {
            InitializeComponent();
        }

        // Sets the default Name, "getLorsaLinNSServiceStatistics"; the debugger steps over it.
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "getLorsaLinNSServiceStatistics";
        }

    }

    public class GetLorsaLinNSServiceStatisticsValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Created before the type check, so the method returns an empty collection even when
            // obj is not this activity.
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();
            GetLorsaLinNSServiceStatistics parentActivity = obj as GetLorsaLinNSServiceStatistics;
            // Every check below is skipped for an activity with no parent or for any other object
            // type.
            if (parentActivity != null && parentActivity.Parent != null)
            {
                // When this check fails, the else-if warning below is skipped, so only one of the
                // two connection findings can appear.
                if (!GlobalUtilities.DependentActivityValidates(parentActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    validationErrors.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(parentActivity, LorsaLinActivityBase.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(parentActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // isWarning is true. It is reported only when the connection property has no
                    // valid binding and the one-dependency check also fails.
                    validationErrors.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(parentActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Runs regardless of the branch above; an invalid connection binding is an error
                // (isWarning false) with number 101.
                if (!GlobalUtilities.OptionalBindingValidates(parentActivity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(parentActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // The helper receives the collection by ref and adds to it in place before it is
                // returned.
                LocalUtilities.ValidateStopOnError(parentActivity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
