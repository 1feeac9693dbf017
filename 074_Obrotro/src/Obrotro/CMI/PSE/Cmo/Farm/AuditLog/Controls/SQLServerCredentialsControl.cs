/*
 * Lets the user choose integrated security or a user name and password for a SQL Server
 * connection, and mirrors each choice into a DBCredentials object once one is supplied. When the
 * control loads, it copies the stored user name and security mode back into the fields. A flag
 * controls a warning about turning integrated security off. The warning is shown once on a user
 * switch, but not when the state is set from code. The public events do not raise anything
 * themselves; they attach subscribers directly to the child controls' events.
 */
using System;

using System.Windows.Forms;
using System.ComponentModel;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Core.Classes;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using System.Security;


namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Controls
{
   internal class SQLServerCredentialsControl : UserControl
   {
      /// <summary>
      /// This stays null until the DBCredentials setter runs, and every handler checks it. Until
      /// then, edits live only in the child controls.
      /// </summary>
      private DBCredentials m_DBCredentials = null;
      protected System.Windows.Forms.TextBox u_userNameTxt;
      protected System.Windows.Forms.Label u_userNameLbl;
      protected System.Windows.Forms.RadioButton u_IntegratedSecurityRadioButton;
      protected System.Windows.Forms.Label u_passwordLbl;
      protected Obrotro.CMI.PSE.Core.CommonUI.Controls.PasswordTextBox u_passwordTxt;
      protected System.Windows.Forms.RadioButton u_SpecifiedCredentialsRadioButton;
      private TLabel u_authencationLbl;
      private StringDictionary u_strings;
      private HelpLinkLabel helpLinkLabel1;
      /// <summary>
      /// This is cleared after the warning is shown once. It is also cleared temporarily around
      /// radio changes made from code, and Load sets it back to true.
      /// </summary>
      private bool m_ShowIntegratedSecurityOffWarning = true;
      private System.ComponentModel.IContainer components;

      public SQLServerCredentialsControl()
      {
         InitializeComponent();
         // This runs after InitializeComponent because it needs both radio buttons to exist.
         ButtonHandler.CreateButtonGroup(u_IntegratedSecurityRadioButton, u_SpecifiedCredentialsRadioButton);
      }

      /// <summary>
      /// Chaining to this() creates the controls first. Setting Checked and Text here fires the
      /// handlers, but m_DBCredentials is still null, so nothing is copied and no warning appears.
      /// </summary>
      public SQLServerCredentialsControl(bool useIntegratedSecurity, string username, string password)
         : this()
      {
         u_IntegratedSecurityRadioButton.Checked = useIntegratedSecurity;
         u_userNameTxt.Text = username;
         u_passwordTxt.Text = password;
      }

      /// <summary>
      /// The password is not copied back from the credentials. Setting the user name fires
      /// TextChanged, which writes the same value back into m_DBCredentials.
      /// </summary>
      private void SQLServerCredentials_Load(object sender, EventArgs e)
      {
         if (m_DBCredentials != null)
         {
            u_userNameTxt.Text = m_DBCredentials.UserName;

            if (m_DBCredentials.UseIntegratedSecurity)
            {
               u_IntegratedSecurityRadioButton.Checked = true;
               u_SpecifiedCredentialsRadioButton.Checked = false;
            }
            else
            {
               u_IntegratedSecurityRadioButton.Checked = false;
               // Clearing the flag around this check stops the stored non-integrated mode from
               // raising the warning. Setting it back to true afterwards means a later switch by
               // the user warns again.
               m_ShowIntegratedSecurityOffWarning = false;
               u_SpecifiedCredentialsRadioButton.Checked = true;
               m_ShowIntegratedSecurityOffWarning = true;
            }
         }
      }

      private void u_IntegratedSecurityRadioButton_CheckedChanged(object sender, EventArgs e)
      {
         // CheckedChanged also fires when a button is unchecked. Only the newly checked button's
         // handler records the mode.
         if ((null != m_DBCredentials) && u_IntegratedSecurityRadioButton.Checked)
         {
            m_DBCredentials.UseIntegratedSecurity = true;
         }
      }

      private void u_SpecifiedCredentialsRadioButton_CheckedChanged(object sender, EventArgs e)
      {
         if ((null != m_DBCredentials) && u_SpecifiedCredentialsRadioButton.Checked)
         {
            m_DBCredentials.UseIntegratedSecurity = false;

            if (m_ShowIntegratedSecurityOffWarning)
            {
               Obrotro.CMI.PSE.Core.ServiceManager.Services.Message.ShowWarning(this, u_strings["SQLIntegratedSecurityOffWarning"]);
               m_ShowIntegratedSecurityOffWarning = false;
            }
         }
      }

      private void u_userNameTxt_TextChanged(object sender, EventArgs e)
      {
         if (null != m_DBCredentials)
         {
            m_DBCredentials.UserName = u_userNameTxt.Text;
         }
      }

      private void u_passwordTxt_TextChanged(object sender, EventArgs e)
      {
         if (null != m_DBCredentials)
         {
            // This reads the Password property rather than Text.
            m_DBCredentials.Password = u_passwordTxt.Password;
         }
      }

      /// <summary>
      /// This is write-only, and null is ignored, so an already assigned object is kept.
      /// </summary>
      public DBCredentials DBCredentials
      {
         set
         {
            if (null != value)
            {
               m_DBCredentials = value;
            }
         }
      }
      public bool SpecifiedCredentials
      {
         get { return u_SpecifiedCredentialsRadioButton.Checked; }
         set
         {
            // Saving and restoring the flag keeps a change made from code from showing the
            // warning, without using up the one-time warning.
            bool oldShowWarning = m_ShowIntegratedSecurityOffWarning;
            m_ShowIntegratedSecurityOffWarning = false;

            u_SpecifiedCredentialsRadioButton.Checked = value;
            u_IntegratedSecurityRadioButton.Checked = !value;

            m_ShowIntegratedSecurityOffWarning = oldShowWarning;
         }
      }
      /// <summary>
      /// Gets UserName from the Text Box.
      /// </summary>
      public string UserName
      {
         get { return u_userNameTxt.Text; }
         set { u_userNameTxt.Text = value; }
      }
      /// <summary>
      /// Gets Password from the Text Box.
      /// </summary>
      public string Password
      {
         get { return u_passwordTxt.Text; }
         set { u_passwordTxt.Text = value; }
      }

      /// <summary>
      /// The subscriber is attached to the text box, so the sender it receives is the text box, not
      /// this control.
      /// </summary>
      public event EventHandler UserNameChanged
      {
         add
         {
            u_userNameTxt.TextChanged += value;
         }
         remove
         {
            u_userNameTxt.TextChanged -= value;
         }
      }



      public event EventHandler SpecifiedCredentialsRadioButtonCheckedChanged
      {
         add
         {
            u_SpecifiedCredentialsRadioButton.CheckedChanged += value;
         }
         remove
         {
            u_SpecifiedCredentialsRadioButton.CheckedChanged -= value;
         }
      }

      public event EventHandler IntegratedSecurityRadioButtonCheckedChanged
      {
         add
         {
            u_IntegratedSecurityRadioButton.CheckedChanged += value;
         }
         remove
         {
            u_IntegratedSecurityRadioButton.CheckedChanged -= value;
         }
      }

      /// <summary>
      /// One subscriber is attached to four events. Switching modes raises it twice: once for the
      /// button being unchecked and once for the button being checked.
      /// </summary>
      public event EventHandler AnythingChanged
      {
         add
         {
            u_IntegratedSecurityRadioButton.CheckedChanged += value;
            u_SpecifiedCredentialsRadioButton.CheckedChanged += value;
            u_userNameTxt.TextChanged += value;
            u_passwordTxt.TextChanged += value;
         }
         remove
         {
            u_IntegratedSecurityRadioButton.CheckedChanged -= value;
            u_SpecifiedCredentialsRadioButton.CheckedChanged -= value;
            u_userNameTxt.TextChanged -= value;
            u_passwordTxt.TextChanged -= value;
         }
      }
      #region Windows Form Designer generated code

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
               components.Dispose();
         }
         base.Dispose(disposing);
      }

      #endregion

      /// <summary>
      /// This builds and wires the child controls. It also loads the warning text from this
      /// control's resources into u_strings, which the specified-credentials handler reads.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLServerCredentialsControl));
         System.Security.SecureString securestring1 = new System.Security.SecureString();

         this.u_userNameTxt = new System.Windows.Forms.TextBox();
         this.u_userNameLbl = new System.Windows.Forms.Label();
         this.u_IntegratedSecurityRadioButton = new System.Windows.Forms.RadioButton();
         this.u_passwordLbl = new System.Windows.Forms.Label();
         this.u_passwordTxt = new PasswordTextBox();
         this.u_SpecifiedCredentialsRadioButton = new System.Windows.Forms.RadioButton();
         this.u_authencationLbl = new TLabel();
         this.helpLinkLabel1 = new HelpLinkLabel(this.components);
         this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();

         this.SuspendLayout();
         //
         // u_userNameTxt
         //
         resources.ApplyResources(u_userNameTxt, "u_userNameTxt");
         u_userNameTxt.Name = "u_userNameTxt";
         u_userNameTxt.TextChanged += new System.EventHandler(u_userNameTxt_TextChanged);
         //
         // u_userNameLbl
         //
         resources.ApplyResources(u_userNameLbl, "u_userNameLbl");
         u_userNameLbl.Name = "u_userNameLbl";
         //
         // u_IntegratedSecurityRadioButton
         //
         resources.ApplyResources(u_IntegratedSecurityRadioButton, "u_IntegratedSecurityRadioButton");
         u_IntegratedSecurityRadioButton.Name = "u_IntegratedSecurityRadioButton";
         u_IntegratedSecurityRadioButton.TabStop = true;
         u_IntegratedSecurityRadioButton.CheckedChanged += new System.EventHandler(u_IntegratedSecurityRadioButton_CheckedChanged);
         //
         // u_passwordLbl
         //
         resources.ApplyResources(u_passwordLbl, "u_passwordLbl");
         u_passwordLbl.Name = "u_passwordLbl";
         //
         // u_passwordTxt
         //
         resources.ApplyResources(u_passwordTxt, "u_passwordTxt");
         u_passwordTxt.Name = "u_passwordTxt";
         u_passwordTxt.Password = securestring1;
         u_passwordTxt.TextChanged += new System.EventHandler(u_passwordTxt_TextChanged);
         //
         // u_SpecifiedCredentialsRadioButton
         //
         resources.ApplyResources(u_SpecifiedCredentialsRadioButton, "u_SpecifiedCredentialsRadioButton");
         u_SpecifiedCredentialsRadioButton.Name = "u_SpecifiedCredentialsRadioButton";
         u_SpecifiedCredentialsRadioButton.TabStop = true;
         u_SpecifiedCredentialsRadioButton.CheckedChanged += new System.EventHandler(u_SpecifiedCredentialsRadioButton_CheckedChanged);
         //
         // u_authencationLbl
         //
         u_authencationLbl.AccessibleName = null;
         u_authencationLbl.BackColor = System.Drawing.SystemColors.Control;
         resources.ApplyResources(u_authencationLbl, "u_authencationLbl");
         u_authencationLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
         u_authencationLbl.Name = "u_authencationLbl";
         u_authencationLbl.TruncatedToolTipText = null;
         this.u_authencationLbl.UnTruncatedToolTipText = null;
         //
         // HelpLinkLabel
         //
         resources.ApplyResources(helpLinkLabel1, "helpLinkLabel1");
         this.helpLinkLabel1.Name = "helpLinkLabel1";
         this.helpLinkLabel1.TabStop = true;
         this.helpLinkLabel1.UseCompatibleTextRendering = true;
         //
         // Localization strings got from .resx in this form
         //
         u_strings["SQLIntegratedSecurityOffWarning"] = resources.GetString("SQLIntegratedSecurityOffWarning");
         //
         // SQLServerCredentialsControl
         //
         this.Controls.Add(this.helpLinkLabel1);
         this.Controls.Add(this.u_authencationLbl);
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
   }
}
