/*
 * Base for the grid's row and column headers: it paints the caption and border, redraws on focus
 * changes, and offers a cell walk built on FirstCell and GetNextCell. The base class returns null
 * for both, so subclasses override them. Headers are created disabled, and the internal DoOnMouse
 * methods let code in this assembly call the protected mouse handlers directly. The previous and
 * next header links are plain fields set from outside.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI
{
	public class GridHeader : GridElement
	{
		private GridHeader previousHeader;
		private GridHeader nextHeader;

		public GridHeader()
		{
			Enabled = false;
		}

		public GridHeader(string name)
			: base(name)
		{
			Enabled = false;
		}

		public GridHeader PreviousHeader
		{
			get { return previousHeader; }
			set { previousHeader = value; }
		}

		public GridHeader NextHeader
		{
			get { return nextHeader; }
			set { nextHeader = value; }
		}

		/// <summary>
		/// Walks from FirstCell through GetNextCell until null and calls DoSelectionChange only on
		/// cells whose Selected differs from selectState, so cells already in that state are left
		/// alone.
		/// </summary>
		public void SelectAllCells(bool selectState)
		{
			Cell cell = FirstCell;
			while (cell!=null)
			{
				if (cell != null)
				{
					if (cell.Selected != selectState)
					{
						cell.DoSelectionChange(SelectionSource.Other);
					}
					cell = GetNextCell(cell);
				}
			}
		}

		public virtual Cell FirstCell
		{
			get
			{
				return null;
			}
		}

		public virtual Cell LastCell
		{
			get
			{
				return null;
			}
		}

		public virtual Cell GetNextCell(Cell cell)
		{
			return null;
		}

		public virtual Cell GetPreviousCell(Cell cell)
		{
			return null;
		}

		/// <summary>
		/// Refreshing on focus loss and gain switches between the focused and unfocused colours
		/// chosen in OnPaint.
		/// </summary>
		protected override void OnLostFocus(System.EventArgs e)
		{
			Refresh();
			base.OnLostFocus(e);
		}

		protected override void OnGotFocus(System.EventArgs e)
		{
			Refresh();
			base.OnGotFocus(e);
		}

		static bool? s_koreanLocaleDetected;
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			Brush fillBrush;
			Brush textBrush;
			Pen borderPen;
			
			if (Focused)
			{
				fillBrush = SystemBrushes.Window;
				textBrush = SystemBrushes.ControlText;
				borderPen = SystemPens.WindowText;
			}
			else
			{
				fillBrush = SystemBrushes.Control;
				textBrush = SystemBrushes.ControlText;
				borderPen = SystemPens.ControlDark;
			}

			e.Graphics.FillRectangle(fillBrush, 0, 0, Width, Height);

            // The language check runs on the first paint only and is cached in a static field
            // shared by every header, so a later change of UI culture is not picked up.
            if (!s_koreanLocaleDetected.HasValue)
            {
                s_koreanLocaleDetected = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper() == "KO";
                DwTrace.WriteLine("Detected Korean locale offsetting font vertically by 2 pixels");
            }

            // Korean Language header titles are appearing slightly higthg their cells need it aligning downwards - See BZ 882532
            if (s_koreanLocaleDetected.Value)
            {
                e.Graphics.DrawString(Text, Font, textBrush, 0, 2); 
            }
            else
            {
                e.Graphics.DrawString(Text, Font, textBrush, 0, 0); 
            }

            // Width - 1 and Height - 1 keep the right and bottom border lines inside the client
            // area.
            e.Graphics.DrawRectangle(borderPen, 0, 0, Width - 1, Height - 1);
			base.OnPaint(e);
		}



		internal void DoOnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		internal void DoOnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseMove(e);
		}

		internal void DoOnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		internal void DoOnMouseClick(System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseClick(e);
		}

		internal void SetPreviousHeader(GridHeader header)
		{
			previousHeader = header;
		}

		internal void SetNextHeader(GridHeader header)
		{
			nextHeader = header;
		}
	}

}
