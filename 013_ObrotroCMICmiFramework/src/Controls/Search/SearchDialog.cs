/*
 * Modal dialog where the user picks a canned search from the framework's search menu, some
 * optional text to match, and one view tree node to search under, then starts that search on the
 * framework's search node. The constructor fills the combo box and shows the starting root node in
 * the list view, using image index 0. Browse replaces that node along with slot 0 of the image
 * list and item 0 of the list view. Search passes the three choices to the search node, shows it
 * in the frame if there is one, and closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Localisation;
using Obrotro.CMI.CmiFramework.Controls.ObjectSelection;
using Obrotro.CMI.CmiFramework.Search;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WinFormsControls;


namespace Obrotro.CMI.CmiFramework.Controls.Search
{
    internal class SearchDialog : Form
    {
        private TLabel u_titleLabel;
        private Button u_cancelButton;
        private ComboBox u_searchComboBox;
        private Label u_searchComboBoxLabel;
        private Button u_searchButton;
        private ListView u_searchInListView;
        private Button u_searchInBrowseButton;
        private Label u_searchInLabel;
        private TextBox u_containingTextBox;
        private Label u_containingLabel;
        private Panel u_lineLightPanel;
        private Panel u_lineDarkPanel;
        private ImageList u_imageList;
        private ColumnHeader u_searchInListViewColumnHeader;
        private System.ComponentModel.IContainer components;

        private CmiFramework m_framework;
        private IFrame m_frame;
        /// <summary>
        /// Root of the search scope. It is set in the constructor and replaced only by a Browse
        /// selection.
        /// </summary>
        private ViewTreeNode m_searchRootTreeNode;


        internal SearchDialog(CmiFramework framework, IFrame frame, ViewTreeNode searchRootTreeNode)
        {
            InitializeComponent();

            m_framework = framework;
            m_frame = frame;
            
            foreach(MergedCannedSearch mergedCannedSearch in framework.SearchMenu)
            {
                u_searchComboBox.Items.Add(mergedCannedSearch);
            }

            // The search menu must yield at least one entry, because setting index 0 on an empty
            // combo box throws ArgumentOutOfRangeException.
            u_searchComboBox.SelectedIndex = 0;

            // A null root makes the whole discovered view tree the default scope.
            if (searchRootTreeNode == null)
            {
                searchRootTreeNode = framework.DiscoveredViewTree;
            }

            m_searchRootTreeNode = searchRootTreeNode;
          
            // The icon is added first so the list item created next can refer to it by image index
            // 0.
            u_imageList.Images.Add(m_searchRootTreeNode.SmallIcon);
            u_searchInListView.Items.Add(new ListViewItem(m_searchRootTreeNode.LocalisedName, 0));
           
            //Needed for the SearchIn listview box to fit correctly
            FixSearchInListViewColWidth();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchDialog));
            this.u_searchButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_searchComboBox = new System.Windows.Forms.ComboBox();
            this.u_searchComboBoxLabel = new System.Windows.Forms.Label();
            this.u_searchInListView = new System.Windows.Forms.ListView();
            this.u_searchInListViewColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.u_imageList = new System.Windows.Forms.ImageList(this.components);
            this.u_searchInBrowseButton = new System.Windows.Forms.Button();
            this.u_searchInLabel = new System.Windows.Forms.Label();
            this.u_containingTextBox = new System.Windows.Forms.TextBox();
            this.u_containingLabel = new System.Windows.Forms.Label();
            this.u_lineLightPanel = new System.Windows.Forms.Panel();
            this.u_lineDarkPanel = new System.Windows.Forms.Panel();
            this.u_titleLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_searchButton
            // 
            resources.ApplyResources(this.u_searchButton, "u_searchButton");
            this.u_searchButton.Name = "u_searchButton";
            this.u_searchButton.Click += new System.EventHandler(this.u_searchButton_Click);
            // 
            // u_cancelButton
            // 
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // u_searchComboBox
            // 
            this.u_searchComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.u_searchComboBox, "u_searchComboBox");
            this.u_searchComboBox.Name = "u_searchComboBox";
            // 
            // u_searchComboBoxLabel
            // 
            resources.ApplyResources(this.u_searchComboBoxLabel, "u_searchComboBoxLabel");
            this.u_searchComboBoxLabel.Name = "u_searchComboBoxLabel";
            // 
            // u_searchInListView
            // 
            this.u_searchInListView.BackColor = System.Drawing.SystemColors.Control;
            this.u_searchInListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_searchInListViewColumnHeader});
            resources.ApplyResources(this.u_searchInListView, "u_searchInListView");
            this.u_searchInListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_searchInListView.MultiSelect = false;
            this.u_searchInListView.Name = "u_searchInListView";
            this.u_searchInListView.SmallImageList = this.u_imageList;
            this.u_searchInListView.UseCompatibleStateImageBehavior = false;
            this.u_searchInListView.View = System.Windows.Forms.View.Details;
            this.u_searchInListView.SizeChanged += new System.EventHandler(this.u_searchInListView_SizeChanged);
            // 
            // u_searchInListViewColumnHeader
            // 
            resources.ApplyResources(this.u_searchInListViewColumnHeader, "u_searchInListViewColumnHeader");
            // 
            // u_imageList
            // 
            this.u_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.u_imageList, "u_imageList");
            this.u_imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // u_searchInBrowseButton
            // 
            resources.ApplyResources(this.u_searchInBrowseButton, "u_searchInBrowseButton");
            this.u_searchInBrowseButton.Name = "u_searchInBrowseButton";
            this.u_searchInBrowseButton.Click += new System.EventHandler(this.u_searchInBrowseButton_Click);
            // 
            // u_searchInLabel
            // 
            this.u_searchInLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_searchInLabel, "u_searchInLabel");
            this.u_searchInLabel.Name = "u_searchInLabel";
            // 
            // u_containingTextBox
            // 
            resources.ApplyResources(this.u_containingTextBox, "u_containingTextBox");
            this.u_containingTextBox.Name = "u_containingTextBox";
            // 
            // u_containingLabel
            // 
            resources.ApplyResources(this.u_containingLabel, "u_containingLabel");
            this.u_containingLabel.Name = "u_containingLabel";
            // 
            // u_lineLightPanel
            // 
            this.u_lineLightPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.u_lineLightPanel, "u_lineLightPanel");
            this.u_lineLightPanel.Name = "u_lineLightPanel";
            // 
            // u_lineDarkPanel
            // 
            this.u_lineDarkPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.u_lineDarkPanel, "u_lineDarkPanel");
            this.u_lineDarkPanel.Name = "u_lineDarkPanel";
            // 
            // u_titleLabel
            // 
            this.u_titleLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_titleLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_titleLabel, "u_titleLabel");
            this.u_titleLabel.MultiLine = true;
            this.u_titleLabel.Name = "u_titleLabel";
            this.u_titleLabel.TruncatedToolTipText = null;
            this.u_titleLabel.UnTruncatedToolTipText = null;
            // 
            // SearchDialog
            // 
            this.AcceptButton = this.u_searchButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_titleLabel);
            this.Controls.Add(this.u_lineDarkPanel);
            this.Controls.Add(this.u_lineLightPanel);
            this.Controls.Add(this.u_containingLabel);
            this.Controls.Add(this.u_containingTextBox);
            this.Controls.Add(this.u_searchInLabel);
            this.Controls.Add(this.u_searchInBrowseButton);
            this.Controls.Add(this.u_searchInListView);
            this.Controls.Add(this.u_searchComboBoxLabel);
            this.Controls.Add(this.u_searchComboBox);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_searchButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SearchDialog_HelpRequested);
            this.Load += new System.EventHandler(this.SearchDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        private void u_searchInBrowseButton_Click(object sender, System.EventArgs e)
        {
            SingleSelectDialog ssd = new SingleSelectDialog(LocalisedString.Load("Search_", "$whereToSearch"), m_framework.DiscoveredViewTree);

            if (m_searchRootTreeNode != null)
            {
                // The dialog opens preselected only when the current root has a parent: the parent
                // becomes the look-in node and the root the selected object. A top-level root
                // opens with nothing preselected.
                ViewTreeNode parent = m_searchRootTreeNode.Parent;
                if (parent != null)
                {
                    ssd.SelectedLookInNode = parent;
                    ssd.SelectedObjectNode = m_searchRootTreeNode;
                }
            }

            if (ssd.ShowDialog() == DialogResult.OK)
            {
                //Find a tree node that we can add to the "look in"
                ViewTreeNode objectNodeToSelect = null;

                // A selected object takes priority over a look-in node. If neither is set, the
                // current root is kept.
                if (null != ssd.SelectedNode)
                {
                    objectNodeToSelect = ssd.SelectedNode;
                }
                // We don't have a selected node, maybe we have a LookIn node
                else if (null != ssd.SelectedLookInNode)
                {
                    objectNodeToSelect = ssd.SelectedLookInNode;
                }

                //Now we have something to insert into the List
                if (null != objectNodeToSelect)
                {
                    m_searchRootTreeNode = objectNodeToSelect;
                    // Slot 0 and item 0 are overwritten rather than added to, so the list shows
                    // the new scope in place of the old one.
                    u_imageList.Images[0] = m_searchRootTreeNode.SmallIcon;
                    u_searchInListView.Items[0] = new ListViewItem(m_searchRootTreeNode.LocalisedName, 0);
                }
            }
        }


        private void u_searchButton_Click(object sender, System.EventArgs e)
        {           
            // The typed text is trimmed first, so leading or trailing spaces do not reach the
            // search.
            m_framework.SearchNode.StartNewSearch(m_searchRootTreeNode, (MergedCannedSearch)u_searchComboBox.SelectedItem, u_containingTextBox.Text.Trim());

            //if discovery has run once, then set the search results so that it
            //  does hierarchy navigation into the tree
            if (m_framework.DiscoveryTimes.GlobalDiscoveryHasRun)
            {
                m_framework.SearchNode.State = ViewTreeSearchNode.SearchNodeState.ADVANCEDSEARCHCOMPLETED;
            }

            // Without a frame the search still starts, but nothing is displayed before the dialog
            // closes.
            if (null != m_frame)
            {
                m_frame.LoadView(m_framework.SearchNode, null, true);
            }

            Close();
        }

        
        private void u_searchInListView_SizeChanged(object sender, EventArgs e)
        {
            FixSearchInListViewColWidth();
        }


        private void FixSearchInListViewColWidth()
        {
            // The 3D border width is subtracted so the single column fits the client area. For
            // example, a 200-pixel client width with a 2-pixel border gives a 198-pixel column.
            this.u_searchInListViewColumnHeader.Width = this.u_searchInListView.ClientRectangle.Width - SystemInformation.Border3DSize.Width;
        }


        private void SearchDialog_Load(object sender, EventArgs e)
        {
            // Only when a screen reader is on is the list view forced enabled, and the list and
            // combo box take their labels' text as accessible names.
            if (Accessibility.IsScreenReaderOn)
            {
                u_searchInListView.Enabled = true;
                u_searchInListView.AccessibleName = u_searchInLabel.Text;
                u_searchComboBox.AccessibleName = u_searchComboBoxLabel.Text;
            }
        }


        private void SearchDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs helpEvent)
        {
            // Help opens the framework's help topic with a null argument. Marking the event
            // handled stops it from being passed on to parent controls.
            CmiFramework.ShowHelpTopic(null);
            helpEvent.Handled = true;
        }
    }
}
