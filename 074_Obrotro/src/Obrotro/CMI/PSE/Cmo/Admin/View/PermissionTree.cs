/*
 * A checkbox tree view that shows permission task nodes fully expanded and cannot be collapsed.
 * The icon constants are indices into the image list filled in the constructor, so the order of
 * the Images.Add calls must match them. When read-only, the text is greyed and checks are refused.
 * Every accepted check is handed to the node's StateChanged for cascading and then reported
 * through PermissionsChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    public class PermissionTree : TreeView
    {
        #region Instance Variables

        /// <summary>
        /// Each constant equals the position of its icon in u_folderIcons, from Farm at 0 to
        /// Sessions at 12.
        /// </summary>
        internal const int ICON_FARM = 0;
        internal const int ICON_IM = 1;
        internal const int ICON_LM = 2;
        internal const int ICON_ADMINS = 3;
        internal const int ICON_MONITOR = 4;
        internal const int ICON_POLICIES = 5;
        internal const int ICON_PRINTERS = 6;
        internal const int ICON_RM = 7;
        internal const int ICON_AIE = 8;
        internal const int ICON_SERVER_FOLDER = 9;
        internal const int ICON_APP_FOLDER = 10;
        internal const int ICON_TASK = 11;
        internal const int ICON_SESSION = 12;

        private ImageList u_folderIcons;
        private bool m_readOnly;
        private EventHandler m_changedEvent;
        #endregion
        #region Window Event Handlers

        public PermissionTree()
        {
            InitializeComponent();

            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.Farm));
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.IM));
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.LM));
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.Admins));
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.Monitor));
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.Policies));
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.Printers));
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.RM));
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.Aie));
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.Servers));
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.Apps));
            // The task entry is loaded as an icon rather than an image, but it still lands at
            // index 11.
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedIcon(AdminFolderIcons.Task));
            u_folderIcons.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(AdminFolderIcons.Sessions));
        }

        public ImageList FolderIcons
        {
            get { return u_folderIcons; }
        }

        public bool ReadOnly
        {
            get { return m_readOnly; }
            set
            {
                m_readOnly = value;
                // Greying is only visual; BeforeCheck is what refuses changes.
                ForeColor = value ? System.Drawing.SystemColors.GrayText : DefaultForeColor;
            }
        }

       [Localizable(false), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReadOnlyCollection<PermissionNode> PermissionTasks
        {
            // Top-level nodes that are not PermissionNode appear as null entries.
            get
            {
                PermissionNode[] tasks = new PermissionNode[Nodes.Count];
                for (int i = 0; i < tasks.Length; i++)
                { 
                    tasks[i] = Nodes[i] as PermissionNode;
                }
                return new ReadOnlyCollection<PermissionNode>(tasks);
            }

            set
            {
                Nodes.Clear();
                // Null or empty input leaves the tree empty. Otherwise each task is expanded in
                // full and the first one is scrolled into view.
                if (value!=null && value.Count > 0)
                {
                    foreach (PermissionNode task in value)
                    {
                        int idx = Nodes.Add(task);
                        Nodes[idx].ExpandAll();
                    }
                    Nodes[0].EnsureVisible();
                }
            }
        }

        private void PermissionTree_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Always cancelled, so with the plus/minus buttons hidden the tree stays fully
            // expanded.
            e.Cancel = true;
        }

        private void PermissionTree_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (ReadOnly)
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Setting Checked from code also raises AfterCheck, so this runs for cascaded changes made
        /// by PermissionNode as well as for user clicks. PermissionsChanged fires for each of them.
        /// </summary>
        private void PermissionTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            ((PermissionNode)e.Node).StateChanged(false);

            if (m_changedEvent != null)
            {
                m_changedEvent(this, e);
            }
        }

        /// <summary>
        /// Custom accessors store subscribers in m_changedEvent, which the AfterCheck handler
        /// raises.
        /// </summary>
        [Browsable(true)]
        public event EventHandler PermissionsChanged
        {
            add { m_changedEvent += value; }
            remove { m_changedEvent -= value; }
        }

        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Sets up 16x16 icons, checkboxes, no expand buttons or root lines, and wires the check
        /// and collapse handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.u_folderIcons = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            //
            // u_folderIcons
            //
            this.u_folderIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.u_folderIcons.ImageSize = new System.Drawing.Size(16, 16);
            this.u_folderIcons.TransparentColor = System.Drawing.Color.Transparent;
            //
            // PermissionTree
            //
            this.CheckBoxes = true;
            this.ImageIndex = 0;
            this.ImageList = this.u_folderIcons;
            this.LineColor = System.Drawing.Color.Black;
            this.SelectedImageIndex = 0;
            this.ShowPlusMinus = false;
            this.ShowRootLines = false;
            this.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(PermissionTree_AfterCheck);
            this.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(PermissionTree_BeforeCheck);
            this.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(PermissionTree_BeforeCollapse);
            this.ResumeLayout(false);

        }
        #endregion              
    }
}
