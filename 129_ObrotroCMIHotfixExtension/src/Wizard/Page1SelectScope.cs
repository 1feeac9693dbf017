namespace Obrotro.CMI.HotfixExtension.Wizard
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
    using Obrotro.CMI.HotfixExtension.Localisation;
    using Obrotro.WinFormsControls.Forms;

    /// <summary>
    /// This class is used in wizard as a select ScopeTree page
    /// </summary>
    public class Page1SelectScope : PageBase
    {
        #region Controls.

        private ComboBox m_cmboScopeTree;
        private TLabel m_lblScope;
        private Label m_labelForCombo;

        /// <summary>
        /// This is required for Visual Studio designer support. Do not remove it!
        /// </summary>
        private Container components;
        #endregion

        #region Construction.

        /// <summary>
        /// Runs the designer setup only. The public constructor chains to it before filling the
        /// list.
        /// </summary>
        private Page1SelectScope()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scopeTree">Scope tree to show in drop down list</param>
        public Page1SelectScope(CollectionOfCmoTreeNode scopeTree)
            : this()
        {
            // Only the first root is walked. The assert flags a tree with any other count.
            HotfixExtension.Trace.Assert(scopeTree.Count == 1, "Scope tree must have only one tree");
            // Index 0 is the placeholder item from the resources. It is selected before the tree
            // nodes are appended after it, so the user starts with no scope chosen.
            m_cmboScopeTree.SelectedIndex = 0;

            // The root gets depth 0, and each level below is indented one step further.
            WalkCmoTree(scopeTree[0], 0);
        }

        #endregion

        #region Dispose.

        /// <summary>
        /// On destroy
        /// </summary>
        /// <param name="disposing">Indicates whether or not to clean up resource manager</param>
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

        /// <summary>
        /// Initialise page1.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Page1SelectScope));
            this.m_cmboScopeTree = new System.Windows.Forms.ComboBox();
            this.m_lblScope = new Obrotro.WinFormsControls.Forms.TLabel();
            this.m_labelForCombo = new System.Windows.Forms.Label();
            this.SuspendLayout();

            // 
            // cmboScopeTree
            //
            resources.ApplyResources(this.m_cmboScopeTree, "m_cmboScopeTree");
            this.m_cmboScopeTree.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmboScopeTree.Items.AddRange(new object[] {
            resources.GetString("m_cmboScopeTree.Items")});
            this.m_cmboScopeTree.Name = "m_cmboScopeTree";

            // 
            // Label
            // 
            this.m_lblScope.AccessibleName = null;
            this.m_lblScope.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_lblScope, "m_lblScope");
            this.m_lblScope.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.m_lblScope.MultiLine = true;
            this.m_lblScope.Name = "m_lblScope";
            this.m_lblScope.TruncatedToolTipText = null;
            this.m_lblScope.UnTruncatedToolTipText = null;

            // 
            // m_labelForCombo
            // 
            resources.ApplyResources(this.m_labelForCombo, "m_labelForCombo");
            this.m_labelForCombo.Name = "m_labelForCombo";

            // 
            // Page1SelectScope
            // 
            this.Controls.Add(this.m_cmboScopeTree);
            this.Controls.Add(this.m_lblScope);
            this.Controls.Add(this.m_labelForCombo);
            this.Name = "Page1SelectScope";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion

        #region Private members.

        /// <summary>
        /// Get the wizard associated with this page.
        /// </summary>
        private WizardDialog WizardDialog
        {
            get { return HostDialog as WizardDialog; }
        }

        /// <summary>
        /// Pre-order walk: each node is listed directly before its descendants, so the drop-down
        /// reads as an indented tree. Recursion depth equals tree depth.
        /// </summary>
        private void WalkCmoTree(CmoTreeNode node, int depth)
        {
            m_cmboScopeTree.Items.Add(new ComboBoxItem(node, depth));
            foreach (CmoTreeNode child in node.Children)
            {
                WalkCmoTree(child, depth + 1);
            }
        }
        #endregion

        #region Overridable methods.

        /// <summary>
        /// Called just before the page is exited to validate the page.
        /// </summary>
        /// <param name="navigation">The navigation action, Next, Previous, Enter, or Exit.</param>
        /// <returns>True to allow the page navigation to proceed.</returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            if (EditorNavigation.Next == navigation)
            {
                // Index 0 is the placeholder, not a ComboBoxItem. Rejecting it keeps the cast
                // below valid.
                if (m_cmboScopeTree.SelectedIndex == 0)
                {
                    string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string error = LocalisedString.Load("Hotfix_Global_", "$ErrorScopeNotSet");
                    CtxMessageBox.Show(error, title, CtxButton.Button_OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                // Store the selected scope as the scope tree of the wizard
                CompareWizard m_compareWizard = (CompareWizard)WizardDialog;
                ComboBoxItem cboItem = (ComboBoxItem)m_cmboScopeTree.SelectedItem;
                // A new one-node collection makes the chosen subtree the wizard's scope. It
                // replaces, rather than edits, the collection given to the wizard, and later pages
                // read element 0.
                CollectionOfCmoTreeNode scopeTree = new CollectionOfCmoTreeNode();
                scopeTree.Add(cboItem.TreeNode);
                m_compareWizard.ScopeTree = scopeTree;
                return true;
            }

            // Previous and other navigation is not checked here, so going back leaves the stored
            // scope as it was.
            return base.PageValidate(navigation);
        }


        #endregion

        #region Help

        /// <summary>
        /// Handle help requests for this page.
        /// </summary>
        /// <param name="helpEvent">Event args.</param>
        public override void OnHelp(HelpEventArgs helpEvent)
        {
            HotfixExtension.Framework.ShowHelp(null);
        }
        #endregion

        # region Subclasses.

        /// <summary>
        /// ComboBox item class
        /// </summary>
        private class ComboBoxItem
        {
            /// <summary>
            /// Tree hierarchy of scope tree
            /// </summary>
            private int m_depth;

            /// <summary>
            /// CmoTreeNode
            /// </summary>
            private CmoTreeNode m_node;

            #region Construction.

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="node">CmoTreeNode</param>
            /// <param name="depth">Hierarchy level</param>
            public ComboBoxItem(CmoTreeNode node, int depth)
            {
                m_node = node;
                m_depth = depth;
            }

            #endregion

            #region TreeNode

            /// <summary>
            /// Get TreeNode
            /// </summary>
            public CmoTreeNode TreeNode
            {
                get { return m_node; }
            }

            #endregion

            /// <summary>
            /// ToString override
            /// </summary>
            /// <returns>String to show in ComboBox</returns>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                // Two spaces per level: a node at depth 2 gets four leading spaces.
                for (int index = 0; index < m_depth; index++)
                {
                    sb.Append("  ");
                }

                // The node's Cmo must implement ICbo or this cast throws.
                sb.Append(m_node.Cmo.Name);
                return sb.ToString();
            }
        }
        #endregion
    }
}
