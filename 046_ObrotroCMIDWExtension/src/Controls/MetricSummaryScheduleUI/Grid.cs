namespace Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections;

    public class Grid : UserControl
    {
        #region Declarations

        /// <summary>
        /// This is shared by every Grid and indexed by column index.
        /// </summary>
        private static string[] s_Days = new string[7];
        private static string s_NoSelectionMesage;
        private static string s_HoursFormatString;
        private static string s_DaysFormatString;
        private static string s_DaysHoursFormatString;
        private static string s_MidnightString;
        private int cellWidth;
        private int cellHeight;
        private int cellMargin;

        /// <summary>
        /// The last active element of the grid - Cell or Header.
        /// </summary>
        private GridElement lastActiveElement;

        /// <summary>
        /// Indicates the Cell which is the start of the
        /// drag operation - reset at the end of the drag
        /// operation.
        /// </summary>
        private Cell dragStartCell;

        /// <summary>
        /// The header where drag operation was started.
        /// Reset at the end of the drag operation.
        /// </summary>
        private GridHeader dragStartHeader;

        /// <summary>
        /// The collection of Cells in this grid. The Indices are valid 
        /// for accessing using 1 - Dimensional indices only. Use the
        /// Row and Column Collections to access on a 2 - dimensional 
        /// basis.
        /// </summary>
        private CellCollection cells;

        /// <summary>
        /// The collection of row headers in the grid. The Rows in the
        /// collection also serve as an abstraction over the List of 
        /// Cells, as a parent 'container'.
        /// </summary>
        private GridRowHeaderCollection rows;

        /// <summary>
        /// The collection of column headers in the grid. The Columns in the
        /// collection also serve as an abstraction over the List of 
        /// Cells, as a parent 'container'.

        /// </summary>
        private GridColumnHeaderCollection columns;

        /// <summary>
        /// The selected Cells in the grid. The cells are added to this 
        /// collection when their Selected property is set to true. Since
        /// the List of this is not 2 - dimensional, the selected cells are
        /// also shown as selected in the collection of Rows and Cells.
        /// </summary>
        private SelectedCellCollection selectedCells;

        /// <summary>
        /// The indices of the outer - most cells of the rectangle of cells
        /// that was selected last.
        /// </summary>
        private HotRectangleIndices hotIndices;

        /// <summary>
        /// The Cell that the user should navigate to, if the shift key is pressed
        /// </summary>
        private Cell shiftPivotCell;
        /// <summary>
        /// Checked only by the Space toggle in ProcessCmdKey.
        /// </summary>
        private bool readOnly;
        #endregion Declarations

        #region Events

        /// <summary>
        /// Selection changed event for a cell
        /// </summary>
        private event EventHandler selectionChanged;
        /// <summary>
        /// Raised after Space changes the Checked state of the selected cells.
        /// </summary>
        private event EventHandler controlDirty;

        #endregion Events

        #region Constructors

        /// <summary>
        /// The static localised strings are loaded once per process, by the first Grid built. The
        /// null check on s_Days[0] is the flag for this.
        /// </summary>
        public Grid()
        {
            //// by default, none of the Cells are shown as selected.
            this.hotIndices = new HotRectangleIndices(this);
            // The hot rectangle starts as the single cell at row 0, column 0, matching the cell
            // OnLoad selects.
            this.hotIndices.FirstColumnIndex = 0;
            this.hotIndices.LastColumnIndex = 0;
            this.hotIndices.FirstRowIndex = 0;
            this.hotIndices.LastRowIndex = 0;
            
            this.cells = new CellCollection(this);
            this.selectedCells = new SelectedCellCollection(this);
            
            this.columns = new GridColumnHeaderCollection(this);
            this.rows = new GridRowHeaderCollection(this);
            
            this.MouseDown += new MouseEventHandler(Grid_MouseDown);
            this.MouseMove += new MouseEventHandler(Grid_MouseMove);
            this.MouseUp += new MouseEventHandler(Grid_MouseUp);
			// Painting happens only in WM_PAINT into an off-screen buffer, which avoids flicker
			// while many cells repaint during a drag.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Load the days text

            if(s_Days[0] == null)
            {
                // The order matters: column index 0 maps to Monday and 6 to Sunday in
                // GetSelectionString.
                s_Days[0] = Localisation.LocalisedString.Load("$Monday");
                s_Days[1] = Localisation.LocalisedString.Load("$Tuesday");
                s_Days[2] = Localisation.LocalisedString.Load("$Wednesday");
                s_Days[3] = Localisation.LocalisedString.Load("$Thursday");
                s_Days[4] = Localisation.LocalisedString.Load("$Friday");
                s_Days[5] = Localisation.LocalisedString.Load("$Saturday");
                s_Days[6] = Localisation.LocalisedString.Load("$Sunday");

                s_NoSelectionMesage = Localisation.LocalisedString.Load("$GridNoSelection");
                s_HoursFormatString = Localisation.LocalisedString.Load("$GridHours");
                s_DaysFormatString = Localisation.LocalisedString.Load("$GridDays");
                s_DaysHoursFormatString = Localisation.LocalisedString.Load("$GridDaysHours");
                s_MidnightString = Localisation.LocalisedString.Load("$GridMidNight");
            }
        }
        #endregion Constructors

        #region Event Definitions
        /// <summary>
        /// Selection changed event for a cell
        /// </summary>
        public event EventHandler SelectionChanged
        {
            // The events are backed by private fields so that OnSelectionChanged and ProcessCmdKey
            // can null-check and invoke them.
            add { this.selectionChanged += value; }
            remove { this.selectionChanged -= value; }
        }

        public event EventHandler ControlDirty
        {
            add { this.controlDirty += value; }
            remove { this.controlDirty -= value; }
        }
        #endregion Events Definitions

        #region Properties

        /// <summary>
        /// The indices of the outer - most cells of the rectangle of cells
        /// that was selected last
        /// </summary>
        public HotRectangleIndices HotIndices
        {
            get { return this.hotIndices; }
        }

        /// <summary>
        /// Access to the collection of Cells in the Grid.
        /// </summary>
        public CellCollection Cells 
        {
            get { return this.cells; }
        }

        /// <summary>
        /// Access to the collection of selected Cells in the Grid.
        /// </summary>
        public SelectedCellCollection SelectedCells 
        {
            get { return this.selectedCells; }
        }

        /// <summary>
        /// Access to the collection of Column Headers of the Grid.
        /// </summary>
        public GridColumnHeaderCollection Columns 
        {
            get { return this.columns; }
        }

        /// <summary>
        /// Access to the collection of Row Headers of the Grid.
        /// </summary>
        public GridRowHeaderCollection Rows 
        {
            get { return this.rows; }
        }

        /// <summary>
        /// Property to get or set a grid as read-only.
        /// </summary>
        public bool ReadOnly
        {
            get { return this.readOnly; }
            set { this.readOnly = value; }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Select the cells given by the firstCorner and the secondCorner.
        /// This method also takes care of deselecting any selected cells that
        /// do not fall in the two Corner Cells.
        /// </summary>
        /// <param name="firstCorner">One corner cell to select.
        /// This is done by setting the Selected property to true.</param>
        /// <param name="secondCorner">The second corner cell to select</param>
        public void SelectRectangleOfCells(Cell firstCorner, Cell secondCorner)
        {
            // set the array to True for all Cells that need to selected
            bool[] cellStates = new bool[this.cells.Count];

            // cache the hotIndices
            HotRectangleIndices oldHotIndices = (HotRectangleIndices)this.hotIndices.Clone();

            // calculate and set the new hotIndices
            this.hotIndices.FirstRowIndex = Math.Min(firstCorner.RowIndex, secondCorner.RowIndex);
            // Together with FirstRowIndex above, the Min/Max pairs normalise the corners so First
            // <= Last, whatever order the corners come in. Corners (row 5, column 3) and (row 2,
            // column 1) give rows 2–5 and columns 1–3, which is twelve cells.
            this.hotIndices.LastRowIndex = Math.Max(firstCorner.RowIndex, secondCorner.RowIndex);
            this.hotIndices.FirstColumnIndex = Math.Min(firstCorner.ColumnIndex, secondCorner.ColumnIndex);
            this.hotIndices.LastColumnIndex = Math.Max(firstCorner.ColumnIndex, secondCorner.ColumnIndex);

            // set the array appropriately
            for(int i = this.HotIndices.FirstRowIndex; i <= this.HotIndices.LastRowIndex; i++)
            {
                for(int j = this.HotIndices.FirstColumnIndex; j <= this.HotIndices.LastColumnIndex; j++)
                {
                    // A row header's Cells list is indexed by column index, while cell.Index is
                    // the position in the grid's flat list.
                    Cell cell = this.Rows[i].Cells[j];
                    // cellStates is indexed by cell.Index, so each cell's Index must equal its
                    // position in this.cells. CellCollection.OnInsertComplete assigns Index that
                    // way.
                    cellStates[cell.Index] = true;
                }
            }

            // set the selected / selected property of the Cells
            for(int i = 0; i < this.cells.Count; i++)
            {
                // Every cell outside the new rectangle is deselected, including cells picked
                // earlier with Ctrl.
                if(cellStates[i])
                {
                    // selected property should be true
                    // ensure that the selected property is true
                    if(!this.cells[i].Selected)
                    {
                        this.cells[i].Selected = true;
                        this.selectedCells.Add(this.cells[i]);
                    }
                }
                else
                {
                    // selected property should be false
                    // ensure that the selected property is false
                    if(this.cells[i].Selected)
                    {
                        this.cells[i].Selected = false;
                        // Each removal raises SelectionChanged on its own, before the single event
                        // at the end of this method.
                        this.selectedCells.Remove(this.cells[i]);
                    }
                }
            }

            // refresh the Cells that were selected previously
            for(int i = oldHotIndices.FirstRowIndex; i <= oldHotIndices.LastRowIndex; i++)
            {
                // These loops repaint the outer ring of the previous rectangle: the first and last
                // cell of each old row here, and the top and bottom cell of each old column below.
                // Interior cells are not refreshed by this method. oldHotIndices is a clone taken
                // before hotIndices was overwritten, which is why the old bounds are still known
                // here.
                this.Rows[i].Cells[oldHotIndices.FirstColumnIndex].Refresh();
                this.Rows[i].Cells[oldHotIndices.LastColumnIndex].Refresh();
            }
            for(int i = oldHotIndices.FirstColumnIndex; i <= oldHotIndices.LastColumnIndex; i++)
            {
                this.Columns[i].Cells[oldHotIndices.FirstRowIndex].Refresh();
                this.Columns[i].Cells[oldHotIndices.LastRowIndex].Refresh();
            }

            //refresh the corner Cells of the selected rectangle
            for(int i = this.hotIndices.FirstRowIndex; i <= this.hotIndices.LastRowIndex; i++)
            {
                // These loops repaint the outer ring of the new rectangle in the same way.
                this.Rows[i].Cells[this.hotIndices.FirstColumnIndex].Refresh();
                this.Rows[i].Cells[this.hotIndices.LastColumnIndex].Refresh();
            }

            for(int i = this.hotIndices.FirstColumnIndex; i <= this.hotIndices.LastColumnIndex; i++)
            {
                this.Columns[i].Cells[this.hotIndices.FirstRowIndex].Refresh();
                this.Columns[i].Cells[this.hotIndices.LastRowIndex].Refresh();
            }

            // Raised on every call, even when no cell changed state.
            this.OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Get a string of how the selection on the grid is represented
        /// </summary>
        /// <returns>The selection as an English String.</returns>
        public string GetSelectionString()
        {
            // no selection -> no string needed
            if (this.SelectedCells.Count == 0) return s_NoSelectionMesage;
            
            // get the days - as iteger indices
            int firstDayIndex = this.HotIndices.FirstColumnIndex;
            // The text is built from the last hot rectangle, not from SelectedCells. A selection
            // built up cell by cell is therefore described only by its last rectangle. Columns
            // index s_Days, so column 0 is Monday and there can be at most seven columns. Rows are
            // hours 0–23, and DateTime rejects any other hour.
            int firstHourIndex = this.HotIndices.FirstRowIndex;
            int lastDayIndex = this.HotIndices.LastColumnIndex;
            int lastHourIndex = this.HotIndices.LastRowIndex;
            
            // get the days
            string days;
            // Because the rectangle covers consecutive columns, naming only the first and last day
            // describes every day in between.
            if (firstDayIndex == lastDayIndex)
            {
                // only one day is applicable
                days = s_Days[firstDayIndex];
            }
            else
            {
                // multiple consecutive days are applicable
                days = string.Format(s_DaysFormatString, s_Days[firstDayIndex], s_Days[lastDayIndex]);
            }

            string hours;
    
            // get the time - maximum resolution - hour level
            if(firstHourIndex == lastHourIndex)
            {
                // selection is only applicable on a single hour
                DateTime firstHour = new DateTime(1,1,1,firstHourIndex,0,0);
                // The end of hour 23 would be hour 24, which DateTime does not accept, so the
                // localised midnight text stands in for it.
                if(firstHourIndex == 23)
                {
                    // show it as a PM time period
                    hours = string.Format(s_HoursFormatString, firstHour.ToShortTimeString(),s_MidnightString);
                }
                else
                {
                    // One hour: row 8 is shown from 8:00 to 9:00, formatted with the current
                    // culture's short time pattern.
                    DateTime lastHour = new DateTime(1,1,1,firstHourIndex+1,0,0);
                    hours = string.Format(s_HoursFormatString, firstHour.ToShortTimeString(),lastHour.ToShortTimeString());
                }
            }
            else
            {
                DateTime firstHour = new DateTime(1,1,1,firstHourIndex,0,0);
                // A range ending at row 23 also ends at the midnight text. For example, rows 22–23
                // read 22:00 to the midnight text.
                if(lastHourIndex == 23)
                {
                    // show it as a PM time period
                    hours = string.Format(s_HoursFormatString, firstHour.ToShortTimeString(),s_MidnightString);
                }
                else
                {
                    // The rows are inclusive hour blocks, so the end shown is one hour past the
                    // last row. Rows 9–16 read 9:00 to 17:00.
                    DateTime lastHour = new DateTime(1,1,1,lastHourIndex+1,0,0);
                    hours = string.Format(s_HoursFormatString, firstHour.ToShortTimeString(),lastHour.ToShortTimeString());
                }
            }

            // The localised format strings supply the {0}/{1} placeholders for the days and hours
            // parts.
            return string.Format(s_DaysHoursFormatString, days,hours);
        }


        /// <summary>
        /// Builds the text for one cell by reusing GetSelectionString. To do that, it briefly
        /// narrows HotIndices to this cell and then puts the real rectangle back. When
        /// SelectedCells is empty, the text starts with the no-selection message whatever the cell.
        /// The whole call does nothing unless a screen reader is on.
        /// </summary>
        public void SetScreenReaderAssistText(Cell cell)
        {
        
            if(cell != null)
            {
                if(Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn)
                {
                  // Saves the real rectangle. Shift-selection and repainting read HotIndices
                  // later, so it must be restored.
                  int firstColumnIndex = HotIndices.FirstColumnIndex;
                    int firstRowIndex = HotIndices.FirstRowIndex;
                    int lastColumnIndex = HotIndices.LastColumnIndex;
                    int lastRowIndex = HotIndices.LastRowIndex;
                    
                    // Collapses the rectangle to the single cell so the description names only
                    // this cell's day and hour.
                    HotIndices.FirstColumnIndex = HotIndices.LastColumnIndex = cell.ColumnIndex;
                    HotIndices.FirstRowIndex = HotIndices.LastRowIndex = cell.RowIndex;
                    
                    cell.AccessibleDescription =  GetSelectionString() + (cell.Checked ? "enabled" : "disabled");
  
                    // The restore must follow GetSelectionString and come before any other code
                    // reads HotIndices.
                    HotIndices.FirstColumnIndex = firstColumnIndex;
                    HotIndices.FirstRowIndex = firstRowIndex;
                    HotIndices.LastColumnIndex = lastColumnIndex;
                    HotIndices.LastRowIndex = lastRowIndex;
                
                }
            }
        }
        #endregion Methods

        #region Private and Internal Members

        internal GridElement LastActiveElement
        {
            get { return this.lastActiveElement;}
            set { this.lastActiveElement = value;}
        }

        protected int CellWidth
        {
            get { return this.cellWidth;}
            set { this.cellWidth = value;}
        }

        protected int CellHeight
        {
            get { return this.cellHeight;}
            set { this.cellHeight = value;}
        }

        protected int CellMargin
        {
            get { return this.cellMargin;}
            set { this.cellMargin = value;}
        }

        /// <summary>
        /// This method will calculate the size of the grid, based upon the size of the
        /// rows and columns and number of rows and columns,
        /// </summary>
        protected void UpdateGridBounds()
        {
            // One extra cell width and height makes room for the header row and header column,
            // plus one margin per row or column. For example, 7 columns with cellWidth 20 and
            // margin 2 give 20*8 + 7*2 = 174. 24 rows with cellHeight 15 and margin 2 give 15*25 +
            // 24*2 = 423. These match the far edges from CalculateColumnBounds and
            // CalculateRowBounds.
            this.Bounds = new Rectangle(this.Location,
                    new Size((this.cellWidth * (this.columns.Count + 1)) + (this.columns.Count * this.cellMargin),
                            (this.cellHeight * (this.rows.Count + 1)) + (this.rows.Count * this.cellMargin)));
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (this.selectionChanged != null)
            {
                this.selectionChanged(this, e);
            }
        }

        /// <summary>
        /// Selects and focuses the first cell before base.OnLoad raises Load, so Load handlers see
        /// one selected cell. Cells[0] is the cell at row 0, column 0. That matches the all-zero
        /// HotIndices set in the constructor, so this bypasses SelectRectangleOfCells.
        /// Screen-reader texts are assigned afterwards so that they see this selection rather than
        /// the no-selection message.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if(this.Cells.Count != 0)
            {
                Cell initialCell = this.Cells[0];
                this.ActiveControl = initialCell;
                initialCell.Selected = true;
                this.selectedCells.Add(initialCell);
                this.OnSelectionChanged(EventArgs.Empty);
            }
            
            base.OnLoad(e);

            // assign the accessible help text
            if(Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn)
            {
                foreach(Cell child in this.cells)
                {
                    this.SetScreenReaderAssistText(child);
                }
            }
        }
        #region Keyboard  Navigation 
        
        /// <summary>
        /// Override ProcessCmdKey to capture the navigation keys.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // A bare Shift press arrives as ShiftKey with the Shift modifier. It is kept out of
            // arrow handling and falls through to the Space check and base processing, so pressing
            // Shift alone never moves focus or changes the selection.
            if (keyData != (Keys.ShiftKey | Keys.Shift))
            {
                if(InputHelper.IncludesRight(keyData))
                {
                    if(InputHelper.IncludesShift(keyData))
                        return this.SelectRight();
                    else
                        return this.NavigateRight();
                }
                else if(InputHelper.IncludesUp(keyData))
                {
                    if(InputHelper.IncludesShift(keyData))
                        return this.SelectUp();
                    else
                        return this.NavigateUp();
                }
                else if(InputHelper.IncludesDown(keyData))
                {
                    if(InputHelper.IncludesShift(keyData))
                        return this.SelectDown();
                    else
                        return this.NavigateDown();
                }
                else if(InputHelper.IncludesLeft(keyData))
                {
                    if(InputHelper.IncludesShift(keyData))
                        return this.SelectLeft();
                    else
                        return this.NavigateLeft();
                }
            }

            // Space toggles the Checked state of the whole selection as one. If every selected
            // cell is already checked, all become unchecked; otherwise all become checked. For
            // example, with three selected cells of which two are checked, all three end up
            // checked. ReadOnly blocks only this toggle in this class; selecting by mouse or keys
            // still works.
            if (!this.readOnly && keyData == Keys.Space && this.selectedCells.Count > 0)
            {
                // Holds "every selected cell is Checked", not "every cell is Selected".
                bool allSelected   = true;

                foreach (Cell cell in this.selectedCells)
                {
                    if (!cell.Checked)
                    {
                        allSelected = false;
                        break;
                    }
                }

                foreach (Cell cell in this.selectedCells)
                {
                    cell.Checked = !allSelected;
                    // The screen-reader text ends with the cell's Checked state, so it is rebuilt
                    // after each flip.
                    this.SetScreenReaderAssistText(cell);
                }

                // ControlDirty is raised once per Space press, even when the toggle leaves every
                // cell as it was.
                if (this.controlDirty != null)
                    this.controlDirty(this, new EventArgs());
            }
            
            // The Space path does not return early, so the key still reaches base processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        
        /// <summary>
        /// Moves focus one column right. Selection is unchanged. The new cell becomes the only tab
        /// stop of the pair, so Tab re-enters the grid there. The pivot follows focus, so a later
        /// Shift+arrow grows from this cell. The method returns true even at the last column or
        /// when no cell has focus, so the arrow key is always consumed.
        /// </summary>
        private bool NavigateRight()
        {
            Cell cell;
            if(this.ActiveControl is Cell)
            {
                cell = (Cell)this.ActiveControl;

                if(cell.ColumnIndex == this.columns.Count - 1)
                {// nowhere to go -> return focus to this cell
                }
                else
                {
                    cell.NextRowSibling.SetFocus();
                    cell.NextRowSibling.TabStop = true;
                    cell.TabStop = false;
                    this.shiftPivotCell = cell.NextRowSibling;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null in the top-left corner. It also returns null unless X - cellWidth is a
        /// whole multiple of the column pitch, or Y - cellHeight is a whole multiple of the row
        /// pitch. In those cases it probes one pixel right or down. A child that is not a
        /// GridElement makes the cast throw. A zero pitch makes the modulo throw
        /// DivideByZeroException.
        /// </summary>
        private GridElement GetNearestElement(Point cursorPosition)
        {
            // don't bother if pointer is in the top left area
            if(cursorPosition.X < cellWidth && cursorPosition.Y < cellHeight)
            {
                return null;
            }
            // nearest child is to the right
            if((cursorPosition.X - cellWidth) % (cellWidth + cellMargin) == 0)
            {
                return (GridElement)this.GetChildAtPoint(new Point(cursorPosition.X + 1,cursorPosition.Y));
            }
            else if((cursorPosition.Y - cellHeight) % (cellHeight + cellMargin) == 0)
            {
                return (GridElement)this.GetChildAtPoint(new Point(cursorPosition.X,cursorPosition.Y + 1));
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Mirrors NavigateRight toward column 0.
        /// </summary>
        private bool NavigateLeft()
        {
            Cell cell;
            if(this.ActiveControl is Cell)
            {
                cell = (Cell)this.ActiveControl;

                if(cell.ColumnIndex == 0)
                {// nowhere to go -> return focus to this cell
                }
                else
                {
                    cell.PreviousRowSibling.SetFocus();
                    cell.PreviousRowSibling.TabStop = true;
                    cell.TabStop = false;
                    this.shiftPivotCell = cell.PreviousRowSibling;
                }

            }
            return true;

        }

        /// <summary>
        /// Mirrors NavigateRight down one row. NextColumnSibling is the neighbour in the next row
        /// of the same column.
        /// </summary>
        private bool NavigateDown()
        {
            Cell cell;
            if(this.ActiveControl is Cell)
            {
                cell = (Cell)this.ActiveControl;

                if(cell.RowIndex == this.rows.Count - 1)
                {// nowhere to go -> return focus to this cell
                }
                else
                {
                    cell.NextColumnSibling.SetFocus();
                    cell.NextColumnSibling.TabStop = true;
                    cell.TabStop = false;
                    this.shiftPivotCell = cell.NextColumnSibling;
                }
            }

            return true;
        }

        /// <summary>
        /// Mirrors NavigateDown toward row 0.
        /// </summary>
        private bool NavigateUp()
        {
            Cell cell;
            if(this.ActiveControl is Cell)
            {
                cell = (Cell)this.ActiveControl;

                if(cell.RowIndex == 0)
                {// nowhere to go -> return focus to this cell
                }
                else
                {
                    cell.PreviousColumnSibling.SetFocus();
                    cell.PreviousColumnSibling.TabStop = true;
                    cell.TabStop = false;
                    this.shiftPivotCell = cell.PreviousColumnSibling;
                }
            }
            
            return true;
        }

        /// <summary>
        /// The pivot stays fixed, and the rectangle edge away from it moves. With the pivot on the
        /// right edge, the left edge moves one column left, which grows the rectangle. Otherwise
        /// the right edge moves left, which shrinks it. Columns 1–3 with the pivot in column 1
        /// become 1–2. When column 0 is reached, it can still shrink toward a pivot sitting in
        /// column 0. Rows are kept because the corners span the top and bottom rows. Neither focus
        /// nor the pivot moves.
        /// </summary>
        private bool SelectLeft()
        {
            // initialize pivot cell if necessary
            if(this.shiftPivotCell == null)
                if(this.ActiveControl is Cell)
                    this.shiftPivotCell = this.ActiveControl as Cell;
            // vertical resizing exists -> can no more go left
            if(this.hotIndices.FirstColumnIndex != 0 // collapse vertically from right too, if possible
                || (hotIndices.FirstColumnIndex != hotIndices.LastColumnIndex && shiftPivotCell.ColumnIndex == 0))
            {
                // contract to right, expand leftwards
                if(hotIndices.LastColumnIndex == shiftPivotCell.ColumnIndex)
                    this.SelectRectangleOfCells(
                        this.hotIndices.TopRightCell,
                        this.hotIndices.BottomLeftCell.PreviousRowSibling);
                else
                    this.SelectRectangleOfCells(
                        this.hotIndices.TopLeftCell,
                        this.hotIndices.BottomRightCell.PreviousRowSibling);
            }

            return true;
        }

        /// <summary>
        /// With the pivot on the left edge, the right edge moves one column right, which grows the
        /// rectangle. Otherwise the left edge moves right, which shrinks it. Columns 1–3 with the
        /// pivot in column 3 become 2–3. At the last column, it can still shrink toward a pivot
        /// sitting in the last column. Neither focus nor the pivot moves.
        /// </summary>
        private bool SelectRight()
        {
            // initialize pivot cell if necessary
            if(this.shiftPivotCell == null)
                if(this.ActiveControl is Cell)
                    this.shiftPivotCell = this.ActiveControl as Cell;
            
            // vertical resizing exists -> can no more go right
            if(this.hotIndices.LastColumnIndex != this.columns.Count - 1 // collapse vertically from right first, if possible
                || (hotIndices.FirstColumnIndex != hotIndices.LastColumnIndex && shiftPivotCell.ColumnIndex == this.columns.Count - 1))
            {
                // contract to left, and expand to right
                if(hotIndices.FirstColumnIndex == shiftPivotCell.ColumnIndex)
                    this.SelectRectangleOfCells(
                        this.hotIndices.TopLeftCell,
                        this.hotIndices.BottomRightCell.NextRowSibling);
                else
                    this.SelectRectangleOfCells(
                        this.hotIndices.TopRightCell,
                        this.hotIndices.BottomLeftCell.NextRowSibling);
            }

            return true;
        }

        /// <summary>
        /// With the pivot on the top edge, the bottom edge moves one row down, which grows the
        /// rectangle. Otherwise the top edge moves down, which shrinks it. Rows 5–8 with the pivot
        /// in row 8 become 6–8. At the last row, it can still shrink toward a pivot sitting in the
        /// last row.
        /// </summary>
        private bool SelectDown()
        {
            // initialize pivot cell if necessary
            if(this.shiftPivotCell == null)
                if(this.ActiveControl is Cell)
                    this.shiftPivotCell = this.ActiveControl as Cell;
            
            // vertical resizing exists -> can no more go down
            if(this.hotIndices.LastRowIndex != this.rows.Count - 1 // collapse horizontally from bottom first, if possible
                || (hotIndices.FirstRowIndex != hotIndices.LastRowIndex && shiftPivotCell.RowIndex == this.rows.Count - 1))
            {
                // contract upwards, and expand to bottom
                if(hotIndices.FirstRowIndex == shiftPivotCell.RowIndex)
                    this.SelectRectangleOfCells(
                        this.hotIndices.TopRightCell,
                        this.hotIndices.BottomLeftCell.NextColumnSibling);
                else
                    this.SelectRectangleOfCells(
                        this.hotIndices.BottomRightCell,
                        this.hotIndices.TopLeftCell.NextColumnSibling);
            }
            
            return true; 
        }

        /// <summary>
        /// With the pivot on the bottom edge, the top edge moves one row up, which grows the
        /// rectangle. Otherwise the bottom edge moves up, which shrinks it. At row 0, it can still
        /// shrink toward a pivot sitting in row 0.
        /// </summary>
        private bool SelectUp()
        {
            // initialize pivot cell if necessary
            if(this.shiftPivotCell == null)
                if(this.ActiveControl is Cell)
                    this.shiftPivotCell = this.ActiveControl as Cell;

            // vertical resizing exists -> can no more go up
            if(this.hotIndices.FirstRowIndex != 0 // collapse horizontally from bottom first, if possible
                || (hotIndices.FirstRowIndex != hotIndices.LastRowIndex && shiftPivotCell.RowIndex == 0))
            {
                // contract downwards, and expand upwards
                if(hotIndices.LastRowIndex == shiftPivotCell.RowIndex)
                    this.SelectRectangleOfCells(
                        this.hotIndices.BottomRightCell,
                        this.hotIndices.TopLeftCell.PreviousColumnSibling);
                else
                    this.SelectRectangleOfCells(
                        this.hotIndices.TopRightCell,
                        this.hotIndices.BottomLeftCell.PreviousColumnSibling);
            }
            return true;
        }

        /// <summary>
        /// The route depends on which element has focus and whether Shift is down. Moves between
        /// grids follow the parent's Controls order and wrap at both ends. With three controls and
        /// this grid at index 0, plain Tab from a cell focuses index 2. Shift+Tab from a column
        /// header, with this grid last, focuses index 0.
        /// </summary>
        private bool NavigateTab()
        {
            if(this.ActiveControl is GridRowHeader)
            {// this is the top left corner - move in to the section

                // do not ignore the CTRL key in tabbing => if user wishes to do so, he can
                // use other controls in the form to maintain selection

                if(!InputHelper.ShiftKey)
                {// move to first cell
                    if(this.cells.Count != 0) this.cells[0].Focus();
                }
                else
                {// move to the first column header
                    if(this.columns.Count != 0) this.columns[0].Focus();
                }
            }
            else if(this.ActiveControl is GridColumnHeader)
            {// first column header - return focus to the top left corner
                
                // do not ignore the CTRL key in tabbing => if user wishes to do so, he can
                // use other controls in the form to maintain selection

                if(!InputHelper.ShiftKey)
                {// move to the first row of this column - irrespective of current position
                    if(this.rows.Count != 0) this.rows[0].Focus();
                }
                else
                {// move to the tab element previous to this one, cyclically
                    int index = -1;
        
                    // index stays -1 when this grid is not found among the parent's controls.
                    int totalControls = this.Parent.Controls.Count;
                    for(int i = 0; i < this.Parent.Controls.Count; i++)
                    {
                        if(this.Parent.Controls[i] == this)
                        {
                            index = i; break;
                        }
                    }
                    if(index == totalControls - 1)
                    {// this is the first grid in the form
                        this.Parent.Controls[0].Focus();
                    }
                    else
                    {// more than one grid in the form
                        this.Parent.Controls[index + 1].Focus();
                    }
                }
            }
            else
            {// since n cells and m rows <=> n columns and m header - shift handled for schedule size 1 X 7
                //  with HoursGrid and DaysGrid are still laid out on a row : too
                if(!InputHelper.ShiftKey)
                { // tabbing into the next grid
                    
                    int totalControls = this.Parent.Controls.Count;
                    int index = -1;
        
                    for(int i = 0; i < this.Parent.Controls.Count; i++)
                    {
                        if(this.Parent.Controls[i] == this)
                        {
                            index = i; break;
                        }
                    }
                    if(index == 0)
                    {// this is the first grid in the form
                        this.Parent.Controls[totalControls - 1].Focus();
                    }
                    else
                    {// more than one grid in the form
                        this.Parent.Controls[index - 1].Focus();
                    }
                }
                else
                {// tabbing into the grid from the last grid - when there are more than one
                    if(this.rows.Count != 0) this.rows[0].Focus();
                }
            }

			return true;
        }

        /// <summary>
        /// Without Ctrl, the whole selection is cleared before focus moves. Every path returns
        /// true, so the key is always consumed.
        /// </summary>
        private bool NavigateNext(Keys key)
        {

            // clear the previous selection if the CTRL key is not pressed
            if(!InputHelper.ControlKey)
            {
                this.SelectedCells.Clear();
            }

           if(this.ActiveControl is GridHeader)
            {// can move only to next headers along an operation
                GridHeader header = (GridHeader)this.ActiveControl;
                if(header.NextHeader != null) header.Focus();
                return true;
            }
            else if(this.ActiveControl is Cell)
            {
                Cell cell = (Cell) this.ActiveControl;
                // can move only to next cells within the same row or column
                // according to the direction of move and index of current cell
                // imitates the behaviour of the control like a menu or column
                if(key == Keys.Down && cell.NextColumnSibling != null)
                {// move to the next cell - down
                    cell.NextColumnSibling.Focus();
                    return true;
                }
                else if(key == Keys.Right && cell.NextRowSibling != null)
                {// move to the next cell - right
                    cell.NextRowSibling.Focus();
                    return true;
                }
                // otherwise - drop this event to global navigation
                return true;
            }
            return true;

		}

        /// <summary>
        /// Same Ctrl rule and return value as NavigateNext, for the up and left directions.
        /// </summary>
        private bool NavigatePrevious(Keys key)
        {
            // clear the previous selection if the CTRL key is not pressed
            if(!InputHelper.ControlKey)
            {
                this.SelectedCells.Clear();
            }
            
            if(this.ActiveControl is GridHeader)
            {
                GridHeader header = (GridHeader)this.ActiveControl;
                if(header.PreviousHeader != null) header.Focus();
                return true;
            }
            else if(this.ActiveControl is Cell)
            {
                Cell cell = (Cell)this.ActiveControl;

                // can move only to previous cells within the same row or column
                // according to the direction of move and index of current cell
                // imitates the behaviour of the control like a menu or column
                if(key == Keys.Up && cell.PreviousColumnSibling != null)
                {// move to the next cell - up
                    cell.PreviousColumnSibling.Focus();
                    return true;
                }
                else if(key == Keys.Left && cell.PreviousRowSibling != null)
                {// move to the next cell - left
                    cell.PreviousRowSibling.Focus();
                    return true;
                }
                // otherwise - drop this event to global navigation
                return true;
            }

            return true;
        }

        #endregion  Keyboard  Navigation

        /// <summary>
        /// A snapshot of Selected for each cell, indexed the same way as this.cells.
        /// </summary>
        private bool[] GetCellStates()
        {
            bool[] states = new bool[this.cells.Count];
            for(int i = 0; i < this.cells.Count; i++)
            {
                states[i] = this.cells[i].Selected;
            }
            return states;
        }

        /// <summary>
        /// Resets the given array in place; the cells themselves are untouched.
        /// </summary>
        private void ClearCellState(bool[] states)
        {
            for(int i = 0; i < states.Length; i++)
            {
                states[i] = false;
            }
        }

        private Rectangle CalculateColumnBounds(int columnIndex)
        {
            int colMostPoint = this.cellWidth + this.cellMargin; // width of col along x axis

            // Column headers sit on the top row, shifted right by one cell pitch to leave the
            // corner free. With cellWidth 20 and margin 2, column 2 starts at x = 3 * 22 = 66.
            int x = (columnIndex + 1 ) * colMostPoint;
            int y = 0;
            int width = this.cellWidth;
            int height = this.cellHeight;

            return new Rectangle(x, y, width, height);
        }

        private Rectangle CalculateRowBounds(int rowIndex)
        {
            int rowMostPoint = this.cellHeight + cellMargin; // height of row along y axis

            int x =0;
            // Row headers sit in the left column, shifted down by one cell pitch. With cellHeight
            // 15 and margin 2, row 23 starts at y = 24 * 17 = 408.
            int y = (rowIndex + 1) * rowMostPoint;
            int width = this.cellWidth;
            int height = this.cellHeight;

            return new Rectangle(x, y, width, height);
        }

        #region CellEventHandlers
        /// <summary>
        /// Remembers the start cell and drops every other selected cell, keeping the start cell
        /// selected.
        /// </summary>
        private void cellDragStarted(object sender, EventArgs e)
        {
            this.dragStartCell = sender as Cell;
            this.selectedCells.ClearExcept(sender as Cell);
        }

        private void cellDragOver(object sender, EventArgs e)
        {
            // dragStartCell must have been set by a drag start first.
            this.SelectRectangleOfCells(this.dragStartCell, sender as Cell);
        }

        private void cellDragStopped(object sender, EventArgs e)
        {
            this.dragStartCell = null;
        }

        /// <summary>
        /// SelectionSource.Other marks changes the grid made itself through DoSelectionChange.
        /// Those are ignored here so that clearing headers and cells does not re-enter this logic.
        /// </summary>
        private void cellSelectionChanged(object sender, SelectedChangedEventArgs e)
        {
            if(e.SelectionSource != SelectionSource.Other)
            {
                Cell cell = (Cell)sender;

                // headers' Selected state must not interfere with the selection of the cells
                foreach(GridHeader header in this.columns)
                {
                    // Headers are deselected with source Other so that headerSelectedChanged
                    // ignores them.
                    if(header.Selected)
                        header.DoSelectionChange(SelectionSource.Other);
                }
                foreach(GridHeader header in this.rows)
                {
                    if(header.Selected)
                        header.DoSelectionChange(SelectionSource.Other);
                }

                if (!InputHelper.ControlKey)
                {
                    // ctrl not pressed => reset selection
                    this.SelectedCells.ClearExcept(cell);
                }

                // The cell is added before the rectangle pass. That pass skips cells that are
                // already Selected, so the cell is listed only once. The pass then collapses the
                // hot rectangle to this cell.
                if(cell.Selected)
                {
                    // add to the selected cells
                    this.SelectedCells.Add(cell);

                    // select the rectangle from this cell to the cell that was last selected
                    this.SelectRectangleOfCells(cell, cell);
                }
                else
                {
                    // remove from the selected cells
                    this.selectedCells.Remove(cell);
                }
            }
        }

        #endregion CellEventHandlers

        #region Header Event Handlers
        /// <summary>
        /// Changes with source Other come from the grid itself and are ignored. A selected header
        /// selects its whole line, from FirstCell to LastCell, and focuses the line's last cell.
        /// </summary>
        private void headerSelectedChanged(object sender, SelectedChangedEventArgs e)
        {
            if(e.SelectionSource != SelectionSource.Other)
            {// the cells' selected state must not interfere with the selection of the headers

                GridHeader header = (GridHeader)sender;

                // Only without Ctrl are the earlier cells and the other headers cleared. With
                // Ctrl, other headers keep their Selected state.
                if (!InputHelper.ControlKey)
                {
                    // clear the current selection
                    this.selectedCells.Clear();

                    // ctrl key not pressed -> reset selection on other headers
                    foreach(GridHeader child in this.columns)
                    {// deselect the previous header that was selected, except this one
                        if(child != header && child.Selected)
                            child.DoSelectionChange(SelectionSource.Other);
                    }

                    foreach(GridHeader child in this.rows)
                    {// deselect the previous header that was selected, except this one
                        if(child != header && child.Selected)
                            child.DoSelectionChange(SelectionSource.Other);
                    }
                }
                
                if(header.Selected)        
                {// select the rectangle from this cell to the cell that was last selected
                    this.SelectRectangleOfCells(header.FirstCell, header.LastCell);
                    header.LastCell.Focus();
                }
            }
        }

        private void headerDragStarted(object sender, EventArgs e)
        {
            this.dragStartHeader = sender as GridHeader;
            // A header drag starts by selecting that header's whole line.
            this.SelectRectangleOfCells(this.dragStartHeader.FirstCell, this.dragStartHeader.LastCell);
        }

        private void headerDragOver(object sender, EventArgs e)
        {
            GridHeader header = sender as GridHeader;
            // The corners are the start header's FirstCell and the current header's LastCell, so
            // the rectangle spans every line from the start header to this one. dragStartHeader
            // must already be set.
            this.SelectRectangleOfCells(this.dragStartHeader.FirstCell, header.LastCell);
        }

        private void headerDragStopped(object sender, EventArgs e)
        {

        }
        #endregion Header EventHandlers

        /// <summary>
        /// A click fixes the Shift pivot and collapses the selection to the clicked cell. This
        /// handler is only wired to cells.
        /// </summary>
        private void cellMouseDown(object sender, MouseEventArgs e)
        {
            this.shiftPivotCell = sender as Cell;
            this.shiftPivotCell.Refresh();
            this.SelectRectangleOfCells(this.shiftPivotCell, this.shiftPivotCell);
        }

        #region Init Grid Mouse Movement Manager
        /// <summary>
        /// Forwards the mouse-down to the header under the pointer and keeps it as dragStartHeader.
        /// Later moves and the mouse-up then reach that same header, which runs its drag logic.
        /// Pointers over nothing or over a cell are not forwarded.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseEventArgs e)
        {
            // get the child at this location
            Control control = this.GetChildAtPoint(this.PointToClient(new Point(System.Windows.Forms.Cursor.Position.X,System.Windows.Forms.Cursor.Position.Y)));

            // determine if this is a header. 
            this.dragStartHeader = control as GridHeader;

            // pass mouse messages on to children to stop,start drag
            // if there is no child  or it is not a header, then the drag start is at a cell
            if(this.dragStartHeader != null)
            {
                this.SelectRectangleOfCells(this.dragStartHeader.FirstCell, this.dragStartHeader.LastCell);
                dragStartHeader.DoOnMouseDown(e);                    
            }
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // pass mouse messages on to children to stop,start drag
            if(this.dragStartHeader != null) dragStartHeader.DoOnMouseMove(e);
        }

        private void Grid_MouseUp(object sender, MouseEventArgs e)
        {
            // pass mouse messages on to children to stop,start drag
            if(this.dragStartHeader != null)
            {
                this.dragStartHeader.DoOnMouseUp(e);
                // Cleared so that moves after the button is released are not forwarded.
                this.dragStartHeader = null;
            }
        }
        #endregion Init Grid Mouse Movement Manager
        #endregion Private Members

        #region Nested Classes
        /// <summary>
        /// This is a strongly typed collection of cells. This collection is 
        /// returned by the Cells property of the Grid class. 
        /// </summary>
        public class CellCollection: System.Collections.CollectionBase
        {
            private Grid parentGrid;
        
            public CellCollection()
            {

            }

            internal CellCollection(Grid parent)
            {
                this.parentGrid = parent;
            }

            /// <summary>
            /// Indexer to provide strong typing.
            /// </summary>
            public Cell this[int index]
            {
                get{return (Cell)List[index];}
                set{List[index] = value;}
            }

            /// <summary>
            /// Add method to provide strong typing. This is the method that
            /// should be used to add cells to this collection.
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public int Add(Cell value)
            {
                // The first cell added becomes the initial tab stop. Navigation moves TabStop from
                // cell to cell afterwards.
                if(this.List.Count == 0) value.TabStop = true;

                return List.Add(value);
            }

            /// <summary>
            /// Provides strong type checking
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public int IndexOf(Cell value) 
            {
                return List.IndexOf(value);
            }

            /// <summary>
            /// Provides strong type checking
            /// </summary>
            /// <param name="value"></param>
            public void Remove(Cell value)
            {
                // RemoveAt uses the cell's Index, so Index must still match its position in the
                // list.
                if (value.Index == -1 || value.Index > this.Count - 1)
                    throw new ArgumentException("The Index property of the " + 
                        "Cell is out of bounds of the collection");

                if(this.parentGrid != null && this.parentGrid != value.Grid)
                    throw new ArgumentException("The Cell to be removed is not " + 
                        "part of this collection");
                
                List.RemoveAt(value.Index);
            }

            protected override void OnInsertComplete(int index, object value)
            {
                // A collection made with the parameterless constructor has no grid, so its cells
                // are only stored. Replacing an item through the indexer goes through
                // OnSetComplete and skips this wiring.
                if (this.parentGrid != null)
                {
                    Cell cell = value as Cell;
                    // The Index set here is the flat position that SelectRectangleOfCells and
                    // Remove depend on.
                    cell.SetIndex(index);
                    cell.SetGrid(this.parentGrid);
                    this.parentGrid.Controls.Add(cell);
                    cell.SelectedChanged += new SelectedChangedEventHandler(this.parentGrid.cellSelectionChanged);
                    cell.CellDragStarted += new EventHandler(this.parentGrid.cellDragStarted);
                    cell.CellDragOver += new EventHandler(this.parentGrid.cellDragOver);
                    cell.CellDragStopped += new EventHandler(this.parentGrid.cellDragStopped);
                    cell.MouseDown += new System.Windows.Forms.MouseEventHandler(this.parentGrid.cellMouseDown);
                }

                base.OnInsertComplete(index, value);
            }
        }

        /// <summary>
        /// Will only show the selected cells of the grid and provide navigation
        /// over them. Since there is a convenient IndexOf(Object) method for 
        /// this List, no index info is needed. In other words, moving back and
        /// forth from one cell to another is made very easy.
        /// </summary>
        public class SelectedCellCollection : System.Collections.CollectionBase
        {
            private Grid parentGrid;

            internal SelectedCellCollection(Grid parent)
            {
                if (parent == null)
                    throw new ArgumentNullException("parent");
                this.parentGrid = parent;
            }
            public Cell this[int index]
            {
                get{return (Cell)List[index];}
                set{List[index] = value;}
            }

            public int Add(Cell value)
            {
                return List.Add(value);
            }

            public int IndexOf(Cell value) 
            {
                return List.IndexOf(value);
            }

            /// <summary>
            /// Selected is cleared first, so it is cleared even when the cell is not in the list.
            /// In that case List.Remove throws ArgumentException, the catch swallows it, and no
            /// event is raised.
            /// </summary>
            public void Remove(Cell value)
            {
                Cell cell = value;
                
                // update cell selected property
                value.Selected = false;
                
                try
                {
                    List.Remove(cell);

                    // changed - so raise an event
                    this.parentGrid.OnSelectionChanged(EventArgs.Empty);
                }
                catch
                {
                }
            }

            internal void ClearExcept(Cell cell)
            {
                // Cells are gathered first because removing items while enumerating this
                // collection would invalidate the enumerator.
                ArrayList cellsToBeDeSelected = new ArrayList();
                foreach(Cell existingCell in this)
                {
                    if(existingCell != cell)
                    {
                        cellsToBeDeSelected.Add(existingCell);
                    }
                }
                
                // Each removal raises SelectionChanged, and one more event follows at the end.
                // Nothing is raised when no other cell was selected.
                if(cellsToBeDeSelected.Count != 0)
                {
                    foreach(Cell selectedCell in cellsToBeDeSelected) this.Remove(selectedCell);

                    this.parentGrid.OnSelectionChanged(EventArgs.Empty);
                }
            }

            /// <summary>
            /// Items are taken out one at a time through RemoveAt, not Remove(Cell). The cell's
            /// deselection is marked with source Other, and a single SelectionChanged follows
            /// instead of one per cell. The list is already empty when base.OnClear runs.
            /// </summary>
            protected override void OnClear()
            {
                if(List.Count != 0)
                {
                    while(List.Count != 0)
                    {// this prevents duplicate event calls
                        Cell cell = (Cell)List[0];
                        cell.DoSelectionChange(SelectionSource.Other);
                        RemoveAt(0);
                    }
                    this.parentGrid.OnSelectionChanged(EventArgs.Empty);
                }
                base.OnClear();
            }
        }

        public class GridRowHeaderCollection: System.Collections.CollectionBase
        {
            private Grid parent = null;

            internal GridRowHeaderCollection(Grid parentGrid)
            {
                this.parent = parentGrid;
            }

            public GridRowHeader this[int index]
            {
                get{return (GridRowHeader)List[index];}
                set{List[index] = value;}
            }

            public void AddRange(GridRowHeader[] headers)
            {
                if(headers != null)
                {
                    foreach(GridRowHeader header in headers)
                    {
                        this.Add(header);
                    }
                }
            }

            public int Add(GridRowHeader value) 
            {
                return List.Add(value);
            }

            public GridRowHeader Add(string name)
            {
                GridRowHeader value = new GridRowHeader(name);
                this.List.Add(value);
                return value;
            }

            public int IndexOf(GridRowHeader value)
            {
                return List.IndexOf(value);
            }

            public void Remove(GridRowHeader value)
            {
                List.Remove(value);
            }

            protected override void OnInsertComplete(int index, object value)
            {
                if(this.parent != null)
                {
                    GridRowHeader curHeader = (GridRowHeader)value;
                    curHeader.SetGrid(this.parent);
                    curHeader.SetIndex(index);
                    // Row and column headers with the same index get the same TabIndex.
                    curHeader.TabIndex = this.parent.TabIndex + index;
                    
                    curHeader.Bounds = this.parent.CalculateRowBounds(index);

                    // link with previous header
                    if(index != 0)
                    {
                        // Linking to the previous header relies on headers being appended in
                        // order, so that index - 1 is the previous header.
                        curHeader.SetPreviousHeader(this[index - 1]);
                        curHeader.PreviousHeader.SetNextHeader(curHeader);
                    }

                    // add event handlers to know about the activity on the header
                    curHeader.SelectedChanged += new SelectedChangedEventHandler(this.parent.headerSelectedChanged);
                    curHeader.RowHeaderDragStarted += new EventHandler(this.parent.headerDragStarted);
                    curHeader.RowHeaderDragOver +=new EventHandler(this.parent.headerDragOver);
                    curHeader.RowHeaderDragStopped += new EventHandler(this.parent.headerDragStopped);

                    // add the header to the parent grid's controls
                    this.parent.Controls.Add(curHeader);

                    // if the other collection has any items, cells are to be added
                    if (curHeader.Grid.Columns.Count != 0)
                    {
                        // One cell is created per existing column, so the grid holds rows ×
                        // columns cells whichever collection is filled first. If columns are added
                        // before rows, flat indices run row by row. With seven columns, the cell
                        // for row 2, column 2 gets Index 16.
                        Cell newCell;
                        foreach(GridColumnHeader header in this.parent.Columns)
                        {
                            // new cell is being added
                            newCell = new Cell();
                            
                            // these two are important for proper indexing
                            newCell.SetRowIndex(curHeader.Index);
                            newCell.SetColumnIndex(header.Index);

                            // add to the containers
                            header.Cells.Add(newCell);
                            // Each cell is listed in three places: its column header, its row
                            // header and the grid's flat list. Only the grid's list assigns Index
                            // and wires events.
                            curHeader.Cells.Add(newCell);
                            this.parent.Cells.Add(newCell);
                        }
                    }
                    
                    // Adjust the height of the parent grid
                    // call this only after the cells have been added to
                    // all of the collections
                    this.parent.Height = curHeader.Bottom;

                }  // end event handler addition (if any required)
                // The grid's Height is set above only after all three collections hold the new
                // cells.
                base.OnInsertComplete(index, value);
            }
        }

        public class GridColumnHeaderCollection: System.Collections.CollectionBase
        {
            private Grid parent = null;

            internal GridColumnHeaderCollection(Grid parentGrid)
            {
                this.parent = parentGrid;
            }

            public GridColumnHeader this[int index]
            {
                get{return (GridColumnHeader)List[index];}
                set{List[index] = value;}
            }

            /// <summary>
            /// A null array throws NullReferenceException here. The rows' AddRange ignores null.
            /// </summary>
            public void AddRange(GridColumnHeader[] headers)
            {
                foreach(GridColumnHeader header in headers)
                {
                    this.Add(header);
                }
            }
            public int Add(GridColumnHeader value) 
            {
                return List.Add(value);
            }

            public GridColumnHeader Add(string name)
            {
                GridColumnHeader value = new GridColumnHeader(name);
                this.List.Add(value);
                return value;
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
            /// Unlike the rows' collection, this does not check for a missing grid.
            /// </summary>
            protected override void OnInsertComplete(int index, object value)
            {
                GridColumnHeader curHeader = (GridColumnHeader)value;
                curHeader.SetGrid(this.parent);
                curHeader.SetIndex(index);
                curHeader.TabIndex = this.parent.TabIndex + index;
                
                curHeader.Bounds =  this.parent.CalculateColumnBounds(index);

                // link with previous header
                if(index != 0)
                {
                    curHeader.SetPreviousHeader(this[index - 1]);
                    curHeader.PreviousHeader.SetNextHeader(curHeader);
                }

                // add event handlers to know about the activity on the header
                curHeader.SelectedChanged += new SelectedChangedEventHandler(this.parent.headerSelectedChanged);
                curHeader.ColumnHeaderDragStarted += new EventHandler(this.parent.headerDragStarted);
                curHeader.ColumnHeaderDragOver +=new EventHandler(this.parent.headerDragOver);
                curHeader.ColumnHeaderDragStopped += new EventHandler(this.parent.headerDragStopped);

                // add the header to the parent grid's controls
                this.parent.Controls.Add(curHeader);

                // if the other collection has any items, cells are to be added
                if (curHeader.Grid.Rows.Count != 0)
                {
                    // Mirrors the rows' collection. If rows are added before columns, flat indices
                    // run column by column. With 24 rows, the cell for row 2, column 1 gets Index
                    // 26.
                    Cell newCell;
                    foreach(GridRowHeader header in this.parent.Rows)
                    {
                        // new cell is being added
                        newCell = new Cell();
                        
                        // these two are important for proper indexing
                        newCell.SetRowIndex(header.Index);
                        newCell.SetColumnIndex(curHeader.Index);

                        // add to the containers
                        curHeader.Cells.Add(newCell);
                        header.Cells.Add(newCell);
                        this.parent.Cells.Add(newCell);
                    }
                }
                
                // Adjust the width of the parent grid
                // call this only after the cells have been added to
                // all of the collections
                this.parent.Width = curHeader.Right;

                base.OnInsertComplete(index, value);
            }
        }
        #endregion Nested Classes
        
        #region Nested Classes

        /// <summary>
        /// Holds the inclusive row and column bounds of the last rectangle selected. Row headers'
        /// Cells lists are indexed by column, so Rows[row].Cells[column] finds a corner.
        /// </summary>
        public class HotRectangleIndices : System.ICloneable
        {
            private int firstRowIndex;
            private int lastRowIndex;
            private int firstColumnIndex;
            private int lastColumnIndex;

            private Grid parent;

            public HotRectangleIndices(Grid grid)
            {
                this.parent = grid;
            }

            public int FirstColumnIndex
            {
                get{return this.firstColumnIndex;}
                set{this.firstColumnIndex = value;}
            }

            public int LastColumnIndex
            {
                get{return this.lastColumnIndex;}
                set{this.lastColumnIndex = value;}
            }

            public int FirstRowIndex
            {
                get{return this.firstRowIndex;}
                set{this.firstRowIndex = value;}
            }

            public int LastRowIndex
            {
                get{return this.lastRowIndex;}
                set{this.lastRowIndex = value;}
            }

            /// <summary>
            /// Easy access to the TopLeftCell
            /// </summary>
            public Cell TopLeftCell
            {
                get
                {
                    // The corner getters return null when a checked index is -1.
                    if(!this.ValidateValues()) return null;
                    return this.parent.Rows[this.firstRowIndex].Cells[this.firstColumnIndex];
                }
            }
            /// <summary>
            /// Easy access to the TopRightCell
            /// </summary>
            public Cell TopRightCell
            {
                get
                {
                    if(!this.ValidateValues()) return null;
                    return this.parent.Rows[this.firstRowIndex].Cells[this.lastColumnIndex];
                }
            }

            /// <summary>
            /// Easy access to the BottomLeftCell
            /// </summary>
            public Cell BottomLeftCell
            {
                get
                {
                    if(!this.ValidateValues()) return null;
                    return this.parent.Rows[this.lastRowIndex].Cells[this.firstColumnIndex];
                }
            }

            /// <summary>
            /// Easy access to the BottomRightCell
            /// </summary>
            public Cell BottomRightCell
            {
                get
                {
                    if(!this.ValidateValues()) return null;
                    return this.parent.Rows[this.lastRowIndex].Cells[this.lastColumnIndex];
                }
            }

            private bool ValidateValues()
            {
                if(this.firstColumnIndex == -1 || this.lastColumnIndex == -1 ||
                    this.lastRowIndex == -1 || this.lastColumnIndex == -1) return false;
                else return true;

            }
            #region ICloneable Members

            /// <summary>
            /// The copy shares the parent grid but not the bounds. This lets SelectRectangleOfCells
            /// keep the old bounds after overwriting hotIndices.
            /// </summary>
            public object Clone()
            {
                return new HotRectangleIndices(this.parent)
                {
                    firstColumnIndex = this.firstColumnIndex,
                    lastColumnIndex = this.lastColumnIndex,
                    firstRowIndex = this.firstRowIndex,
                    lastRowIndex = this.lastRowIndex
                };
            }

            #endregion
        }
        #endregion Nested Classes

    }
}
