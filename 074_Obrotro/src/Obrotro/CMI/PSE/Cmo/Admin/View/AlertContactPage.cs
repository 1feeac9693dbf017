/*
 * Wizard page that collects an administrator's alert email, SMS number and SMS gateway. The
 * designer method lays out labels, two text boxes and a drop-down list. The controller constructor
 * fills the gateway list and keeps a controller that decides which keys the SMS box accepts. Any
 * email edit, SMS key press or gateway change marks the page dirty, and the three string
 * properties read and write the controls directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    class AlertContactPage : PageBase
    {
        #region Members.
        private HelpLinkLabel m_alertLink;
        private Label m_label1;
        private TextBox m_email;
        private Label m_label2;
        private TextBox m_smsNumber;
        private Label m_label3;
        private ComboBox m_gateways;
        private IContainer components;
        /// <summary>
        /// Set only by the two-argument constructor, which OnKeyPress relies on.
        /// </summary>
        IAdminController m_controller;
        #endregion

        #region Implmentation.
        public AlertContactPage()
            : base()
        {
            InitializeComponent();
        }
        public AlertContactPage(IAdminController controller, ReadOnlyCollection<string> gateways)
            : this()
        {
            m_controller = controller;

            // Populate ComboBox
            m_gateways.Items.AddRange(new List<string>(gateways).ToArray());
            // With no gateways the list is disabled, and SmsGateway then reads as an empty string.
            m_gateways.Enabled = gateways.Count > 0;
        }
        #endregion

        #region Properties.
        /// <summary>
        /// Gets the admin email.
        /// </summary>
        public string AdminEmail
        {
            get
            {
                return m_email.Text;
            }
            set
            {
                m_email.Text = value;
            }
        }
        /// <summary>
        /// Gets the admin sms number.
        /// </summary>
        public string SmsNumber
        {
            get
            {
                return m_smsNumber.Text;
            }
            set
            {
                m_smsNumber.Text = value;
            }
        }
        /// <summary>
        /// Gets the gate way.
        /// </summary>
        public string SmsGateway
        {
            get
            {
                // SelectedItem is null when nothing is chosen, and that case returns an empty
                // string instead of null.
                object value = m_gateways.SelectedItem;
                if (value != null)
                {
                    return value.ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                m_gateways.SelectedItem = value;
            }
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            // The components container holds the help link label; the other controls are children
            // in Controls and are released by the base disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AlertContactPage));
            this.m_alertLink = new HelpLinkLabel(this.components);
            this.m_label1 = new Label();
            this.m_email = new TextBox();
            this.m_label2 = new Label();
            this.m_smsNumber = new TextBox();
            this.m_label3 = new Label();
            this.m_gateways = new ComboBox();
            this.SuspendLayout();
            // 
            // m_alertLink
            // 
            resources.ApplyResources(this.m_alertLink, "u_alertLink");
            this.m_alertLink.Name = "u_alertLink";
            this.m_alertLink.TabStop = true;
            this.m_alertLink.UseCompatibleTextRendering = true;
            // 
            // m_label1
            // 
            resources.ApplyResources(this.m_label1, "u_label1");
            this.m_label1.Name = "u_label1";
            // 
            // m_email
            // 
            resources.ApplyResources(this.m_email, "u_email");
            this.m_email.Name = "u_email";
            this.m_email.TextChanged += new EventHandler(this.OnEmailChange);
            // 
            // m_label2
            // 
            resources.ApplyResources(this.m_label2, "u_label2");
            this.m_label2.Name = "u_label2";
            // 
            // m_smsNumber
            // 
            resources.ApplyResources(this.m_smsNumber, "u_smsNumber");
            this.m_smsNumber.Name = "u_smsNumber";
            this.m_smsNumber.KeyPress += new KeyPressEventHandler(this.OnKeyPress);
            // 
            // m_label3
            // 
            resources.ApplyResources(this.m_label3, "u_label3");
            this.m_label3.Name = "u_label3";
            // 
            // m_gateways
            // 
            resources.ApplyResources(this.m_gateways, "u_gateways");
            this.m_gateways.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_gateways.Name = "u_gateways";
            this.m_gateways.SelectedIndexChanged += new EventHandler(this.OnSelectIndexChange);
            // 
            // AlertContactPage
            // 
            this.Controls.Add(this.m_gateways);
            this.Controls.Add(this.m_label3);
            this.Controls.Add(this.m_smsNumber);
            this.Controls.Add(this.m_label2);
            this.Controls.Add(this.m_email);
            this.Controls.Add(this.m_label1);
            this.Controls.Add(this.m_alertLink);
            this.Name = "AlertContactPage";
            this.ParentSize = EditorSize.Medium;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Event Handlers.
        /// <summary>
        /// Verify if it is a valid sms character or not
        /// </summary>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            // The page is marked dirty even when the key is then rejected.
            IsDirty = true;
            if (!m_controller.AcceptKey(e.KeyChar))
            {
                // Setting Handled stops the rejected character from reaching the text box; for
                // example, the letter a is dropped while 5 or + passes.
                e.Handled = true;
            }
        }
        private void OnEmailChange(object sender, EventArgs e)
        {
            IsDirty = true;
        }
        private void OnSelectIndexChange(object sender, EventArgs e)
        {
            IsDirty = true;
        }
        #endregion
    }
}
