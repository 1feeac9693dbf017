/*
 * Runs a PowerShell script as a workflow step and puts the pipeline's result on Output. The script
 * comes either from a file path or from inline code, both held as dependency properties that the
 * constructor starts as empty strings. Execute first expands string properties and checks that any
 * named file exists. It then opens a fresh runspace with a single-command pipeline, invokes it,
 * and reduces the results to one value or to the whole collection. Finally, any items on the
 * pipeline's error stream are turned into a thrown exception. Design-time rules for these
 * properties sit in PSScriptValidator, named in the class attributes.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    #region

    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Workflow.ComponentModel.Compiler;

    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
    using Obrotro.WorkflowStudio.User;

    #endregion

    /// <summary>
    /// Implements a WorkflowStudio Custom Activity PSScript
    /// </summary>
    [ActivityValidator(typeof(PSScriptValidator))]
    [ActivityTreePath("ActivityTreePath_WindowsPowershell", typeof(PSScript))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_PowerShellScript_h32bit_32.png", AssemblyType = typeof(PSScript))]
    [ToolboxBitmap(typeof(PSScript), "Resources.000_PowerShellScript_h32bit_16.png")]
    [LocDisplayName("ActivityName_PowerShellScript", typeof(PSScript))]
    [LocDescription("ActivityDesc_PowerShellScript", typeof(PSScript))]
    public class PSScript : User.PSActivityBase
    {
        /// <summary> Script code. </summary>
        public static System.Workflow.ComponentModel.DependencyProperty ScriptCodeProperty = System.Workflow.ComponentModel.DependencyProperty.Register(
            "ScriptCode",
            typeof(string),
            typeof(PSScript));

        /// <summary> PS1 file. </summary>
        public static System.Workflow.ComponentModel.DependencyProperty ScriptFileProperty = System.Workflow.ComponentModel.DependencyProperty.Register(
            "ScriptFile",
            typeof(string),
            typeof(PSScript));

        /// <summary> Property accessor </summary>
        [Browsable(true)]
        [LocDescription("PropDesc_ScriptCode", typeof(PSScript))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Parameters", typeof(PSScript))]
        [LocDisplayName("PropName_ScriptCode", typeof(PSScript))]
        public string ScriptCode
        {
            get
            {
                // Reads the value through the dependency property store rather than a backing
                // field.
                return (string)this.GetValue(ScriptCodeProperty);
            }

            set
            {
                this.SetValue(ScriptCodeProperty, value);
            }
        }
        /// <summary> Gets or sets the ScriptFile. </summary>
        [OpenFileEditorConfiguration(typeof(Properties.Resources), "PS1OpenFileDlgID", "PS1OpenFileDlgFilterID")]
        [LocDescription("PropDesc_ExternalScriptFile", typeof(PSScript))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(OpenFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Parameters", typeof(PSScript))]
        [LocDisplayName("PropName_ExternalScriptFile", typeof(PSScript))]
        public string ScriptFile
        {
            get
            {
                return (string)this.GetValue(ScriptFileProperty);
            }

            set
            {
                this.SetValue(ScriptFileProperty, value);
            }
        }

        /// <summary>Gets or sets the Input</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(PSScript))]
        [ShowInWFSEditors]
        [Browsable(false)]
        [LocDescription("PropDesc_Input_PSScript", typeof(PSScript))]
        override public object Input
        {
            // Overridden to attach this activity's attributes, which hide Input from the property
            // grid while keeping it serialized. The value itself is still stored by the base
            // class.
            get
            {
                return base.Input;
            }
            set
            {
                base.Input = value;
            }
        }


        /// <summary>Represents output binding</summary>
        [Output]
        [LocDescription("PropDesc_Output", typeof(PSScript))]
        [LocDisplayName("PropName_Output", typeof(PSScript))]
        [ReadOnly(true)]
        [Browsable(true)]
        [ShowInWFSEditors]
        [LocCategory("Read_Only_Output", typeof(PSScript))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        override public object Output
        {
            // Marked read-only for the designer. Execute is what assigns it after each successful
            // invocation.
            get
            {
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }

        /// <summary> Initializes a new instance of the <see cref="PSScript" /> class. </summary>
        public PSScript()
            : base()
        {
            // Gives the activity its default name "psScript" before the script properties are set.
            this.InitializeComponent();
            // Starting both properties as empty strings means Execute and the validator can call
            // Length on them even when nothing has been set.
            ScriptFile = "";
            ScriptCode = "";
        }

        /// <summary> Extra parameter validation. </summary>
        /// <exception cref="FileNotFoundException">Thrown when the script file does not exist</exception>
        override protected void ExtraParameterValidation()
        {
            // The file is checked only when a path is given; an empty path means the inline code
            // is used instead.
            string vScriptFile = ScriptFile;
            if (!string.IsNullOrEmpty(vScriptFile))
            {
                if (!File.Exists(vScriptFile))
                {
                    // Thrown before any runspace is opened, so a missing file fails the step
                    // without running anything. The message is built from the property's display
                    // name and the path.
                    throw new FileNotFoundException(
                        string.Format(Resources.ERR_ScriptDoesNotExist, 
                                      Resources.PropName_ExternalScriptFile, 
                                      vScriptFile));
                }
            }
        }

        /// <summary> Executes the activity implementation. </summary>
        override protected System.Workflow.ComponentModel.ActivityExecutionStatus Execute(System.Workflow.ComponentModel.ActivityExecutionContext executionContext)
        {
            // String properties are expanded before validation, so the existence check and the
            // later read both see the expanded path.
            ExpandStringProperties(executionContext.Activity);
            ExtraParameterValidation();

            // Each execution gets a new runspace. The using blocks dispose the pipeline and
            // runspace even when invocation or the error check throws.
            using (Runspace myRunSpace = RunspaceFactory.CreateRunspace())
            {
            myRunSpace.Open();
            using (Pipeline myPipeLine = myRunSpace.CreatePipeline())
            {
                Collection<PSObject> results = null;
                string powershellScriptFile = ScriptFile;
                string powershellCode = "";
                // The file takes precedence: when ScriptFile is non-empty, its trimmed path is
                // read and ScriptCode is ignored, which matches the validator's warning. When both
                // are empty, the command text stays empty.
                if (!string.IsNullOrEmpty(powershellScriptFile))
                {
                    powershellCode = File.ReadAllText(powershellScriptFile.Trim());
                }
                else if (ScriptCode.Length > 0)
                {
                    powershellCode = ScriptCode.Trim();
                }

                // The true argument marks the text as a script rather than a command name, so
                // multi-line code runs as one unit.
                Command pSCommand = new Command(powershellCode, true);
                myPipeLine.Commands.Add(pSCommand);

                try
                {
                    results = myPipeLine.Invoke();
                    // if there's more than one unique result, send the entire collection as output
                    if ((results != null) && (results.Count > 0))
                    {
                        // foundtwo starts true and becomes false at the first adjacent pair whose
                        // converted values differ under !=. For example, three results that
                        // convert to the same value give that single value, while results 1 and 2
                        // give the collection.
                        bool foundtwo = true;
                        for (int i = 1; i < results.Count; i++)
                        {
                            if (base.GetPSObject(results[i - 1], false) != base.GetPSObject(results[i], false))
                            {
                                foundtwo = false;
                                break;
                            }
                        }

                        if (foundtwo)
                        {
                            Output = base.GetPSObject(results[0], false);
                        }
                        else
                        {
                            Output = base.GetPSObject(results, false);
                        }
                    }
                    else
                    {
                        // Null or empty results still pass through GetPSObject, so every
                        // successful invocation assigns Output.
                        Output = base.GetPSObject(results, false);
                    }
                }
                catch (Exception)
                {
                    throw;
                }

                // Non-terminating errors do not stop Invoke, so they are read from the error
                // stream afterwards. Output has already been assigned by the time this throws.
                Collection<object> errList = myPipeLine.Error.ReadToEnd();
                if (errList != null && errList.Count > 0)
                {
                    throw User.PSActivityBase.GetExceptionFromErrorList(errList);
                }
            }
            myRunSpace.Close();
            }

            // All work happens synchronously inside Execute, so the activity reports Closed
            // straight away.
            return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
        }

        /// <summary> Initializes the component. </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "psScript";
        }
    }
}
