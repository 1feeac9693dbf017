/*
 * Dialog that saves the user's current view as a new node under a parent chosen in the embedded
 * SaveMyViewControl. The constructor passes the parent frame on to that control. The OK handler
 * relies on the control for validation, for the chosen parent and for the cloned node, and adds
 * the node to the tree only after validation succeeds. Both buttons set DialogResult before
 * closing, so a caller of ShowDialog can tell whether a node was added.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiFramework.Types;

namespace Obrotro.CMI.CmiFramework.Controls.SaveAsMyView
{
    internal class SaveAsMyView : Form
    {
        private Button u_OK;
        private Button u_Cancel;
        private System.ComponentModel.IContainer components;
        private SaveMyViewControl u_SaveMyViewControl;
        private TLabel u_questionTLbl;

        /// <summary>
        /// The parent frame.
        /// </summary>
        private IFrame m_frame;
        /// <summary>
        /// Read-only for derived dialogs, which can override u_OK_Click and need the same frame.
        /// </summary>
        protected IFrame Frame
        {
            get { return m_frame; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="frame">The parent frame.</param>
        internal SaveAsMyView( IFrame frame )
        {
            // Must run before the next two lines because it creates u_SaveMyViewControl; setting
            // its Frame earlier would dereference a null field.
            InitializeComponent();

            this.m_frame = frame;
            u_SaveMyViewControl.Frame = frame;
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing)  // then dispose of managed resources
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Component Designer generated code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveAsMyView));
            this.u_OK = new System.Windows.Forms.Button();
            this.u_Cancel = new System.Windows.Forms.Button();
            this.u_questionTLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_SaveMyViewControl = new SaveMyViewControl();
            this.SuspendLayout();
            // 
            // u_OK
            // 
            resources.ApplyResources(this.u_OK, "u_OK");
            this.u_OK.Name = "u_OK";
            this.u_OK.Click += new System.EventHandler(this.u_OK_Click);
            // 
            // u_Cancel
            // 
            resources.ApplyResources(this.u_Cancel, "u_Cancel");
            this.u_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_Cancel.Name = "u_Cancel";
            this.u_Cancel.Click += new System.EventHandler(this.u_Cancel_Click);
            // 
            // u_questionTLbl
            // 
            this.u_questionTLbl.AccessibleName = null;
            resources.ApplyResources(this.u_questionTLbl, "u_questionTLbl");
            this.u_questionTLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_questionTLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_questionTLbl.MultiLine = true;
            this.u_questionTLbl.Name = "u_questionTLbl";
            this.u_questionTLbl.TruncatedToolTipText = null;
            // 
            // u_SaveMyViewControl
            // 
            resources.ApplyResources(this.u_SaveMyViewControl, "u_SaveMyViewControl");
            this.u_SaveMyViewControl.Name = "u_SaveMyViewControl";
            this.u_SaveMyViewControl.ViewName = "";
            // 
            // SaveAsMyView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_questionTLbl);
            this.Controls.Add(this.u_SaveMyViewControl);
            this.Controls.Add(this.u_Cancel);
            this.Controls.Add(this.u_OK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveAsMyView";
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SaveAsMyView_HelpRequested);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// OK Button click handler.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        protected virtual void u_OK_Click(object sender, EventArgs e)
        {
            // If valid is not called then we can not guarantee
            // the selected parent node will be valid.
            if (!u_SaveMyViewControl.Valid())
            {
                // Returning leaves the dialog open with DialogResult unset, so the user can
                // correct the entry and press OK again.
                return;
            }

            // Read only after Valid succeeded, since the control does not otherwise ensure this
            // parent is usable.
            ViewTreeNode parent = u_SaveMyViewControl.ParentViewTreeNode;

            // Create a new preset node from the view control.
            MyViewExplorerNode node = u_SaveMyViewControl.CloneNode( m_frame.ConsoleVTN );

            // Adding before expanding makes the new node visible under its parent at once.
            parent.AddChild( node );
            parent.Expand();
            // Set before Close so that ShowDialog returns OK to the caller.
            DialogResult = DialogResult.OK;

            Close();
        }

        /// <summary>
        /// Cancel Button click handler.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void u_Cancel_Click( object sender, EventArgs e )
        {
            DialogResult = DialogResult.Cancel;

            Close();
        }

        /// <summary>
        /// HelpRequested handler.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="hlpevent">Event data.</param>
        private void SaveAsMyView_HelpRequested( object sender, System.Windows.Forms.HelpEventArgs hlpevent )
        {
            // open appropriate help topic in html viewer
            CmiFramework.ShowHelpTopic(null);

            // inhibit display of popup help in windows
            hlpevent.Handled = true;
        }
    }
}
