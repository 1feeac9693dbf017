/*
 * Reads objects back from a CLI XML file with the Import-CliXML cmdlet and publishes them as the
 * activity's output. Instead of a cmdlet attribute and AddParameters, this class overrides
 * Execute. Bound string properties are expanded, ExtraParameterValidation checks the InputFile
 * path and rewrites it in double quotes, and Execute strips the quotes and runs the cmdlet in a
 * runspace of its own. Results go to Output, OutputList and OutputCollection, and anything on the
 * pipeline's error stream becomes an exception.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Globalization;
    using System.IO;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;
    
    [ActivityValidator(typeof(ImportFromXMLValidator))]
    [LocDisplayName("ActivityName_ImportFromXML", typeof(ImportFromXML))]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(ImportFromXML), "Resources.000_ImportFromXML_h32bit_16.png")]    
    [LocDescription("ActivityDesc_ImportFromXML", typeof(ImportFromXML))]
    [ActivityTreePath("ActivityTreePath_WindowsPowershell", typeof(ImportFromXML))]
    [BindTypesOverrideAttribute("Output", new[] { typeof(PSCustomObject) })]
    [BaseActivityDesignerAttribute(
    ImageResourceName = "Resources.000_ImportFromXML_h32bit_32.png",
    AssemblyType = typeof(ImportFromXML))]
    public class ImportFromXML : PSActivityBase
    {
        /// <summary>
        /// Register parameter InputFile as a dependency property
        /// </summary>
        public static readonly DependencyProperty InputFileProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("InputFile", typeof(string), typeof(ImportFromXML));

        #region BEGIN constructor and parameters
        // InputFile starts as an empty string, which ExtraParameterValidation rejects, so the path
        // must be set or bound before the activity can run.
        public ImportFromXML()
        {
            InitializeComponent();

            // Set default values
            InputFile = "";
        }
        /// <summary>
        /// Get or set the InputFile parameter value
        /// </summary>
        [Editor(typeof(OpenFileEditor), typeof(UITypeEditor))]
        [OpenFileEditorConfiguration(typeof(Resources), "XMLOpenFileDlgID", "XMLOpenFileDlgFilterID")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_ImportFromXML_InputFile", typeof(ImportFromXML))]
        [LocCategory("Parameters", typeof(ImportFromXML))]
        [LocDisplayName("PropName_ImportFromXML_InputFile", typeof(ImportFromXML))]
        [Browsable(true)]
        public string InputFile
        {
            // Stored in the dependency property store so it can be bound; ExtraParameterValidation
            // writes the quoted form back through this setter.
            get { return (string)GetValue(ImportFromXML.InputFileProperty); }
            set { SetValue(ImportFromXML.InputFileProperty, value); }
        }

        #endregion  END constructor and parameters

        #region BEGIN override properties
        /// <summary>
        /// Get or set the Input parameter value
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(ImportFromXML))]
        public override object Input
        {
            get
            {
                // Hidden from the property grid, because Execute takes its data from InputFile;
                // get and set pass straight through to the base value.
                return base.Input;
            }
            set
            {
                base.Input = value;
            }
        }

        /// <summary>
        /// Get or set the Output parameter value
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [OutputAttribute]
        [ShowInWFSEditorsAttribute()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_ImportFromXML_Output", typeof(ImportFromXML))]
        [LocCategory("Read_Only_Output", typeof(ImportFromXML))]
        [LocDisplayName("PropName_ImportFromXML_Output", typeof(ImportFromXML))]
        public override object Output
        {
            get
            {
                // Execute sets it from the pipeline results; it is read-only in the designer.
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }

        #endregion END override properties

        #region BEGIN override methods
        protected override void ExtraParameterValidation()
        {
            WrapInPSObjectCollectionIfNeeded(Input);

            // A null, empty or all-space path fails with a message that names the property by its
            // display name.
            if (InputFile == null || InputFile.Trim().Length == 0)
            {
                throw new Exception(string.Format(CultureInfo.CurrentCulture, Resources.ERR_ImportFromXML_InputRequired, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_InputFile)));
            }

            // Adds a leading and a trailing double quote only where they are missing, so
            // C:\data\items.xml becomes "C:\data\items.xml"; a second call on the quoted value
            // changes nothing.
            if (!InputFile.StartsWith("\""))
            {
                InputFile = "\"" + InputFile;
            }

            if (!InputFile.EndsWith("\""))
            {
                InputFile = InputFile + "\"";
            }

            // The check includes the closing quote, so it tests the real end of the path;
            // OrdinalIgnoreCase accepts the extension in any letter case.
            if (!InputFile.EndsWith(EnglishOnly.XML_FILE_EXTENSION + "\"", StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception(string.Format(CultureInfo.CurrentCulture, Resources.ERR_ImportFromXML_InputWrongExtension, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_InputFile)));
            }
        }

        // Runs synchronously and returns Closed, with the runspace created, used and disposed
        // within this one call.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expand any string properties containing bound activity values
            ExpandStringProperties(executionContext.Activity);

            // Validation runs after expansion, so a bound path is checked and quoted in its final
            // form.
            ExtraParameterValidation();

            Runspace runspace = RunspaceFactory.CreateRunspace();
            runspace.Open();
            try
            {

            Pipeline pipeline = runspace.CreatePipeline();
            using (pipeline)
            {
                Command cmd = new Command("Import-CliXML");
                // Trim('"') removes the quotes that validation added, plus any others at either
                // end, so the cmdlet receives the bare path.
                cmd.Parameters.Add("Path", InputFile.Trim('"'));
                pipeline.Commands.Add(cmd);

                try
                {
                    // Terminating errors surface as exceptions from Invoke and are rethrown
                    // unchanged; non-terminating ones collect on pipeline.Error and are checked
                    // below.
                    Collection<PSObject> result = pipeline.Invoke();
                    // The three outputs hold the same results in different shapes: ToObject's
                    // single value, a List copy and the original collection.
                    Output = ToObject(result);
                    OutputList = new List<PSObject>();
                    OutputList.AddRange(result);
                    OutputCollection = result;

                }
                catch (Exception)
                {
                    // Bubble up the exception to caller
                    throw;
                }

                // Errors are read after the outputs are set, so Output and the lists already hold
                // results when this throws.
                Collection<object> errors = pipeline.Error.ReadToEnd();
                if (errors != null && errors.Count > 0)
                {
                    throw GetExceptionFromErrorList(errors);
                }
            }

            pipeline = null;
            // Close is reached only when nothing threw; the finally block disposes the runspace on
            // every path.
            runspace.Close();
            }
            finally
            {
                runspace.Dispose();
            }
            runspace = null;

            return ActivityExecutionStatus.Closed;

        }   // end Execute


        #endregion  END override methods

        #region private methods
        // Gives the activity its default Name; the constructor calls it before InputFile is set.
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            Name = "importFromXML";
        }

        #endregion private methods

    } // end ImportFromXML class
} // end namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
