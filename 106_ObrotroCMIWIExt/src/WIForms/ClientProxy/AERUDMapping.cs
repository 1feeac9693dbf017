/*
 * Builds the mapping table that ClientProxyForm uses: a detail list view with address, mask,
 * proxy, proxy address and proxy port columns, plus add/edit/remove and up/down button panels. The
 * constructor first creates the controls in InitializeComponent, then names the list for
 * accessibility, and then hands the list and buttons to ManagedListViewBase. From that point the
 * base class drives list management and raises the Add and Edit events that the owning form
 * handles.
 */
namespace Obrotro.CMI.WIExt.WIForms.ClientProxy
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.WI.Configuration;
    using Obrotro.WI.Configuration.Routing.Client;
    using Obrotro.WinFormsControls.Forms;

    public class AERUDMapping : ManagedListViewBase
    {
        private Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERButtonPanel u_aerPanel;
        private Obrotro.CMI.WIExt.Forms.Controls.ManagedList.UpDownButtonPanel u_udPanel;
        private ListView u_mappingList;
        private ColumnHeader u_colAddress;
        private ColumnHeader u_colMask;
        private ColumnHeader u_colProxy;
        private ColumnHeader u_colProxyAddress;
        private ColumnHeader u_colProxyPort;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label u_tableTitle;

        #region Constructors and destructor

        public AERUDMapping()
        {
            InitializeComponent();
            MaintainAccessibility();
            SetManagedListViewBaseProperties();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

	    #endregion

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AERUDMapping));
            this.u_aerPanel = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERButtonPanel();
            this.u_udPanel = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.UpDownButtonPanel();
            this.u_mappingList = new System.Windows.Forms.ListView();
            this.u_colAddress = new System.Windows.Forms.ColumnHeader();
            this.u_colMask = new System.Windows.Forms.ColumnHeader();
            this.u_colProxy = new System.Windows.Forms.ColumnHeader();
            this.u_colProxyAddress = new System.Windows.Forms.ColumnHeader();
            this.u_colProxyPort = new System.Windows.Forms.ColumnHeader();
            this.u_tableTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_aerPanel
            // 
            this.u_aerPanel.AddButtonAlternativeText0 = null;
            this.u_aerPanel.AddButtonAlternativeText1 = null;
            resources.ApplyResources(this.u_aerPanel, "u_aerPanel");
            this.u_aerPanel.EditButtonAlternativeText0 = null;
            this.u_aerPanel.EditButtonAlternativeText1 = null;
            this.u_aerPanel.Name = "u_aerPanel";
            this.u_aerPanel.RemoveButtonAlternativeText0 = null;
            this.u_aerPanel.RemoveButtonAlternativeText1 = null;
            // 
            // u_udPanel
            // 
            resources.ApplyResources(this.u_udPanel, "u_udPanel");
            this.u_udPanel.DownButtonAlternativeText0 = null;
            this.u_udPanel.DownButtonAlternativeText1 = null;
            this.u_udPanel.Name = "u_udPanel";
            this.u_udPanel.UpButtonAlternativeText0 = null;
            this.u_udPanel.UpButtonAlternativeText1 = null;
            // 
            // u_mappingList
            // 
            resources.ApplyResources(this.u_mappingList, "u_mappingList");
            this.u_mappingList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_colAddress,
            this.u_colMask,
            this.u_colProxy,
            this.u_colProxyAddress,
            this.u_colProxyPort});
            this.u_mappingList.FullRowSelect = true;
            this.u_mappingList.Name = "u_mappingList";
            this.u_mappingList.UseCompatibleStateImageBehavior = false;
            this.u_mappingList.View = System.Windows.Forms.View.Details;
            // 
            // u_colAddress
            // 
            resources.ApplyResources(this.u_colAddress, "u_colAddress");
            // 
            // u_colMask
            // 
            resources.ApplyResources(this.u_colMask, "u_colMask");
            // 
            // u_colProxy
            // 
            this.u_colProxy.Name = "u_colProxy";
            resources.ApplyResources(this.u_colProxy, "u_colProxy");
            // 
            // u_colProxyAddress
            // 
            resources.ApplyResources(this.u_colProxyAddress, "u_colProxyAddress");
            // 
            // u_colProxyPort
            // 
            resources.ApplyResources(this.u_colProxyPort, "u_colProxyPort");
            // 
            // u_tableTitle
            // 
            resources.ApplyResources(this.u_tableTitle, "u_tableTitle");
            this.u_tableTitle.Name = "u_tableTitle";
            // 
            // AERUDMapping
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.Controls.Add(this.u_mappingList);
            this.Controls.Add(this.u_udPanel);
            this.Controls.Add(this.u_aerPanel);
            this.Controls.Add(this.u_tableTitle);
            this.Name = "AERUDMapping";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void MaintainAccessibility()
        {
            // The list's accessible name comes from the title label text, which ApplyResources has
            // already set by the time this runs.
            u_mappingList.AccessibleName =
                UIStringsHelper.TrimAccessibleName(u_tableTitle.Text);
        }

        /// <summary>
        /// This must run after InitializeComponent, because it passes the base class references to
        /// the child controls and those would still be null earlier.
        /// </summary>
        private void SetManagedListViewBaseProperties()
        {
            ManagedList = u_mappingList;

            AddButton = u_aerPanel.AddButton;
            EditButton = u_aerPanel.EditButton;
            RemoveButton = u_aerPanel.RemoveButton;

            MoveUpButton = u_udPanel.MoveUpButton;
            MoveDownButton = u_udPanel.MoveDownButton;

            // Marks the final row as the locked one; ClientProxyForm appends the default mapping
            // as the last row.
            LockRow = LockableRow.Last;
        }
    }
}
