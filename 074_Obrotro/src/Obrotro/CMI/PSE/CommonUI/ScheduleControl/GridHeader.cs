/*
 * Base class for the grid's row and column headers. A header is a disabled grid element that can
 * be linked to neighbouring headers and selects its cells through the FirstCell/GetNextCell hooks.
 * It paints itself as a bordered caption whose colours follow focus. The base hooks return null,
 * so a plain header has no cells; the row and column subclasses override them to walk their own
 * cell chains.
 */
namespace Obrotro.CMI.PSE.CommonUI.ScheduleControl {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Threading;
    public class GridHeader : GridElement {
		private GridHeader previousHeader = null;
		private GridHeader nextHeader = null;

		public GridHeader() {
			this.Enabled = false;
		}

		public GridHeader(string name) : base(name) {
			this.Enabled = false;
		}

		public GridHeader PreviousHeader {
			get {return this.previousHeader;}
			set {this.previousHeader = value;}
		}
		
		public GridHeader NextHeader {
			get {return this.nextHeader;}
			set {this.nextHeader = value;}
		}

		public void SelectAllCells(bool selectState) {
			for(Cell cell = this.FirstCell; cell != null; cell = this.GetNextCell(cell)) {
				// DoSelectionChange is called, with SelectionSource.Other, only for cells whose
				// Selected differs from selectState; a header with no cells skips the loop.
				if (cell.Selected != selectState)
					cell.DoSelectionChange(SelectionSource.Other);
			}
		}

		public virtual Cell FirstCell {
			get {return null;}
		}

		public virtual Cell LastCell {
			get {return null;}
		}

		public virtual Cell GetNextCell(Cell cell) {
			return null;
		}

		public virtual Cell GetPreviousCell(Cell cell) {
			return null;
		}

		protected override void OnLostFocus(EventArgs e) {
			// Repainting is needed on focus changes because OnPaint chooses its colours from
			// Focused.
			Refresh();
			base.OnLostFocus(e);
		}

		protected override void OnGotFocus(EventArgs e) {
			Refresh();
			base.OnGotFocus (e);
		}

		protected override void OnPaint(PaintEventArgs e) {
			Brush fillBrush;
			Brush textBrush;
			Pen   linePen;

			if (Focused) {
				fillBrush = SystemBrushes.Window;
				textBrush = SystemBrushes.ControlText;
				linePen   = SystemPens.WindowText;
			} else {
				fillBrush = SystemBrushes.Control;
				textBrush = SystemBrushes.ControlText;
				linePen   = SystemPens.ControlDark;
			}

			e.Graphics.FillRectangle(fillBrush, 0, 0, Width, Height);
			// Checked once, on the first paint of any header, and cached in the static field; in a
			// Korean UI culture the text is drawn 2 pixels lower.
			if (!s_koreanLocaleDetected.HasValue)
				s_koreanLocaleDetected = ( Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper()=="KO" );
			if( s_koreanLocaleDetected.Value )
				e.Graphics.DrawString(Text, Font, textBrush, 0, 2);
			else
				e.Graphics.DrawString(Text, Font, textBrush, 0, 0);
			
			// Width - 1 and Height - 1 keep the right and bottom border lines inside the control.
			e.Graphics.DrawRectangle(linePen, 0, 0, Width - 1, Height - 1);
	
			base.OnPaint(e);
		}

		/// <summary>
		/// These internal wrappers let other code in the assembly feed mouse events into the
		/// protected handlers.
		/// </summary>
		internal void DoOnMouseDown(MouseEventArgs e) {
			this.OnMouseDown(e);
		}

		internal void DoOnMouseMove(MouseEventArgs e) {
			this.OnMouseMove(e);
		}

		internal void DoOnMouseUp(MouseEventArgs e) {
			this.OnMouseUp(e);
		}

		internal void DoOnMouseClick(MouseEventArgs e) {
			this.OnMouseClick(e);
		}

		internal void SetPreviousHeader(GridHeader header) {
			previousHeader = header;
		}

		internal void SetNextHeader(GridHeader header) {
			nextHeader = header;
		}

		static bool? s_koreanLocaleDetected = null;
	}
}
