/*
 * A grid cell control that holds one checkbox, centers it in the cell on every layout, and draws a
 * padded focus outline around it while it has focus. The properties pass straight through to the
 * inner checkbox. A Click on the checkbox sets a dirty flag that stays set, and CheckBoxGrid reads
 * that flag through isDirty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Forms.PerfmonMetric.CheckBoxGridControl
{
	/// <summary>
	/// Summary description for CheckBoxCell.
	/// </summary>
	public class CheckBoxCell : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The single inner checkbox; Checked, CheckState and ThreeState all read and write it
		/// directly.
		/// </summary>
		private System.Windows.Forms.CheckBox u_checkBox;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public CheckBoxCell()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// These handlers toggle m_showFocus, which OnPaint uses to decide whether to draw the
			// focus outline.
			u_checkBox.GotFocus += new EventHandler(u_checkBox_GotFocus);
			u_checkBox.LostFocus += new EventHandler(u_checkBox_LostFocus);

			// Double buffering avoids flicker when the focus area is repainted.
			DoubleBuffered = true;
		}

		/// <summary>
		/// Only the checkbox's Click event, through makeDirty, sets this flag, so Checked or
		/// CheckState changed from code leave it false. Nothing here ever resets it.
		/// </summary>
		public bool isDirty
		{
			get
			{
				return m_isDirty;
			}
		}

		public CheckBox CheckBox
		{
			get
			{
				return u_checkBox;
			}
		}

		public bool ThreeState
		{
			get
			{
				return u_checkBox.ThreeState;
			}
			set
			{
				u_checkBox.ThreeState = value;
			}
		}

		public CheckState CheckState
		{
			get
			{
				return u_checkBox.CheckState;
			}
			set
			{
				u_checkBox.CheckState = value;
			}
		}

		public bool Checked
		{
			get
			{
				return u_checkBox.Checked;
			}
			set
			{
				u_checkBox.Checked = value; 
			}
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
			this.u_checkBox = new System.Windows.Forms.CheckBox();
			this.u_checkBox.Click += new System.EventHandler(this.makeDirty);
			this.SuspendLayout();
			// 
			// checkBox
			// 
			this.u_checkBox.BackColor = System.Drawing.SystemColors.Window;
			this.u_checkBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.u_checkBox.Location = new System.Drawing.Point(72, 56);
			this.u_checkBox.Name = "u_checkBox";
			this.u_checkBox.Size = new System.Drawing.Size(11, 11);
			this.u_checkBox.TabIndex = 0;
			// 
			// CheckBoxCell
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.u_checkBox);
			this.Name = "CheckBoxCell";
			this.Size = new System.Drawing.Size(152, 144);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Wired to the checkbox Click in InitializeComponent. Once the flag is true, it stays true
		/// for the life of the cell.
		/// </summary>
		public void makeDirty(object sender, System.EventArgs e)
		{
			if (! m_isDirty) // we only want to make them dirty if they're not dirty
			{
				m_isDirty = true;
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			int centerX, centerY;
			// Example: a 95x20 cell with the 11x11 checkbox gives x = (95-11)/2 = 42 and y =
			// (20-11)/2 = 4.5, which is truncated to 4.
			centerX = (int) ((double)(ClientRectangle.Width - u_checkBox.Width) / 2.0);
			centerY = (int) ((double)(ClientRectangle.Height - u_checkBox.Height) / 2.0);
			u_checkBox.Location = new Point(centerX, centerY);

			// The outline is padded by 3 px on each side, so the checkbox above at (42,4) gets a
			// 17x17 rectangle at (39,1).
			m_focusRectangle = new Rectangle(u_checkBox.Bounds.Left - 3, u_checkBox.Bounds.Top - 3, 
					u_checkBox.Bounds.Width + 6, u_checkBox.Bounds.Height + 6);		
		}

		bool m_showFocus = false, m_isDirty = false;
		Rectangle m_focusRectangle = Rectangle.Empty;

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Subtracting 1 keeps the right and bottom edges of the outline inside the client
			// area.
			Rectangle border = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
			e.Graphics.DrawRectangle(SystemPens.Control, border);

			// Filling the padded area on every paint covers an outline left from earlier focus, so
			// it disappears once m_showFocus is false.
			e.Graphics.FillRectangle(SystemBrushes.Control, m_focusRectangle);
			
			if (m_showFocus)
			{
				ControlPaint.DrawFocusRectangle(e.Graphics, m_focusRectangle, ForeColor, BackColor);
			}
		}

		private void u_checkBox_GotFocus(object sender, EventArgs e)
		{
			m_showFocus = true;
			// Only the focus area is invalidated, so only that region repaints.
			Invalidate(m_focusRectangle);
		}

		private void u_checkBox_LostFocus(object sender, EventArgs e)
		{
			m_showFocus = false;
			Invalidate(m_focusRectangle);
		}
	}
}
