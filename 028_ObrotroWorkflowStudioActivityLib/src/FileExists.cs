/*
 * Defines a workflow activity that reports whether a file exists, together with its design-time
 * validator. Execute expands bound properties, tests InputFile with File.Exists and stores the
 * answer in BooleanOutput for later activities to read. The validator flags InputFile only when it
 * has no binding, no binding string and no value that passes the shared string check.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    [ToolboxBitmap(typeof(FileExists), "Resources.FileExists16.png")]
    [ActivityTreePathAttribute("ActivityTreePath_Windows", typeof(FileExists))]
    [ActivityValidator(typeof(FileExistsValidator))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.FileExists32.png", AssemblyType = typeof(FileExists))]
    [LocDisplayNameAttribute("ActivityName_FileExists", typeof(FileExists))]
    [LocDescriptionAttribute("ActivityDesc_FileExists", typeof(FileExists))]
    [Designer(typeof(BaseActivityDesigner))]
    public class FileExists : ActivityBase
    {
        /// <summary>
        /// InputFile is the path to test; BooleanOutput receives the result of the last run.
        /// </summary>
        public static DependencyProperty InputFileProperty = System.Workflow.ComponentModel.DependencyProperty.Register("InputFile", typeof(System.String), typeof(FileExists));
        public static DependencyProperty BooleanOutputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("BooleanOutput", typeof(System.Boolean), typeof(FileExists));

        public FileExists()
        {
            InitializeComponent();
        }
        #region Input Properties

        [Editor(typeof(OpenFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_InputFile", typeof(FileExists))]
        [LocCategory("Parameters", typeof(FileExists))]
        [LocDisplayName("PropName_InputFile", typeof(FileExists))]
        [Browsable(true)]
        public string InputFile
        {
            get { return (string)base.GetValue(InputFileProperty); }
            set { base.SetValue(InputFileProperty, value); }
        }
        #endregion Input Properties

        #region Output Properties

        [Output]
        [LocDescription("PropDesc_FileExistsResult", typeof(FileExists))]
        [LocCategory("Category_ReadOnlyOutput", typeof(FileExists))]
        [LocDisplayName("PropName_FileExistsResult", typeof(FileExists))]
        [ReadOnly(true)]
        public bool BooleanOutput
        {
            get { return (bool)base.GetValue(BooleanOutputProperty); }
            set { base.SetValue(BooleanOutputProperty, value); }
        }

        #endregion Output Properties

        /// <summary>
        /// Runs synchronously and returns Closed on success; the existence check is its only work.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            #region WF Activity related
            // Evaluate all the fields to check if any of the fields, other than string do have binding set, 
            // as expressions (Python) or they contain binding strings(VC++ Vars).
            base.ExpandStringProperties(executionContext.Activity);
            #endregion WF Activity related

            try
            {
                // File.Exists returns false rather than throwing for a null, empty or malformed
                // path, for a directory, and when the caller lacks permission to read the file, so
                // false does not prove that the path is free.
                this.BooleanOutput = System.IO.File.Exists(InputFile);
            }
            catch (Exception e)
            {
                // Same rewrapping as CopyFiles: the message is ERR_SomeError around the original
                // message plus any inner exception text, and the original exception object is not
                // attached.
                string ErrorMessage = string.Format(Resources.ERR_SomeError, e.Message.ToString());
                if (e.InnerException != null && e.InnerException.ToString().Length > 0)
                {
                    ErrorMessage += string.Format(Resources.ERR_AdditionalErrorInfo, e.InnerException.ToString());
                }
                throw new Exception(ErrorMessage);
            }

            return ActivityExecutionStatus.Closed;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "fileExists";
        }
    }

    public class FileExistsValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The collection stays empty unless obj is a FileExists that has a parent activity.
            FileExists THIS = obj as FileExists;
            ValidationErrorCollection retVal = new ValidationErrorCollection();
            if ((THIS != null) && (THIS.Parent != null))
            {
                // InputFile
                {
                    // An error is added only when all three tests fail: no binding set on the
                    // property, no binding string inside the text, and a text that does not pass
                    // StringValidates. Passing any one of them is enough to accept the input.
                    if (!(THIS.IsBindingSet(FileExists.InputFileProperty))  // If no pyhon exp is set
                        && !(GlobalUtilities.StringContainsBindingString(THIS.InputFile))  // If no VC++ binding var is set
                        && !(GlobalUtilities.StringValidates(THIS, THIS.InputFile, FileExists.InputFileProperty)))  // If no value is set
                    {
                        retVal.Add(new ValidationError(Resources.VALERR_InputFile, 101, false, EnglishOnly.Activity_Prop_InputFile));
                    }
                }

                // Appends the shared stop-on-error check that CopyFilesValidator also runs.
                ActivityUtilities.LocalUtilities.ValidateStopOnError(THIS, ref retVal);
            }
            return retVal;
        }
    }
}
