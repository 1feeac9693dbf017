/*
 * A labelled grid of CheckBoxCell controls, with Header controls for the columns, Label controls
 * for the rows and a title label above, all framed by a sunken 3D border. SetHeaders builds the
 * headers and one cell per row/column pair, kept as an ArrayList of per-row ArrayLists. The lookup
 * methods find a cell by matching the header texts. OnLayout measures the header text, places
 * headers, row labels and cells so that neighbours overlap by one pixel, and computes the border
 * rectangle that OnPaint draws. The size setters re-run layout, and isDirty reports whether any
 * cell has been clicked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Forms.PerfmonMetric.CheckBoxGridControl
{
	/// <summary>
	/// Summary description for CheckBoxGrid.
	/// </summary>
	public class CheckBoxGrid : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label u_HeaderTitle;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Default sizes in pixels. AdjustHeaderSizes can only raise the header height and the row
		/// header width above these defaults.
		/// </summary>
		private int m_cellWidth = 95;
		private int m_cellHeight = 20;
		private int m_headerHeight = 20;
		private int m_rowHeaderWidth = 40;

		/// <summary>
		/// Recomputed in OnLayout as the span from the row header column to the right edge of the
		/// last header.
		/// </summary>
		private int m_borderWidth = 100; 
		/// <summary>
		/// Horizontal gap between the row header column and the first column of headers and cells.
		/// </summary>
		private const int c_borderWidth = 3;
		/// <summary>
		/// m_borderX, m_borderY and m_borderHeight, together with m_borderWidth, give the rectangle
		/// that OnPaint draws; OnLayout sets them.
		/// </summary>
		private int m_borderX;
		private int m_borderY;
		private int m_borderHeight;
		private const int c_borderHeight = 2;

		private const int c_headerPadding = 7;

		private Header[] m_headers;
		private Label[] m_rowHeaders;
		/// <summary>
		/// Holds one ArrayList per row, each containing that row's CheckBoxCell objects in column
		/// order.
		/// </summary>
		private ArrayList m_cellRows = new ArrayList();

		/// <summary>
		/// Comma-separated column widths in pixels, such as "80,60", taken in column order. When
		/// this is null, every column gets m_cellWidth.
		/// </summary>
		private string m_widths;

		/// <summary>
		/// Caches a true result from isDirty, so later reads skip the scan.
		/// </summary>
		private bool m_isDirty;

		public CheckBoxGrid()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Each checkbox's AccessibleName joins the row and column text, so row "A" and column "B"
		/// give "A - B".
		/// </summary>
		public void SetHeaders(string[] colHeaders, string[] rowHeaders)
		{
			m_headers = new Header[colHeaders.Length];
			for (int i = 0; i < colHeaders.Length; i++)
			{
				m_headers[i] = new Header(colHeaders[i]);
			}

			m_rowHeaders = new Label[rowHeaders.Length];
			for (int i = 0; i < rowHeaders.Length; i++)
			{
				m_rowHeaders[i] = new Label();
				m_rowHeaders[i].TextAlign = ContentAlignment.MiddleLeft;
				m_rowHeaders[i].Text = rowHeaders[i];
			}

			// Layout is suspended while the controls are added and then resumed with a layout
			// pass, so OnLayout sees every control at once.
			SuspendLayout();
			for (int row = 0; row < m_rowHeaders.Length; row++)
			{
				m_cellRows.Add(new ArrayList());
				for (int col = 0; col < m_headers.Length; col++)
				{
					CheckBoxCell newCell = new CheckBoxCell();
					((ArrayList) m_cellRows[row]).Add(newCell);
					newCell.CheckBox.AccessibleName = m_rowHeaders[row].Text + " - " + m_headers[col].Text;
					Controls.Add(newCell);
				}
			}
			Controls.AddRange(m_headers);
			Controls.AddRange(m_rowHeaders);
			ResumeLayout(true);

			// In the designer, the control is repainted at once so the new headers show.
			if (DesignMode)
			{
				this.Refresh();
			}
		}

		public bool IsChecked(string row, string col)
		{
			CheckBoxCell cell = GetCell(row, col);
			return cell.Checked;
		}

		public CheckState GetCheckState(string row, string col)
		{
			CheckBoxCell cell = GetCell(row, col);
			return cell.CheckState;
		}

		/// <summary>
		/// An unknown row or column name makes this call do nothing, because GetCell returns null.
		/// </summary>
		public void SetCheckedState(string row, string col, CheckState checkedState)
		{
			CheckBoxCell cell = GetCell(row, col);
			if (cell != null)
			{
				cell.CheckState = checkedState;
			}
		}

		public CheckBox GetCheckBox(string row, string col)
		{
			return GetCell(row, col).CheckBox;
		}

		/// <summary>
		/// Does a linear search by exact text, where the first match wins when names repeat.
		/// Returns null when either name is not found.
		/// </summary>
		private CheckBoxCell GetCell(string row, string col)
		{
			int colIndex = -1;
			int rowIndex = -1;

			int i = 0;
			foreach (Header header in m_headers)
			{
				if (header.Text == col)
				{
					colIndex = i;
					break;
				}
				i++;
			}

			i = 0;
			foreach (Label rowHeader in m_rowHeaders)
			{
				if (rowHeader.Text == row)
				{
					rowIndex = i;
					break;
				}
				i++;
			}

			if ((colIndex != -1) && (rowIndex != -1))
			{
				return (CheckBoxCell) ((ArrayList)m_cellRows[rowIndex])[colIndex];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The header height comes from measuring all the column texts joined into one string, plus
		/// 7 px of padding. The row header width is the widest row label plus 7, so a label 50 px
		/// wide raises the width from 40 to 57. Both values only grow.
		/// </summary>
		private void AdjustHeaderSizes()
		{
			StringBuilder maxString = new StringBuilder();
			Graphics graphics = CreateGraphics();

			foreach (Header header in m_headers)
			{
				maxString.Append(header.Text);
			}

			int g = graphics.MeasureString(maxString.ToString(), Font).ToSize().Height + c_headerPadding;
			// For these two UI culture LCIDs, the header height gets 3 extra pixels.
			if (System.Globalization.CultureInfo.CurrentUICulture.LCID == 0x12 || System.Globalization.CultureInfo.CurrentUICulture.LCID == 0x412)
			{
				g += 3;
			}
			if (g > m_headerHeight)
			{
				m_headerHeight = g;
			}

			int rowHeaderWidth;
			foreach (Label rowHeader in m_rowHeaders)
			{
				rowHeaderWidth = graphics.MeasureString(rowHeader.Text, Font).ToSize().Width + c_headerPadding;
				if (rowHeaderWidth > m_rowHeaderWidth)
				{
					m_rowHeaderWidth = rowHeaderWidth;
				}
			}
		}

		/// <summary>
		/// Scans the cells in row order and stops at the first dirty one; a true result is cached
		/// in m_isDirty.
		/// </summary>
		public bool isDirty
		{
			get
			{
				if (m_isDirty) return m_isDirty;
				foreach (ArrayList row in m_cellRows)
				{
					foreach (CheckBoxCell cell in row)
					{
						if (cell.isDirty)
						{
							m_isDirty = true;
							return true;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Each of these setters calls PerformLayout, so the new size takes effect right away.
		/// </summary>
		public int RowHeaderWidth
		{
			get { return m_rowHeaderWidth; }
			set
			{
				m_rowHeaderWidth = value;
				PerformLayout();
			}
		}

		public int CellWidth
		{
			get { return m_cellWidth; }
			set
			{
				m_cellWidth = value;
				PerformLayout();
			}
		}

		public int CellHeight
		{
			get { return m_cellHeight; }
			set
			{
				m_cellHeight = value;
				PerformLayout();
			}
		}

		public int HeaderHeight
		{
			get { return m_headerHeight; }
			set
			{
				m_headerHeight = value;
				PerformLayout();
			}
		}

		public string Widths
		{
			get { return m_widths; }
			set
			{
				m_widths = value;
				PerformLayout();
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);

			// Before SetHeaders has run there is nothing to lay out.
			if (m_headers == null) return;
			int left, top;

			// initialize our border
			left = c_borderWidth + m_rowHeaderWidth;
			top = c_borderHeight + u_HeaderTitle.Height;
			
			// The border starts 1 px to the right of the row header column, with its top at the
			// title's bottom edge.
			m_borderX = (m_rowHeaderWidth) + 1;
			m_borderY = u_HeaderTitle.Height;

			int[] widths = new int[m_headers.Length];
			int i = 0;
			if (m_widths != null)
			{
				string[] allWidths = m_widths.Split(',');
				foreach (string thisWidth in allWidths)
				{
					widths[i++] = int.Parse(thisWidth);
				}
			}
			else
			{
				for (int j = 0; j < widths.Length; j++)
				{
					widths[j] = m_cellWidth;
				}
			}

			// adjust and layout header heights
			AdjustHeaderSizes();

			i = 0;
			int currWidth;
			foreach (Header header in m_headers)
			{
				currWidth = widths[i++];
				header.Size = new Size(currWidth, m_headerHeight);
				header.Location = new Point(left, top);
				// Each step is width minus 1 so neighbouring headers share an edge pixel. With the
				// defaults, left starts at 3+40 = 43, so two 95 px headers sit at 43 and 137.
				left += currWidth - 1;

				// adjust our border
				m_borderWidth = header.Location.X + header.Width - m_rowHeaderWidth;
			}

			// center header title
			int centerX = (m_borderWidth - u_HeaderTitle.Width)/2 + m_borderX;
			// With the two headers above, m_borderWidth is 137+95-40 = 192, so the 185 px title is
			// centred at (192-185)/2 + 41 = 44.
			u_HeaderTitle.Location = new Point(centerX, 0);

			// layout row header grid
			left = 0;
			// Row labels and cells both start directly below the header strip.
			top = m_headers[0].Location.Y + m_headers[0].Height;

			foreach (Label rowHeader in m_rowHeaders)
			{
				if (rowHeader != null)
				{
					rowHeader.Size = new Size(m_rowHeaderWidth, m_cellHeight);
					rowHeader.Location = new Point(left, top);
					top += m_cellHeight - 1;

					// After the last row, the border height reaches 2 px past that row's bottom,
					// measured from the title's bottom.
					m_borderHeight = rowHeader.Location.Y + rowHeader.Height + c_borderHeight - u_HeaderTitle.Height;
				}
			}

			// layout cell grid
			left = c_borderWidth + m_rowHeaderWidth;
			top = m_headers[0].Location.Y + m_headers[0].Height;

			foreach (ArrayList row in m_cellRows)
			{
				i = 0;
				foreach (CheckBoxCell cell in row)
				{
					int currCellWidth = widths[i++];
					cell.Size = new Size(currCellWidth, m_cellHeight);
					cell.Location = new Point(left, top);
					left += currCellWidth - 1;
				}
				// x resets at the start of each row, and rows step down by m_cellHeight-1 so that
				// their edges overlap like the columns do.
				left = c_borderWidth + m_rowHeaderWidth;
				top += m_cellHeight - 1;
			}
			
			// Refresh repaints so the border drawn in OnPaint matches the new geometry.
			Refresh();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Draws the sunken frame on the grid's own surface, using the rectangle that OnLayout
			// computed.
			ControlPaint.DrawBorder3D(e.Graphics, m_borderX, m_borderY, m_borderWidth, m_borderHeight, Border3DStyle.Sunken, Border3DSide.All);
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
			this.u_HeaderTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_HeaderTitle
			// 
			this.u_HeaderTitle.Location = new System.Drawing.Point(152, 88);
			this.u_HeaderTitle.Name = "u_HeaderTitle";
			this.u_HeaderTitle.Size = new System.Drawing.Size(185, 0);
			this.u_HeaderTitle.TabIndex = 0;
			this.u_HeaderTitle.Text = "Send alert on metric state transition:";
			// 
			// CheckBoxGrid
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.u_HeaderTitle);
			this.Name = "CheckBoxGrid";
			this.Size = new System.Drawing.Size(376, 320);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
