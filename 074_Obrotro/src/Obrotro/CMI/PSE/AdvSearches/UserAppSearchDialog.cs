/*
 * Lets the user type or pick one account as "AAName\AccountName" or "AccountName@AAName", then
 * resolves it for each farm to a SimpleUser that one of that farm's account authorities accepts.
 * The Users property does this on demand: it splits the typed name, looks in each farm for an
 * AccountAuthority whose name or alias matches, and checks the account through a COM account
 * object by trying authority and account types in turn. Results are cached per farm in m_users and
 * per authority in m_aaSupportsUser, and every text change clears both caches. Farms must be set
 * before Users is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Farm.Dialogs;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Cmo.Zone;
using Obrotro.CMI.PSE.Cmo.ZoneFolder;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CpsSdk.Base;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.WinFormsControls.Forms;
using MetaFrameCOM;

namespace Obrotro.CMI.PSE.AdvSearches
{
    public class UserAppSearchDialog : Form
    {
        /// <summary>
        /// Resolved user per farm, filled only by the Users getter; a farm has no entry when none
        /// of its matching authorities accepts the account.
        /// </summary>
        private IDictionary<FarmCmo, SimpleUser> m_users =
            new Dictionary<FarmCmo, SimpleUser>();

        /// <summary>
        /// Check result per authority, with a rejection stored as null, so each authority goes
        /// through the COM checks at most once for a given typed name.
        /// </summary>
        private IDictionary<AccountAuthority, SimpleUser> m_aaSupportsUser =
            new Dictionary<AccountAuthority, SimpleUser>();

        private CollectionOfICmo m_farms;
        private IContainer components;
        private TLabel u_instrLbl;
        private TextBox u_userNameTB;
        private Button u_browseButton;
        private Button u_okButton;
        private Button u_cancelButton;
        private System.Windows.Forms.Label u_userNameLbl;
        private StringDictionary u_strings;

        private UserAppSearchDialog()
        {
            InitializeComponent();

            ButtonHandler.CreateButtonGroup(
                u_browseButton);
            ButtonHandler.CreateButtonGroup(
                u_okButton,
                u_cancelButton);
        }

        public static UserAppSearchDialog CreateInstance
            (CollectionOfICmo farms, string userName)
        {
            // Farms is assigned before UserName, and assigning UserName raises TextChanged, which
            // only clears the caches, so no lookup runs here.
            return new UserAppSearchDialog
                       {
                           Farms = farms,
                           UserName = userName
                       };
        }

        public string UserName
        {
            get { return u_userNameTB.Text; }
            set { u_userNameTB.Text = value; }
        }

        public IDictionary<FarmCmo, SimpleUser> Users
        {
            get
            {
                // A non-empty result is reused until the text changes; an empty one is rebuilt on
                // every read, but authorities that already rejected the name are answered from
                // m_aaSupportsUser.
                if (m_users.Count > 0)
                    return m_users;

                if (string.IsNullOrEmpty(UserName))
                    return m_users;

                foreach (FarmCmo farm in Farms)
                {
                    ImaComAccountAuthorityCollection aaCol =
                        farm.ComFactory.GetAccountAuthorities();
                    foreach (AccountAuthority aa in aaCol)
                    {
                        // An authority matches on either its name or its alias, ignoring case.
                        if (string.Equals(aa.Name, AAName,
                                StringComparison.CurrentCultureIgnoreCase)
                            || string.Equals(aa.Alias, AAName,
                                StringComparison.CurrentCultureIgnoreCase))
                        {
                            SimpleUser user;
                            if (AASupportsUser(farm, aa, out user))
                            {
                                m_users[farm] = user;
                                // Stops at the first authority that accepts the account, so each
                                // farm gets at most one user.
                                break;
                            }
                        }
                    }
                }
                return m_users;
            }
        }

        private bool AASupportsUser(FarmCmo farm, AccountAuthority aa,
            out SimpleUser user)
        {
            // A cached null means this authority already rejected the account; TryGetValue then
            // sets user to null, so the out value is assigned either way.
            if (m_aaSupportsUser.TryGetValue(aa, out user))
                return user != null;
            
            using (ComMgr comMgr = new ComMgr())
            {
                IMetaFrameMyAccount2 acct =
                    farm.ComFactory.CreateMyAccount(comMgr);
                acct.AAName = aa.Name;
                acct.AccountName = AccountName;

                // Evaluated as condition ? A : (B || C): a USER_AA authority tries only the NT
                // user type, and any other tries ADS first and NT domain only if ADS fails.
                bool valid = (aa.Type == AcctAuthType.USER_AA)
                                 ? TryAASupportsUser(acct,
                                    MFAccountAuthorityType.MFNTUserAA)
                                 : TryAASupportsUser(acct,
                                    MFAccountAuthorityType.MFADSAA)
                                   || TryAASupportsUser(acct,
                                    MFAccountAuthorityType.MFNTDomainAA);

                if (valid)
                {
                    // The SimpleUser is built while acct still holds the AAType and AccountType
                    // that passed, and before the ComMgr is disposed.
                    user = new SimpleUser(acct);
                    m_aaSupportsUser[aa] = user;
                    return true;
                }
            }
            // Reached only on failure; storing null stops later calls from repeating the COM
            // checks.
            m_aaSupportsUser[aa] = null;
            return false;
        }

        private static bool TryAASupportsUser(IMetaFrameMyAccount2 acct,
                                              MFAccountAuthorityType
                                                  mfAccountAuthorityType)
        {
            acct.AAType = mfAccountAuthorityType;
            // Tries each MetaFrameAccountType value in enum order and stops at the first for which
            // Valid is nonzero, leaving that type set on acct.
            foreach (MetaFrameAccountType mfAcctType in
                Enum.GetValues(typeof (MetaFrameAccountType)))
            {
                acct.AccountType = mfAcctType;
                if (acct.Valid != 0)
                    return true;
            }
            return false;
        }

        private string AAName
        {
            get
            {
                if (string.IsNullOrEmpty(UserName))
                    return string.Empty;

                string[] parts = UserName.Split('\\');
                if (parts.Length == 2)
                    return parts[0];

                parts = UserName.Split('@');
                if (parts.Length == 2)
                    return parts[1];

                return string.Empty;
            }
        }

        private string AccountName
        {
            get
            {
                if (string.IsNullOrEmpty(UserName))
                    return string.Empty;

                string[] parts = UserName.Split('\\');
                if (parts.Length == 2)
                    return parts[1];

                parts = UserName.Split('@');
                if (parts.Length == 2)
                    return parts[0];

                return string.Empty;
            }
        }

        private CollectionOfICmo Farms
        {
            get { return m_farms; }
            set { m_farms = value; }
        }

        private void u_browseButton_Click(object sender, EventArgs e)
        {
            SingleUserChooserForm chooser =
                new SingleUserChooserForm(Farms);
            if (chooser.ShowDialog(this) == DialogResult.OK)
            {
                SimpleUser identity = chooser.Identity;
                // Setting the text clears both caches through TextChanged, so the Users read below
                // checks the chosen identity afresh against Farms.
                UserName =
                    identity.AAName + "\\" + identity.AccountName;
                // The chosen identity may be accepted by no search farm; the error is shown and
                // the text cleared so that name is not kept.
                if (Users.Count == 0)
                {
                    Services.Message.ShowError(this,
                        u_strings["UserNotValidInSearchFarms"]);
                    UserName = string.Empty;
                }
            }
        }

        private void u_userNameTB_TextChanged(object sender, EventArgs e)
        {
            // Any edit drops every cached result, failures included, because all of them depend on
            // the parsed name.
            m_users.Clear();
            m_aaSupportsUser.Clear();
        }

        private void u_okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager(typeof (UserAppSearchDialog));
            this.u_instrLbl = new TLabel();
            this.u_userNameTB = new TextBox();
            this.u_browseButton = new Button();
            this.u_okButton = new Button();
            this.u_cancelButton = new Button();
            this.u_userNameLbl = new System.Windows.Forms.Label();
            this.u_strings = new
                Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.SuspendLayout();
            // 
            // u_instrLbl
            // 
            this.u_instrLbl.AccessibleName = null;
            resources.ApplyResources(this.u_instrLbl, "u_instrLbl");
            this.u_instrLbl.BackColor = SystemColors.Control;
            this.u_instrLbl.LinkArea = new LinkArea(0, 0);
            this.u_instrLbl.MultiLine = true;
            this.u_instrLbl.Name = "u_instrLbl";
            this.u_instrLbl.TruncatedToolTipText = null;
            this.u_instrLbl.UnTruncatedToolTipText = null;
            // 
            // u_userNameTB
            // 
            resources.ApplyResources(this.u_userNameTB, "u_userNameTB");
            this.u_userNameTB.Name = "u_userNameTB";
            this.u_userNameTB.TextChanged += new
                System.EventHandler(this.u_userNameTB_TextChanged);
            // 
            // u_browseButton
            // 
            resources.ApplyResources(this.u_browseButton, "u_browseButton");
            this.u_browseButton.Name = "u_browseButton";
            this.u_browseButton.UseVisualStyleBackColor = true;
            this.u_browseButton.Click += new
                System.EventHandler(this.u_browseButton_Click);
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            this.u_okButton.UseVisualStyleBackColor = true;
            this.u_okButton.Click += new
                System.EventHandler(this.u_okButton_Click);
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.UseVisualStyleBackColor = true;
            // 
            // u_userNameLbl
            // 
            resources.ApplyResources(this.u_userNameLbl, "u_userNameLbl");
            this.u_userNameLbl.Name = "u_userNameLbl";
            // 
            // u_strings
            // 
            this.u_strings["UserNotValidInSearchFarms"] =
                resources.GetString("UserNotValidInSearchFarms");
            // 
            // UserAppSearchDialog
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_userNameLbl);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_browseButton);
            this.Controls.Add(this.u_userNameTB);
            this.Controls.Add(this.u_instrLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserAppSearchDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
