/*
 * Creates a new Group Policy object through the GPMC COM library (GPMGMTLib) as a workflow
 * activity, and defines the design-time validator for it. At run time Execute expands string
 * properties and requires a domain and a name. Unless duplicates are allowed, it refuses a name
 * already used in that domain. It then creates the GPO through a domain object obtained with
 * UseAnyDC, sets its display name, and publishes it as a GPOObject output. Any exception inside
 * Execute is rethrown as a plain Exception with a localized message, while the validator checks
 * GPMC and the property bindings only for an activity that has a parent.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.ComponentModel;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using WSActivity = System.Workflow.ComponentModel.Activity;
using System.ComponentModel.Design.Serialization;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Collections.ObjectModel;
using System.Resources;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

using GPMGMTLib;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// The attributes attach the designer, the toolbox and designer images, the localized texts and
    /// CreateGPOValidator to this activity; the validator runs against the design, and Execute runs
    /// in the workflow.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.CreateGPO32.png", AssemblyType = typeof(CreateGPO))]
    [ActivityValidator(typeof(CreateGPOValidator))]
    [ToolboxBitmap(typeof(CreateGPO), "Resources.CreateGPO16.png")]
    [LocDisplayName("ActivityName_CreateGPO", typeof(CreateGPO))]
    [LocDescription("ActivityDesc_CreateGPO", typeof(CreateGPO))]
    [ActivityTreePath("ActivityTreePath_GroupPolicy", typeof(CreateGPO))]
    public class CreateGPO : ActivityBase
    {
        public CreateGPO()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Domain the GPO is created in. Execute requires it to be non-empty, then passes it both
        /// to the duplicate lookup and to GetDomain.
        /// </summary>
        public static DependencyProperty GPODomainProperty = DependencyProperty.Register("GPODomain", typeof(System.String), typeof(CreateGPO));
        [LocDescription("PropDesc_GPODomain_CreateGPO", typeof(CreateGPO))]
        [LocCategory("Parameters", typeof(CreateGPO))]
        [LocDisplayName("PropName_GPODomain", typeof(CreateGPO))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string GPODomain
        {
            get
            {
                return ((string)(base.GetValue(CreateGPO.GPODomainProperty)));
            }
            set
            {
                base.SetValue(CreateGPO.GPODomainProperty, value);
            }
        }

        /// <summary>
        /// Display name given to the new GPO. It is also the key of the duplicate check, so an
        /// empty name fails before any GPMC object is made.
        /// </summary>
        public static DependencyProperty GPONameProperty = DependencyProperty.Register("GPOName", typeof(System.String), typeof(CreateGPO));
        [LocDescription("PropDesc_GPOName_CreateGPO", typeof(CreateGPO))]
        [LocCategory("Parameters", typeof(CreateGPO))]
        [LocDisplayName("PropName_GPOName", typeof(CreateGPO))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string GPOName
        {
            get
            {
                return ((string)(base.GetValue(CreateGPO.GPONameProperty)));
            }
            set
            {
                base.SetValue(CreateGPO.GPONameProperty, value);
            }
        }

        /// <summary>
        /// Typed as object with BindTypes GPOObject so later activities can bind to the created
        /// GPO. It is assigned only at the end of a successful Execute and stays unchanged if
        /// anything throws.
        /// </summary>
        public static DependencyProperty GPOObjectOutputProperty = DependencyProperty.Register("GPOObjectOutput", typeof(System.Object), typeof(CreateGPO));
        [LocDescription("PropDesc_NewGPO", typeof(CreateGPO))]
        [BindTypes(new Type[] { typeof(GPOObject) })]
        [LocCategory("Category_ReadOnlyOutput", typeof(CreateGPO))]
        [LocDisplayName("PropName_NewGPO", typeof(CreateGPO))]
        [Output]
        [ReadOnly(true)]
        public object GPOObjectOutput
        {
            get
            {
                return ((object)(base.GetValue(CreateGPO.GPOObjectOutputProperty)));
            }
            set
            {
                base.SetValue(CreateGPO.GPOObjectOutputProperty, value);
            }
        }

        /// <summary>
        /// Plain field rather than a DependencyProperty, default false. While it is false, Execute
        /// looks up existing GPOs by domain and name before creating anything.
        /// </summary>
        private bool _allowDuplicates = false;
        [LocDescription("PropDesc_AllowDuplicates", typeof(CreateGPO))]
        [LocCategory("Parameters", typeof(CreateGPO))]
        [LocDisplayName("PropName_AllowDuplicates", typeof(CreateGPO))]
        [LocDefaultValue(typeof(string), "FalseString", typeof(CreateGPO), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.EnglishOnly")]
        public bool AllowDuplicates
        {
            get { return _allowDuplicates; }
            set { _allowDuplicates = value; }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before any property is read, so every check below sees the values as left by
            // ExpandStringProperties.
            ExpandStringProperties(executionContext.Activity);
            try
            {
                // Example: with GPODomain set and GPOName empty, the ArgumentException is thrown
                // here. The catch below turns it into a plain Exception whose message is
                // ERR_SomeError formatted with this text.
                if (string.IsNullOrEmpty(this.GPODomain) || string.IsNullOrEmpty(this.GPOName))
                {
                    throw new ArgumentException(String.Format(Resources.ERR_CreateGPORequirements, Resources.PropName_GPODomain, Resources.PropName_GPOName));
                }

                if (!this.AllowDuplicates)
                {
                    // The third argument is null. A single match is enough to stop the run, and
                    // nothing has been created at that point.
                    Collection<GPMGPO> existingGPOs = GPOHelper.GetGPOList(this.GPODomain, this.GPOName, null);
                    if (existingGPOs.Count > 0)
                    {
                        throw new ArgumentException(String.Format(Resources.ERR_GPOInDomainAlreadyExists, this.GPOName, this.GPODomain));
                    }
                }

                GPMGMTLib.GPMClass gpm = new GPMClass();
                // UseAnyDC leaves the choice of domain controller to GPMC. The double cast goes
                // through object to reach the GPMDomainClass type.
                GPMDomainClass domain =
                    (GPMDomainClass)(object)gpm.GetDomain(this.GPODomain, null, gpm.GetConstants().UseAnyDC);

                // The GPO is created first and renamed on the next line. The output is assigned
                // only after both steps succeed.
                GPMGPO gpo = domain.CreateGPO();
                gpo.DisplayName = this.GPOName;
                this.GPOObjectOutput = new GPOObject(gpo);
            }
            catch (Exception ex)
            {
                // Every exception, including the ArgumentExceptions above, is flattened into a new
                // Exception. The original is not attached as InnerException, so only its message
                // and its inner exception's text survive, inside the string.
                string sErrMsg = String.Format(Resources.ERR_SomeError, ex.Message.ToString());
                if ((ex.InnerException != null) && ex.InnerException.ToString().Length > 0)
                {
                    sErrMsg += String.Format(Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString());
                }
                throw new Exception(sErrMsg);
            }

            // Reached only when no exception escaped, so the activity closes with GPOObjectOutput
            // set.
            return ActivityExecutionStatus.Closed;
        }

        private void InitializeComponent()
        {
            this.Name = "createGPO";
        }
    }

    /// <summary>
    /// Design-time checks for CreateGPO. Errors accumulate in one collection instead of stopping at
    /// the first.
    /// </summary>
    public class CreateGPOValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            CreateGPO currentActivity = obj as CreateGPO;
            ValidationErrorCollection results = new ValidationErrorCollection();
            if (currentActivity != null)
            {
                // An activity with no parent returns an empty collection and skips even the GPMC
                // check.
                if (currentActivity.Parent == null)
                {
                    return results;
                }

                // Each helper appends to results by reference, so the order of these calls fixes
                // the order in which errors appear.
                GPOHelper.ValidateGPMCInstalled(ref results);
                LocalUtilities.ValidateObjectBindings(currentActivity, CreateGPO.GPODomainProperty, currentActivity.GPODomain, ref results);
                LocalUtilities.ValidateObjectBindings(currentActivity, CreateGPO.GPONameProperty, currentActivity.GPOName, ref results);
                LocalUtilities.ValidateStopOnError(currentActivity, ref results);
            }
            return results;
        }
    }
}
