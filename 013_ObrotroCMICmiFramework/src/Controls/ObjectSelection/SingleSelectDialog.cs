/*
 * Runs a modal dialog in which the user picks one node from an embedded selecter with multi-select
 * turned off. A read-only text box echoes the pick, and OK is enabled only while the first
 * selected node has an appropriate object. SelectedNode applies the same test and returns null
 * otherwise, while the look-in and object node properties pass straight through to the selecter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiFramework.Localisation;
using Obrotro.WinFormsControls;//For Accessibility properties

namespace Obrotro.CMI.CmiFramework.Controls.ObjectSelection
{
    /// <summary>
    /// <para>This dialog allows the user to select a single value from a tree.</para>
    /// </summary>
    internal class SingleSelectDialog : Form
    {
        /// <summary>
        /// OK starts disabled until a qualifying node is picked. The read-only text box can take
        /// focus only when a screen reader is on, so its users can reach the echoed name.
        /// </summary>
        internal SingleSelectDialog(string title, ViewTreeNode root, CollectionOfICboType cboTypes)
        {
            InitializeComponent();
            if (title == null)
            {
                // With null types, "$SelectItem" supplies the title whenever no title is given.
                this.Text = TypeSelectionString.Get(cboTypes, "$SelectItem");
            }
            else
            {
                this.Text = title;
            }
            u_objectSelecter.CboTypes = cboTypes;
            u_objectSelecter.RootNode = root;
            u_objectSelecter.SelectedNodesChanged += new EventHandler(UpdateSelectedObject);
            u_objectSelecter.MultiSelect = false;
            u_okButton.Enabled = false;
            if (Accessibility.IsScreenReaderOn)
            {
               u_selectedObject.TabStop = true;
            }
            else
            {
               u_selectedObject.TabStop = false;
            }
        }

        /// <summary>
        /// Calls the main constructor with null types.
        /// </summary>
        internal SingleSelectDialog(string title, ViewTreeNode root) : this(title, root, null)
        {
        }
    
        /// <summary>
        /// Gets the selected node.
        /// </summary>
        internal ViewTreeNode SelectedNode
        {
            get
            {
                // Only the first selected node is considered, and it is checked with the same test
                // that enables OK, so null comes back when nothing qualifies.
                CollectionOfViewTreeNode nodes = u_objectSelecter.SelectedNodes;
                if (nodes.Count > 0 && u_objectSelecter.HasAnAppropriateCmo(nodes[0]))
                {
                    return nodes[0];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected look in node.
        /// </summary>
        internal ViewTreeNode SelectedLookInNode
        {
            get { return u_objectSelecter.SelectedLookInNode; }
            set { u_objectSelecter.SelectedLookInNode = value; }
        }

        /// <summary>
        /// Write-only; it just forwards the node to the selecter.
        /// </summary>
        internal ViewTreeNode SelectedObjectNode
        {
            set { u_objectSelecter.SelectedObjectNode = value; }
        }

        private void UpdateSelectedObject(object sender, EventArgs args)
        {
            // Runs on every selection change: a qualifying first node fills the text box and
            // enables OK, and anything else clears the box and disables OK.
            CollectionOfViewTreeNode nodes = u_objectSelecter.SelectedNodes;
            if (nodes.Count > 0 && u_objectSelecter.HasAnAppropriateCmo(nodes[0]))
            {
                u_selectedObject.Text = nodes[0].LocalisedName;
                u_okButton.Enabled = true;
            }
            else
            {
                u_selectedObject.Text = "";
                u_okButton.Enabled = false;
            }
        }
        /// <summary>
        /// <para>Clean up any resources being used.</para>
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhook from the selecter control's event.
                u_objectSelecter.SelectedNodesChanged -= new EventHandler(UpdateSelectedObject);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleSelectDialog));
            this.u_objectSelecter = new SelecterControl();
            this.u_selectedObjectLabel = new System.Windows.Forms.Label();
            this.u_selectedObject = new System.Windows.Forms.TextBox();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_objectSelecter
            // 
            resources.ApplyResources(this.u_objectSelecter, "u_objectSelecter");
            this.u_objectSelecter.ExclusionList = null;
            this.u_objectSelecter.InclusionList = null;
            this.u_objectSelecter.Name = "u_objectSelecter";
            // 
            // u_selectedObjectLabel
            // 
            resources.ApplyResources(this.u_selectedObjectLabel, "u_selectedObjectLabel");
            this.u_selectedObjectLabel.Name = "u_selectedObjectLabel";
            this.u_selectedObjectLabel.UseMnemonic = false;
            // 
            // u_selectedObject
            // 
            resources.ApplyResources(this.u_selectedObject, "u_selectedObject");
            this.u_selectedObject.Name = "u_selectedObject";
            this.u_selectedObject.ReadOnly = true;
            this.u_selectedObject.TabStop = false;
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // SingleSelectDialog
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_selectedObject);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_objectSelecter);
            this.Controls.Add(this.u_selectedObjectLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SingleSelectDialog";
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SingleSelectDialog_HelpRequested);
            this.Load += new System.EventHandler(this.SingleSelectDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void SingleSelectDialog_Load(object sender, EventArgs e)
        {
            if (Accessibility.IsScreenReaderOn)
            {
                // A screen reader announces the text box with the label's text.
                u_selectedObject.AccessibleName = u_selectedObjectLabel.Text;
            }
        }

        private void SingleSelectDialog_HelpRequested(object sender, HelpEventArgs helpEvent)
        {
            // A null topic is passed, and Handled stops further help processing.
            CmiFramework.ShowHelpTopic(null);
            helpEvent.Handled = true;
        }

        private System.Windows.Forms.Label u_selectedObjectLabel;
        private System.Windows.Forms.TextBox u_selectedObject;
        private System.Windows.Forms.Button u_okButton;
        private System.Windows.Forms.Button u_cancelButton;

        private SelecterControl u_objectSelecter;
        private System.ComponentModel.Container components = null;
    }
}
