/*
 * Builds one wizard navigation bar: a hidden status-message panel followed by Previous, Next,
 * Apply and Cancel buttons. Each InstantiateIn creates fresh controls and overwrites the public
 * button fields and the private panel and label, so these fields refer to the latest instantiation
 * and are null before the first. The Previous, Next and Cancel buttons carry the command names the
 * Wizard itself handles, while Apply is caught here and re-raised as ApplyClick. The step type
 * passed to the constructor decides which buttons start disabled.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    public class AspWizardNavigationTemplate : ITemplate
    {
        public Button navBtnNext;
        public Button navBtnPrev;
        public Button navBtnCancel;
        public Button navBtnApply;

        private Panel _statusMessagePanel;
        private Label _statusMessageLabel;

        private WizardStepType _stepType;


        public event CommandEventHandler ApplyClick;

        private const string PREVBUTTONID = "btnStepPrevious";
        private const string NEXTBUTTONID = "btnStepNext";
        private const string CANCELBUTTONID = "btnCancel";
        private const string APPLYBUTTONID = "btnApply";
        private const string MESSAGEDIVID = "validationTextDiv";
        private const string MESSAGEID = "validationText";

        #region Properties
        public Control MessageLabel
        {
            get { return _statusMessageLabel; }
        }

        public Control MessagePanel
        {
            get { return _statusMessagePanel; }
        }

        #endregion

        #region Constructors

        public AspWizardNavigationTemplate(WizardStepType stepType)
        {
            _stepType = stepType;
        }
        #endregion

        /// <summary>
        /// The status panel is added before the button row, so the message appears above the
        /// buttons.
        /// </summary>
        public void InstantiateIn(Control objContainer)
        {
            // layout navigation button panel
            objContainer.Controls.Add(this.RenderStatusMessage());
            objContainer.Controls.Add(this.RenderButtons());
        }

        
        /// <summary>
        /// Requires InstantiateIn to have run, since the panel and label are null before that. A
        /// non-empty message overrides the panel's inline display style with block so it becomes
        /// visible.
        /// </summary>
        public void ShowMessageText(string msgText)
        {
            if (String.IsNullOrEmpty(msgText))
            {
                this.ClearMessageText();
            }
            else
            {
                _statusMessagePanel.Style.Add(HtmlTextWriterStyle.Display, "block");
                _statusMessageLabel.Text = msgText;
            }
        }

        /// <summary>
        /// Does nothing before instantiation. The check on the panel also covers the label, because
        /// RenderStatusMessage always creates both together.
        /// </summary>
        public void ClearMessageText()
        {
            if (null != _statusMessagePanel)
            {
                _statusMessagePanel.Style.Add(HtmlTextWriterStyle.Display, "none");
                _statusMessageLabel.Text = String.Empty;
            }
        }



        /// <summary>
        /// Passes on the Apply button's Command event with this template as sender and the original
        /// command arguments. With no subscribers, nothing happens.
        /// </summary>
        private void ApplyBtn_Click(object sender, CommandEventArgs e)
        {
            if (null != ApplyClick)
            {
                ApplyClick(this, e);
            }
        }

        private Control RenderStatusMessage()
        {
            _statusMessagePanel = new Panel();
            _statusMessagePanel.ID = MESSAGEDIVID;
            _statusMessagePanel.CssClass = "AspWizardNavMsgPanel";
            // The panel starts hidden, and ShowMessageText or ClearMessageText later replace this
            // inline display value.
            _statusMessagePanel.Style.Add(HtmlTextWriterStyle.Display, "none");

            _statusMessageLabel = new Label();
            _statusMessageLabel.ID = MESSAGEID;
            _statusMessageLabel.CssClass = "AspWizardNavMsg";
            _statusMessagePanel.Controls.Add(_statusMessageLabel);

            return _statusMessagePanel;
        }

        private Control RenderButtons()
        {
            Panel navRowDiv = new Panel();
            navRowDiv.ID = "navRow";
            navRowDiv.CssClass = "AspWizardNavControls";

            // Add "Previous" button
            Button btn = CreateNavButton(PREVBUTTONID, Web_UI_WebControls.AspWizard_NavPrevious, "MovePrevious", String.Empty, false);
            // A Start step has no earlier step, so Previous is disabled there. Previous and Cancel
            // are created without validation, so the user can leave a step that holds invalid
            // input.
            if (WizardStepType.Start == _stepType)
            {
                btn.Enabled = false;
            }
            navRowDiv.Controls.Add(btn);

            // Add "Next" button
            btn = CreateNavButton(NEXTBUTTONID, Web_UI_WebControls.AspWizard_NavNext, "MoveNext", "AspWizardNavButtonSmallMargin", true);
            // A Finish step has no later step, so Next is disabled there. Next and Apply run page
            // validation before they post back.
            if (WizardStepType.Finish == _stepType)
            {
                btn.Enabled = false;
            }
            navRowDiv.Controls.Add(btn);

            // Add "Apply" button
            btn = CreateNavButton(APPLYBUTTONID, Web_UI_WebControls.AspWizard_NavApply, "Apply", "AspWizardNavButtonBigMargin", true);
            // Apply stays enabled on every step type.
            navRowDiv.Controls.Add(btn);

            // Add "Cancel" button
            btn = CreateNavButton(CANCELBUTTONID, Web_UI_WebControls.AspWizard_NavCancel, "Cancel", "AspWizardNavButtonBigMargin", false);
            navRowDiv.Controls.Add(btn);

            return navRowDiv;
        }

        /// <summary>
        /// Besides building the button, this stores it in the public field chosen by its command
        /// name and connects only the Apply button to ApplyBtn_Click. A command name outside the
        /// four cases gives a button that no field refers to.
        /// </summary>
        private Button CreateNavButton(string id, string caption, string commandName, string cssClass, bool causesValidation)
        {
            Button btn = new Button();
            btn.ID = id;
            btn.Text = caption;
            btn.CommandName = commandName;
            btn.CssClass = cssClass;
            btn.CausesValidation = causesValidation;

            switch (commandName)
            {
                case "MoveNext":
                    navBtnNext = btn;
                    break;

                case "MovePrevious":
                    navBtnPrev = btn;
                    break;

                case "Cancel":
                    navBtnCancel = btn;
                    break;

                case "Apply":
                    btn.Command += new CommandEventHandler(ApplyBtn_Click);
                    navBtnApply = btn;
                    break;
            }

            return btn;
        }

    }
}
