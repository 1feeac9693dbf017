/*
 * A WinForms user control lets the user choose between integrated security and an explicit user
 * name and password, and mirrors that choice into a DBCredentials object. The radio-button
 * handlers set UseIntegratedSecurity and call EnableDisableCredentials, which disables and clears
 * the text boxes while integrated security is chosen. The text-change handlers copy the typed name
 * and password into the credentials. The Load handler pushes the stored credentials into the
 * controls and only then hooks the password handler, so the placeholder shown for a stored
 * password never overwrites it. A flag keeps the warning about leaving integrated security quiet
 * during programmatic changes.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
    /// <summary>
    /// User control to choose integrated security or specified SQL Server credentials.
    /// </summary>
    public class SQLServerCredentialsControl : System.Windows.Forms.UserControl
    {
        #region UI components

        protected TLabel u_CredentialsMessageLbl;
        protected System.Windows.Forms.TextBox u_userNameTxt;
        protected System.Windows.Forms.Label u_userNameLbl;
        protected System.Windows.Forms.RadioButton u_IntegratedSecurityRadioButton;
        protected System.Windows.Forms.Label u_passwordLbl;
        protected System.Windows.Forms.TextBox u_passwordTxt;
        protected System.Windows.Forms.RadioButton u_SpecifiedCredentialsRadioButton;
        private System.ComponentModel.Container components = null;

        #endregion UI components

        #region Private

        #region Member variables

        /// <summary>
        /// Starts as a fresh object so the handlers have somewhere to write before a caller
        /// supplies credentials. The DBCredentials setter replaces it but ignores null.
        /// </summary>
        private DBCredentials m_DBCredentials = new DBCredentials();

        // Flags whether or not to show the warning message on turning off integrated security
        private bool m_ShowIntegratedSecurityOffWarning = true;

        #endregion Member variables

        #endregion Private

        #region Public

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SQLServerCredentialsControl()
        {
            // Creates the child controls and wires their handlers, which is why the parameterised
            // constructor chains here before touching any control.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SQLServerCredentialsControl(bool useIntegratedSecurity,string username,string password) : this()
        {
            // set member variables
            u_IntegratedSecurityRadioButton.Checked = useIntegratedSecurity;
            // Integrated security is set first because checking it clears the text boxes; a name
            // set afterwards survives. Setting Text also fires u_userNameTxt_TextChanged, which
            // copies the name into m_DBCredentials.UserName.
            u_userNameTxt.Text = username;
            if (password != null && password.Length > 0)
			{
                // The real password is kept only in the credentials. The password box's
                // TextChanged handler is not hooked until Load, so the twelve-space placeholder
                // written next does not replace it.
                m_DBCredentials.Password = password;
                u_passwordTxt.Text = "            ";
			}
        }

        #endregion Constructors

        #region Clean up

        /// <summary>
        /// Dispose method overide
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit Dispose call, not during
            // finalisation; the base class is disposed in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Clean up

        #region UI Component Code

        /// <summary>
        /// Initialization of UI components code
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLServerCredentialsControl));
            this.u_CredentialsMessageLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_userNameTxt = new System.Windows.Forms.TextBox();
            this.u_userNameLbl = new System.Windows.Forms.Label();
            this.u_IntegratedSecurityRadioButton = new System.Windows.Forms.RadioButton();
            this.u_passwordLbl = new System.Windows.Forms.Label();
            this.u_passwordTxt = new System.Windows.Forms.TextBox();
            this.u_SpecifiedCredentialsRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            //
            // u_CredentialsMessageLbl
            //
            resources.ApplyResources(this.u_CredentialsMessageLbl, "u_CredentialsMessageLbl");
            this.u_CredentialsMessageLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_CredentialsMessageLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_CredentialsMessageLbl.MultiLine = true;
            this.u_CredentialsMessageLbl.Name = "u_CredentialsMessageLbl";
            this.u_CredentialsMessageLbl.TruncatedToolTipText = null;
            this.u_CredentialsMessageLbl.UnTruncatedToolTipText = null;
            //
            // u_userNameTxt
            //
            resources.ApplyResources(this.u_userNameTxt, "u_userNameTxt");
            this.u_userNameTxt.Name = "u_userNameTxt";
            this.u_userNameTxt.TextChanged += new System.EventHandler(this.u_userNameTxt_TextChanged);
            //
            // u_userNameLbl
            //
            resources.ApplyResources(this.u_userNameLbl, "u_userNameLbl");
            this.u_userNameLbl.Name = "u_userNameLbl";
            //
            // u_IntegratedSecurityRadioButton
            //
            resources.ApplyResources(this.u_IntegratedSecurityRadioButton, "u_IntegratedSecurityRadioButton");
            this.u_IntegratedSecurityRadioButton.Name = "u_IntegratedSecurityRadioButton";
            this.u_IntegratedSecurityRadioButton.CheckedChanged += new System.EventHandler(this.u_IntegratedSecurityRadioButton_CheckedChanged);
            //
            // u_passwordLbl
            //
            resources.ApplyResources(this.u_passwordLbl, "u_passwordLbl");
            this.u_passwordLbl.Name = "u_passwordLbl";
            //
            // u_passwordTxt
            //
            resources.ApplyResources(this.u_passwordTxt, "u_passwordTxt");
            this.u_passwordTxt.Name = "u_passwordTxt";
            //
            // u_SpecifiedCredentialsRadioButton
            //
            resources.ApplyResources(this.u_SpecifiedCredentialsRadioButton, "u_SpecifiedCredentialsRadioButton");
            this.u_SpecifiedCredentialsRadioButton.Name = "u_SpecifiedCredentialsRadioButton";
            this.u_SpecifiedCredentialsRadioButton.CheckedChanged += new System.EventHandler(this.u_SpecifiedCredentialsRadioButton_CheckedChanged);
            //
            // SQLServerCredentialsControl
            //
            this.Controls.Add(this.u_CredentialsMessageLbl);
            this.Controls.Add(this.u_userNameTxt);
            this.Controls.Add(this.u_userNameLbl);
            this.Controls.Add(this.u_IntegratedSecurityRadioButton);
            this.Controls.Add(this.u_passwordLbl);
            this.Controls.Add(this.u_passwordTxt);
            this.Controls.Add(this.u_SpecifiedCredentialsRadioButton);
            this.Name = "SQLServerCredentialsControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SQLServerCredentials_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion UI Component Code

        #region Private

        /// <summary>
        /// Method to enable/disable credentials controls
        /// </summary>
        private void EnableDisableCredentials()
        {
            // set username,password,label enabled
            u_userNameTxt.Enabled = !u_IntegratedSecurityRadioButton.Checked;
            u_passwordTxt.Enabled = !u_IntegratedSecurityRadioButton.Checked;
            u_userNameLbl.Enabled = !u_IntegratedSecurityRadioButton.Checked;
            u_passwordLbl.Enabled = !u_IntegratedSecurityRadioButton.Checked;
            u_CredentialsMessageLbl.Enabled = !u_IntegratedSecurityRadioButton.Checked;

            // set value of username and password
            if (u_IntegratedSecurityRadioButton.Checked) 
            {
                // Clearing the boxes also clears the stored values through the text-change
                // handlers. This always happens for the name; for the password it happens only
                // once Load has hooked its handler.
                u_userNameTxt.Text = string.Empty;
                u_passwordTxt.Text = string.Empty;
            } 
            else if (m_DBCredentials.UserName != null && m_DBCredentials.UserName.Length > 0) 
            {
                // Only the name is restored when leaving integrated security, and only if the
                // credentials still hold a non-empty one. A cleared password box stays empty.
                u_userNameTxt.Text = m_DBCredentials.UserName;
            }
        }

        /// <summary>
        /// window load event handler
        /// </summary>
        private void SQLServerCredentials_Load(object sender, System.EventArgs e)
        {
            if (m_DBCredentials != null)
            {
                if (m_DBCredentials.UseIntegratedSecurity) 
                {
                    // Both buttons are set explicitly so the control shows the stored mode
                    // whatever state the constructor left.
                    u_IntegratedSecurityRadioButton.Checked = true;
                    u_SpecifiedCredentialsRadioButton.Checked = false;
                } 
                else 
                {
                    u_IntegratedSecurityRadioButton.Checked = false;

                    // The flag is cleared around the check so that showing a stored
                    // specified-credentials setting raises no warning. It is then set back to
                    // true, so the user's first own switch still warns.
                    m_ShowIntegratedSecurityOffWarning = false;
                    u_SpecifiedCredentialsRadioButton.Checked = true;
                    m_ShowIntegratedSecurityOffWarning = true;

                    u_userNameTxt.Text = m_DBCredentials.UserName;
                    if (m_DBCredentials.Password != null && m_DBCredentials.Password.Length > 0)
                    {
                        // Stands in for a stored password without revealing its length. It cannot
                        // overwrite the password because the TextChanged hook is attached only
                        // after this block.
                        u_passwordTxt.Text = "            ";
                    }
                }
            }

            // hook for p change
            u_passwordTxt.TextChanged += new System.EventHandler(this.u_passwordTxt_TextChanged);
        }

        #endregion Private

        #region Events 

        /// <summary>
        /// intergrated security checked event handler
        /// </summary>
        private void u_IntegratedSecurityRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Acts only on the button becoming checked, so the CheckedChanged raised by the other
            // button's uncheck is not handled twice.
            if (u_IntegratedSecurityRadioButton.Checked == true) 
            {
                m_DBCredentials.UseIntegratedSecurity = true;
                EnableDisableCredentials();
            }
        }

        /// <summary>
        /// specified credentials checked event handler
        /// </summary>
        private void u_SpecifiedCredentialsRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Besides switching the mode, shows the localised warning box the first time the user
            // picks specified credentials, unless Load or the SpecifiedCredentials setter has
            // cleared the flag for the duration. The flag stays false afterwards, so the box
            // appears at most once per control instance.
            if (u_SpecifiedCredentialsRadioButton.Checked == true) 
            {
                m_DBCredentials.UseIntegratedSecurity = false;
                EnableDisableCredentials();

                // show warning message after this switch
                if (m_ShowIntegratedSecurityOffWarning)
                {
                    //wrap this here for future flexibility
                    string warningMessage = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SQLIntegratedSecurityOffWarning");

                    // spawn up warning message box
                    CtxMessageBox.Show(warningMessage, LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption"), CtxButton.OK, MessageBoxIcon.Warning);

                    //ensure that the message is never shown again
                    m_ShowIntegratedSecurityOffWarning = false;
                }
            }
        }

        /// <summary>
        /// user name text changed event handler
        /// </summary>
        private void u_userNameTxt_TextChanged(object sender, System.EventArgs e)
        {
            // Runs on every change, including programmatic ones, so the credentials always hold
            // the box's current text.
            m_DBCredentials.UserName = u_userNameTxt.Text;
        }

        /// <summary>
        /// password changed event handler
        /// </summary>
        private void u_passwordTxt_TextChanged(object sender, System.EventArgs e)
        {
            // Typing over the placeholder replaces the stored password. Leaving the placeholder
            // untouched keeps the stored password.
            m_DBCredentials.Password = u_passwordTxt.Text;
        }

        #endregion Events 

        #region External Properties

        /// <summary>
        /// Sets DBCredentials
        /// </summary>
        public DBCredentials DBCredentials 
        {
            // Only swaps the backing object. The controls are filled from it by the Load handler,
            // not here.
            set { if (value != null) { m_DBCredentials = value; } }
        }

        /// <summary>
        /// Gets/Sets specified credentials 
        /// </summary>
        public bool SpecifiedCredentials
        {
            get { return u_SpecifiedCredentialsRadioButton.Checked; }
            set
            {
                //Store original value and turn off out test for popup
                bool origShowWarning = m_ShowIntegratedSecurityOffWarning;
                // The warning is suppressed for this programmatic change. The earlier flag value
                // is restored afterwards rather than forced to true, so a warning already shown
                // stays spent.
                m_ShowIntegratedSecurityOffWarning = false;

                //Set our two buttons accordingly
                u_SpecifiedCredentialsRadioButton.Checked = value;
                u_IntegratedSecurityRadioButton.Checked = !value;
                m_ShowIntegratedSecurityOffWarning = origShowWarning;
            }
        }

        /// <summary>
        /// Gets/Sets username
        /// </summary>
        public string UserName
        {
            // Reads the text box, not the credentials object.
            get { return u_userNameTxt.Text; }
            set { u_userNameTxt.Text = value; }
        }

        /// <summary>
        /// Gets/Sets password
        /// </summary>
        public string Password
        {
            // Returns the box text, which can be the twelve-space placeholder rather than the
            // stored password.
            get { return u_passwordTxt.Text; }
            set { u_passwordTxt.Text = value; }
        }

        /// <summary>
        /// Sets accessible control for the UI object
        /// </summary>
        /// <remarks>
        /// This function handles AccessibleName for the controls in the UI object
        /// </remarks>
        public string AccessibleContext 
        {
            // Each set prepends to the current names. For example, a box named "Password" set with
            // "Target" becomes "Target Password", and a second set with "Source" gives "Source
            // Target Password".
            set
            {
                // accessibility for password
                this.u_passwordTxt.AccessibleName = value + " " + u_passwordTxt.AccessibleName;

                // accessibility for username
                this.u_userNameTxt.AccessibleName = value + " " + u_userNameTxt.AccessibleName;

                // accessibility for integrated security radiobutton
                this.u_IntegratedSecurityRadioButton.AccessibleName = value + " " + u_IntegratedSecurityRadioButton.AccessibleName;

                // accessibility for specified user name and password radio button
                this.u_SpecifiedCredentialsRadioButton.AccessibleName = value + " " + u_SpecifiedCredentialsRadioButton.AccessibleName;

                // accessibility for credential message label
                this.u_CredentialsMessageLbl.AccessibleName = value + " " + u_CredentialsMessageLbl.AccessibleName;
            }
        }

        #endregion External Properties

        #region Events - Scaling

        /// <summary>
        /// Event raised when the database credentials textbox has changed
        /// </summary>
        public event System.EventHandler UserNameChanged
        {
            // The subscriber is attached directly to the text box, so it also fires for
            // programmatic changes such as the clearing under integrated security.
            add { u_userNameTxt.TextChanged += value; }
            remove { u_userNameTxt.TextChanged -= value; }
        }

        /// <summary>
        /// Event raised when the user chooses the specified credentials option
        /// </summary>
        public event System.EventHandler SpecifiedCredentialsRadioButtonCheckedChanged
        {
            // CheckedChanged fires on both checking and unchecking, so subscribers should read the
            // Checked state.
            add { u_SpecifiedCredentialsRadioButton.CheckedChanged += value; }
            remove { u_SpecifiedCredentialsRadioButton.CheckedChanged -= value; }
        }

        /// <summary>
        /// Event raised when the user chooses the integrated security radio button option
        /// </summary>
        public event System.EventHandler IntegratedSecurityRadioButtonCheckedChanged
        {
            add { u_IntegratedSecurityRadioButton.CheckedChanged += value; }
            remove { u_IntegratedSecurityRadioButton.CheckedChanged -= value; }
        }

        /// <summary>
        /// Event raised whenever anything changes
        /// </summary>
        public event System.EventHandler AnythingChanged
        {
            // The same delegate is attached to four controls. A single switch between the radio
            // buttons raises it at least twice: once for the uncheck and once for the check, plus
            // once for each box cleared. Unlike the internal password handler, the password
            // subscription is live before Load.
            add
            {
                u_IntegratedSecurityRadioButton.CheckedChanged += value;
                u_SpecifiedCredentialsRadioButton.CheckedChanged += value;
                u_userNameTxt.TextChanged += value;
                u_passwordTxt.TextChanged += value;
            }
            // Removal must pass the same delegate that was added, or the four detachments find
            // nothing to remove.
            remove
            {
                u_IntegratedSecurityRadioButton.CheckedChanged -= value;
                u_SpecifiedCredentialsRadioButton.CheckedChanged -= value;
                u_userNameTxt.TextChanged -= value;
                u_passwordTxt.TextChanged -= value;
            }
        }

        #endregion Events - Scaling

        #endregion Public
    }
}
