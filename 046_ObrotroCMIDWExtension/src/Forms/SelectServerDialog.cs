/*
 * Lets the user pick one server from a given set, shown under the farm's top-level server folder.
 * The constructor checks its three arguments, points the selector at the extension's framework,
 * and adds ExcludeNode as a filter that hides any node whose CMO is not one of the given servers.
 * Selection changes enable OK only when the node resolves to a server, and SelectedServer performs
 * that same lookup by global identifier.
 */
using System;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmoSelector;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Forms
{
	/// <summary>
	/// Summary description for SelectServerDialog.
	/// </summary>
	public class SelectServerDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// Allowed servers; ExcludeNode keeps only nodes whose resolved CMO is in this collection.
        /// </summary>
        private CollectionOfICmo m_Servers;
        private DWCmiExtension m_Extension;
 
        private System.ComponentModel.IContainer components;
        private CmoSingleSelectControl u_cmoSelector;
        private Button u_OKButton;
        private Button u_CancelButton;

        #region Construction

        /// <summary>
        /// Constructs an instance of the SelectServerDialog class.
        /// </summary>
        private SelectServerDialog()
        {
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
        }

        /// <summary>
        /// Any null argument throws ArgumentNullException before the selector is configured. The
        /// selector's single root is the node for the farm's top-level server folder, found by the
        /// farm's name.
        /// </summary>
        public SelectServerDialog(DWCmiExtension extension, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm, CollectionOfICmo servers)
            : this()
		{
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
            if (farm == null)
            {
                throw new ArgumentNullException("farm");
            }
            if (servers == null)
            {
                throw new ArgumentNullException("servers");
            }

            u_cmoSelector.Framework = extension.Framework;

            m_Extension = extension;
            m_Servers = servers;

            u_cmoSelector.AddFilter(new ExcludeCmoTreeNodeDelegate(ExcludeNode));

            ICmo rootCmo = m_Extension.GetTopLevelServerFolderCmoForFarm(farm.Name);
            CmoTreeNode rootNode = CmoHelper.GetTreeNodeForTopLevelServerFolderCmo(rootCmo, m_Extension);

            u_cmoSelector.RootNodes = new CollectionOfCmoTreeNode(new CmoTreeNode[] { rootNode });
		}

        #endregion

        #region Properties

        public Cmo SelectedServer
        {
            // Resolves the selected node's global identifier through the discovery manager and
            // yields null when that CMO is not a server Cmo.
            get { return m_Extension.DiscoveryManager.GetCmoFromGoid(u_cmoSelector.SelectedNode.Cmo.GlobalObjectIdentifier) as Cmo; }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Returns true to hide the node, either when its identifier doesn't resolve to a server
        /// Cmo or when that server isn't in the allowed set.
        /// </summary>
        private bool ExcludeNode(CmoTreeNode node)
        {
            Cmo cmo = m_Extension.DiscoveryManager.GetCmoFromGoid(node.Cmo.GlobalObjectIdentifier) as Cmo;

            return cmo == null || !m_Servers.Contains(cmo);
        }

        private void u_cmoSelector_SelectedNodeChanged(object sender, EventArgs e)
        {
            u_OKButton.Enabled = SelectedServer != null;
        }

        /// <summary>
        /// The designer gives the OK button no DialogResult, so this handler sets it before
        /// closing.
        /// </summary>
        private void u_OKButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void SelectServerDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (m_Extension != null)
            {
                m_Extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectServerDialog));
            this.u_cmoSelector = new Obrotro.CMI.CmiLib.CustomControls.CmoSelector.CmoSingleSelectControl();
            this.u_OKButton = new System.Windows.Forms.Button();
            this.u_CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_cmoSelector
            // 
            this.u_cmoSelector.ApplyFiltersToFolderCmos = false;
            resources.ApplyResources(this.u_cmoSelector, "u_cmoSelector");
            this.u_cmoSelector.Name = "u_cmoSelector";
            this.u_cmoSelector.ShowFlatCmoList = false;
            this.u_cmoSelector.SelectedNodeChanged += new System.EventHandler(this.u_cmoSelector_SelectedNodeChanged);
            // 
            // u_OKButton
            // 
            resources.ApplyResources(this.u_OKButton, "u_OKButton");
            this.u_OKButton.Name = "u_OKButton";
            this.u_OKButton.UseVisualStyleBackColor = true;
            this.u_OKButton.Click += new System.EventHandler(this.u_OKButton_Click);
            // 
            // u_CancelButton
            // 
            this.u_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_CancelButton, "u_CancelButton");
            this.u_CancelButton.Name = "u_CancelButton";
            this.u_CancelButton.UseVisualStyleBackColor = true;
            // 
            // SelectServerDialog
            // 
            this.AcceptButton = this.u_OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_CancelButton;
            this.Controls.Add(this.u_CancelButton);
            this.Controls.Add(this.u_OKButton);
            this.Controls.Add(this.u_cmoSelector);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectServerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SelectServerDialog_HelpRequested);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
