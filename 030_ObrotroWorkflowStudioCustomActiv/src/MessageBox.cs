/*
 * A workflow activity that shows a Windows Forms message box with a single OK button and stores
 * the pressed button as an output. The class attributes attach a validator, a designer, localized
 * names and toolbox images. Text, caption and result are kept in dependency properties. The icon
 * choice is a plain field, and it becomes a Windows Forms icon only when Execute reads
 * MessageBoxIcon. Execute shows the box only when the process is user-interactive. Otherwise it
 * closes at once without touching the properties.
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
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties;
using Obrotro.WorkflowStudio.CustomActivities.Designers;

namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2
{
    [LocDescription("ActivityDesc_MessageBox", typeof(MessageBox))]
    [ToolboxBitmap(typeof(MessageBox), "Resources.MessageBox16.png")]
    [ActivityValidator(typeof(MessageBoxValidator))]
    [BaseActivityDesigner(ImageResourceName = "Resources.MessageBox32.png",
        AssemblyType = typeof(MessageBox))]
    [Designer(typeof(UserInteractionActivityDesigner))]
    [LocDisplayName("ActivityName_MessageBox", typeof(MessageBox))]
    [ActivityTreePath("ActivityTreePath_WorkflowControlDebugging", typeof(MessageBox))]
    public class MessageBox : User.UIActivityBase
    {
        #region Constructors

        public MessageBox()
        {
            // Sets the activity's default Name before the two text properties get their empty
            // defaults.
            InitializeComponent();
            // Text and caption start as empty strings and not null. The null check in Execute
            // therefore fails only if something later sets MessageBoxText to null.
            MessageBoxText = "";
            MessageBoxCaption = "";
        }

        #endregion

        #region Public CommonProperties

        /// <summary>
        /// Text and caption are read through GetValue on every access. Execute therefore sees
        /// whatever ExpandStringProperties has written into them before it reads them.
        /// </summary>
        public static DependencyProperty MessageBoxTextProperty =
            DependencyProperty.Register("MessageBoxText", typeof(string),
                                        typeof(MessageBox));

        public static DependencyProperty MessageBoxCaptionProperty =
            DependencyProperty.Register("MessageBoxCaption", typeof(string),
                                        typeof(MessageBox));

        public static DependencyProperty DialogResultProperty =
            DependencyProperty.Register("DialogResult", typeof(DialogResult),
                                        typeof(MessageBox));

        #endregion

        #region Public InstanceProperties

        /// <summary>
        /// The icon is an ordinary field and not a dependency property. It defaults to Information,
        /// which maps to the Asterisk icon.
        /// </summary>
        private GALRETIAMessageBoxIcon _GALRETIAMessageBoxItem = GALRETIAMessageBoxIcon.Information;

        [LocDisplayName("PropName_MessageBoxIcon", typeof(MessageBox))]
        [Browsable(true)]
        [LocCategory("Parameters", typeof(MessageBox))]
        [LocDescription("PropDesc_MessageBoxIcon", typeof(MessageBox))]
        public GALRETIAMessageBoxIcon GALRETIAMessageBoxIcon
        {
            get
            {
                return _GALRETIAMessageBoxItem;
            }
            set
            {
                _GALRETIAMessageBoxItem = value;
            }
        }


        /// <summary>
        /// Hidden from the property grid. It converts the GALRETIAMessageBoxIcon choice into the
        /// Windows Forms icon used by Execute.
        /// </summary>
        [Browsable(false)]
        public MessageBoxIcon MessageBoxIcon
        {
            // There is no setter, so the icon shown can only be changed through
            // GALRETIAMessageBoxIcon. The mapping is worked out again on every read.
            get { return GALRETIAMessageBoxIconToMessageBoxIcon(GALRETIAMessageBoxIcon); }
        }

        [Browsable(true)]
        [LocCategory("Parameters", typeof(MessageBox))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_MessageBoxText", typeof(MessageBox))]
        [LocDisplayName("PropName_MessageBoxText", typeof(MessageBox))]
        public string MessageBoxText
        {
            get { return ((string)(GetValue(MessageBoxTextProperty))); }
            set { SetValue(MessageBoxTextProperty, value); }
        }

        [LocCategory("Parameters", typeof(MessageBox))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayName("PropName_MessageBoxCaption", typeof(MessageBox))]
        [LocDescription("PropDesc_MessageBoxCaption", typeof(MessageBox))]
        [Browsable(true)]
        public string MessageBoxCaption
        {
            get { return ((string)(GetValue(MessageBoxCaptionProperty))); }
            set { SetValue(MessageBoxCaptionProperty, value); }
        }

        [LocDescription("PropDesc_DialogResult", typeof(MessageBox))]
        [LocCategory("Parameters", typeof(MessageBox))]
        [LocDisplayName("PropName_DialogResult", typeof(MessageBox))]
        [LocDefaultValue(typeof(string), "Cancel", typeof(MessageBox), ResourceSet = "WFSResources.Properties.Resources")]
        [ReadOnly(true)]
        [Browsable(false)]
        [Output]
        public DialogResult DialogResult
        {
            // The getter unboxes the stored value as DialogResult, so only DialogResult values
            // should be stored through DialogResultProperty.
            get { return ((DialogResult)(GetValue(DialogResultProperty))); }
            set { SetValue(DialogResultProperty, value); }
        }

        private MessageBoxIcon GALRETIAMessageBoxIconToMessageBoxIcon(GALRETIAMessageBoxIcon mbi)
        {
            // Starting at Asterisk means that any value outside the five cases, such as an
            // undefined number, shows the information icon.
            MessageBoxIcon mb = MessageBoxIcon.Asterisk;
            
            switch (mbi)
            {
                case GALRETIAMessageBoxIcon.Error:
                    // In Windows Forms, Hand has the same value as Error and Exclamation the same
                    // as Warning. The names chosen here do not change the icon shown.
                    mb = MessageBoxIcon.Hand;
                    break;
                case GALRETIAMessageBoxIcon.Information:
                    mb = MessageBoxIcon.Asterisk;
                    break;
                case GALRETIAMessageBoxIcon.None:
                    mb = MessageBoxIcon.None;
                    break;
                case GALRETIAMessageBoxIcon.Question:
                    mb = MessageBoxIcon.Question;
                    break;
                case GALRETIAMessageBoxIcon.Warning:
                    mb = MessageBoxIcon.Exclamation;
                    break;
            }
            return mb;
        }
        
       #endregion
        #region Protected Methods
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            DialogResult tempResult;

            // In a non-interactive process, such as a service, nothing is shown or checked.
            // DialogResult keeps its earlier value.
            if (System.Environment.UserInteractive)
            {
                // This runs before the properties below are read. Any change it makes to the text
                // or caption is what gets checked and shown.
                base.ExpandStringProperties(executionContext.Activity);
                // Only null is rejected. An empty or whitespace-only text passes and shows an
                // empty message.
                if (MessageBoxText != null)
                {
                    string strOut = MessageBoxText.Trim();
                    string strBoxCaption = "";
                    // A null, empty or whitespace-only caption falls back to
                    // EnglishOnly.Product_Name. Otherwise the trimmed caption is used.
                    if (MessageBoxCaption == null || MessageBoxCaption.Trim().Length == 0)
                    {
                        strBoxCaption = EnglishOnly.Product_Name;
                    }
                    else
                    {
                        strBoxCaption = MessageBoxCaption.Trim();
                    }
                    // The call is modal and blocks the executing thread until the user dismisses
                    // the box. Only the OK button is offered.
                    tempResult = System.Windows.Forms.MessageBox.Show(OwnerWindow, strOut, strBoxCaption,
                                                                      MessageBoxButtons.OK, MessageBoxIcon);
                    DialogResult = tempResult;
                    // The activity completes synchronously, so nothing is scheduled after the
                    // dialog closes.
                    return ActivityExecutionStatus.Closed;
                }
                else
                {
                    // Throwing from Execute faults the activity. The message comes from the
                    // resources.
                    throw new Exception(Resources.ERR__Required_MessageTextInput);
                }
            }
            return ActivityExecutionStatus.Closed;
        }

     #endregion

        #region Component Designer generated code

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "messageBox";
        }

    #endregion
    }
}
