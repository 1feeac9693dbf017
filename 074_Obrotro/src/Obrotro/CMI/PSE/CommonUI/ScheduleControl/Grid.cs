/*
 * Implements a schedule grid in which column headers stand for days and row headers for hours,
 * with one Cell control created at each row and column crossing as headers are added. The header
 * collections build the cells and wire their events to the grid. Every selection path (a press on
 * a cell, a drag over cells or headers, a header click, Shift with an arrow) ends in
 * SelectRectangleOfCells, which keeps each cell's Selected flag, the hot rectangle indices and
 * SelectedCells in step and raises SelectionChanged. Space toggles the checked state of the
 * selected cells and raises ControlDirty. Static localized day and time strings, filled by the
 * first grid constructed, turn a rectangle into readable text.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.CommonUI.ScheduleControl
{
	/// <summary>
	/// This control class sets up a grid of cells going left to right and
	/// top to bottom.
	/// </summary>
	public class Grid : System.Windows.Forms.UserControl
	{
		#region Private Declarations

		/// <summary>
		/// Localized weekday names with Monday at index 0, looked up by column index when a
		/// selection is described. They are shared by all grids and filled once by the first
		/// constructor, so only column indices 0 to 6 can be described.
		/// </summary>
		private static string[] s_Days = new string[7];

		/// <summary>
		/// Backing delegates for the public SelectionChanged and ControlDirty events, raised from
		/// OnSelectionChanged and from the Space handling in ProcessCmdKey.
		/// </summary>
		private event System.EventHandler selectionChanged;
		private event System.EventHandler controlDirty;
		private int cellWidth;
		private int cellHeight;
		private int cellMargin;
		private GridElement lastActiveElement;

		// The following are for drag selection
		private Cell dragStartCell;
		/// <summary>
		/// Header on which a mouse press or header drag started; mouse moves and the release are
		/// forwarded to it until Grid_MouseUp clears it.
		/// </summary>
		private GridHeader dragStartHeader;

		private CellCollection cells;
		private GridRowHeaderCollection rows;
		private GridColumnHeaderCollection columns;
		/// <summary>
		/// Inclusive row and column bounds of the current rectangular selection. They start at the
		/// single cell 0,0 and are rewritten by every SelectRectangleOfCells call.
		/// </summary>
		private HotRectangleIndices hotIndices;
		/// <summary>
		/// Cells currently selected, kept in step with each Cell.Selected flag by
		/// SelectRectangleOfCells and the cell event handlers.
		/// </summary>
		private SelectedCellCollection selectedCells;

		// If shift key is down when cell mouse down event or navigation occurs, select
		// the cells between this cell and pivot cell
		private Cell shiftPivotCell;

		// Is the control editable
		private bool readOnly;

		#endregion

		#region Constructors

		public Grid()
		{
			// Start with a one-cell hot rectangle at row 0, column 0, which matches the cell
			// OnLoad selects.
			hotIndices = new HotRectangleIndices(this);
			hotIndices.FirstColumnIndex = 0;
			hotIndices.LastColumnIndex = 0;
			hotIndices.FirstRowIndex = 0;
			hotIndices.LastRowIndex = 0;

			//
			// Initialize child controls
			//
			cells = new CellCollection(this);
			// These collections must exist before any header is added, because header insertion
			// creates cells and adds them to the grid's Cells.
			selectedCells = new SelectedCellCollection(this);
			columns = new GridColumnHeaderCollection(this);
			rows = new GridRowHeaderCollection(this);

			// Hook up the mouse handlers
			this.MouseDown += new MouseEventHandler(Grid_MouseDown);
			this.MouseMove += new MouseEventHandler(Grid_MouseMove);
			this.MouseUp += new MouseEventHandler(Grid_MouseUp);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			// The strings are static, so only the first grid created loads them; a null first day
			// name marks them as not yet loaded.
			if (s_Days[0] == null)
			{
				s_Days[0] = ResString.Get(PSESubsystem.Core, "$Monday");
				s_Days[1] = ResString.Get(PSESubsystem.Core, "$Tuesday");
				s_Days[2] = ResString.Get(PSESubsystem.Core, "$Wednesday");
				s_Days[3] = ResString.Get(PSESubsystem.Core, "$Thursday");
				s_Days[4] = ResString.Get(PSESubsystem.Core, "$Friday");
				s_Days[5] = ResString.Get(PSESubsystem.Core, "$Saturday");
				s_Days[6] = ResString.Get(PSESubsystem.Core, "$Sunday");

				s_NoSelectionMesage = ResString.Get(PSESubsystem.Core, "$GridNoSelection");

				s_HoursFormatString = ResString.Get(PSESubsystem.Core, "$GridHours");
				s_DaysFormatString = ResString.Get(PSESubsystem.Core, "$GridDays");
				s_DaysHoursFormatString = ResString.Get(PSESubsystem.Core, "$GridDaysHours");
				s_MidnightString = ResString.Get(PSESubsystem.Core, "$GridMidNight");
			}
		}
		#endregion

		#region Public Members
		/// <summary>
		/// Raised after each rectangle selection and also after each removal or clear in
		/// SelectedCells, so one user action can raise it several times.
		/// </summary>
		public event System.EventHandler SelectionChanged
		{
			add { selectionChanged += value; }
			remove { selectionChanged -= value; }
		}

		/// <summary>
		/// Raised when Space changes the checked state of the selected cells.
		/// </summary>
		public event System.EventHandler ControlDirty
		{
			add { controlDirty += value; }
			remove { controlDirty -= value; }
		}

		public HotRectangleIndices HotIndices
		{
			get { return hotIndices; }
		}

		public CellCollection Cells
		{
			get { return cells; }
		}

		public SelectedCellCollection SelectedCells
		{
			get { return selectedCells; }
		}

		public GridColumnHeaderCollection Columns
		{
			get { return columns; }
		}

		public GridRowHeaderCollection Rows
		{
			get { return rows; }
		}

		/// <summary>
		/// Guards only the Space toggle; arrow keys and the mouse still change the selection.
		/// </summary>
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		#region Cell Selection Management

		/// <summary>
		/// Select a rectangle of cells on the Grid.  This method hides all the details of
		/// determining what cells are in the rectangle and which are not.
		/// </summary>
		/// <param name="firstCorner">Cell in the grid that we want to be the selection anchor</param>
		/// <param name="secondCorner">Cell in the grid that we want to be the selection anchor</param>
		public void SelectRectangleOfCells(Cell firstCorner, Cell secondCorner)
		{
			// Indexed by Cell.Index, so every cell's Index must be its position in Cells. Example:
			// corners at row 3 column 5 and row 1 column 2 give rows 1 to 3 and columns 2 to 5,
			// twelve flagged cells, and any cell outside them is deselected.
			bool[] selectedFlags = new bool[cells.Count];  // Tells us which cells should get selected when we're done
			// Copy the old bounds before they are overwritten so the old rectangle's edge cells
			// can still be repainted below.
			HotRectangleIndices oldIndices = (HotRectangleIndices)hotIndices.Clone();

			// Corners may come in any order; min and max turn them into inclusive bounds.
			hotIndices.FirstRowIndex = Math.Min(firstCorner.RowIndex, secondCorner.RowIndex);
			hotIndices.LastRowIndex = Math.Max(firstCorner.RowIndex, secondCorner.RowIndex);
			hotIndices.FirstColumnIndex = Math.Min(firstCorner.ColumnIndex, secondCorner.ColumnIndex);
			hotIndices.LastColumnIndex = Math.Max(firstCorner.ColumnIndex, secondCorner.ColumnIndex);

			// Select every cell between the first and second corner
			for (int row = HotIndices.FirstRowIndex; row <= HotIndices.LastRowIndex; row++)
			{
				for (int column = HotIndices.FirstColumnIndex; column <= HotIndices.LastColumnIndex; column++)
				{
					// A row header's Cells are indexed by column.
					Cell cell = Rows[row].Cells[column];
					selectedFlags[cell.Index] = true;
				}
			}

			// Loop through the Cells and select or unselect accordingly
			for (int i = 0; i < cells.Count; i++)
			{
				// Only cells whose state changes are touched, so unchanged cells raise no events;
				// each Remove also raises SelectionChanged.
				if (selectedFlags[i])
				{
					if (!cells[i].Selected)
					{
						cells[i].Selected = true;
						selectedCells.Add(cells[i]);
					}
				}
				else
				{
					if (cells[i].Selected)
					{
						cells[i].Selected = false;
						selectedCells.Remove(cells[i]);
					}
				}
			}

			// Make sure all the headers are refreshed
			for (int i = oldIndices.FirstRowIndex; i <= oldIndices.LastRowIndex; i++)
			{
				// Only the edge cells of the old rectangle, then of the new one, are repainted:
				// the first and last cell of each spanned row, and the top and bottom cell of each
				// spanned column.
				Rows[i].Cells[oldIndices.FirstColumnIndex].Refresh();
				Rows[i].Cells[oldIndices.LastColumnIndex].Refresh();
			}
			for (int i = oldIndices.FirstColumnIndex; i <= oldIndices.LastColumnIndex; i++)
			{
				Columns[i].Cells[oldIndices.FirstRowIndex].Refresh();
				Columns[i].Cells[oldIndices.LastRowIndex].Refresh();
			}

			for (int i = hotIndices.FirstRowIndex; i <= hotIndices.LastRowIndex; i++)
			{
				Rows[i].Cells[hotIndices.FirstColumnIndex].Refresh();
				Rows[i].Cells[hotIndices.LastColumnIndex].Refresh();
			}
			for (int i = hotIndices.FirstColumnIndex; i <= hotIndices.LastColumnIndex; i++)
			{
				Columns[i].Cells[hotIndices.FirstRowIndex].Refresh();
				Columns[i].Cells[hotIndices.LastRowIndex].Refresh();
			}
			// Raised once more after all changes, even when nothing changed.
			OnSelectionChanged(EventArgs.Empty);
		}

		public void ResetGrid()
		{
			// Requires at least one cell. Collapses the selection to the top-left cell, focuses it
			// and forgets the Shift pivot so the next Shift+arrow starts from the active cell.
			Cell corner = Cells[0];
			SelectRectangleOfCells(corner, corner);
			this.ActiveControl = corner;
			shiftPivotCell = null;
		}

		/// <summary>
		/// Gets a string describing the grid selection.  Will be in the format of:
		///
		///	Monday - Friday, 10:30am - 11:15am
		///
		/// </summary>
		/// <returns>String describing the grid selection</returns>
		public string GetSelectionString()
		{
			if (SelectedCells.Count == 0)
			{
				return s_NoSelectionMesage;
			}

			// Once anything is selected, the text describes the hot rectangle, not the individual
			// cells in SelectedCells.
			return GetSelectionString(HotIndices.FirstColumnIndex, HotIndices.FirstRowIndex, HotIndices.LastColumnIndex, HotIndices.LastRowIndex);
		}

		/// <summary>
		/// Gets a string describing the grid selection.  Will be in the format of:
		///
		///	Monday - Friday, 10:30am - 11:15am
		///
		/// </summary>
		/// <param name="cell"> Cell to use </param>
		/// <returns>String describing the grid selection</returns>
		public static string GetSelectionString(Cell cell)
		{
			if (cell == null)
			{
				return s_NoSelectionMesage;
			}

			// A single cell is described as a one-day, one-hour range.
			return GetSelectionString(cell.ColumnIndex, cell.RowIndex, cell.ColumnIndex, cell.RowIndex);
		}

		/// <summary>
		/// Turns inclusive column (day) and row (hour) indices into text; day indices must be 0 to
		/// 6 and hour indices 0 to 23.
		/// </summary>
		private static string GetSelectionString(int firstDayIndex, int firstHourIndex, int lastDayIndex, int lastHourIndex)
		{
			string daysString;
			// One day gives just its name; a span fills the days format with the first and last
			// day names.
			if (firstDayIndex == lastDayIndex)
			{
				daysString = s_Days[firstDayIndex];
			}
			else
			{
				daysString = String.Format(System.Globalization.CultureInfo.CurrentCulture, s_DaysFormatString, s_Days[firstDayIndex], s_Days[lastDayIndex]);
			}

			string hoursString;
			if (firstHourIndex == lastHourIndex)
			{
				// The end of the range is the hour after the last row, so row 9 alone gives 9:00
				// to 10:00 in the current short time format.
				DateTime archaic = new DateTime(1, 1, 1, firstHourIndex, 0, 0);
				// Hour 24 cannot be built as a DateTime, so a range ending on row 23 uses the
				// midnight string as its end.
				if (firstHourIndex == 23)
				{
					hoursString = String.Format(System.Globalization.CultureInfo.CurrentCulture, s_HoursFormatString, archaic.ToShortTimeString(), s_MidnightString);
				}
				else
				{
					DateTime dummy = new DateTime(1, 1, 1, firstHourIndex + 1, 0, 0);
					hoursString = String.Format(System.Globalization.CultureInfo.CurrentCulture, s_HoursFormatString, archaic.ToShortTimeString(), dummy.ToShortTimeString());
				}
			}
			else
			{
				// Example: rows 9 to 10 give a start of 9:00 and an end of 11:00, one hour after
				// the last row.
				DateTime archaic = new DateTime(1, 1, 1, firstHourIndex, 0, 0);
				if (lastHourIndex == 23)
				{
					hoursString = String.Format(System.Globalization.CultureInfo.CurrentCulture, s_HoursFormatString, archaic.ToShortTimeString(), s_MidnightString);
				}
				else
				{
					DateTime dummy = new DateTime(1, 1, 1, lastHourIndex + 1, 0, 0);
					hoursString = String.Format(System.Globalization.CultureInfo.CurrentCulture, s_HoursFormatString, archaic.ToShortTimeString(), dummy.ToShortTimeString());
				}
			}

			// The day part and the hour part are joined through the localized days-and-hours
			// format.
			return String.Format(System.Globalization.CultureInfo.CurrentCulture, s_DaysHoursFormatString, daysString, hoursString);
		}

		/// <summary>
		/// Localized message and format strings, loaded together with the day names by the first
		/// constructor.
		/// </summary>
		private static string s_NoSelectionMesage;
		private static string s_HoursFormatString;
		private static string s_DaysFormatString;
		private static string s_DaysHoursFormatString;
		private static string s_MidnightString;

		/// <summary>
		/// Gives the cell an accessible name made of its one-cell description plus its checked
		/// state, only while a screen reader is on; it is refreshed when Space toggles the cell and
		/// for every cell on load.
		/// </summary>
		public static void SetScreenReaderAssistText(Cell cell)
		{
			if (null != cell && Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn)
			{
				cell.AccessibleName = GetSelectionString(cell) + (cell.Checked ? " enabled" : " disabled");
			}
		}
		#endregion
		#endregion
		#region Internal Members
		internal GridElement LastActiveElement
		{
			get { return lastActiveElement; }
			set { lastActiveElement = value; }
		}

		protected int CellWidth
		{
			get { return cellWidth; }
			set { cellWidth = value; }
		}

		protected int CellHeight
		{
			get { return cellHeight; }
			set { cellHeight = value; }
		}

		protected int CellMargin
		{
			get { return cellMargin; }
			set { cellMargin = value; }
		}

		/// <summary>
		/// Width counts one cell slot for the row header strip plus one per column and a margin per
		/// column. Example: 7 columns, width 20, margin 2 give 20 * 8 + 7 * 2 = 174, the right edge
		/// of the last column header.
		/// </summary>
		protected void UpdateGridBounds()
		{
			this.Bounds = new Rectangle(this.Location,
				new Size(cellWidth * (columns.Count + 1) + columns.Count * cellMargin,
				         cellHeight * (rows.Count + 1) + rows.Count * cellMargin));
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			if (selectionChanged != null)
			{
				selectionChanged(this, e);
			}
		}


		#endregion

		#region Protected Members
		protected override void OnLoad(EventArgs e)
		{
			// Selects the first cell directly, matching the initial hot rectangle at 0,0, rather
			// than through SelectRectangleOfCells; a grid with no cells starts with nothing
			// selected.
			if (Cells.Count != 0)
			{
				Cell corner = Cells[0];
				this.ActiveControl = corner;
				corner.Selected = true;
				selectedCells.Add(corner);
				OnSelectionChanged(EventArgs.Empty);
			}

			base.OnLoad (e);
			// Runs after base.OnLoad so every cell gets its accessible name.
			if (Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn)
			{
				foreach (Cell cell in cells)
				{
					SetScreenReaderAssistText(cell);
				}
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			#region Handle Arrow Keys

			// A bare Shift press arrives as ShiftKey with the Shift modifier; it is excluded so
			// pressing Shift alone is not tested as an arrow.
			if (keyData != (Keys.ShiftKey | Keys.Shift))
			{
				// Plain arrows move focus; Shift with an arrow grows or shrinks the selection
				// around the pivot. Each handler returns true, so the arrow key is consumed here.
				if (InputHelper.IncludesRight(keyData))
				{
					if (!InputHelper.IncludesShift(keyData))
					{
						return NavigateRight();
					}
					else
					{
						return SelectRight();
					}
				}
				if (InputHelper.IncludesUp(keyData))
				{
					if (!InputHelper.IncludesShift(keyData))
					{
						return NavigateUp();
					}
					else
					{
						return SelectUp();
					}
				}
				if (InputHelper.IncludesDown(keyData))
				{
					if (!InputHelper.IncludesShift(keyData))
					{
						return NavigateDown();
					}
					else
					{
						return SelectDown();
					}
				}
				if (InputHelper.IncludesLeft(keyData))
				{
					if (!InputHelper.IncludesShift(keyData))
					{
						return NavigateLeft();
					}
					else
					{
						return SelectLeft();
					}
				}
			}
			#endregion

			#region Handle Space

			// Space needs a writable grid and a selection. If every selected cell is checked they
			// are all unchecked; otherwise all are checked. Example: three selected cells with two
			// checked all become checked.
			if (!readOnly && keyData == (Keys.Space) && selectedCells.Count > 0)
			{
				bool Check = true;
				foreach (Cell cell in selectedCells)
				{
					if (!cell.Checked)
						Check = false;
				}

				foreach (Cell cell in selectedCells)
				{
					cell.Checked = !Check;
					SetScreenReaderAssistText(cell);
				}

				if (controlDirty != null)
				{
					controlDirty(this, new EventArgs());
				}
			}

			#endregion
			// Space still falls through to the base handling after the toggle.
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

		#region Private Members

		/// <summary>
		/// Moves focus one column right unless already in the last column. The tab stop passes from
		/// the current cell to the new one, and the new cell becomes the Shift pivot.
		/// </summary>
		private bool NavigateRight()
		{
			if (this.ActiveControl is Cell)
			{
				Cell current = (Cell)this.ActiveControl;
				if (current.ColumnIndex != columns.Count - 1)
				{
					current.NextRowSibling.SetFocus();
					current.NextRowSibling.TabStop = true;
					current.TabStop = false;
					shiftPivotCell = current.NextRowSibling;
				}
			}

			return true;
		}

		/// <summary>
		/// Same as NavigateRight, toward column 0.
		/// </summary>
		private bool NavigateLeft()
		{
			if (this.ActiveControl is Cell)
			{
				Cell current = (Cell)this.ActiveControl;
				if (current.ColumnIndex != 0)
				{
					current.PreviousRowSibling.SetFocus();
					current.PreviousRowSibling.TabStop = true;
					current.TabStop = false;
					shiftPivotCell = current.PreviousRowSibling;
				}
			}
			return true;
		}

		/// <summary>
		/// Moves down one row through the cell's next sibling in its column, stopping at the last
		/// row.
		/// </summary>
		private bool NavigateDown()
		{
			if (this.ActiveControl is Cell)
			{
				Cell current = (Cell)this.ActiveControl;
				if (current.RowIndex != rows.Count - 1)
				{
					current.NextColumnSibling.SetFocus();
					current.NextColumnSibling.TabStop = true;
					current.TabStop = false;
					shiftPivotCell = current.NextColumnSibling;
				}
			}
			return true;
		}

		private bool NavigateUp()
		{
			if (this.ActiveControl is Cell)
			{
				Cell current = (Cell)this.ActiveControl;
				if (current.RowIndex != 0)
				{
					current.PreviousColumnSibling.SetFocus();
					current.PreviousColumnSibling.TabStop = true;
					current.TabStop = false;
					shiftPivotCell = current.PreviousColumnSibling;
				}
			}
			return true;
		}

		/// <summary>
		/// Uses the pivot, or the active cell when none is set. Moving left applies when the left
		/// edge is not at column 0, or when the rectangle spans several columns and the pivot sits
		/// at column 0, so only shrinking is possible. With the pivot on the right edge the left
		/// edge moves left; otherwise the right edge moves left. Example: columns 2 to 4 with the
		/// pivot at 4 become 1 to 4; with the pivot at 2 they become 2 to 3.
		/// </summary>
		private bool SelectLeft()
		{
			if (shiftPivotCell == null)
			{
				shiftPivotCell = this.ActiveControl as Cell;
			}

			if (hotIndices.FirstColumnIndex != 0 ||
				(hotIndices.FirstColumnIndex != hotIndices.LastColumnIndex && shiftPivotCell.ColumnIndex == 0))
			{
				if (hotIndices.LastColumnIndex == shiftPivotCell.ColumnIndex)
				{
					SelectRectangleOfCells(hotIndices.TopRightCell, hotIndices.BottomLeftCell.PreviousRowSibling);
				}
				else
				{
					SelectRectangleOfCells(hotIndices.TopLeftCell, hotIndices.BottomRightCell.PreviousRowSibling);
				}
			}

			return true;
		}

		/// <summary>
		/// Same scheme as SelectLeft: with the pivot on the left edge the right edge grows right,
		/// otherwise the left edge shrinks toward the pivot; at the last column only shrinking
		/// applies.
		/// </summary>
		private bool SelectRight()
		{
			if (shiftPivotCell == null)
			{
				shiftPivotCell = this.ActiveControl as Cell;
			}

			if (hotIndices.LastColumnIndex != columns.Count - 1 ||
				(hotIndices.FirstColumnIndex != hotIndices.LastColumnIndex && shiftPivotCell.ColumnIndex == columns.Count - 1))
			{
				if (hotIndices.FirstColumnIndex == shiftPivotCell.ColumnIndex)
				{
					SelectRectangleOfCells(hotIndices.TopLeftCell, hotIndices.BottomRightCell.NextRowSibling);
				}
				else
				{
					SelectRectangleOfCells(hotIndices.TopRightCell, hotIndices.BottomLeftCell.NextRowSibling);
				}
			}

			return true;
		}

		/// <summary>
		/// With the pivot on the top row the bottom edge moves down; otherwise the top edge moves
		/// down toward the pivot. Example: rows 5 to 7 with the pivot at 7 become rows 6 to 7.
		/// </summary>
		private bool SelectDown()
		{
			if (shiftPivotCell == null)
			{
				shiftPivotCell = this.ActiveControl as Cell;
			}

			if (hotIndices.LastRowIndex != rows.Count - 1 ||
				(hotIndices.FirstRowIndex != hotIndices.LastRowIndex && shiftPivotCell.RowIndex == rows.Count - 1))
			{
				if (hotIndices.FirstRowIndex == shiftPivotCell.RowIndex)
				{
					SelectRectangleOfCells(hotIndices.TopRightCell, hotIndices.BottomLeftCell.NextColumnSibling);
				}
				else
				{
					SelectRectangleOfCells(hotIndices.BottomRightCell, hotIndices.TopLeftCell.NextColumnSibling);
				}
			}

			return true;
		}

		/// <summary>
		/// With the pivot on the bottom row the top edge moves up; otherwise the bottom edge moves
		/// up toward the pivot.
		/// </summary>
		private bool SelectUp()
		{
			if (shiftPivotCell == null)
			{
				shiftPivotCell = this.ActiveControl as Cell;
			}

			if (hotIndices.FirstRowIndex != 0 ||
				(hotIndices.FirstRowIndex != hotIndices.LastRowIndex && shiftPivotCell.RowIndex == 0))
			{


				if (hotIndices.LastRowIndex == shiftPivotCell.RowIndex)
				{
					SelectRectangleOfCells(hotIndices.BottomRightCell, hotIndices.TopLeftCell.PreviousColumnSibling);
				}
				else
				{
					SelectRectangleOfCells(hotIndices.TopRightCell, hotIndices.BottomLeftCell.PreviousColumnSibling);
				}
			}

			return true;
		}

		/// <summary>
		/// Column headers sit in the top strip, shifted one slot right to leave room for the row
		/// headers. Example: width 20, margin 2, index 0 gives x = 22; index 3 gives x = 88.
		/// </summary>
		private Rectangle CalculateColumnBounds(int columnIndex)
		{
			int indexerPortion = cellWidth + cellMargin;
			int offset = (columnIndex + 1) * indexerPortion;

			int x = offset;
			int y = 0;
			int width = cellWidth;
			int height = cellHeight;

			return new Rectangle(x, y, width, height);

		}

		/// <summary>
		/// Row headers sit in the left strip, shifted one slot down below the column headers.
		/// Example: height 15, margin 2, index 0 gives y = 17.
		/// </summary>
		private Rectangle CalculateRowBounds(int rowIndex)
		{
			int rowPortion = cellHeight + cellMargin;
			int x = 0;
			int y = (rowIndex + 1) * rowPortion;

			int width = cellWidth;
			int height = cellHeight;

			return new Rectangle(x, y, width, height);

		}

		/// <summary>
		/// Starting a cell drag keeps only the start cell selected; each drag-over then selects the
		/// rectangle from it to the hovered cell.
		/// </summary>
		private void cellDragStarted(object sender, EventArgs e)
		{
			dragStartCell = sender as Cell;
			selectedCells.ClearExcept(sender as Cell);
		}

		private void cellDragOver(object sender, EventArgs e)
		{
			SelectRectangleOfCells(dragStartCell, sender as Cell);
		}

		private void cellDragStopped(object sender, EventArgs e)
		{
			dragStartCell = null;
		}

		/// <summary>
		/// Changes raised with SelectionSource.Other come from the grid itself and are ignored,
		/// which stops the header and cell updates below from re-entering this handler.
		/// </summary>
		private void cellSelectionChanged(object sender, SelectedChangedEventArgs e)
		{
			if (e.SelectionSource != SelectionSource.Other)
			{
				Cell cell = (Cell)sender;

				// Clear the selections of all the headers
				foreach (GridHeader header in columns)
				{
					if (header.Selected)
					{
						header.DoSelectionChange(SelectionSource.Other);
					}
				}

				foreach (GridHeader header in rows)
				{
					if (header.Selected)
					{
						header.DoSelectionChange(SelectionSource.Other);
					}
				}

				// Without Ctrl only the clicked cell stays selected; with Ctrl earlier selections
				// are kept here.
				if (!InputHelper.ControlKey)
				{
					SelectedCells.ClearExcept(cell);
				}

				if (cell.Selected)
				{
					SelectedCells.Add(cell);
					// Also sets the hot rectangle to this one cell, which deselects every other
					// cell, including Ctrl-selected ones.
					SelectRectangleOfCells(cell, cell);
				}
				else
				{
					selectedCells.Remove(cell);
				}
			}
		}

		/// <summary>
		/// Header clicks follow the cell rule: without Ctrl the selected cells and every other
		/// selected header are cleared, using SelectionSource.Other so those headers do not
		/// re-enter here. A selected header then selects the rectangle from its first to its last
		/// cell and focuses the last cell.
		/// </summary>
		private void headerSelectedChanged(object sender, SelectedChangedEventArgs e)
		{
			if (e.SelectionSource != SelectionSource.Other)
			{
				GridHeader header = (GridHeader)sender;
				if (!InputHelper.ControlKey)
				{
					selectedCells.Clear();

					foreach (GridHeader h in columns)
					{
						if (h != header && h.Selected)
						{
							h.DoSelectionChange(SelectionSource.Other);
						}
					}

					foreach (GridHeader h in rows)
					{
						if (h != header && h.Selected)
						{
							h.DoSelectionChange(SelectionSource.Other);
						}
					}
				}

				if (header.Selected)
				{
					SelectRectangleOfCells(header.FirstCell, header.LastCell);
					header.LastCell.Focus();
				}
			}
		}

		/// <summary>
		/// A header drag selects from the start header's first cell to the hovered header's last
		/// cell; dragging over anything that is not a header leaves the selection as it is.
		/// </summary>
		private void headerDragStarted(object sender, EventArgs e)
		{
			dragStartHeader = sender as GridHeader;
			SelectRectangleOfCells(dragStartHeader.FirstCell, dragStartHeader.LastCell);
		}

		private void headerDragOver(object sender, EventArgs e)
		{
			GridHeader gh = sender as GridHeader;
			if (gh != null)
			{
				SelectRectangleOfCells(dragStartHeader.FirstCell, gh.LastCell);
			}
		}

		/// <summary>
		/// A press on a cell makes it the Shift pivot and selects it alone.
		/// </summary>
		private void cellMouseDown(object sender, MouseEventArgs e)
		{
			shiftPivotCell = sender as Cell;
			shiftPivotCell.Refresh();
			//
			// This will select, since the Selection events propagate.
			//
			SelectRectangleOfCells(shiftPivotCell, shiftPivotCell);
		}

		/// <summary>
		/// Uses the current cursor position rather than e.Location to find the child under the
		/// pointer. If it is a header, its cells are selected and the press is passed on to it, so
		/// later moves and the release can be forwarded.
		/// </summary>
		private void Grid_MouseDown(object sender, MouseEventArgs e)
		{
			Control child = GetChildAtPoint(PointToClient(new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y)));

			dragStartHeader = child as GridHeader;
			if (dragStartHeader != null)
			{
				SelectRectangleOfCells(dragStartHeader.FirstCell, dragStartHeader.LastCell);
				dragStartHeader.DoOnMouseDown(e);
			}
		}

		private void Grid_MouseMove(object sender, MouseEventArgs e)
		{
			//
			// Send a MouseMove event to the drag header
			//
			if (dragStartHeader != null)
			{
				dragStartHeader.DoOnMouseMove(e);
			}
		}

		private void Grid_MouseUp(object sender, MouseEventArgs e)
		{
			//
			// Send a MouseUp event to the drag header, and then remove the reference
			//
			if (dragStartHeader != null)
			{
				dragStartHeader.DoOnMouseUp(e);
				dragStartHeader = null;
			}
		}
		#endregion

		#region Support Classes
		#region Collection Classes
		#region Support Classes
		/// <summary>
		/// Holds every cell of the grid. With a parent grid, each inserted cell is given its index
		/// and grid, made a child control and wired to the grid's selection, drag and mouse
		/// handlers; the parameterless constructor gives a detached collection that does none of
		/// this.
		/// </summary>
		public class CellCollection : CollectionBase
		{
			Grid parentGrid = null;

			public CellCollection() {}

			internal CellCollection(Grid parent)
			{
				parentGrid = parent;
			}

			public Cell this[int index]
			{
				get { return (Cell)List[index]; }
				set { List[index] = value; }
			}

			/// <summary>
			/// The first cell added becomes a tab stop so the grid can be tabbed into; navigation
			/// later moves the tab stop.
			/// </summary>
			public int Add(Cell value)
			{
				// Make the first Cell in the Collection TabStop
				// everytime an item is added, check to see if it
				// is the first item, and TabStop it if it is
				//
				if (List.Count == 0)
				{
					value.TabStop = true;
				}

				return List.Add(value);
			}

			public int IndexOf(Cell value)
			{
				return List.IndexOf(value);
			}

			/// <summary>
			/// Removes by the cell's stored Index, so that index must still match its position.
			/// Throws when the index is out of range or, for an attached collection, when the cell
			/// belongs to another grid.
			/// </summary>
			public void Remove(Cell value)
			{
				if (value.Index == -1 || value.Index > Count - 1)
				{
					throw new ArgumentException("The Index property of the Cell is out of bounds of the collection");
				}
				if (parentGrid != null && parentGrid != value.Grid)
				{
					throw new ArgumentException("The Cell to be removed is not part of this collection");
				}

				List.RemoveAt(value.Index);
			}

			protected override void OnInsertComplete(int index, object value)
			{
				if (parentGrid != null)
				{
					Cell addedItem = value as Cell;
					if (addedItem != null)
					{
						addedItem.SetIndex(index);
						addedItem.SetGrid(parentGrid);
						parentGrid.Controls.Add(addedItem);
						addedItem.SelectedChanged += new SelectedChangedEventHandler(parentGrid.cellSelectionChanged);
						addedItem.CellDragStarted += new EventHandler(parentGrid.cellDragStarted);
						addedItem.CellDragOver += new EventHandler(parentGrid.cellDragOver);
						addedItem.CellDragStopped += new EventHandler(parentGrid.cellDragStopped);
						addedItem.MouseDown += new MouseEventHandler(parentGrid.cellMouseDown);

					}
				}
				base.OnInsertComplete (index, value);
			}
		}

		/// <summary>
		/// Tracks a grid's selected cells; removing or clearing deselects the cells and raises the
		/// grid's SelectionChanged.
		/// </summary>
		public class SelectedCellCollection : CollectionBase
		{
			Grid parentGrid;

			internal SelectedCellCollection(Grid parent)
			{
				if (parent == null)
				{
					throw new ArgumentNullException("parent");
				}
				parentGrid = parent;
			}

			public Cell this[int index]
			{
				get { return (Cell)List[index]; }
				set { List[index] = value; }
			}

			public int Add(Cell value)
			{
				return List.Add(value);
			}

			public int IndexOf(Cell value)
			{
				return List.IndexOf(value);
			}

			public void Remove(Cell value)
			{
				Cell cell = value;

				//
				// If we do this, the selection event will be fired
				//
				value.Selected = false;
				// Any exception from the list removal or from SelectionChanged handlers is
				// swallowed.
				try
				{
					List.Remove(cell);
					parentGrid.OnSelectionChanged(EventArgs.Empty);
				}
				catch
				{
					// Double unselection causes this code to get executed
				}
			}

			/// <summary>
			/// Collects the cells to remove first, since removing from the list while enumerating
			/// it would break the enumeration; SelectionChanged is then raised once more after the
			/// per-cell events.
			/// </summary>
			internal void ClearExcept(Cell cell)
			{
				ArrayList itemsToRemove = new ArrayList();

				foreach (Cell current in this)
				{
					if (current != cell)
					{
						itemsToRemove.Add(current);
					}
				}

				if (itemsToRemove.Count > 0)
				{
					foreach (Cell itemToRemove in itemsToRemove)
					{
						Remove(itemToRemove);
					}
					parentGrid.OnSelectionChanged(EventArgs.Empty);
				}
			}

			/// <summary>
			/// Before the list is cleared, each cell is deselected with SelectionSource.Other so
			/// the grid's cell handler ignores it, then removed one at a time; SelectionChanged is
			/// raised once if anything was removed.
			/// </summary>
			protected override void OnClear()
			{
				if (List.Count != 0)
				{
					while (List.Count != 0)
					{
						Cell current = (Cell)List[0];
						current.DoSelectionChange(SelectionSource.Other);
						RemoveAt(0);
					}
					parentGrid.OnSelectionChanged(EventArgs.Empty);
				}
				base.OnClear ();
			}
		}

		/// <summary>
		/// Row headers of the grid; inserting one lays it out and creates its cells.
		/// </summary>
		public class GridRowHeaderCollection : CollectionBase
		{
			Grid parent;

			internal GridRowHeaderCollection(Grid parentGrid)
			{
				parent = parentGrid;
			}

			public GridRowHeader this[int index]
			{
				get { return (GridRowHeader)List[index]; }
				set { List[index] = value; }
			}

			public void AddRange(GridRowHeader[] headers)
			{
				if (headers != null)
				{
					foreach (GridRowHeader header in headers)
					{
						Add(header);
					}
				}
			}

			public int Add(GridRowHeader value)
			{
				return List.Add(value);
			}

			public GridRowHeader Add(string name)
			{
				GridRowHeader header = new GridRowHeader(name);
				List.Add(header);
				return header;
			}

			public int IndexOf(GridRowHeader value)
			{
				return List.IndexOf(value);
			}

			public void Remove(GridRowHeader value)
			{
				List.Remove(value);
			}

			/// <summary>
			/// Runs only for a grid-owned collection. The header gets its index, a TabIndex offset
			/// from the grid's, its left-strip bounds and a link to the previous header. A cell is
			/// then created for each existing column and added to the column header, the row header
			/// and the grid's Cells, so cells exist whichever of rows or columns is added last.
			/// </summary>
			protected override void OnInsertComplete(int index, object value)
			{
				if (parent != null)
				{
					GridRowHeader header = (GridRowHeader)value;
					header.SetGrid(parent);
					header.SetIndex(index);
					header.TabIndex = parent.TabIndex + index;
					header.Bounds = parent.CalculateRowBounds(index);
					if (index != 0)
					{
						header.SetPreviousHeader(this[index - 1]);
						header.PreviousHeader.SetNextHeader(header);
					}

					header.SelectedChanged += new SelectedChangedEventHandler(parent.headerSelectedChanged);
					header.RowHeaderDragStarted += new EventHandler(parent.headerDragStarted);
					header.RowHeaderDragOver += new EventHandler(parent.headerDragOver);

					parent.Controls.Add(header);

					if (header.Grid.Columns.Count != 0)
					{
						Cell cell;
						foreach (GridColumnHeader gh in parent.Columns)
						{
							cell = new Cell();
							cell.SetRowIndex(header.Index);
							cell.SetColumnIndex(gh.Index);
							gh.Cells.Add(cell);
							header.Cells.Add(cell);
							// When columns are added first, cells are appended row by row, so the
							// cell at row r, column c gets Index r * column count + c. Example:
							// with 7 columns, row 2 column 3 has Index 17.
							parent.Cells.Add(cell);

						}
					}
					// The grid grows to the bottom of the newest row header.
					parent.Height = header.Bottom;

				}
				base.OnInsertComplete (index, value);
			}
		}

		/// <summary>
		/// Column headers; the same scheme as the row header collection, without the null check on
		/// the parent grid.
		/// </summary>
		public class GridColumnHeaderCollection : CollectionBase
		{
			Grid parent;

			internal GridColumnHeaderCollection(Grid parentGrid)
			{
				parent = parentGrid;
			}

			public GridColumnHeader this[int index]
			{
				get { return (GridColumnHeader)List[index]; }
				set { List[index] = value; }
			}

			public void AddRange(GridColumnHeader[] headers)
			{
				foreach (GridColumnHeader header in headers)
				{
					Add(header);
				}
			}

			public int Add(GridColumnHeader value)
			{
				return List.Add(value);
			}

			public GridColumnHeader Add(string name)
			{
				GridColumnHeader header = new GridColumnHeader(name);
				List.Add(header);
				return header;
			}

			public int IndexOf(GridColumnHeader value)
			{
				return List.IndexOf(value);
			}

			public void Remove(GridColumnHeader value)
			{
				List.Remove(value);
			}

			/// <summary>
			/// Lays out the header in the top strip, links it to the previous header and creates
			/// one cell per existing row. When rows already exist the new cells are appended after
			/// all earlier ones, so Index order then follows insertion rather than row and column.
			/// </summary>
			protected override void OnInsertComplete(int index, object value)
			{
				GridColumnHeader header = (GridColumnHeader)value;
				header.SetGrid(parent);
				header.SetIndex(index);
				// Make sure each GridColumnHeader has unique TabIndex
				header.TabIndex = parent.TabIndex + index;
				header.Bounds = parent.CalculateColumnBounds(index);
				if (index != 0)
				{
					header.SetPreviousHeader(this[index - 1]);
					header.PreviousHeader.SetNextHeader(header);
				}
				header.SelectedChanged += new SelectedChangedEventHandler(parent.headerSelectedChanged);
				header.ColumnHeaderDragStarted += new EventHandler(parent.headerDragStarted);
				header.ColumnHeaderDragOver += new EventHandler(parent.headerDragOver);

				parent.Controls.Add(header);

				if (header.Grid.Rows.Count != 0)
				{
					Cell cell;
					foreach (GridRowHeader gh in parent.Rows)
					{
						cell = new Cell();
						cell.SetRowIndex(gh.Index);
						cell.SetColumnIndex(header.Index);
						header.Cells.Add(cell);

						gh.Cells.Add(cell);
						parent.Cells.Add(cell);

					}
				}
				// The grid widens to the right edge of the newest column header.
				parent.Width = header.Right;

				base.OnInsertComplete (index, value);
			}
		}
		#endregion
		#endregion // #Collection Classes

		/// <summary>
		/// Inclusive row and column bounds of the selection rectangle, with corner lookups through
		/// the parent grid's row headers.
		/// </summary>
		public class HotRectangleIndices : ICloneable
		{
			private int firstRowIndex;
			private int lastRowIndex;
			private int firstColumnIndex;
			private int lastColumnIndex;

			private Grid parent;

			public HotRectangleIndices(Grid grid)
			{
				parent = grid;
			}

			public int FirstColumnIndex
			{
				get { return firstColumnIndex; }
				set { firstColumnIndex = value; }
			}

			public int LastColumnIndex
			{
				get { return lastColumnIndex; }
				set { lastColumnIndex = value; }
			}

			public int FirstRowIndex
			{
				get { return firstRowIndex; }
				set { firstRowIndex = value; }
			}

			public int LastRowIndex
			{
				get { return lastRowIndex; }
				set { lastRowIndex = value; }
			}

			/// <summary>
			/// Corner getters return null when the indices fail validation; the Shift+arrow
			/// handlers build their new rectangles from these corners.
			/// </summary>
			public Cell TopLeftCell
			{
				get
				{
					if (!ValidateValues())
					{
						return null;
					}
					return parent.Rows[firstRowIndex].Cells[firstColumnIndex];
				}
			}

			public Cell TopRightCell
			{
				get
				{
					if (!ValidateValues())
					{
						return null;

					}
					return parent.Rows[firstRowIndex].Cells[lastColumnIndex];
				}
			}

			public Cell BottomLeftCell
			{
				get
				{
					if (!ValidateValues())
					{
						return null;
					}
					return parent.Rows[lastRowIndex].Cells[firstColumnIndex];
				}
			}

			public Cell BottomRightCell
			{
				get
				{
					if (!ValidateValues())
					{
						return null;
					}
					return parent.Rows[lastRowIndex].Cells[lastColumnIndex];
				}
			}

			private bool ValidateValues()
			{
				return (firstColumnIndex != -1 && lastColumnIndex != -1 && lastRowIndex != -1 && lastColumnIndex != -1);
			}

			/// <summary>
			/// Copies the four indices into a new object bound to the same grid, so later changes
			/// to the original do not affect the copy.
			/// </summary>
			public object Clone()
			{
				HotRectangleIndices hri = new HotRectangleIndices(parent);
				hri.firstColumnIndex = firstColumnIndex;
				hri.lastColumnIndex = lastColumnIndex;
				hri.firstRowIndex = firstRowIndex;
				hri.lastRowIndex = lastRowIndex;
				return hri;
			}
		}

		#endregion

	}
}
