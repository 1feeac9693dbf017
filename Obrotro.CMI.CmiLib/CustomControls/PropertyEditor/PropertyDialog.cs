using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.CustomControls.PropertyEditor
{
    /// <summary>
    /// Shows its pages in a tree beside the page panel, with OK, Cancel and Apply. OK and Apply ask
    /// every page shown so far to validate (enOK / enApply), then call the commit delegate; leaving a
    /// page for another asks it with enKillFocus.
    /// </summary>
    public class PropertyDialog : EditorDialog, IPropertyDialog
    {
        /// <summary>Writes the pages' changes; false when they could not be written.</summary>
        public delegate bool CommitDelegate();

        protected TreeView u_treeView;
        protected Label u_navBarTitleLabel;
        protected Button u_applyButton;

        private readonly CommitDelegate m_commitDelegate;
        private readonly Dictionary<string, TreeNode> m_nodes = new Dictionary<string, TreeNode>();
        private readonly List<IEditorPage> m_visited = new List<IEditorPage>();
        private string m_startingPageID;
        private ExpandPropertyPages m_expandPages;
        private string m_prefixToCurrentPageTitle = string.Empty;
        private bool m_changingNode;

        public PropertyDialog()
            : this(null)
        {
        }

        public PropertyDialog(CommitDelegate commitDelegate)
        {
            m_commitDelegate = commitDelegate;

            u_treeView = new TreeView();
            u_treeView.Name = "u_treeView";
            u_treeView.Dock = DockStyle.Fill;
            u_treeView.HideSelection = false;
            u_treeView.BeforeSelect += new TreeViewCancelEventHandler(u_treeView_BeforeSelect);
            u_treeView.AfterSelect += new TreeViewEventHandler(u_treeView_AfterSelect);
            u_navBarTitleLabel = new Label();
            u_navBarTitleLabel.Name = "u_navBarTitleLabel";
            u_navBarTitleLabel.Dock = DockStyle.Top;
            u_navBarTitleLabel.Height = 20;
            u_navBarTitleLabel.Font = new Font(Font, FontStyle.Bold);
            u_navPanel.Controls.Add(u_treeView);
            u_navPanel.Controls.Add(u_navBarTitleLabel);

            u_okButton.Text = "OK";
            u_applyButton = new Button();
            u_applyButton.Name = "u_applyButton";
            u_applyButton.Text = "Apply";
            u_applyButton.Enabled = false;
            u_okButton.Click += new EventHandler(u_okButton_Click);
            u_applyButton.Click += new EventHandler(u_applyButton_Click);
            PlaceButtons(new Button[] { u_okButton, u_cancelButton, u_applyButton });
            AcceptButton = u_okButton;
            CancelButton = u_cancelButton;
        }

        /// <summary>
        /// Opens the dialog of a property task on its objects, titled by the task: the task adds its pages, and OK or
        /// Apply commits them through it.
        /// </summary>
        public static void Edit(IPropertyEditTask task, CollectionOfICmo cmos, ICmiExtension extension, ICmiFramework2 framework, IWin32Window owner)
        {
            using (PropertyDialog dialog = new PropertyDialog(delegate
            {
                if (task.Commit(extension, framework))
                {
                    task.CommitSucceeded(extension, framework);
                    return true;
                }
                task.CommitFailed(extension, framework);
                return false;
            }))
            {
                dialog.Title = task.LocalisedName;
                dialog.StartingPageID = task.StartingPageID;
                dialog.ExpandPages = task.ExpandedPages;
                task.AddPropertyPages(dialog, cmos, extension, framework);
                dialog.ShowDialog(owner);
            }
        }

        /// <summary>The title shown above the tree of pages.</summary>
        public string NavBarTitle
        {
            get { return u_navBarTitleLabel.Text; }
            set { u_navBarTitleLabel.Text = value; }
        }

        public bool ShowNavBarTitle
        {
            get { return u_navBarTitleLabel.Visible; }
            set { u_navBarTitleLabel.Visible = value; }
        }

        /// <summary>The id of the page shown first; the first page when null.</summary>
        public string StartingPageID
        {
            get { return m_startingPageID; }
            set { m_startingPageID = value; }
        }

        /// <summary>How the tree of pages is shown: every node is expanded on load unless Compact or dontexpand.</summary>
        public ExpandPropertyPages ExpandPages
        {
            get { return m_expandPages; }
            set { m_expandPages = value; }
        }

        /// <summary>Put before the current page's title above the page.</summary>
        public string PrefixToCurrentPageTitle
        {
            get { return m_prefixToCurrentPageTitle; }
            set { m_prefixToCurrentPageTitle = value ?? string.Empty; }
        }

        public void AddPage(Control page)
        {
            AddPage(null, page);
        }

        /// <summary>Adds the page below the page with the parent id, or at the top when it is null or empty.</summary>
        public void AddPage(string parentPageId, Control page)
        {
            IEditorPage editorPage = page as IEditorPage;
            if (editorPage == null)
            {
                throw new ArgumentException("A property page must be an IEditorPage.", "page");
            }
            if (string.IsNullOrEmpty(parentPageId))
            {
                parentPageId = editorPage.ParentPageID;
            }
            RegisterPage(m_pages.Count, editorPage);
            PageBase pageBase = page as PageBase;
            TreeNode node = new TreeNode(pageBase != null ? pageBase.PropertyPageTitle : page.Text);
            node.Tag = editorPage;
            AddNode(parentPageId, editorPage.PageID, node);
        }

        /// <summary>Adds a node that only groups the pages below it; choosing it shows its first page.</summary>
        public void AddCategoryPage(string parentPageId, string pageId, string title)
        {
            AddCategoryPage(parentPageId, pageId, title, string.Empty);
        }

        public void AddCategoryPage(string parentPageId, string pageId, string title, string description)
        {
            TreeNode node = new TreeNode(title);
            node.ToolTipText = description;
            AddNode(parentPageId, pageId, node);
        }

        /// <summary>Shows the page and selects its node, as choosing it in the tree does.</summary>
        public void SwitchToPage(IEditorPage page)
        {
            SelectPage(page);
        }

        public bool ContainsPage(string pageId)
        {
            return pageId != null && m_nodes.ContainsKey(pageId);
        }

        public void EnableApplyButton(bool enable)
        {
            u_applyButton.Enabled = enable;
        }

        protected override string PageTitleOf(PageBase page)
        {
            return m_prefixToCurrentPageTitle + base.PageTitleOf(page);
        }

        protected override Button ButtonFor(EditorButton button)
        {
            if (button == EditorButton.Apply)
            {
                return u_applyButton;
            }
            return base.ButtonFor(button);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_expandPages != ExpandPropertyPages.Compact && m_expandPages != ExpandPropertyPages.dontexpand)
            {
                u_treeView.ExpandAll();
            }
            TreeNode start = null;
            if (m_startingPageID != null)
            {
                m_nodes.TryGetValue(m_startingPageID, out start);
            }
            if (start == null && u_treeView.Nodes.Count > 0)
            {
                start = u_treeView.Nodes[0];
            }
            if (start != null)
            {
                u_treeView.SelectedNode = start;
            }
        }

        /// <summary>Runs when the dialog is cancelled, before it closes.</summary>
        protected virtual void OnCancel()
        {
        }

        protected override void CancelDialog(EventArgs e)
        {
            OnCancel();
            base.CancelDialog(e);
        }

        /// <summary>Validates the pages shown so far for OK, then commits; true closes the dialog.</summary>
        protected virtual bool OnOk()
        {
            return ValidateAndCommit(EditorNavigation.enOK);
        }

        /// <summary>Validates the pages shown so far for Apply, then commits; true leaves the pages clean.</summary>
        protected virtual bool OnApply()
        {
            return ValidateAndCommit(EditorNavigation.enApply);
        }

        private bool ValidateAndCommit(EditorNavigation navigation)
        {
            foreach (IEditorPage page in m_visited)
            {
                if (!page.PageValidate(navigation))
                {
                    SelectPage(page);
                    return false;
                }
            }
            return m_commitDelegate == null || m_commitDelegate();
        }

        private void u_okButton_Click(object sender, EventArgs e)
        {
            if (OnOk())
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void u_applyButton_Click(object sender, EventArgs e)
        {
            if (OnApply())
            {
                foreach (IEditorPage page in m_pages)
                {
                    PageBase pageBase = page as PageBase;
                    if (pageBase != null)
                    {
                        pageBase.IsDirty = false;
                    }
                }
                u_applyButton.Enabled = false;
            }
        }

        private void AddNode(string parentPageId, string pageId, TreeNode node)
        {
            TreeNode parent;
            if (!string.IsNullOrEmpty(parentPageId) && m_nodes.TryGetValue(parentPageId, out parent))
            {
                parent.Nodes.Add(node);
            }
            else
            {
                u_treeView.Nodes.Add(node);
            }
            if (pageId != null)
            {
                m_nodes[pageId] = node;
            }
        }

        private void SelectPage(IEditorPage page)
        {
            TreeNode node;
            if (m_nodes.TryGetValue(page.PageID, out node))
            {
                m_changingNode = true;
                u_treeView.SelectedNode = node;
                m_changingNode = false;
            }
            if (CurrentPage != page)
            {
                Activate(page);
            }
        }

        private void u_treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (!m_changingNode && CurrentPage != null && PageOf(e.Node) != CurrentPage
                && !CurrentPage.PageValidate(EditorNavigation.enKillFocus))
            {
                e.Cancel = true;
            }
        }

        private void u_treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            IEditorPage page = PageOf(e.Node);
            if (page != null && page != CurrentPage)
            {
                Activate(page);
            }
        }

        /// <summary>The page of the node; a category node stands for its first page.</summary>
        private static IEditorPage PageOf(TreeNode node)
        {
            while (node != null && node.Tag == null && node.Nodes.Count > 0)
            {
                node = node.Nodes[0];
            }
            return node == null ? null : node.Tag as IEditorPage;
        }

        private void Activate(IEditorPage page)
        {
            if (!m_visited.Contains(page))
            {
                m_visited.Add(page);
            }
            ShowPage(page, EditorNavigation.Activated);
        }

        private void PlaceButtons(Button[] buttons)
        {
            int right = ClientSize.Width - 8;
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                Button button = buttons[i];
                button.Size = new Size(75, 23);
                button.Location = new Point(right - button.Width, 8);
                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                right -= button.Width + 6;
                u_bottomPanel.Controls.Add(button);
            }
        }
    }
}
