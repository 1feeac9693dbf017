using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

using System.Management.Automation;
using Obrotro.XenApp.Commands;

using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary {
    /// <summary>
    /// Implements a custom GetFarm activity
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("GetFarm_DisplayName", typeof(GetXAFarm))]
	[LocDescription("GetFarm_Description", typeof(GetXAFarm))]
	[BaseActivityDesigner(ImageResourceName = "Resources.000_MOM_FMS_h32bit_32.png", AssemblyType = typeof(GetXAFarm))]
	[System.Drawing.ToolboxBitmap(typeof(GetXAFarm), "Resources.000_MOM_FMS_h32bit_16.png")]
	[ActivityValidator(typeof(GetXAFarmValidator))]
	[CTXPSCmdletInfo("Get-XAFarm", "Obrotro.XenApp.Commands")]
	[Obrotro.WorkflowStudio.Common.ActivityTreePath("ActivityTreePath", typeof(GetXAFarm))]
    public class GetXAFarm : XenAppActivityBase {

		/// <summary>
		/// Gives the activity its default name "getFarm" for new instances.
		/// </summary>
		public GetXAFarm() {
			this.InitializeComponent();
		}
  		#region Output

		/// <summary>
		/// Overridden only to attach designer metadata: the output is read-only in the property
		/// grid and can be bound only as an XAFarm.
		/// </summary>
		[Output()]  
		[LocDescription("PropOutput_GetFarm", typeof(GetXAFarm))]
		[Browsable(true)]
		[ReadOnly(true)]
		[BindTypes(new Type[]{typeof(Obrotro.XenApp.Commands.XAFarm)})]
        [ShowInWFSEditors]
		public override object Output
		{
			set	{ base.Output = value; }
			get	{ return base.Output;  }
		}

		#endregion

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getFarm";
        }
	}
    #region Activity's Validator class
    /// <summary>
    /// Implements the validator for GetFarm activity.
    /// </summary>
    public class GetXAFarmValidator : ActivityValidator
    {
        /// <summary>
        /// Implements the Validate method which performs the activity validation and returns a set of validation errors.
        /// </summary>
        /// <param name="manager">Specifies the validation manager.</param>
        /// <param name="obj">Object of the activity.</param>
        /// <returns>A set of validation errors.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Any object that is not a GetXAFarm leaves currentActivity null, so the validator
            // returns an empty collection and reports no errors.
            GetXAFarm currentActivity = obj as GetXAFarm;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // If the activity has a parent and StopOnError property is false
            // then validate if a handler exists with atleast one activity in between
            if (currentActivity != null && currentActivity.Parent != null && !currentActivity.StopOnError)
            {
                // Set at the first FaultHandlersActivity found; it also ends the search loop.
                bool handlerActivityIsPresent = false;

                // Search the handler activity which should be the last activity
                if (currentActivity.Activities != null)
                {
                    for (int i = 0; i < currentActivity.Activities.Count && !handlerActivityIsPresent; i++)
                    {
                        // Exact type match, so a class derived from FaultHandlersActivity is not
                        // counted as the handler.
                        if (currentActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                        {
                            handlerActivityIsPresent = true;

                            CompositeActivity faultActivity = currentActivity.Activities[i] as CompositeActivity;

                            // Check whether there is atleast one activity in between.
                            if (faultActivity.Activities == null || faultActivity.Activities.Count == 0)
                            {
                                // A handler with no child activities fails the same way as a
                                // missing handler. The error is not a warning and points at
                                // StopOnError.
                                errors.Add(new ValidationError(Properties.Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                            }
                        }
                    }

                    // Only reached when the child list is non-null; a null list produces no error.
                    if (!handlerActivityIsPresent)
                    {
                        errors.Add(new ValidationError(Properties.Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                    }
                }
            }

            // An empty collection means the activity is valid.
            return errors;
        }
    }
    #endregion
}
