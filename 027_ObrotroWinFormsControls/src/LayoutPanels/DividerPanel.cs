using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.LayoutPanels
{
	/// <summary>
	/// Lays out the child controls in two columns. The controls are sorted by their
	/// vertical position and paired row by row into a left and a right column.
	/// </summary>
	public class DividerPanel : Panel
	{
		private double m_divisionPercentage = 0.5;
		private int m_edgePadding = 4;
		private int m_centerGap  =  4;

		/// <summary>
		/// Default Contructor
		/// </summary>
		public  DividerPanel() : base()
		{
			InitializeComponent();
		}

		public int CenterGap
		{
			set
			{
				m_centerGap = value;
				PerformLayout();
			}

			get
			{
				return m_centerGap;
			}
		}

		public int BorderGap
		{
			set
			{
				m_edgePadding = value;
				PerformLayout();
			}

			get
			{
				return m_edgePadding;
			}
		}

		/// <summary>
		/// Gets/Sets the fraction of the width that the left column takes. Default is 0.5
		/// </summary>
		public  double DividerLocationPercentage
		{
			set
			{
				m_divisionPercentage = value;
				PerformLayout();
			}

			get
			{
				return m_divisionPercentage;
			}
		}

		/// <summary>
		/// Every added child triggers a full relayout.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded (e);

			PerformLayout();
		}
	
		/// <summary>
		/// Implements OnLayout(), and calls LayoutControls() to do the dirty work.
		/// </summary>
		/// <param name="levent">Not used</param>
		protected  override void OnLayout(LayoutEventArgs levent)
		{
			// The base is not called, so children's Dock and Anchor settings are not applied;
			// positions come only from LayoutControls.
			LayoutControls();
		}

		protected virtual void LayoutControls()
		{
			SuspendLayout();

			// Put all the controls into the sorted ArrayList, which
			// is sorted by y location
			System.Collections.ArrayList sorted = new System.Collections.ArrayList();
			foreach (Control c in Controls)
			{
				sorted.Add(new CmpControl(c));
			}
			// Rows are formed by current Y order. Controls with equal Y may come out in either
			// order because the sort is unstable.
			sorted.Sort();

			// Width 488, fraction 0.5, padding 4 and gap 4 give left 244, inner 238 and right 238.
			// The left column spans 4 to 242 and the right 246 to 484, leaving 4 pixels at each
			// edge.
			int colwidthLeft = (int) (this.ClientRectangle.Width * m_divisionPercentage);
			int colwidthLeftInner = colwidthLeft - m_edgePadding - (int)(m_centerGap/2);
			int colwidthRight= this.ClientRectangle.Width - 2*m_edgePadding - m_centerGap - colwidthLeftInner;

			int xLeftCol = m_edgePadding;
			int xRightCol = colwidthLeft+((int)(m_centerGap/2));

			int y = 0;

			// Consecutive pairs form rows; with an odd count the last control stands alone in the
			// left column.
			for (int i=0; i < sorted.Count; i= i+2)
			{
				Control leftControl = ((CmpControl)(sorted[i])).ctrl;
				Control rightControl = null;

				// If there is a matching control in right column
				if (i+1 < sorted.Count)
				{
					rightControl = ((CmpControl)(sorted[i+1])).ctrl;
					// But if this misorders them i.e. row matching is off
					// because visibility of some components is false or they
					// are not the same height
					if (rightControl.Location.X < leftControl.Location.X)
					{
						Control tmp = leftControl;
						leftControl = rightControl;
						rightControl = tmp;
					}
				}

				// Now that they are ordered correctly just layout the controls accordingly
				y = leftControl.Location.Y;
				leftControl.Location = new Point(xLeftCol, y);
				leftControl.Size = new Size(colwidthLeftInner, leftControl.Height);
				
				if (rightControl != null)
				{
					y =rightControl.Location.Y;
					rightControl.Location = new Point(xRightCol, y);
					rightControl.Size = new Size(colwidthRight, rightControl.Height);
				}
			}

			ResumeLayout(true);
			Invalidate();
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

		private System.ComponentModel.Container components = null;

		private class CmpControl : IComparable
		{
			public Control ctrl = null;

			public CmpControl(Control ctrl)
			{
				this.ctrl = ctrl;
			}

			public int CompareTo(object other)
			{
				// Sorting by Y difference; on-screen coordinates are small enough for the
				// subtraction not to overflow.
				return ctrl.Location.Y - ((CmpControl)other).ctrl.Location.Y;
			}
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// columnPanel
			// 
			this.Size = new System.Drawing.Size(488, 144);
		}

		#endregion
	}
}
