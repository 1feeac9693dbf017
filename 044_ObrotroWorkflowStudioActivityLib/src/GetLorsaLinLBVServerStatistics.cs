/*
 * Defines an activity that sends one LB virtual server name to a statistics cmdlet and exposes the
 * cmdlet's result through a read-only Output property, and also defines the validator named in its
 * ActivityValidator attribute. The validator checks only activities that have a parent. It
 * collects every problem in one collection, so a failed check does not stop later checks. It
 * checks the name binding and then the connection property through GlobalUtilities. Last,
 * LocalUtilities adds any stop-on-error findings.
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
    /// Links this activity to Get-LorsaLin.LBVServerStatistics in LorsaLinPSSnapIn. LBVServerName
    /// fills the cmdlet's -Name parameter.
    /// </summary>
    [CTXPSCmdletInfo("Get-LorsaLin.LBVServerStatistics", "LorsaLinPSSnapIn")]
    [ToolboxBitmap(typeof(GetLorsaLinLBVServerStatistics), "Resources.000_GetLBVserverStatistics_h32bit_16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetLBVserverStatistics_h32bit_32.png", AssemblyType = typeof(GetLorsaLinLBVServerStatistics))]
    [LocDisplayName("ActivityName_GetLorsaLinLBVServerStatistics", typeof(GetLorsaLinLBVServerStatistics))]
    [LocDescription("ActivityDesc_Description_GetLorsaLinLBVServerStatistics", typeof(GetLorsaLinLBVServerStatistics))]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Statistics", typeof(GetLorsaLinLBVServerStatistics))]
    [ActivityValidator(typeof(GetLorsaLinLBVServerStatisticsValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]

    public class GetLorsaLinLBVServerStatistics : LorsaLinActivityBase
    {
        // Registered as string, so the getter's cast below holds; the value is null until set or
        // bound.
        public static DependencyProperty LBVServerNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("LBVServerName", typeof(string), typeof(GetLorsaLinLBVServerStatistics));

        #region Public Properties

        // Filled into the cmdlet's Name parameter; typed String in its parameter info.
        [LocDisplayName("PropName_GetLorsaLinLBVServerStatistics_LBVServerName", typeof(GetLorsaLinLBVServerStatistics))]
        [LocDescription("PropDesc_GetLorsaLinLBVServerStatistics_LBVServerName", typeof(GetLorsaLinLBVServerStatistics))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(GetLorsaLinLBVServerStatistics))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string LBVServerName
        {
            get
            {
                // Returns null when no name has been given.
                return ((string)(base.GetValue(LBVServerNameProperty)));
            }
            set
            {
                base.SetValue(LBVServerNameProperty, value);
            }
        }

        // Overrides Output only to attach attributes: the result is read-only in the grid, shown
        // in the output category, and can be bound as a single lbvserverstats or an array of them.
        // Both accessors forward to base, so storage is unchanged.
        [LocCategory("Read_Only_Output", typeof(GetLorsaLinLBVServerStatistics))]
        [BindTypes(new Type[] { typeof(lbvserverstats), typeof(lbvserverstats[]) })]
        [LocDisplayName("PropName_Output", typeof(GetLorsaLinLBVServerStatistics))]
        [LocDescription("PropDesc_GetLorsaLinLBVServerStatistics_Output", typeof(GetLorsaLinLBVServerStatistics))]
        [Browsable(true)]
        [OutputAttribute]
        [ReadOnly(true)]
        [ShowInWFSEditorsAttribute]
        public override object Output
        {
            get
            {
                // No change to the value; the base property holds the cmdlet result.
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }

        #endregion

        // Sets the default activity name through InitializeComponent.
        public GetLorsaLinLBVServerStatistics()
        {
            InitializeComponent();
        }

        // Sets the default Name, "getLorsaLinLBVServerStatistics"; the debugger steps over it.
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "getLorsaLinLBVServerStatistics";
        }

    }

    public class GetLorsaLinLBVServerStatisticsValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The as-cast yields null for any other object type, and the guard below then skips
            // every check.
            GetLorsaLinLBVServerStatistics parentActivity = obj as GetLorsaLinLBVServerStatistics;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();
            // With no parent, or with a different type, the method returns an empty collection, so
            // the activity reports no errors.
            if (parentActivity != null && parentActivity.Parent != null)
            {

                //Validate LBVServerName Binding
                if (!GlobalUtilities.OptionalBindingValidates(parentActivity, GetLorsaLinLBVServerStatistics.LBVServerNameProperty))
                {
                    // The isWarning argument is false, so this is an error. Every error here uses
                    // number 101 and names the property that failed.
                    validationErrors.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Properties.Resources.ERR_ServerNameInvalidBinding), 101, false, GetLorsaLinLBVServerStatistics.LBVServerNameProperty.Name));
                }

                // First connection check. The else-if below runs only when this check passes, so
                // the multiple-connection warning is never added alongside the no-connection
                // error.
                if (!GlobalUtilities.DependentActivityValidates(parentActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    validationErrors.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(parentActivity, LorsaLinActivityBase.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(parentActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // isWarning is true. This is raised only when the connection property has no
                    // valid binding and the one-dependency check fails; the message includes the
                    // property's display name.
                    validationErrors.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(parentActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Runs whatever the previous branch found, so an invalid connection binding can be
                // reported together with either of the errors above.
                if (!GlobalUtilities.OptionalBindingValidates(parentActivity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(parentActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // Passed by ref so the helper can add to this same collection before it is
                // returned.
                LocalUtilities.ValidateStopOnError(parentActivity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
