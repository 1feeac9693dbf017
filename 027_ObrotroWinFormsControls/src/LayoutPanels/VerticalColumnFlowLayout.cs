/*
 * Arranges child controls into two columns separated by a one-pixel vertical divider, and resizes
 * itself to fit them. On each layout pass UpdateLayout gives every child except the divider the
 * same width. It then places the children alternately left and right in Controls order, so each
 * consecutive pair forms a row. Each row starts below the taller control of the previous pair plus
 * VerticalGap. The divider is a designer-created child that must stay in Controls, which is why
 * ClearControls re-adds it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Obrotro.WinFormsControls.LayoutPanels
{
	/// <summary>
	/// Contructs a vertical column based flow layout with a single divider line down the middle
	/// </summary>
	public class VerticalColumnFlowLayout : System.Windows.Forms.Panel
	{
		#region public accessors
		/// <summary>
		/// These setters only store the value; the new spacing applies at the next layout pass.
		/// </summary>
		public int TopBorder
		{
			set { m_topBorder = value; }
			get { return m_topBorder; }
		}

		public int VerticalGap
		{
			set { m_verticalGap = value; }
			get { return m_verticalGap; }
		}

		public int RightGap
		{
			set { m_rightGap = value; }
			get { return m_rightGap; }
		}

		public int LeftGap
		{
			set { m_leftGap = value; }
			get { return m_leftGap; }
		}

		public int BottomBorder
		{
			set { m_bottomBorder = value; }
			get { return m_bottomBorder; }
		}

		public int LeftDividerGap
		{
			set { m_leftDividerGap = value; }
			get { return m_leftDividerGap; }
		}

		public int RightDividerGap
		{
			set { m_rightDividerGap = value; }
			get { return m_rightDividerGap; }
		}
		#endregion public accessors

		#region public methods
		public void ClearControls()
		{
			this.Controls.Clear();
			this.Controls.Add(this.u_verticalDivider);
		}
		#endregion public methods

		#region private control events
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout (levent);
			UpdateLayout();
		}
		#endregion private control events

		#region private application logic
		protected void UpdateLayout()
		{
			// With a width of 464 and the default gaps of 8, halfwidth is 232, the right column
			// starts at 240, and every child is 216 wide (232 - 8 - 8).
			double halfwidth = this.Width/2.0; 
			int leftX = m_leftGap;
			int rightX = (int)Math.Floor(halfwidth +  m_rightDividerGap);
			int leftMost = (int)Math.Floor(halfwidth - m_leftGap - m_leftDividerGap);

			bool isLeft = true;
			int leftNext = 0;
			int rightNext = 0;
			int nextY = m_topBorder;

			// First set the correct width
			ArrayList orderedControls = new ArrayList();
			foreach (Control c in this.Controls) 
			{
				if (c != u_verticalDivider)
				{
					c.Width = leftMost;
					orderedControls.Add(c);
				}
			}

			// Finally do the layout
			foreach (Control c in orderedControls)
			{
				if (isLeft)
				{
					// A left control opens a new row, and nextY advances by the taller control of
					// the previous row (0 for the first row). With heights 20 and 30 in row one,
					// row two starts at 8 + 8 + 30 = 46.
					nextY += Math.Max(leftNext, rightNext);
					c.Location = new Point(leftX, nextY);
					leftNext = c.Height;
				}
				else
				{
					c.Location = new Point(rightX, nextY);
					rightNext = c.Height;
					// The vertical gap is added once per pair, after the right-hand control.
					nextY += m_verticalGap;
				}

				// Toggle state
				isLeft = !isLeft;
			}

			// Set height and other locations
			u_verticalDivider.Location = new Point((int)halfwidth, m_topBorder);
			// The divider's height is the same content extent used for the panel height, without
			// the bottom border.
			u_verticalDivider.Height = nextY + Math.Max(leftNext,rightNext);
			
			this.SuspendLayout();
			// The panel height follows its content: the top of the last row, plus the taller of
			// the last recorded heights, plus BottomBorder.
			this.Height = nextY + Math.Max(leftNext,rightNext) + m_bottomBorder;			
			this.ResumeLayout();
		}
		#endregion private application logic

		// component layout data
		private int m_topBorder        = 8;
		/// <summary>
		/// All spacing defaults are 8 pixels.
		/// </summary>
		private int m_verticalGap      = 8;
		private int m_leftGap          = 8;
		private int m_rightGap         = 8;
		private int m_bottomBorder     = 8;
		private int m_leftDividerGap   = 8;
		private int m_rightDividerGap  = 8;

		// Required designer variable.
		private System.Windows.Forms.PictureBox u_verticalDivider;
		private System.ComponentModel.Container components = null;

		public VerticalColumnFlowLayout()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void  Dispose(bool disposing)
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.u_verticalDivider = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// u_verticalDivider
			// 
			this.u_verticalDivider.BackColor = System.Drawing.SystemColors.ControlText;
			this.u_verticalDivider.Location = new System.Drawing.Point(232, 16);
			this.u_verticalDivider.Name = "u_verticalDivider";
			this.u_verticalDivider.Size = new System.Drawing.Size(1, 216);
			this.u_verticalDivider.TabIndex = 0;
			this.u_verticalDivider.TabStop = false;
			// 
			// VerticalColumnFlowLayout
			// 
			this.Controls.Add(this.u_verticalDivider);
			this.Name = "VerticalColumnFlowLayout";
			this.Size = new System.Drawing.Size(464, 248);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
