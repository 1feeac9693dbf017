/*
 * Defines a workflow activity whose only run-time effect is to throw a BreakLoopException with a
 * localized message, and a validator for it that reports no errors. The class attributes register
 * the activity with the designer, the toolbox and the activity tree, using localized names and
 * embedded images. Execute does no other work, so what the break achieves depends on code higher
 * in the workflow that handles the exception.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2
{
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2.Properties;
    using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
	#region Class Break

    /// <summary>
    /// This is a break activity that leaves the enclosing loop by raising a break exception
    /// </summary>
    [LocDisplayName("ActivityName_Break", typeof(Break))]
    [LocDescription("ActivityDesc_Break", typeof(Break))]
    [ActivityTreePath("ActivityTreePath_WorkflowControl", typeof(Break))]
    [Designer(typeof(BreakActivityDesigner))]
    [ActivityValidator(typeof(BreakValidator))]
    [ToolboxBitmap(typeof(Break), "Resources.Break16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.Break32.png", AssemblyType = typeof(Break))]
    public class Break : Activity
    {
        public Break()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            Name = "Break";
        }

        /// <summary>
        /// Never returns an ActivityExecutionStatus. A null context raises ArgumentNullException,
        /// and every other call raises BreakLoopException.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (executionContext == null)
            {
                throw new ArgumentNullException(Resources.ERR_ExecutionContext_Null);
            }
            // This throw is the activity's whole effect. It leaves Execute and propagates to the
            // runtime and to enclosing activities, which decide what the break means.
            throw new BreakLoopException(Resources.BreakExceptionText);
        }
    }

    #endregion

    #region Class BreakValidator
    /// <summary>
    /// User defined Validator class for Break Activity
    /// </summary>
    public class BreakValidator : ActivityValidator
    {
        /// <summary>
        /// This method is used for validating Break Activity.
        /// </summary>
        /// <param name="manager">ValidationManager Instance</param>
        /// <param name="obj">Instance of Object</param>
        /// <returns>Validation Error collection.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            // A new, empty collection is returned for every input, and neither manager nor obj is
            // read. As a result, no design-time error is ever reported for Break.
            ValidationErrorCollection errors = new ValidationErrorCollection();
            return errors;
        }
    }

    #endregion
}
