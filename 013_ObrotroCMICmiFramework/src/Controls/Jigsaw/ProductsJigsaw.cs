using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework.Controls.ProductNode;
using Obrotro.CMI.CmiFramework.Types;

namespace Obrotro.CMI.CmiFramework.Controls.Jigsaw
{
	/// <summary>
	/// The console's product page: a getting-started line, a panel per jigsaw piece (each product the
	/// console manages, described as before or after discovery), and a line about alerts when the
	/// console is alerting.
	/// </summary>
	public class ProductsJigsaw : UserControl
	{
		private const int c_gap = 8;
		private const int c_textWidth = 300;
		private readonly Label u_gettingStarted = new Label();
		private readonly Label u_alerts = new Label();
		private IFrame m_frame;
		private bool m_postDiscovery;

		public ProductsJigsaw()
		{
			u_gettingStarted.AutoSize = true;
			u_gettingStarted.Text = CmiFramework._loc("$GettingStarted_Label");
			u_alerts.AutoSize = true;
			u_alerts.Text = CmiFramework._loc("$Alerts_Label");
			u_alerts.Visible = false;
		}

		public IFrame Frame
		{
			get { return m_frame; }
			set
			{
				m_frame = value;
				LoadPieces();
			}
		}

		public bool ShowAlertsPanel
		{
			get { return u_alerts.Visible; }
			set
			{
				u_alerts.Visible = value;
				PerformLayout();
			}
		}

		public bool GettingStartedVisible
		{
			get { return u_gettingStarted.Visible; }
			set
			{
				u_gettingStarted.Visible = value;
				PerformLayout();
			}
		}

		/// <summary>Whether the pieces describe the products as discovery found them.</summary>
		public bool PostDiscovery
		{
			get { return m_postDiscovery; }
			set
			{
				m_postDiscovery = value;
				foreach (Control control in Controls)
				{
					ProductPiecePanel panel = control as ProductPiecePanel;
					if (panel != null)
					{
						panel.PostDiscovery = value;
					}
				}
			}
		}

		/// <summary>The width the widest piece needs with its description.</summary>
		public int JigsawWidth
		{
			get
			{
				int width = 0;
				foreach (Control control in Controls)
				{
					ProductPiecePanel panel = control as ProductPiecePanel;
					if (panel != null && panel.Piece != null && panel.Piece.Image != null)
					{
						width = Math.Max(width, panel.Piece.Image.Width);
					}
				}
				return width + c_gap + c_textWidth;
			}
		}

		/// <summary>The height the visible lines and panels need, one below the other.</summary>
		public int DesiredHeight
		{
			get
			{
				int height = DockPadding.Top + DockPadding.Bottom;
				foreach (Control control in Controls)
				{
					if (control.Visible)
					{
						height += control.Height + c_gap;
					}
				}
				return height;
			}
		}

		/// <summary>One panel per piece of the jigsaw, in the jigsaw's product order.</summary>
		private void LoadPieces()
		{
			SuspendLayout();
			Controls.Clear();
			Controls.Add(u_gettingStarted);
			Jigsaw jigsaw = Jigsaw.Instance;
			jigsaw.Framework = m_frame == null ? null : m_frame.Framework;
			foreach (WellKnownProductId pid in new WellKnownProductId[] { WellKnownProductId.PS, WellKnownProductId.SAM, WellKnownProductId.PM, WellKnownProductId.CM, WellKnownProductId.RADE, WellKnownProductId.DEUCE })
			{
				JigsawPiece piece = jigsaw.Pieces[pid] as JigsawPiece;
				if (piece != null)
				{
					ProductPiecePanel panel = new ProductPiecePanel(piece);
					panel.PostDiscovery = m_postDiscovery;
					Controls.Add(panel);
				}
			}
			Controls.Add(u_alerts);
			ResumeLayout(true);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			int y = DockPadding.Top;
			foreach (Control control in Controls)
			{
				if (control.Visible)
				{
					control.Location = new Point(DockPadding.Left, y);
					if (control is ProductPiecePanel)
					{
						control.Width = Math.Max(0, ClientSize.Width - DockPadding.Left - DockPadding.Right);
					}
					y += control.Height + c_gap;
				}
			}
			// As high as its lines and panels: the result pane around it scrolls, not the jigsaw.
			Height = DesiredHeight;
		}
	}
}
