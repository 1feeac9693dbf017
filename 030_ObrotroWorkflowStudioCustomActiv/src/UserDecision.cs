/*
 * A workflow activity that asks a question and records the answer as the text "Yes", "No" or "OK"
 * in DialogResult. When the process is user-interactive, it shows a message box with the question
 * icon and the buttons chosen in FAMessageBoxButtons. Otherwise it takes the answer from
 * UnattendedDialogResult without showing anything. Any other outcome, such as Cancel, throws in
 * either mode. Every exception inside the try block is rethrown with a message that wraps the
 * original text.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;

namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2
{
    [ActivityValidator(typeof(UserDecisionValidator))]
    [LocDescription("ActivityDesc_UserDecision", typeof(UserDecision))]
    [Designer(typeof(UserInteractionActivityDesigner))]
    [ActivityTreePath("ActivityTreePath_WorkflowControlDebugging", typeof(UserDecision))]
    [LocDisplayName("ActivityName_UserDecision", typeof(UserDecision))]
    [ToolboxBitmap(typeof(UserDecision), "Resources.UserDecision16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.UserDecision32.png",
        AssemblyType = typeof(UserDecision))]
    public class UserDecision : User.UIActivityBase
    {
        #region Constructors

        /// <summary>
        /// Constructor method.
        /// </summary>
        public UserDecision()
        {
            // Sets the default Name before the property defaults below.
            InitializeComponent();
            MessageBoxText = "";
            MessageBoxCaption = "";
            // DialogResult starts as an empty string. Until Execute succeeds, readers see "" and
            // not null.
            DialogResult = "";
        }

        #endregion

        #region Public CommonProperties

        public static DependencyProperty MessageBoxTextProperty = DependencyProperty.Register("MessageBoxText",
                                                                                              typeof(string),
                                                                                              typeof(UserDecision));

        public static DependencyProperty MessageBoxCaptionProperty =
            DependencyProperty.Register("MessageBoxCaption", typeof(string),
                                        typeof(UserDecision));

        /// <summary>
        /// Unlike the MessageBox activity, the result is registered as a string, so the answer is
        /// stored as text.
        /// </summary>
        public static DependencyProperty DialogResultProperty =
            DependencyProperty.Register("DialogResult", typeof(string), typeof(UserDecision));

        /// <summary>
        /// Both of these are plain fields and not dependency properties. At construction each holds
        /// its enum's numeric zero value.
        /// </summary>
        private FAMessageBoxButtons _faMessageBoxButtons;
        private FADialogResultButtons _unattendedDialogResult;

        #endregion

        #region Public InstanceProperties

        [Browsable(false)]
        public MessageBoxButtons MessageBoxButtons
        {
            // The value is worked out again on every read. There is no setter, so only
            // FAMessageBoxButtons controls the buttons.
            get { return FAMessageBoxButtonsToMessageBoxButtons(FAMessageBoxButtons); }
        }


        /// <summary>
        /// Converts a FAMessageBoxButtons value to a MessageBoxButtons Value
        /// </summary>
        private MessageBoxButtons FAMessageBoxButtonsToMessageBoxButtons(FAMessageBoxButtons mbb)
        {
            // Starting at YesNo means that any FAMessageBoxButtons value outside the three cases
            // shows Yes and No buttons.
            MessageBoxButtons mb = MessageBoxButtons.YesNo;

            switch (mbb)
            {
                case FAMessageBoxButtons.YesNo:
                    mb = MessageBoxButtons.YesNo;
                    break;
                case FAMessageBoxButtons.YesNoCancel:
                    mb = MessageBoxButtons.YesNoCancel;
                    break;
                case FAMessageBoxButtons.OKCancel:
                    mb = MessageBoxButtons.OKCancel;
                    break;
            }
            return mb;
        }

        [LocDefaultValue(typeof(string), "FAMessageBoxButtons_YesNo", typeof(UserDecision), ResourceSet = "Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.EnglishOnly")]
        [Browsable(true)]
        [LocDescription("PropDesc_QuestionButtons", typeof(UserDecision))]
        [LocDisplayName("PropName_QuestionButtons", typeof(UserDecision))]
        [LocCategory("Parameters", typeof(UserDecision))]
        public FAMessageBoxButtons FAMessageBoxButtons
        {
            get
            {
                return _faMessageBoxButtons;
            }
            set
            {
                _faMessageBoxButtons = value;
            }
        }

        [Browsable(true)]
        [LocDefaultValue(typeof(string), "FADialogResultButtons_Yes", typeof(UserDecision), ResourceSet = "Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.EnglishOnly")]
        [LocDescription("PropDesc_UnattendedDecision", typeof(UserDecision))]
        [LocCategory("Parameters", typeof(UserDecision))]
        [LocDisplayName("PropName_UnattendedDecision", typeof(UserDecision))]
        public FADialogResultButtons UnattendedDialogResult
        {
            get
            {
                return _unattendedDialogResult;
            }
            set
            {
                _unattendedDialogResult = value;
            }
        }


        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDefaultValue("")]
        [LocDescription("PropDesc_QuestionText", typeof(UserDecision))]
        [Browsable(true)]
        [LocDisplayName("PropName_QuestionText", typeof(UserDecision))]
        [LocCategory("Parameters", typeof(UserDecision))]
        public string MessageBoxText
        {
            get { return ((string)(GetValue(MessageBoxTextProperty))); }
            set { SetValue(MessageBoxTextProperty, value); }
        }

        ///<summary>
        ///Title of Window.
        ///</summary>
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_WindowTitle", typeof(UserDecision))]
        [LocCategory("Parameters", typeof(UserDecision))]
        [LocDisplayName("PropName_WindowTitle", typeof(UserDecision))]
        public string MessageBoxCaption
        {
            get { return ((string)(GetValue(MessageBoxCaptionProperty))); }
            set { SetValue(MessageBoxCaptionProperty, value); }
        }


        /// <summary>
        /// Response selected by the user.
        /// </summary>
        [Category("Read" + "-" + "Only Output")]
        [Browsable(true)]
        [Output]
        [ReadOnly(true)]
        [LocDisplayName("PropName_UserSelectedResponse", typeof(UserDecision))]
        [LocDescription("PropDesc_UserSelectedResponse", typeof(UserDecision))]
        public string DialogResult
        {
            get { return ((string)(GetValue(DialogResultProperty))); }
            set { SetValue(DialogResultProperty, value); }
        }

        #endregion

        #region Protected Methods

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // This call sits outside the try block. An exception from it reaches the caller
            // without the wrapping below, and it runs in both interactive and unattended modes.
            base.ExpandStringProperties(executionContext.Activity);
            string strOut;
            MessageBoxButtons mb;
            DialogResult dr;
            string errText;

            try
            {
                if (System.Environment.UserInteractive)
                {
                    // MessageBoxText is trimmed without a null check. A null text throws
                    // NullReferenceException, and the catch below wraps it.
                    strOut = MessageBoxText.Trim();
                    string strBoxCaption = "";
                    // A null, empty or whitespace-only caption falls back to a fixed title.
                    // Otherwise the trimmed caption is used.
                    if (MessageBoxCaption == null || MessageBoxCaption.Trim().Length == 0)
                    {
                        strBoxCaption = "Workflow Studio";
                    }
                    else
                    {
                        strBoxCaption = MessageBoxCaption.Trim();
                    }
                    mb = MessageBoxButtons;
                    // The icon is always the question icon. The call blocks until the user
                    // dismisses the box.
                    dr = System.Windows.Forms.MessageBox.Show(OwnerWindow, strOut, strBoxCaption, mb,
                                                      MessageBoxIcon.Question);

                    // Example: with YesNoCancel, pressing Cancel returns Cancel, which reaches the
                    // default case and throws. Closing an OKCancel box does the same.
                    switch (dr)
                    {
                        case System.Windows.Forms.DialogResult.OK:
                            DialogResult = "OK";
                            break;
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = "Yes";
                            break;
                        case System.Windows.Forms.DialogResult.No:
                            DialogResult = "No";
                            break;
                        default:
                            // This exception is caught below and rethrown with the wrapped
                            // message, so callers see it as "An error has occurred. The error is
                            // ...".
                            throw new Exception("The user cancelled the activity.");
                    }
                }
                else
                {
                    // The unattended answer is not checked against the configured buttons. For
                    // example, OK can be recorded even when YesNo buttons are set.
                    switch (UnattendedDialogResult)
                    {
                        case FADialogResultButtons.Yes:
                            DialogResult = "Yes";
                            break;
                        case FADialogResultButtons.No:
                            DialogResult = "No";
                            break;
                        case FADialogResultButtons.OK:
                            DialogResult = "OK";
                            break;
                        default:
                            // Any FADialogResultButtons value other than Yes, No or OK cancels by
                            // throwing. The catch below wraps this exception too.
                            throw new Exception("Activity was automatically cancelled by the 'Unattended Decision' property configuration.");
                    }
                }
            }
            catch (Exception eDecision)
            {
                // Example: an exception with message x becomes: An error has occurred. The error
                // is "x".
                errText = "An error has occurred. The error is \"" + eDecision.Message.ToString() + "\"";
                // The exceptions thrown in this method carry no inner exception. This branch only
                // adds text for exceptions from calls such as MessageBox.Show, and it appends the
                // inner exception's full ToString output, including its type and stack trace.
                if ((eDecision.InnerException != null) && (eDecision.InnerException.ToString().Length > 0))
                {
                    errText = errText + "\nAdditional error info: \"" + eDecision.InnerException.ToString() + "\"";
                }
                // The new Exception carries only text. The caught exception's type and stack trace
                // survive only as far as the appended inner-exception text includes them.
                throw new Exception(errText);
            }
            // Both modes reach this point only after DialogResult has been set to "Yes", "No" or
            // "OK".
            return ActivityExecutionStatus.Closed;
        }
        #endregion


        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "userDecision";
        }

        #endregion
    } // End class UserDecision
} // End namespace
