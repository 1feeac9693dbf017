/*
 * Builds a wizard page with a checkbox tree of the products in a sorted extension list. Only the
 * product whose name equals the localised common infrastructure name gets its features nested
 * under it. The Load handler builds the tree. The AfterCheck handler pushes a tick down to child
 * nodes, recomputes the product and root ticks above, and re-reads the tree to enable or disable
 * Finish. On forward navigation the chosen entries are marked as selected, cross products are
 * switched on and the host adds configuration pages, which going back removes again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Localisation;


namespace Obrotro.CMI.CmiFramework.Discovery.Wizard.Pages
{
	internal class SelectComponents : Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PageBase
	{
        #region Members

        private ExtensionSorter m_sortedExtensionList;
		/// <summary>
		/// Set while the handler changes ticks itself, so the AfterCheck events raised by those
		/// changes are ignored instead of cascading again.
		/// </summary>
		private bool m_settingNodeCheck = false;
        private CmiFramework m_framework;

		private System.Windows.Forms.Label u_componentsLabel;
		private System.Windows.Forms.TreeView u_componentsTree;
		private System.Windows.Forms.ImageList u_treeImageList;
		private System.ComponentModel.IContainer components;

        #endregion Members

        public SelectComponents(ExtensionSorter sortedExtensionList, CmiFramework framework)            
        {
            m_framework = framework;

			InitializeComponent();
            
            m_sortedExtensionList = sortedExtensionList;            
        }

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectComponents));
            this.u_componentsLabel = new System.Windows.Forms.Label();
            this.u_componentsTree = new System.Windows.Forms.TreeView();
            this.u_treeImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // u_componentsLabel
            // 
            this.u_componentsLabel.AccessibleDescription = resources.GetString("u_componentsLabel.AccessibleDescription");
            this.u_componentsLabel.AccessibleName = resources.GetString("u_componentsLabel.AccessibleName");
            this.u_componentsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_componentsLabel.Anchor")));
            this.u_componentsLabel.AutoSize = ((bool)(resources.GetObject("u_componentsLabel.AutoSize")));
            this.u_componentsLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_componentsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_componentsLabel.Dock")));
            this.u_componentsLabel.Enabled = ((bool)(resources.GetObject("u_componentsLabel.Enabled")));
            this.u_componentsLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_componentsLabel.Font")));
            this.u_componentsLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_componentsLabel.Image")));
            this.u_componentsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_componentsLabel.ImageAlign")));
            this.u_componentsLabel.ImageIndex = ((int)(resources.GetObject("u_componentsLabel.ImageIndex")));
            this.u_componentsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_componentsLabel.ImeMode")));
            this.u_componentsLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_componentsLabel.Location")));
            this.u_componentsLabel.Name = "u_componentsLabel";
            this.u_componentsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_componentsLabel.RightToLeft")));
            this.u_componentsLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_componentsLabel.Size")));
            this.u_componentsLabel.TabIndex = ((int)(resources.GetObject("u_componentsLabel.TabIndex")));
            this.u_componentsLabel.Text = resources.GetString("u_componentsLabel.Text");
            this.u_componentsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_componentsLabel.TextAlign")));
            this.u_componentsLabel.Visible = ((bool)(resources.GetObject("u_componentsLabel.Visible")));
            // 
            // u_componentsTree
            // 
            this.u_componentsTree.AccessibleDescription = resources.GetString("u_componentsTree.AccessibleDescription");
            this.u_componentsTree.AccessibleName = resources.GetString("u_componentsTree.AccessibleName");
            this.u_componentsTree.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_componentsTree.Anchor")));
            this.u_componentsTree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_componentsTree.BackgroundImage")));
            this.u_componentsTree.CheckBoxes = true;
            this.u_componentsTree.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_componentsTree.Dock")));
            this.u_componentsTree.Enabled = ((bool)(resources.GetObject("u_componentsTree.Enabled")));
            this.u_componentsTree.Font = ((System.Drawing.Font)(resources.GetObject("u_componentsTree.Font")));
            this.u_componentsTree.ImageIndex = ((int)(resources.GetObject("u_componentsTree.ImageIndex")));
            this.u_componentsTree.ImageList = this.u_treeImageList;
            this.u_componentsTree.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_componentsTree.ImeMode")));
            this.u_componentsTree.Indent = ((int)(resources.GetObject("u_componentsTree.Indent")));
            this.u_componentsTree.ItemHeight = ((int)(resources.GetObject("u_componentsTree.ItemHeight")));
            this.u_componentsTree.Location = ((System.Drawing.Point)(resources.GetObject("u_componentsTree.Location")));
            this.u_componentsTree.Name = "u_componentsTree";
            this.u_componentsTree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_componentsTree.RightToLeft")));
            this.u_componentsTree.SelectedImageIndex = ((int)(resources.GetObject("u_componentsTree.SelectedImageIndex")));
            this.u_componentsTree.Size = ((System.Drawing.Size)(resources.GetObject("u_componentsTree.Size")));
            this.u_componentsTree.TabIndex = ((int)(resources.GetObject("u_componentsTree.TabIndex")));
            this.u_componentsTree.Text = resources.GetString("u_componentsTree.Text");
            this.u_componentsTree.Visible = ((bool)(resources.GetObject("u_componentsTree.Visible")));
            this.u_componentsTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.u_componentsTree_AfterCheck);
            // 
            // u_treeImageList
            // 
            this.u_treeImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("u_treeImageList.ImageSize")));
            this.u_treeImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // SelectComponents
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_componentsTree);
            this.Controls.Add(this.u_componentsLabel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SelectComponents";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Large;
            this.PropertyPageDescription = resources.GetString("$this.PropertyPageDescription");
            this.PropertyPageTitle = resources.GetString("$this.PropertyPageTitle");
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.WizardHeaderDescription = resources.GetString("$this.WizardHeaderDescription");
            this.WizardPageDescription = resources.GetString("$this.WizardPageDescription");
            this.WizardPageTitle = resources.GetString("$this.WizardPageTitle");
            this.WizardStepCaption = resources.GetString("$this.WizardStepCaption");
            this.Load += new System.EventHandler(this.SelectComponents_Load);
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Reads the tree, not the entries, and expects the root node added by the Load handler. A
		/// list comes back null when nothing of its kind was left out. For example, product A
		/// ticked with f1 on and f2 off, and B unticked, gives products [A] and features [f1];
		/// everything ticked gives null for both.
		/// </summary>
		public void GetSelectedProductsAndFeatures(out ArrayList SelectedProducts, out ArrayList SelectedFeatures)
		{
			TreeNode rootTreeNode = u_componentsTree.Nodes[0];

			bool allProductsSelected = true;
			bool allFeaturesSelected = true;
			SelectedProducts = new ArrayList();
			SelectedFeatures = new ArrayList();

			foreach(TreeNode node in rootTreeNode.Nodes)
			{
				ProductEntry entry = node.Tag as ProductEntry;

				if(node.Checked && (entry != null))
				{
					SelectedProducts.Add(m_framework.ProductNameOfExtension(entry.Extension));

					// A ticked product with no sub-entries adds no features and leaves
					// allFeaturesSelected unchanged.
					foreach(ProductEntry subEntry in entry)
					{
						if(subEntry.Discover)
						{
							SelectedFeatures.Add(subEntry.Extension.ProductFeatureLocalisedName);
						}
						else
						{
							allFeaturesSelected = false;
						}
					}
				}
				else
				{
					if(entry != null)
					{
						allProductsSelected = false;
						allFeaturesSelected = false;
					}
				}
			}

			// Null also arises when the root has no product nodes, so Finish stays enabled then.
			if(allProductsSelected == true)
				SelectedProducts = null;
			if(allFeaturesSelected == true)
				SelectedFeatures = null;
		}

		#region event handling
		private void u_componentsTree_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if((e.Node != null) && (m_settingNodeCheck == false))
			{
				m_settingNodeCheck = true;
				SetNodeCheck(e.Node, true);
				//
				// Here we check to see if the product headings need to be adjusted.
				//
				ProductEntry entry = e.Node.Tag as ProductEntry;
				if( (entry == null) || (entry.Extension.ProductFeatureLocalisedName == null) )
				{
					SetRootNodeCheck(e.Node.Parent);
				}
				m_settingNodeCheck = false;
				CheckIfCanNavigateNext();
			}
		}

		private void SetNodeCheck(TreeNode node, bool doProductCheck)
		{
			ProductEntry entry = node.Tag as ProductEntry;
			if(entry != null)
			{
				entry.Discover = node.Checked;
			}
			// Each child's new tick raises AfterCheck, which the guard flag ignores. The recursion
			// passes false, so only the node first changed updates its product.
			foreach(TreeNode ch in node.Nodes)
			{
				ch.Checked = node.Checked;
				SetNodeCheck(ch, false);
			}

			// Only a feature entry, one with a localised feature name, recomputes its parent
			// product's tick.
			if(doProductCheck && (entry != null) && (entry.Extension.ProductFeatureLocalisedName != null) )
			{
				if(node.Parent != null)
				{
					SetProductNodeCheck(node.Parent);
				}
			}
		}

		//
		// We want a product heading to be ticked if any sub-products or features are ticked
		// It should never be ticked if none of the subordinates are.
		//
		private void SetProductNodeCheck(TreeNode node)
		{
			ProductEntry entry = node.Tag as ProductEntry;
			if(entry != null)
			{
				bool nodeShouldBeChecked = false;
				foreach(TreeNode ch in node.Nodes)
				{
					if(ch.Checked)
						nodeShouldBeChecked = true;
				}
				node.Checked = nodeShouldBeChecked;
				entry.Discover = nodeShouldBeChecked;
			}
		}

		/// <summary>
		/// Walks up to the root, ticking each ancestor only when every node below it is ticked.
		/// </summary>
		private void SetRootNodeCheck(TreeNode root)
		{
			if(root != null)
			{
				root.Checked = CheckChildResult(root);
				SetRootNodeCheck(root.Parent);
			}
		}

		/// <summary>
		/// A node without children gives true, and the first unticked child ends the search with
		/// false.
		/// </summary>
		private bool CheckChildResult(TreeNode node)
		{
			bool result = true;
			foreach(TreeNode n in node.Nodes)
			{
				if(n.Checked == false)
					return false;
				result = result && CheckChildResult(n);
			}
			return result;
		}

		private void CheckIfCanNavigateNext()
		{
			ArrayList selectedProducts = null;
			ArrayList selectedFeatures = null;

			GetSelectedProductsAndFeatures(out selectedProducts, out selectedFeatures);

			// Finish is off only when products exist but none is ticked.
			if ((selectedProducts != null) && (selectedProducts.Count == 0))
			{
				HostDialog.EnableButton(EditorButton.FinishButton, false);
			}
			else
				HostDialog.EnableButton(EditorButton.FinishButton, true);
		}
        #endregion event handling

        #region PageBase overrides

        public override void PageActivate(EditorNavigation activationMode)
		{
			// Drops the pages that PageValidate added on the way forward, so they are not added
			// twice.
			if (activationMode == EditorNavigation.Backward)
			{
				((DiscoveryWizard)this.HostDialog).RemoveConfigurationPages();
			}

			CheckIfCanNavigateNext();
		}

		public override bool PageValidate(EditorNavigation activationMode)
		{
			if (activationMode != EditorNavigation.Forward)
			{
				return true;
			}

			bool productChosen = false;

			foreach (ProductEntry product in m_sortedExtensionList)
			{
				if (product.Discover)
				{
					productChosen = true;
					m_sortedExtensionList.WasSelected = true;
					product.WasSelected = true;

					// Every other chosen product marks all its sub-entries, whatever their
					// Discover flag. The common infrastructure features are not marked here.
					if (product.Name != LocalisedString.Load("Framework_", "$CommonInfrastructure_Name"))
					{
						foreach (ProductEntry subProduct in product)
						{
							subProduct.WasSelected = true;
						}
					}
				}
			}

			// With no product to discover the page refuses to move forward.
			if (!productChosen)
			{
				return false;	
			}

			foreach (ProductEntry crossProduct in m_sortedExtensionList.CrossProductList)
			{
				crossProduct.Discover = true;
				crossProduct.WasSelected = true;
			}

			((DiscoveryWizard)this.HostDialog).AddConfigurationPages();

			return true;
		}

		#endregion

		private void SelectComponents_Load(object sender, System.EventArgs e)
		{
			this.SuspendLayout();

			// The root takes image 0. Each product and feature takes the next index in the order
			// its icon is added, keeping indexes aligned with the image list.
			TreeNode treePathTreeNode = new TreeNode(m_sortedExtensionList.Name);
			treePathTreeNode.Checked = true;

			this.u_treeImageList.Images.Add(m_sortedExtensionList.SmallIcon);
			treePathTreeNode.ImageIndex = 0;

			// If there are products chose which products and/or features to discover
			int treeIndex = 1;

			foreach (ProductEntry prodEntry in m_sortedExtensionList)
			{
				TreeNode productTreeNode = new TreeNode(prodEntry.Name);
				productTreeNode.Checked = prodEntry.Discover;
				// The root starts ticked only if every product and feature node starts ticked.
				treePathTreeNode.Checked = treePathTreeNode.Checked && productTreeNode.Checked;
				this.u_treeImageList.Images.Add(prodEntry.Icon);
				productTreeNode.SelectedImageIndex = treeIndex;
				productTreeNode.ImageIndex = treeIndex++;
				productTreeNode.Tag = prodEntry;
				treePathTreeNode.Nodes.Add(productTreeNode);

				if (prodEntry.Name == LocalisedString.Load("Framework_", "$CommonInfrastructure_Name"))
				{
					foreach (ProductEntry featEntry in prodEntry)
					{
						TreeNode productFeatureTreeNode = new TreeNode(featEntry.Name);
						productFeatureTreeNode.Checked = featEntry.Discover;
						treePathTreeNode.Checked = treePathTreeNode.Checked && productFeatureTreeNode.Checked;
						this.u_treeImageList.Images.Add(featEntry.Icon);
						productFeatureTreeNode.SelectedImageIndex = treeIndex;
						productFeatureTreeNode.ImageIndex = treeIndex++;
						productFeatureTreeNode.Tag = featEntry;
						productTreeNode.Nodes.Add(productFeatureTreeNode);
					}
				}
			}

			this.u_componentsTree.Nodes.Add(treePathTreeNode);
			this.ResumeLayout(false);
			this.u_componentsTree.ExpandAll();
		}
	}
}
