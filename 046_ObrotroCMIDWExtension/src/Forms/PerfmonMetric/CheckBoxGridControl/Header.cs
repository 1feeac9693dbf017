using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Forms.PerfmonMetric.CheckBoxGridControl
{
	/// <summary>
	/// Summary description for Header.
	/// </summary>
	public class Header : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label u_label;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Headers never take focus, so tabbing moves straight between the check boxes.
		/// </summary>
		public Header()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// These statements are NOT required, but customize the resulting header to look more attractive.
			this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
			u_label.BackColor = System.Drawing.SystemColors.Control;
			BackColor = System.Drawing.SystemColors.Control;
		}
		/// <summary>
		/// Chains to the default constructor so u_label exists before the Text setter writes to it.
		/// </summary>
		public Header(string text) : this()
		{
			Text = text;
		}

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if (components != null) 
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
			this.u_label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label
			// 
			this.u_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.u_label.Location = new System.Drawing.Point(4, 4);
			this.u_label.Name = "u_label";
			this.u_label.Size = new System.Drawing.Size(232, 160);
			this.u_label.TabIndex = 0;
			this.u_label.Text = "label1";
			this.u_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Controls.Add(this.u_label);
			this.DockPadding.All = 4;
			// 
			// Header
			// 
			this.Name = "Header";
			this.Size = new System.Drawing.Size(240, 168);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Keeps base.Text and the label equal. CheckBoxGrid looks up columns by this Text, so the
		/// caption shown is also the lookup key.
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				u_label.Text = value;
			}
		}
		
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			// Repaints after every layout so the raised border follows the new size.
			this.Refresh();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// redraw the border. Squish it down to 1 pixel wide because of the overlap from the 
			//   children that will forever be there so long as we extend past our bounds
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1, Border3DStyle.Raised, Border3DSide.All);
		}
	}
}
