/*
 * Runs a user-supplied PowerShell filter over a collection of input objects inside a workflow and
 * publishes the objects that pass. Execute first expands string properties, then
 * ExtraParameterValidation wraps Input into a PSObject collection held in inputCollection. Only
 * after that is a runspace opened, the collection exposed as a session variable and piped through
 * Where-Object with FilterScript as the condition. Results go to Output, OutputList and
 * OutputCollection, and any record on the pipeline's error stream turns into an exception after
 * those properties have already been set.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    using System;
    using System.Management.Automation;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.User;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Management.Automation.Runspaces;
    using System.Globalization;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
    using System.Drawing;
    using System.Workflow.Activities;

    [ActivityValidator(typeof(WhereObjectValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_WhereObject_h32bit_32.png", AssemblyType = typeof(WhereObject))]
    [LocDisplayName("ActivityName_WhereObject", typeof(WhereObject))]
    [ToolboxBitmap(typeof(WhereObject), "Resources.000_WhereObject_h32bit_16.png")]
    [LocDescription("ActivityDesc_WhereObject", typeof(WhereObject))]
    [ActivityTreePath("ActivityTreePath_WindowsPowershell", typeof(WhereObject))]
    public partial class WhereObject : PSActivityBase
    {
        /// <summary>
        /// the list of objects passed in input
        /// </summary>
        private Collection<PSObject> inputCollection;

        /// <summary>
        /// Dependency property backing FilterScript, registered so the workflow runtime stores the
        /// value through GetValue and SetValue; the constructor defaults it to an empty string.
        /// </summary>
        public static DependencyProperty FilterScriptProperty = DependencyProperty.Register("FilterScript", typeof(string), typeof(WhereObject));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_WhereObject_FilterScript", typeof(WhereObject))]
        [LocCategory("Parameters", typeof(WhereObject))]
        [LocDisplayName("PropName_WhereObject_FilterScript", typeof(WhereObject))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FilterScript
        {
            get { return (string)GetValue(WhereObject.FilterScriptProperty); }
            set { SetValue(WhereObject.FilterScriptProperty, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_WhereObject_Input", typeof(WhereObject))]
        [Browsable(true)]
        [ShowInWFSEditors]
        [LocCategory("Parameters", typeof(WhereObject))]
        [LocDisplayName("PropName_WhereObject_Input", typeof(WhereObject))]
        public override object Input
        {
            get { return base.Input; }
            set { base.Input = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_WhereObject_Output", typeof(WhereObject))]
        [Browsable(true)]
        [Output]
        [ShowInWFSEditors]
        [ReadOnly(true)]
        [LocCategory("Read_Only_Output", typeof(WhereObject))]
        [LocDisplayName("PropName_WhereObject_Output", typeof(WhereObject))]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public WhereObject()
        {
            InitializeComponent();
            // initialize default values
            this.FilterScript = string.Empty;
        }

        protected override void ExtraParameterValidation()
        {
            // inputCollection is filled here and read later by Execute, so this method must run
            // before the session variable is set.
            this.inputCollection = base.WrapInPSObjectCollectionIfNeeded(this.Input);

            // A null or empty collection stops the activity before any runspace is created.
            if ((this.inputCollection == null) || (this.inputCollection.Count == 0))
            {
                throw new Exception(string.Format(CultureInfo.CurrentCulture,
                                Resources.ERR_WhereObject_InputRequired,
                                GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Input)));
            }
        }

        /// <summary>
        /// Prepares and validates the input variables, runs the filter script
        /// over the input collection and stores the matching objects as output.
        /// </summary>
        /// <param name="executionContext">execution context</param>
        /// <returns>the execution status</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // prepare and validate input variables
            base.ExpandStringProperties(executionContext.Activity);
            // Must come before the runspace block because it fills inputCollection, which
            // SetSessionVariable below passes into the session.
            ExtraParameterValidation();

            using (Runspace rs = RunspaceFactory.CreateRunspace())
            {
            rs.Open();

            using (Pipeline pipeLine = rs.CreatePipeline())
            {
                Collection<PSObject> execResults = null;	// variable to hold the result of the cmdlet execution

                // Set session variable for input collection
                base.SetSessionVariable(rs, EnglishOnly.Session_Var_InputCollection, this.inputCollection);

                // A filter entered with its own braces has one outer pair removed, because the
                // command below adds braces itself; for example {$_.Length -gt 3} becomes
                // $_.Length -gt 3, giving $InputCollection | Where-Object {$_.Length -gt 3}. A
                // filter that only starts or only ends with a brace is used unchanged.
                String script = FilterScript;
                if (script.StartsWith("{", StringComparison.OrdinalIgnoreCase) && script.EndsWith("}", StringComparison.OrdinalIgnoreCase))
                {
                    script = script.Substring(1, script.Length - 2);
                }
                // The second argument marks the text as a script rather than a cmdlet name; the
                // script reads $InputCollection, so it relies on the session variable set above
                // carrying that name.
                Command cmd = new Command("$InputCollection | Where-Object {" + script + "}", true);
                pipeLine.Commands.Add(cmd);

                try
                {
                    execResults = pipeLine.Invoke();		//run the script
                    this.Output = base.ToObject(execResults);
                    // Extra properties
                    this.OutputList = new List<PSObject>();
                    // OutputList gets a fresh copy of the results, while OutputCollection holds
                    // the same collection instance that Invoke returned.
                    this.OutputList.AddRange(execResults);
                    this.OutputCollection = execResults;
                }
                catch (Exception)
                {
                    // just re-throw
                    throw;
                }

                // get list of objects from Error stream
                Collection<object> errorObjectCollection = pipeLine.Error.ReadToEnd();
                // Non-terminating errors do not make Invoke throw, so the error stream is checked
                // afterwards, and any entry fails the activity even though the outputs above are
                // already assigned.
                if ((errorObjectCollection != null) && (errorObjectCollection.Count > 0))
                {
                    throw GetExceptionFromErrorList(errorObjectCollection);
                }
            }
            // Skipped when an exception escapes; the enclosing using still disposes the runspace
            // in that case.
            rs.Close();
            }

            // Work finishes synchronously, so the activity closes as soon as Execute returns.
            return ActivityExecutionStatus.Closed;
        }
    }
}
