/*
 * Supports the client route table: one list control, one row editor and the set of access methods
 * a row may use. AccessMethod is a fixed set of six instances compared by reference, with ToString
 * supplying localized text. AddClientRouteForm edits one ClientRuleListViewItem in place: when
 * closed with OK it validates the address and mask and, only if both parse, copies them and the
 * chosen method onto the item. The default row keeps only a method. AERUDClientRoute wires its
 * list view and button panels into ManagedListViewBase, which supplies the add, edit, remove and
 * reorder behaviour.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;

using Obrotro.WI.Configuration;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress
{
    /// <summary>
    /// Link between front end to back end to allow access to client address based lorsalin configuration
    /// Enables the user to choose different access methods for the different client locations.
    /// </summary>
    public class AccessMethod
    {
        /// <summary>
        /// Equality is by reference, so the Is properties and combo box selection work only with
        /// these exact instances.
        /// </summary>
        public static AccessMethod Direct = new AccessMethod("$Direct");
        public static AccessMethod Alternate = new AccessMethod("$Alternate");
        public static AccessMethod Translated = new AccessMethod("$Translated");
        public static AccessMethod SGDirect = new AccessMethod("$SG_Direct");
        public static AccessMethod SGAlternate = new AccessMethod("$SG_Alternate");
        public static AccessMethod SGTranslated = new AccessMethod("$SG_Translated");


        /// <summary>
        /// Localization key looked up under the "ClientAccessRoute_" prefix when the value is
        /// shown.
        /// </summary>
        private string m_LocKey;

        /// <summary>
        /// Private, so no instances beyond the six static fields can be created outside the class.
        /// </summary>
        private AccessMethod(string locKey)
        {
            m_LocKey = locKey;
        }

        /// <summary>
        /// Each Is property compares this instance by reference with one static field, so at most
        /// one of them is true.
        /// </summary>
        public bool IsDirect
        {
            get { return this == Direct; }
        }
        public bool IsAlternate
        {
            get { return this == Alternate; }
        }
        public bool IsTranslated
        {
            get { return this == Translated; }
        }
        public bool IsSGDirect
        {
            get { return this == SGDirect; }
        }
        public bool IsSGAlternate
        {
            get { return this == SGAlternate; }
        }
        public bool IsSGTranslated
        {
            get { return this == SGTranslated; }
        }

        /// <summary>
        /// The combo box calls ToString for display text, so each entry shows the localized name.
        /// </summary>
        public override string ToString()
        {
            return Localizer.Load("ClientAccessRoute_", m_LocKey);
        }
    }

    /// <summary>
    /// Description: Client address table page row editor form.
    /// </summary>
    public class AddClientRouteForm : BasicForm
    {
        /// <summary>
        /// MaintainAccessibility runs after InitializeComponent because it reads label text that
        /// the resources have just set.
        /// </summary>
        public AddClientRouteForm()
        {
            // This constructor is needed to support CMI localization
            // Please do not make this private
            InitializeComponent();
            MaintainAccessibility();
            u_ClientIPAddress.SpecialAddresses = new string[0];
            u_Mask.SpecialAddresses = new string[0];
        }

        /// <summary>
        /// Chains to the parameterless constructor, then fills the list in a fixed order; index 0
        /// makes Direct the initial choice.
        /// </summary>
        public AddClientRouteForm(ListView view, ClientRuleListViewItem lvi)
            : this()
        {
            m_View = view;
            m_Item = lvi;

            u_AccesMethod.Items.Add(AccessMethod.Direct);
            u_AccesMethod.Items.Add(AccessMethod.Alternate);
            u_AccesMethod.Items.Add(AccessMethod.Translated);
            u_AccesMethod.Items.Add(AccessMethod.SGDirect);
            u_AccesMethod.Items.Add(AccessMethod.SGAlternate);
            u_AccesMethod.Items.Add(AccessMethod.SGTranslated);

            u_AccesMethod.SelectedIndex = 0;
        }

        /// <summary>
        /// Only an OK close is checked: a failed validation cancels the close and keeps the dialog
        /// open with the item untouched, while success writes to the item before the base handler
        /// runs. Any other result leaves the item unchanged.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                bool validated = ValidateInput();
                if (!validated)
                {
                    e.Cancel = true;
                }
                else
                {
                    UpdateConfiguration();
                }
            }
            base.OnClosing(e);
        }

         /// <summary>
        /// Ensure that names on controls are accessible
        /// </summary>
        private void MaintainAccessibility()
        {
            u_ClientIPAddress.AccessibleName = UIStringsHelper.TrimAccessibleName(u_ClientIPAddressLabel.Text);
            u_Mask.AccessibleName = UIStringsHelper.TrimAccessibleName(u_MaskLabel.Text);
            u_AccesMethod.AccessibleName = UIStringsHelper.TrimAccessibleName(u_AccessMethodLabel.Text);
        }

        /// <summary>
        /// A null address or mask leaves that text box as it is; the method is selected by
        /// reference, so m_Item.Method must be one of the AccessMethod instances to match a list
        /// entry.
        /// </summary>
        protected void PopulateFromData()
        {
            if (m_Item.Address != null)
            {
                u_ClientIPAddress.SafeText = m_Item.Address.ToString();
            }
            if (m_Item.Mask != null)
            {
                u_Mask.Text = m_Item.Mask.ToString();
            }
            u_AccesMethod.SelectedItem = m_Item.Method;
        }

        /// <summary>
        /// Verify that the address is of the correct type.
        /// </summary>
        /// <returns></returns>
        private bool ValidateInput()
        {
            bool result = true;

            if (!m_Item.IsDefault)              // There is no address for the default row.
            {

                // verify that the address is in the correct format
                try
                {
                    if (u_ClientIPAddress.IsValid)
                    {
                        string address = u_ClientIPAddress.Text.Trim();
                        // Kept only on success; UpdateConfiguration copies it to the item later.
                        m_ValidatedAddress = IPAddress.Parse(address);
                    }
                    else
                    {
                        // Sends an invalid control value into the same catch as a parse failure,
                        // so both cases give one warning.
                        throw new Exception();
                    }
                }
                catch
                {
                    MessageBoxHelper.WarningBox("$SecureAccess_InvalidAddress");
                    result = false;
                }

                // verify that the mask is in the correct format
                if (result)
                {
                    try
                    {
                        if (u_Mask.IsValid)
                        {
                            string mask = u_Mask.Text.Trim();
                            // Like the address, kept only after a successful parse.
                            m_ValidatedMask = IPAddress.Parse(mask);
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    catch
                    {
                        MessageBoxHelper.WarningBox("$SecureAccess_InvalidMask");
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs only after ValidateInput succeeded, so for a non-default row both validated fields
        /// hold parsed values.
        /// </summary>
        private void UpdateConfiguration()
        {
            // There is no address for the default row.
            if (!m_Item.IsDefault)
            {
                m_Item.Address = m_ValidatedAddress;
                m_Item.Mask = m_ValidatedMask;
            }

            // There is always a method for every row.
            m_Item.Method = (AccessMethod)u_AccesMethod.SelectedItem;
        }

        /// <summary>
        /// Disposes the designer container when it exists before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the fields from resources. The final SetChildIndex calls each move a control to
        /// index 0 in turn, so the last one moved ends first: u_Mask, u_ClientIPAddress,
        /// u_AccesMethod, u_AccessMethodLabel, u_MaskLabel, u_ClientIPAddressLabel, then
        /// u_bottomPanel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddClientRouteForm));
            u_AccesMethod = new System.Windows.Forms.ComboBox();
            u_AccessMethodLabel = new System.Windows.Forms.Label();
            u_MaskLabel = new System.Windows.Forms.Label();
            u_ClientIPAddressLabel = new System.Windows.Forms.Label();
            u_ClientIPAddress = new TextBoxIpAddress();
            u_Mask = new TextBoxIpAddress();
            this.SuspendLayout();

            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_AccesMethod
            // 
            this.u_AccesMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.u_AccesMethod, "u_AccesMethod");
            this.u_AccesMethod.Name = "u_AccesMethod";
            // 
            // u_AccessMethodLabel
            // 
            resources.ApplyResources(this.u_AccessMethodLabel, "u_AccessMethodLabel");
            this.u_AccessMethodLabel.Name = "u_AccessMethodLabel";
            // 
            // u_MaskLabel
            // 
            resources.ApplyResources(this.u_MaskLabel, "u_MaskLabel");
            this.u_MaskLabel.Name = "u_MaskLabel";
            // 
            // u_ClientIPAddressLabel
            // 
            resources.ApplyResources(this.u_ClientIPAddressLabel, "u_ClientIPAddressLabel");
            this.u_ClientIPAddressLabel.Name = "u_ClientIPAddressLabel";
            // 
            // u_ClientIPAddress
            // 
            resources.ApplyResources(this.u_ClientIPAddress, "u_ClientIPAddress");
            this.u_ClientIPAddress.Name = "u_ClientIPAddress";
            this.u_ClientIPAddress.SpecialAddresses = new string[] {
            "0.0.0.0",
            "10.0.0.0",
            "14.0.0.0",
            "24.0.0.0",
            "39.0.0.0",
            "127.0.0.0",
            "128.0.0.0",
            "169.254.0.0",
            "172.16.0.0",
            "191.255.0.0",
            "192.0.0.0",
            "192.0.2.0",
            "192.88.99.0",
            "192.168.0.0",
            "198.18.0.0",
            "223.255.255.0",
            "224.0.0.0",
            "240.0.0.0"};
            this.u_ClientIPAddress.TabStop = true;
            // 
            // u_Mask
            // 
            resources.ApplyResources(this.u_Mask, "u_Mask");
            this.u_Mask.Name = "u_Mask";
            this.u_Mask.SpecialAddresses = new string[] {
            "0.0.0.0",
            "10.0.0.0",
            "14.0.0.0",
            "24.0.0.0",
            "39.0.0.0",
            "127.0.0.0",
            "128.0.0.0",
            "169.254.0.0",
            "172.16.0.0",
            "191.255.0.0",
            "192.0.0.0",
            "192.0.2.0",
            "192.88.99.0",
            "192.168.0.0",
            "198.18.0.0",
            "223.255.255.0",
            "224.0.0.0",
            "240.0.0.0"};
            this.u_Mask.TabStop = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_Mask);
            this.Controls.Add(this.u_ClientIPAddress);
            this.Controls.Add(this.u_AccesMethod);
            this.Controls.Add(this.u_AccessMethodLabel);
            this.Controls.Add(this.u_MaskLabel);
            this.Controls.Add(this.u_ClientIPAddressLabel);
            u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.dmzSettings);
            this.Name = "AddClientRouteForm";
            this.Controls.SetChildIndex(u_bottomPanel, 0);
            this.Controls.SetChildIndex(u_ClientIPAddressLabel, 0);
            this.Controls.SetChildIndex(u_MaskLabel, 0);
            this.Controls.SetChildIndex(u_AccessMethodLabel, 0);
            this.Controls.SetChildIndex(u_AccesMethod, 0);
            this.Controls.SetChildIndex(u_ClientIPAddress, 0);
            this.Controls.SetChildIndex(u_Mask, 0);
            this.ResumeLayout(false);
        }

        private IContainer components;
        private ListView m_View;
        private ComboBox u_AccesMethod;
        private Label u_AccessMethodLabel;
        private Label u_MaskLabel;
        private Label u_ClientIPAddressLabel;
        /// <summary>
        /// The row being edited; UpdateConfiguration changes it in place.
        /// </summary>
        private ClientRuleListViewItem m_Item;
        /// <summary>
        /// Parsed address held between ValidateInput and UpdateConfiguration.
        /// </summary>
        private IPAddress m_ValidatedAddress;
        private TextBoxIpAddress u_ClientIPAddress;
        private TextBoxIpAddress u_Mask;
        /// <summary>
        /// Parsed mask held between ValidateInput and UpdateConfiguration.
        /// </summary>
        private IPAddress m_ValidatedMask;

    }

    /// <summary>
    /// List control for client routes; the base class takes the list view and buttons assigned in
    /// the constructor.
    /// </summary>
    public class AERUDClientRoute : ManagedListViewBase
    {
        public ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader4;

        /// <summary>
        /// Creates the page.
        /// </summary>
        public AERUDClientRoute()
        {
            // InitializeComponent must come first, because the buttons handed to the base class
            // come from panels created there.
            InitializeComponent();
            MaintainAccessibility();
            ManagedList = u_ListView;
            AddButton = u_aerButtonPanel.AddButton;
            EditButton = u_aerButtonPanel.EditButton;
            RemoveButton = u_aerButtonPanel.RemoveButton;
            MoveUpButton = u_upDownButtonPanel.MoveUpButton;
            MoveDownButton = u_upDownButtonPanel.MoveDownButton;
            // Sets the base class's LockRow option to its Last value.
            LockRow = LockableRow.Last;

            this.Controls.AddRange(new Control[] { u_ListView, u_upDownButtonPanel, u_TableTitle, u_aerButtonPanel });
        }

        /// <summary>
        /// Ensure that names on controls are accessible
        /// </summary>
        private void MaintainAccessibility()
        {
            // Uses the title label's text, which resources set in InitializeComponent, as the
            // list's accessible name.
            u_ListView.AccessibleName = UIStringsHelper.TrimAccessibleName(u_TableTitle.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a three-column details list view with full-row selection and clears every button
        /// alternative text before applying resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AERUDClientRoute));
            this.u_ListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.u_upDownButtonPanel = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.UpDownButtonPanel();
            this.u_aerButtonPanel = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERButtonPanel();
            this.u_TableTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_ListView
            // 
            this.u_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4});
            resources.ApplyResources(this.u_ListView, "u_ListView");
            this.u_ListView.FullRowSelect = true;
            this.u_ListView.HideSelection = false;
            this.u_ListView.Name = "u_ListView";
            this.u_ListView.UseCompatibleStateImageBehavior = false;
            this.u_ListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // u_upDownButtonPanel
            // 
            resources.ApplyResources(this.u_upDownButtonPanel, "u_upDownButtonPanel");
            this.u_upDownButtonPanel.DownButtonAlternativeText0 = null;
            this.u_upDownButtonPanel.DownButtonAlternativeText1 = null;
            this.u_upDownButtonPanel.Name = "u_upDownButtonPanel";
            this.u_upDownButtonPanel.UpButtonAlternativeText0 = null;
            this.u_upDownButtonPanel.UpButtonAlternativeText1 = null;
            // 
            // u_aerButtonPanel
            // 
            this.u_aerButtonPanel.AddButtonAlternativeText0 = null;
            this.u_aerButtonPanel.AddButtonAlternativeText1 = null;
            resources.ApplyResources(this.u_aerButtonPanel, "u_aerButtonPanel");
            this.u_aerButtonPanel.EditButtonAlternativeText0 = null;
            this.u_aerButtonPanel.EditButtonAlternativeText1 = null;
            this.u_aerButtonPanel.Name = "u_aerButtonPanel";
            this.u_aerButtonPanel.RemoveButtonAlternativeText0 = null;
            this.u_aerButtonPanel.RemoveButtonAlternativeText1 = null;
            // 
            // u_TableTitle
            // 
            resources.ApplyResources(this.u_TableTitle, "u_TableTitle");
            this.u_TableTitle.Name = "u_TableTitle";
            // 
            // AERUDClientRoute
            // 
            this.Controls.Add(this.u_upDownButtonPanel);
            this.Controls.Add(this.u_ListView);
            this.Controls.Add(this.u_TableTitle);
            this.Controls.Add(this.u_aerButtonPanel);
            this.Name = "AERUDClientRoute";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        private IContainer components;
        private ListView u_ListView;
        private UpDownButtonPanel u_upDownButtonPanel;
        private AERButtonPanel u_aerButtonPanel;
        private Label u_TableTitle;
    }
}
