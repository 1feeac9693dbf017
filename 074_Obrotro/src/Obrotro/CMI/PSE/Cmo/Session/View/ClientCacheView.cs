/*
 * Shows a session's client cache settings read-only in a Windows Forms view made of two group
 * boxes of caption and value labels. The designer method builds the layout and caption text from
 * localized resources, while the session object supplies the displayed values. Constructing the
 * view with a session fills the value labels once. A refresh asks the session to reload and then
 * copies the values again.
 */
namespace Obrotro.CMI.PSE.Cmo.Session.View
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;

    public class ClientCacheView : Obrotro.CMI.PSE.BaseClasses.CustomViewBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.GroupBox u_ClientCacheGroupBox;
        private Obrotro.WinFormsControls.Forms.TLabel u_MemoryLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_Memory;
        private Obrotro.WinFormsControls.Forms.TLabel u_XMS;
        private Obrotro.WinFormsControls.Forms.TLabel u_XMSLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_Disk;
        private Obrotro.WinFormsControls.Forms.TLabel u_DiskLabel;
        private System.Windows.Forms.GroupBox u_BitmapCacheGroup;
        private Obrotro.WinFormsControls.Forms.TLabel u_CacheSize;
        private Obrotro.WinFormsControls.Forms.TLabel u_CacheSizeLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_MinimumBitmapSize;
        private Obrotro.WinFormsControls.Forms.TLabel u_MinimumBitmapSizeLabel;

        /// <summary>
        /// Set only by the internal constructor; Init and OnRefresh read every displayed value from
        /// it.
        /// </summary>
        private SessionCmo m_session;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientCacheView));
            this.u_ClientCacheGroupBox = new System.Windows.Forms.GroupBox();
            this.u_MemoryLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_Memory = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_XMSLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_XMS = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_Disk = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_DiskLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_BitmapCacheGroup = new System.Windows.Forms.GroupBox();
            this.u_MinimumBitmapSize = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_CacheSizeLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_CacheSize = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_MinimumBitmapSizeLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ClientCacheGroupBox.SuspendLayout();
            this.u_BitmapCacheGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_ClientCacheGroupBox
            // 
            resources.ApplyResources(this.u_ClientCacheGroupBox, "u_ClientCacheGroupBox");
            this.u_ClientCacheGroupBox.Controls.Add(this.u_MemoryLabel);
            this.u_ClientCacheGroupBox.Controls.Add(this.u_Memory);
            this.u_ClientCacheGroupBox.Controls.Add(this.u_XMSLabel);
            this.u_ClientCacheGroupBox.Controls.Add(this.u_XMS);
            this.u_ClientCacheGroupBox.Controls.Add(this.u_Disk);
            this.u_ClientCacheGroupBox.Controls.Add(this.u_DiskLabel);
            this.u_ClientCacheGroupBox.Name = "u_ClientCacheGroupBox";
            this.u_ClientCacheGroupBox.TabStop = false;
            // 
            // u_MemoryLabel
            // 
            this.u_MemoryLabel.AccessibleName = null;
            this.u_MemoryLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_MemoryLabel, "u_MemoryLabel");
            this.u_MemoryLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MemoryLabel.Name = "u_MemoryLabel";
            this.u_MemoryLabel.TruncatedToolTipText = null;
            this.u_MemoryLabel.UnTruncatedToolTipText = null;
            // 
            // u_Memory
            // 
            this.u_Memory.AccessibleName = null;
            this.u_Memory.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_Memory, "u_Memory");
            this.u_Memory.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_Memory.Name = "u_Memory";
            this.u_Memory.TruncatedToolTipText = null;
            this.u_Memory.UnTruncatedToolTipText = null;
            // 
            // u_XMSLabel
            // 
            this.u_XMSLabel.AccessibleName = null;
            this.u_XMSLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_XMSLabel, "u_XMSLabel");
            this.u_XMSLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_XMSLabel.Name = "u_XMSLabel";
            this.u_XMSLabel.TruncatedToolTipText = null;
            this.u_XMSLabel.UnTruncatedToolTipText = null;
            // 
            // u_XMS
            // 
            this.u_XMS.AccessibleName = null;
            this.u_XMS.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_XMS, "u_XMS");
            this.u_XMS.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_XMS.Name = "u_XMS";
            this.u_XMS.TruncatedToolTipText = null;
            this.u_XMS.UnTruncatedToolTipText = null;
            // 
            // u_Disk
            // 
            this.u_Disk.AccessibleName = null;
            this.u_Disk.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_Disk, "u_Disk");
            this.u_Disk.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_Disk.Name = "u_Disk";
            this.u_Disk.TruncatedToolTipText = null;
            this.u_Disk.UnTruncatedToolTipText = null;
            // 
            // u_DiskLabel
            // 
            this.u_DiskLabel.AccessibleName = null;
            this.u_DiskLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_DiskLabel, "u_DiskLabel");
            this.u_DiskLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_DiskLabel.Name = "u_DiskLabel";
            this.u_DiskLabel.TruncatedToolTipText = null;
            this.u_DiskLabel.UnTruncatedToolTipText = null;
            // 
            // u_BitmapCacheGroup
            // 
            this.u_BitmapCacheGroup.Controls.Add(this.u_MinimumBitmapSize);
            this.u_BitmapCacheGroup.Controls.Add(this.u_CacheSizeLabel);
            this.u_BitmapCacheGroup.Controls.Add(this.u_CacheSize);
            this.u_BitmapCacheGroup.Controls.Add(this.u_MinimumBitmapSizeLabel);
            resources.ApplyResources(this.u_BitmapCacheGroup, "u_BitmapCacheGroup");
            this.u_BitmapCacheGroup.Name = "u_BitmapCacheGroup";
            this.u_BitmapCacheGroup.TabStop = false;
            // 
            // u_MinimumBitmapSize
            // 
            this.u_MinimumBitmapSize.AccessibleName = null;
            this.u_MinimumBitmapSize.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_MinimumBitmapSize, "u_MinimumBitmapSize");
            this.u_MinimumBitmapSize.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MinimumBitmapSize.Name = "u_MinimumBitmapSize";
            this.u_MinimumBitmapSize.TruncatedToolTipText = null;
            this.u_MinimumBitmapSize.UnTruncatedToolTipText = null;
            // 
            // u_CacheSizeLabel
            // 
            this.u_CacheSizeLabel.AccessibleName = null;
            this.u_CacheSizeLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_CacheSizeLabel, "u_CacheSizeLabel");
            this.u_CacheSizeLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_CacheSizeLabel.Name = "u_CacheSizeLabel";
            this.u_CacheSizeLabel.TruncatedToolTipText = null;
            this.u_CacheSizeLabel.UnTruncatedToolTipText = null;
            // 
            // u_CacheSize
            // 
            this.u_CacheSize.AccessibleName = null;
            this.u_CacheSize.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_CacheSize, "u_CacheSize");
            this.u_CacheSize.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_CacheSize.Name = "u_CacheSize";
            this.u_CacheSize.TruncatedToolTipText = null;
            this.u_CacheSize.UnTruncatedToolTipText = null;
            // 
            // u_MinimumBitmapSizeLabel
            // 
            this.u_MinimumBitmapSizeLabel.AccessibleName = null;
            this.u_MinimumBitmapSizeLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_MinimumBitmapSizeLabel, "u_MinimumBitmapSizeLabel");
            this.u_MinimumBitmapSizeLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MinimumBitmapSizeLabel.Name = "u_MinimumBitmapSizeLabel";
            this.u_MinimumBitmapSizeLabel.TruncatedToolTipText = null;
            this.u_MinimumBitmapSizeLabel.UnTruncatedToolTipText = null;
            // 
            // ClientCacheView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_ClientCacheGroupBox);
            this.Controls.Add(this.u_BitmapCacheGroup);
            this.Name = "ClientCacheView";
            this.u_ClientCacheGroupBox.ResumeLayout(false);
            this.u_BitmapCacheGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private ClientCacheView()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Chains to the private constructor so the controls exist before Init writes their text.
        /// </summary>
        internal ClientCacheView(SessionCmo session) : this()
        {
            m_session = session;
            Init();
        }

        public override void OnRefresh()
        {
            // Reloads the session first, so Init copies fresh values rather than repeating those
            // shown at construction.
            this.m_session.Refresh();
            Init();
        }

        /// <summary>
        /// Copies five session values into the value labels; the caption labels keep their resource
        /// text.
        /// </summary>
        private void Init()
        {
            u_Memory.UText = m_session.ClientCacheMemory;
            u_XMS.UText = m_session.ClientCacheXms;
            u_Disk.UText = m_session.ClientCacheDisk;

            u_CacheSize.UText = m_session.ClientDimCacheSize;
            u_MinimumBitmapSize.UText = m_session.ClientDimBitmapMin;
        }
    }
}
