/*
 * Wraps one LabelledPropertyBox in a 336 by 24 control, and at load time outside the designer
 * hands the box the inherited edited object and descriptor so that the box does all the editing.
 */
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.ReportCentreExtension.UI.ValueEditing;

namespace Obrotro.CMI.ReportCentreExtension.UI.Controls
{
	/// <summary>
	/// Summary description for GenericControl.
	/// </summary>
	/// <remarks />
	public class GenericControl : ControlBase
	{
		private LabelledPropertyBox u_PropertyBox;
		private System.ComponentModel.IContainer components = null;

		public GenericControl ()
		{
			InitializeComponent ();

			// InitializeComponent sets TopRight alignment, and this later assignment replaces it
			// with MiddleLeft, so it must stay after that call.
			u_PropertyBox.TextAlign = ContentAlignment.MiddleLeft;
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.u_PropertyBox = new LabelledPropertyBox();
			this.SuspendLayout();
			// 
			// u_PropertyBox
			// 
			this.u_PropertyBox.EditBoxWidth = 168;
			this.u_PropertyBox.LabelRatio = 1F;
			this.u_PropertyBox.Location = new System.Drawing.Point(0, 0);
			this.u_PropertyBox.Name = "u_PropertyBox";
			this.u_PropertyBox.Size = new System.Drawing.Size(336, 24);
			this.u_PropertyBox.TabIndex = 0;
			this.u_PropertyBox.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.u_PropertyBox.VerticalMargin = 12;
			// 
			// GenericControl
			// 
			this.Controls.Add(this.u_PropertyBox);
			this.Name = "GenericControl";
			this.Size = new System.Drawing.Size(336, 24);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnLoad(System.EventArgs args)
		{
			if (!DesignMode)
			{
				// Binding happens before base.OnLoad, so load handlers further up see a box that
				// is already bound.
				u_PropertyBox.SetEditProperty (m_Object, Descriptor);
			}

			base.OnLoad(args);
		}
	}
}
