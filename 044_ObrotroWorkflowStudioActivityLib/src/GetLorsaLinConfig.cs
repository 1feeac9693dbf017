using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Retrieve the configuration parameters for the LorsaLin box.
    /// </summary>
    [CTXPSCmdletInfo("Get-LorsaLin.Config",
        "LorsaLinPSSnapIn")]
    [LocDescription("ActivityDesc_GetLorsaLinConfig", typeof(GetLorsaLinConfig))]
    [LocDisplayName("ActivityName_GetLorsaLinConfig", typeof(GetLorsaLinConfig))]
    [ActivityValidator(typeof(GetLorsaLinConfigValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(GetLorsaLinConfig), "Resources.000_GetLorsaLinConfig_h32bit_16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetLorsaLinConfig_h32bit_32.png", AssemblyType = typeof(GetLorsaLinConfig))]
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_NS", typeof(GetLorsaLinConfig))]
    public class GetLorsaLinConfig : LorsaLinActivityBase
    {
        #region DesignerProperties

        /// <summary>
        /// Returns the specific properties corresponding to the LorsaLin device.
        /// </summary>
        [LocCategory("Read_Only_Output", typeof(GetLorsaLinConfig))]
        [LocDisplayName("PropName_Output", typeof(GetLorsaLinConfig))]
        [LocDescription("PropDesc_GetLorsaLinConfig_Output", typeof(GetLorsaLinConfig))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [ReadOnly(true)]
        [Output]
        [ShowInWFSEditors]
        [BindTypes(new Type[] {typeof(nsconfig)})]
        public override object Output
        {
            // Output is overridden to declare nsconfig as its only bind type and to mark it
            // read-only. Storage stays in the base class.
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

        public GetLorsaLinConfig()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getLorsaLinConfig";
        }
    }

    #region Validator

    /// <summary>
    /// The validator class for GetLorsaLinConfig activity
    /// </summary>
    /// <remarks>
    /// This validator validates that:
    /// * the connection to the device is configured correctly
    /// * the StopOnError configuration is valid
    /// </remarks>
    public class GetLorsaLinConfigValidator : ActivityValidator
    {
        #region ActivityValidator implementation

        /// <summary>
        /// This function validates that the activity has been properly configured; required properties are provided and valid values are used.
        /// </summary>
        /// <param name="manager">validation manager</param>
        /// <param name="obj">activity to be verified</param>
        /// <returns></returns>
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            // The collection is created before the cast, so a null or foreign object still gets an
            // empty collection back.
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // Cast the object into the correct type so that we can extract the parameter values
            GetLorsaLinConfig rslTypedObj = obj as GetLorsaLinConfig;
            // An activity outside a parent, or an object of another type, gets no checks.
            if ((rslTypedObj != null) && (rslTypedObj.Parent != null))
            {

                //Validate LorsaLinConnection Business rules
                if (!GlobalUtilities.DependentActivityValidates(rslTypedObj, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // When no ConnectToDevice activity is available, the count check in the else
                    // branch is skipped.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty) &&
                    (!GlobalUtilities.OnlyOneDependentActivityValidates(rslTypedObj, "ConnectToDevice", typeof(LorsaLinActivityBase))))
                {
                    // The third argument is true, so multiple connection activities produce a
                    // warning. This happens only when the connection property is not validly
                    // bound.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                //*** end LorsaLinConnection rules block

                //Ensure that the connection property is bound correctly if it is bound
                if (!GlobalUtilities.OptionalBindingValidates(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    // This check runs independently of the block above, so it can add a second
                    // message for the same property.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Validate the StopOnError property
                LocalUtilities.ValidateStopOnError(rslTypedObj, ref errors);

            }

            // The caller receives every problem at once. An empty collection means the activity
            // passed.
            return errors;
        }
        #endregion
    }

    #endregion
}
