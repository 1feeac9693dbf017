#region Using directives
using System;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using System.Security.Policy;
using System.Security;

using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.Controls;

using UITests.Support;

#endregion

namespace Obrotro.CMI.WIExt.WIForms
{
    /// <summary>
    /// Provides a simple "popup" like dialog with a Title and an OK and Cancel button, 
    /// which allow derived classes to overrides the OnOK and OnCancel methods to 
    /// handle the user's action.  
    /// </summary>
    [UITestsIgnoreMember("u_cancelButton", IgnoreCategory.ButtonHotKey)]
    [UITestsIgnoreMember("u_okButton", IgnoreCategory.ButtonHotKey)]
    public class BasicForm : Form
    {
        // This panel is exposed to allow field "bottom" reserved to be installed
        // so that 3rd party functionality may be embedded to the BasicForm
        protected Panel u_bottomPanel;
        private Button u_okButton;
        private Button u_cancelButton;
        private Panel u_cancelPanel;
        private AssistiveText u_assistiveText;
        protected WIHelpExtender u_helpExtender;
        private System.ComponentModel.IContainer components;


        #region Constructors & Initialization
        /// <summary>
        /// Initializes a new instance of the <see cref="BasicForm"/> class.
        /// </summary>
        public BasicForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the OK button is enabled.
        /// </summary>
        /// 
        protected bool OkEnabled
        {
            // The OK button is also the AcceptButton, so disabling it also stops Enter from
            // confirming the dialog.
            get
            {
                return this.u_okButton.Enabled;
            }
            set
            {
                this.u_okButton.Enabled = value;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Override Methods
        #pragma warning disable 109
        /// <summary>
        /// Called when OK pressed
        /// </summary>
        protected virtual void OnOK()
        {
        }

        /// <summary>
        /// Called when Cancel pressed
        /// </summary>
        protected virtual void OnCancel()
        {
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicForm));
            this.u_bottomPanel = new System.Windows.Forms.Panel();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelPanel = new System.Windows.Forms.Panel();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_assistiveText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_helpExtender = new Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender(this.components);
            this.u_bottomPanel.SuspendLayout();
            this.u_cancelPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            this.u_bottomPanel.Controls.Add(this.u_okButton);
            this.u_bottomPanel.Controls.Add(this.u_cancelPanel);
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            this.u_bottomPanel.Name = "u_bottomPanel";
            this.u_bottomPanel.TabStop = true;
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            this.u_okButton.Click += new System.EventHandler(this.OnOK);
            // 
            // u_cancelPanel
            // 
            resources.ApplyResources(this.u_cancelPanel, "u_cancelPanel");
            this.u_cancelPanel.Controls.Add(this.u_cancelButton);
            this.u_cancelPanel.Name = "u_cancelPanel";
            // 
            // u_cancelButton
            // 
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.Click += new System.EventHandler(this.OnCancel);
            // 
            // u_assistiveText
            // 
            resources.ApplyResources(this.u_assistiveText, "u_assistiveText");
            this.u_assistiveText.Name = "u_assistiveText";
            this.u_assistiveText.TabStop = false;
            // 
            // BasicForm
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_assistiveText);
            this.Controls.Add(this.u_bottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BasicForm";
#pragma warning restore 109
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.u_bottomPanel.ResumeLayout(false);
            this.u_cancelPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Title for the Form.
        /// </summary>
        [DefaultValue("Title is not initialized")]
        [Localizable(true)]
        [Category("WIForm")]
        [Description("The title for the form.")]
        public string FormTitle
        {
            get
            {
                return this.Text;
            }
            set
            {
                // With a screen reader on, the description is appended, so the getter then returns
                // the combined text. The appended part is whatever FormDescription held at that
                // moment, so set the description first.
                this.Text = value;
                if (Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn)
                {
                    this.Text = value + " - " + this.FormDescription;
                }
            }
        }


        [Localizable(true)]
        [DefaultValue("Form description is not initialized")]
        [Editor(typeof(Obrotro.WinFormsControls.Forms.StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("WIForm")]
        [Description("The description for the form. To be displayed at the top of the form")]
        public string FormDescription
        {
            get
            {
                return this.u_assistiveText.XmlText;
            }
            set
            {
                this.u_assistiveText.XmlText = value;
                // Throws on null. Text with a help link becomes a tab stop so the link can be
                // reached by keyboard. TabStop is never turned off again here.
                if (value.Contains("<helplink"))
                {
                    this.u_assistiveText.TabStop = true;
                }
            }
        }

        /// <summary>
        /// Provides access to the OK button control on the form.
        /// </summary>
        internal Button OkButton
        {
            get
            {
                return this.u_okButton;
            }
        }

        /// <summary>
        /// Gets or sets the text label for the 'OK' button in the form.
        /// </summary>
        [Description("Text label for the OK button")]
        [Localizable(true)]
        [Category("WIForm")]
        public string OkButtonText
        {
            get
            {
                return this.OkButton.Text;
            }
            set
            {
                this.OkButton.Text = value;
            }

        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Passes the Click event on to the overridable OnOK. The button's DialogResult.OK is
        /// already assigned to the form, so a modal dialog closes after this returns unless the
        /// override sets DialogResult back to None.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            OnOK();
        }

        /// <summary>
        /// Passes the Click event on to OnCancel. Escape reaches this through CancelButton, and the
        /// dialog then closes with Cancel.
        /// </summary>
        private void OnCancel(object sender, EventArgs e)
        {
            OnCancel();
        }
        #endregion
    }
}
