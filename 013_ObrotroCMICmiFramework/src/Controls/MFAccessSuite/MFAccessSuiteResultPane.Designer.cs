#pragma warning disable 1591
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.CmiFramework.Controls.MFAccessSuite
{
	public class MFAccessSuiteResultPane : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MFAccessSuiteResultPane()
		{
			InitializeComponent();
		}

		public MFAccessSuiteResultPane(Types.IFrame frame)
		{
			InitializeComponent();

			bool discoveryHasRun = frame.Framework.DiscoveryTimes.AnyDiscoveryHasRun;

			u_productsJigsaw.Frame = frame;
			u_productsJigsaw.ShowAlertsPanel = discoveryHasRun && frame.Framework.Alerting;
			u_productsJigsaw.PostDiscovery = discoveryHasRun;

			AutoScrollMinSize = new Size(u_productsJigsaw.JigsawWidth,
			                             u_productsJigsaw.DesiredHeight + u_spacerPanel1.Height);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				u_productsJigsaw.Layout -= u_productsJigsaw_Layout;
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.u_productsJigsaw = new Obrotro.CMI.CmiFramework.Controls.Jigsaw.ProductsJigsaw();
			this.u_spacerPanel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			//
			// u_productsJigsaw
			//
			this.u_productsJigsaw.AutoScrollMinSize = new System.Drawing.Size(200, 0);
			this.u_productsJigsaw.Dock = System.Windows.Forms.DockStyle.Top;
			this.u_productsJigsaw.DockPadding.Bottom = 15;
			this.u_productsJigsaw.DockPadding.Top = 10;
			this.u_productsJigsaw.Frame = null;
			this.u_productsJigsaw.GettingStartedVisible = true;
			this.u_productsJigsaw.Location = new System.Drawing.Point(0, 4);
			this.u_productsJigsaw.Name = "u_productsJigsaw";
			this.u_productsJigsaw.PostDiscovery = false;
			this.u_productsJigsaw.ShowAlertsPanel = false;
			this.u_productsJigsaw.Size = new System.Drawing.Size(500, 120);
			this.u_productsJigsaw.TabIndex = 1;
			this.u_productsJigsaw.Layout += u_productsJigsaw_Layout;
			// 
			// u_spacerPanel1
			// 
			this.u_spacerPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.u_spacerPanel1.Location = new System.Drawing.Point(0, 0);
			this.u_spacerPanel1.Name = "u_spacerPanel1";
			this.u_spacerPanel1.Size = new System.Drawing.Size(500, 4);
			this.u_spacerPanel1.TabIndex = 2;
			// 
			// MFAccessSuiteResultPane
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(500, 600);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.u_productsJigsaw);
			this.Controls.Add(this.u_spacerPanel1);
			this.Name = "MFAccessSuiteResultPane";
			this.Size = new System.Drawing.Size(500, 600);
			this.ResumeLayout(false);

		}
		#endregion

		
		private Obrotro.CMI.CmiFramework.Controls.Jigsaw.ProductsJigsaw u_productsJigsaw;
		private System.Windows.Forms.Panel u_spacerPanel1;

		void u_productsJigsaw_Layout(object sender, LayoutEventArgs e)
		{
			AutoScrollMinSize = new Size(u_productsJigsaw.JigsawWidth,
			                             u_productsJigsaw.DesiredHeight + u_spacerPanel1.Height);
		}
	}
}
#pragma warning restore 1591
