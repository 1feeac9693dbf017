/*
 * Defines a workflow activity that restarts or shuts down a Windows computer by running the
 * external program named by EnglishOnly.ShutdownEXE, along with its design-time validator. Execute
 * reads the activity's properties and builds one argument string in a fixed order: the
 * shutdown-or-restart switch, the target computer, the warning time, an optional force switch, the
 * reason code and an optional comment. It then runs the program hidden and waits for it to exit.
 * The program's output is tracked, and a nonzero exit code becomes an exception.
 * ShutdownWindowsValidator checks the same properties once the activity sits inside a workflow.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.Networking
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.ActivityLibrary.Networking.Properties;

    [ToolboxBitmap(typeof(ShutdownWindows), "Resources.ShutdownWindows16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.ShutdownWindows32.png", AssemblyType = typeof(ShutdownWindows))]
    [LocDisplayName("ActivityName_ShutdownWindows", typeof(ShutdownWindows))]
    [LocDescription("ActivityDesc_ShutdownWindows", typeof(ShutdownWindows))]
    [ActivityTreePath("ActivityTreePath_Networking", typeof(ShutdownWindows))]
    [ActivityValidator(typeof(ShutdownWindowsValidator))]
    public class ShutdownWindows : ActivityBase
    {
        /// <summary>
        /// Kept in a plain field rather than a dependency property, so it starts at the enum's zero
        /// value until ShutdownType is set.
        /// </summary>
        private ShutdownTypeEnum _type;
        /// <summary>
        /// Starts at Other, which has no case of its own in Execute's switch and so falls to the
        /// default branch, giving EnglishOnly.ShutdownReasonTypeOther.
        /// </summary>
        private ShutdownReasonType _reason = ShutdownReasonType.Other;

        /// <summary>
        /// Registered as object so it can hold either a literal such as "30" or a bound value of
        /// any type listed in BindTypes.
        /// </summary>
        public static DependencyProperty DisplayWarningTimeProperty = System.Workflow.ComponentModel.DependencyProperty.Register("DisplayWarningTime", typeof(object), typeof(ShutdownWindows));
        [LocCategory("Parameters",typeof(ShutdownWindows))]
        [LocDisplayName("PropName_DisplayWarningTimeseconds", typeof(ShutdownWindows))]
        [LocDescription("PropDesc_DisplayWarningTimeseconds", typeof(ShutdownWindows))]
        [LocDefaultValue(typeof(string), "Thirty", typeof(ShutdownWindows), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Networking.EnglishOnly")]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(new Type[] {
            typeof(int),
            typeof(string),
            typeof(short),
            typeof(long),
            typeof(ushort),
            typeof(uint),
            typeof(ulong),
            typeof(float),
            typeof(double),
            typeof(decimal),
            typeof(byte),
            typeof(bool),
            typeof(sbyte)})]
        public object DisplayWarningTime
        {
            get
            {
                return base.GetValue(ShutdownWindows.DisplayWarningTimeProperty);
            }
            set
            {
                // A null assignment is stored as "30", so the getter never hands Execute a null
                // through this setter.
                base.SetValue(ShutdownWindows.DisplayWarningTimeProperty, (value == null) ? "30" : value);
            }
        }

        /// <summary>
        /// Optional free text, which Execute passes on only when it is non-empty.
        /// </summary>
        public static DependencyProperty CommentProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Comment", typeof(string), typeof(ShutdownWindows));
        [LocCategory("Parameters", typeof(ShutdownWindows))]
        [LocDisplayName("PropName_Comment", typeof(ShutdownWindows))]
        [LocDescription("PropDesc_Comment", typeof(ShutdownWindows))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string Comment
        {
            get
            {
                return ((string)(base.GetValue(ShutdownWindows.CommentProperty)));
            }
            set
            {
                base.SetValue(ShutdownWindows.CommentProperty, value);
            }
        }

        /// <summary>
        /// Interpolated into the command line by Execute after SanitizeComputerName has removed its
        /// whitespace and quotes.
        /// </summary>
        public static DependencyProperty ComputerNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ComputerName", typeof(string), typeof(ShutdownWindows));
        [LocCategory("Parameters", typeof(ShutdownWindows))]
        [LocDescription("PropDesc_ComputerName", typeof(ShutdownWindows))]
        [LocDisplayName("PropName_ComputerName", typeof(ShutdownWindows))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string ComputerName
        {
            get
            {
                return ((string)(base.GetValue(ShutdownWindows.ComputerNameProperty)));
            }
            set
            {
                base.SetValue(ShutdownWindows.ComputerNameProperty, value);
            }
        }

        /// <summary>
        /// Typed as object so it can take a literal true/false string or a binding.
        /// </summary>
        public static DependencyProperty ForceCloseProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ForceClose", typeof(object), typeof(ShutdownWindows));
        [LocCategory("Parameters", typeof(ShutdownWindows))]
        [LocDescription("PropDesc_ForceClose", typeof(ShutdownWindows))]
        [LocDisplayName("PropName_ForceClose", typeof(ShutdownWindows))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDefaultValue(typeof(string), "Const_False", typeof(ShutdownWindows), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Networking.EnglishOnly")]
        public object ForceClose
        {
            get
            {
                // Each read also copies GlobalUtilities.BoolValues into the static
                // DropDownList.listEntries, so the drop-down editor shows those values whenever
                // the property grid reads this property.
                string[] selList = new string[GlobalUtilities.BoolValues.GetLength(0)];

                GlobalUtilities.BoolValues.CopyTo(selList, 0);
                DropDownList.listEntries = selList;

                return base.GetValue(ForceCloseProperty);
            }
            set
            {
                if (value != null)
                {
                    string op1, op2;
                    // Non-null input goes through EditorHelper, which receives both the new and
                    // the current value and decides what is stored.
                    base.SetValue(ForceCloseProperty,
                        EditorHelper.GetStringPropertyValueWithTextEditor
                            (value, base.GetValue(ForceCloseProperty),
                                this, ForceCloseProperty, out op1, out op2));
                }
                else
                {
                    // Null is stored as bool.FalseString, so the force switch stays off by
                    // default.
                    base.SetValue(ForceCloseProperty, bool.FalseString);
                }
            }
        }

        [LocCategory("Parameters", typeof(ShutdownWindows))]
        [LocDescription("PropDesc_ShutdownType", typeof(ShutdownWindows))]
        [LocDisplayName("PropName_ShutdownType", typeof(ShutdownWindows))]
        [LocDefaultValue(typeof(string), "Const_Shutdown", typeof(ShutdownWindows), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Networking.EnglishOnly")]
        public ShutdownTypeEnum ShutdownType
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        [LocCategory("Parameters", typeof(ShutdownWindows))]
        [LocDescription("PropDesc_Reason", typeof(ShutdownWindows))]
        [LocDisplayName("PropName_Reason", typeof(ShutdownWindows))]
        [LocDefaultValue(typeof(string), "Const_Other", typeof(ShutdownWindows), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Networking.EnglishOnly")]
        public ShutdownReasonType Reason
        {
            get
            {
                return this._reason;
            }
            set
            {
                this._reason = value;
            }
        }

        public ShutdownWindows()
        {
            InitializeComponent();
            // Goes through the setters above, so both properties start with stored values rather
            // than null.
            this.ForceClose = bool.FalseString;
            this.DisplayWarningTime = EnglishOnly.Thirty;
        }

        /// <summary>
        /// Runs the shutdown program synchronously and returns Closed only after it exits with code
        /// 0. Every failure leaves through the catch block as a new Exception.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before any property is read below, so the argument string uses whatever values
            // this call leaves in the properties.
            base.ExpandStringProperties(executionContext.Activity);

            System.Diagnostics.Process p = new System.Diagnostics.Process();

            try
            {
                // Converts whichever literal or bound type DisplayWarningTime holds into the
                // integer passed after the EnglishOnly.ShutdownEXEArgument_t switch.
                int warningTime =
                    ActivityUtilities.LocalUtilities.ConvertObjectToInt32(this.DisplayWarningTime);
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.FileName = EnglishOnly.ShutdownEXE;
                string argument = "";
                // Every ShutdownType other than Shutdown produces the restart switch.
                if (this.ShutdownType == ShutdownTypeEnum.Shutdown)
                {
                    argument += EnglishOnly.ShutdownEXEArgument_s;
                }
                else
                {
                    argument += EnglishOnly.ShutdownEXEArgument_r;
                }

                // The computer name is placed into the EnglishOnly.ShutdownEXEArgument_m format
                // after sanitizing. For example, "PC 01" becomes "PC01".
                argument +=
                    EnglishOnly.EmptySpace + 
                        string.Format(EnglishOnly.ShutdownEXEArgument_m, SanitizeComputerName(this.ComputerName));

                // For a warning time of 30, this appends EmptySpace, the _t switch, EmptySpace and
                // then "30".
                argument += EnglishOnly.EmptySpace + EnglishOnly.ShutdownEXEArgument_t +
                    EnglishOnly.EmptySpace + warningTime.ToString();
               

                // The force switch is added only when ForceClose's text reads as true to
                // GlobalUtilities.GetBooleanValue.
                if (GlobalUtilities.GetBooleanValue(this.ForceClose.ToString()))
                {
                    argument += EnglishOnly.EmptySpace + EnglishOnly.ShutdownEXEArgument_f + EnglishOnly.EmptySpace;
                }

                // Each named reason maps to its own EnglishOnly string. Any value without a case,
                // including Other, gets ShutdownReasonTypeOther.
                string reason = "";
                switch (this.Reason)
                {
                    case ShutdownReasonType.ApplicationInstallation:
                        reason = EnglishOnly.ShutdownReasonTypeApplicationInstallation;
                        break;
                    case ShutdownReasonType.ApplicationMaintenance:
                        reason = EnglishOnly.ShutdownReasonTypeApplicationMaintenance;
                        break;
                    case ShutdownReasonType.ApplicationUnresponsive:
                        reason = EnglishOnly.ShutdownReasonTypeApplicationUnresponsive;
                        break;
                    case ShutdownReasonType.ApplicationUnstable:
                        reason = EnglishOnly.ShutdownReasonTypeApplicationUnstable;
                        break;
                    case ShutdownReasonType.HardwareInstallation:
                        reason = EnglishOnly.ShutdownReasonTypeHardwareInstallation;
                        break;
                    case ShutdownReasonType.HardwareMainenance:
                        reason = EnglishOnly.ShutdownReasonTypeHardwareMainenance;
                        break;
                    case ShutdownReasonType.NetworkConnectivity:
                        reason = EnglishOnly.ShutdownReasonTypeNetworkConnectivity;
                        break;
                    case ShutdownReasonType.OSHotFix:
                        reason = EnglishOnly.ShutdownReasonTypeOSHotFix;
                        break;
                    case ShutdownReasonType.OSReconfig:
                        reason = EnglishOnly.ShutdownReasonTypeOSReconfig;
                        break;
                    case ShutdownReasonType.OSSecurityFix:
                        reason = EnglishOnly.ShutdownReasonTypeOSSecurityFix;
                        break;
                    case ShutdownReasonType.OSServicePack:
                        reason = EnglishOnly.ShutdownReasonTypeOSServicePack;
                        break;
                    case ShutdownReasonType.OSUpgrade:
                        reason = EnglishOnly.ShutdownReasonTypeOSUpgrade;
                        break;
                    case ShutdownReasonType.OtherFailure:
                        reason = EnglishOnly.ShutdownReasonTypeOtherFailure;
                        break;
                    case ShutdownReasonType.PowerCordUnplugged:
                        reason = EnglishOnly.ShutdownReasonTypePowerCordUnplugged;
                        break;
                    case ShutdownReasonType.PowerEnvironment:
                        reason = EnglishOnly.ShutdownReasonTypePowerEnvironment;
                        break;
                    case ShutdownReasonType.SecurityIssue:
                        reason = EnglishOnly.ShutdownReasonTypeSecurityIssue;
                        break;
                    case ShutdownReasonType.SystemFailure:
                        reason = EnglishOnly.ShutdownReasonTypeSystemFailure;
                        break;
                    default:
                        reason = EnglishOnly.ShutdownReasonTypeOther;
                        break;
                }

                // The reason is appended directly after
                // EnglishOnly.ShutdownEXEShutdownReasonArgument, with no separator added here.
                argument += EnglishOnly.ShutdownEXEShutdownReasonArgument + reason;

                // A null or empty comment adds nothing to the command line.
                if (this.Comment != null && this.Comment.Length > 0)
                {
                    argument +=
                        string.Format(EnglishOnly.ShutdownEXECommentArgument, SanitizeComment(this.Comment));
                }

                info.Arguments = argument;
                // Records the full argument string before the process starts, so it is tracked
                // even if Start fails.
                base.TrackData("procArgs", argument);
                info.CreateNoWindow = true;
                // UseShellExecute must be false for RedirectStandardOutput to be allowed.
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                info.ErrorDialog = false;
                info.CreateNoWindow = true;
                // Runs from the system directory so the program is started with a known working
                // directory.
                info.WorkingDirectory = Environment.SystemDirectory;
                p.StartInfo = info;
                p.Start();
                // Blocks until the program finishes, and only then reads its output.
                if (!p.HasExited)
                {
                    p.WaitForExit();
                }                

                // Gather outputs and additional variables
                string strOutput = p.StandardOutput.ReadToEnd();
                // Tracks whatever the program wrote to standard output, even when the exit code
                // below turns the run into a failure.
                base.TrackData("output", strOutput);

                // A nonzero exit code is raised here with the code in the message. The catch below
                // then wraps it a second time in ERR_SomeError.
                if (p.ExitCode != 0)
                {
                    throw new Exception(string.Format(Resources.ERR_ShutdownFailed, p.ExitCode));
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the one thrown just above, is replaced by a plain
                // Exception whose message carries the original message. The inner exception's text
                // is added only when one exists.
                string detailedInfo =
                    string.Format(Resources.ERR_SomeError, ex.Message.ToString());
                // Add more detailed info for the error
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    detailedInfo +=
                        string.Format(Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());
                }
                throw new Exception(detailedInfo);
            }
            finally
            {
                // Releases the process object on both success and failure, after the catch has
                // built its exception.
                p.Close();
            }

            return ActivityExecutionStatus.Closed;
        }

        // Keeps a computer name from adding further switches to the command line
        private static string SanitizeComputerName(string value)
        {
            // A null name is returned unchanged and is then formatted as empty text.
            if (value == null)
            {
                return value;
            }
            // Strips every whitespace character and double quote, so the name cannot split into
            // separate arguments or close a quoted one.
            return Regex.Replace(value, "[\\s\"]", string.Empty);
        }

        // Keeps a comment inside its quotes on the command line
        private static string SanitizeComment(string value)
        {
            if (value == null)
            {
                return value;
            }
            // Double quotes become single quotes, so the text cannot end the quoted argument
            // early.
            string escaped = value.Replace("\"", "'");
            // Doubles a trailing run of backslashes. A comment ending in "C:\temp\" ends in "\\"
            // instead, so under the Windows argument-parsing rules the closing quote that follows
            // stays a delimiter rather than being escaped.
            return Regex.Replace(escaped, @"(\\+)$", "$1$1");
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "shutdownWindows";
        }

        #endregion
    }

    #region ShutdownWindows Validator
    /// <summary>
    /// Checks the activity only after it has been placed in a workflow (Parent set). Problems are
    /// collected in the returned collection, not thrown.
    /// </summary>
    public class ShutdownWindowsValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            ShutdownWindows ShutdownWindowsActivity = obj as ShutdownWindows;

            // Stays empty when obj is not a ShutdownWindows or has no parent.
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Do not perform any validations if the object is not a part of the main workflow i.e. 
            // it is still located in the toolbox
            if (ShutdownWindowsActivity != null && ShutdownWindowsActivity.Parent != null)
            {
                // Validate the Comment
                if (GlobalUtilities.StringValidates(ShutdownWindowsActivity, ShutdownWindowsActivity.Comment, ShutdownWindows.CommentProperty))
                {
                    // String is not empty, peform validations
                    ActivityUtilities.LocalUtilities.ValidateStringLength
                        (ShutdownWindowsActivity, ShutdownWindows.CommentProperty
                            , ShutdownWindowsActivity.Comment, 0, 512, ref validationErrors);
                }
                else
                {
                    // Added as a warning (the third argument is isWarning = true) with number 101
                    // when StringValidates reports false for the comment.
                    validationErrors.Add(new ValidationError(Resources.VALERR_Comment, 101, true, EnglishOnly.Activity_Prop_Comment));
                }

                // Validate the Input Members
                ActivityUtilities.LocalUtilities.ValidateObjectBindings
                    (ShutdownWindowsActivity, ShutdownWindows.ComputerNameProperty, ShutdownWindowsActivity.ComputerName, ref validationErrors);

                // When ValidateObjectBindings returns false, the value is checked as a literal
                // string, with 0 and 600 passed as the bounds.
                if (!ActivityUtilities.LocalUtilities.ValidateObjectBindings
                    (ShutdownWindowsActivity, ShutdownWindows.DisplayWarningTimeProperty,
                    ShutdownWindowsActivity.DisplayWarningTime, ref validationErrors))
                {
                    // Literals
                    ActivityUtilities.LocalUtilities.ValidateStringAsInt32
                        (ShutdownWindowsActivity,
                        ShutdownWindows.DisplayWarningTimeProperty,
                        ShutdownWindowsActivity.DisplayWarningTime.ToString(), 0, 600, ref validationErrors);
                }

                // The same literal-or-binding split applies here: a literal ForceClose must parse
                // as a boolean.
                if (!ActivityUtilities.LocalUtilities.ValidateObjectBindings(ShutdownWindowsActivity, ShutdownWindows.ForceCloseProperty, ShutdownWindowsActivity.ForceClose, ref validationErrors))
                {
                    ActivityUtilities.LocalUtilities.ValidateStringAsBoolean(ShutdownWindowsActivity, ShutdownWindows.ForceCloseProperty, ShutdownWindowsActivity.ForceClose.ToString(), ref validationErrors);
                }

                // Runs last for every placed activity, whatever the earlier checks found.
                ActivityUtilities.LocalUtilities.ValidateStopOnError(ShutdownWindowsActivity, ref validationErrors);
            }

            return validationErrors;
        }
    }
    #endregion
}
