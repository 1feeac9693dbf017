/*
 * Duplicates a view node through a dialog with an embedded save control that gets the caller's
 * frame. On OK, if the control validates, it clones the stored source node and adds the clone to
 * the parent node chosen in the control. That parent is then expanded and the dialog closes with
 * OK. Cancel closes with Cancel, and F1 opens help.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Remoting;

using Obrotro.CMI.CmiFramework.Types;

namespace Obrotro.CMI.CmiFramework.Controls.SaveAsMyView
{
	internal class DuplicateMyView : Form
	{
		private Button u_Cancel;
		private Button u_OK;
		private SaveMyViewControl u_SaveMyViewControl;
		private Obrotro.WinFormsControls.Forms.TLabel u_questionTLbl;
		private MyViewExplorerNode m_sourceNode;

		internal DuplicateMyView( IFrame frame, MyViewExplorerNode sourceNode )
		{
			InitializeComponent();

			u_SaveMyViewControl.Frame = frame;

			m_sourceNode = sourceNode;

		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DuplicateMyView));
            this.u_SaveMyViewControl = new SaveMyViewControl();
            this.u_Cancel = new System.Windows.Forms.Button();
            this.u_OK = new System.Windows.Forms.Button();
            this.u_questionTLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_SaveMyViewControl
            // 
            resources.ApplyResources(this.u_SaveMyViewControl, "u_SaveMyViewControl");
            this.u_SaveMyViewControl.Name = "u_SaveMyViewControl";
            this.u_SaveMyViewControl.ViewName = "";
            // 
            // u_Cancel
            // 
            resources.ApplyResources(this.u_Cancel, "u_Cancel");
            this.u_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_Cancel.Name = "u_Cancel";
            this.u_Cancel.Click += new System.EventHandler(this.u_Cancel_Click);
            // 
            // u_OK
            // 
            resources.ApplyResources(this.u_OK, "u_OK");
            this.u_OK.Name = "u_OK";
            this.u_OK.Click += new System.EventHandler(this.u_OK_Click);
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
            this.u_questionTLbl.UnTruncatedToolTipText = null;
            // 
            // DuplicateMyView
            // 
            this.AcceptButton = this.u_OK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_Cancel;
            this.Controls.Add(this.u_questionTLbl);
            this.Controls.Add(this.u_OK);
            this.Controls.Add(this.u_Cancel);
            this.Controls.Add(this.u_SaveMyViewControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DuplicateMyView";
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DuplicateMyView_HelpRequested);
            this.ResumeLayout(false);

        }

		private void u_Cancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void u_OK_Click(object sender, System.EventArgs e)
		{
			// If validation fails, the dialog stays open and no result is set, so the user can
			// correct the input.
			if( u_SaveMyViewControl.Valid() ) {
				MyViewExplorerNode newNode = u_SaveMyViewControl.CloneNode( m_sourceNode );
				ViewTreeNode parent = u_SaveMyViewControl.ParentViewTreeNode;
				
				parent.AddChild( newNode );
				// Expanding is more dynamic and intuitive
				parent.Expand();

				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void DuplicateMyView_HelpRequested
			(object sender, HelpEventArgs hlpevent)
		{
			CmiFramework.ShowHelpTopic( null );
			// Marking the event handled stops it from passing on to parent controls.
			hlpevent.Handled = true;
		}
	}
}
