using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI
{
    /// <summary>
    /// GridElement is the base class from which grid elements (Header, Cell, Spacer) are
    /// derived.
    /// </summary>
    public class GridElement : UserControl
    {
        /// <summary>
        /// Explicit backing field so OnSelectedChanged can test for and raise the handlers.
        /// </summary>
        private SelectedChangedEventHandler selectedChanged;

        private bool selected;
        private int index;
        private Grid grid;

        public event SelectedChangedEventHandler SelectedChanged
        {
            add
            {
                selectedChanged += value;
            }

            remove
            {
                selectedChanged -= value;
            }
        }

        /// <summary>
        /// Construct a new GridElement.
        /// </summary>
        public GridElement()
        {
            TabStop = false;
        }

        /// <summary>
        /// Construct a new GridElement with the specified name.
        /// </summary>
        /// <param name="name">
        /// Name of the GridElement.
        /// </param>
        public GridElement(string name)
        {
            Text = name; // this is used in place of the Name property, so that we can use Text in the designer
        }

        /// <summary>
        /// Index of the Element in the Grid.
        /// </summary>
        public int Index
        {
            get
            {
                return index;
            }
        }

        /// <summary>
        /// Grid the element belongs to.
        /// </summary>
        public Grid Grid
        {
            get
            {
                return grid;
            }
        }

        /// <summary>
        /// Whether the element is selected.
        /// </summary>
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                // Only a real change is passed on. DoSelectionChange flips the flag instead of
                // assigning it, so calling it when the value already matches would invert it.
                if (selected != value)
                    DoSelectionChange(SelectionSource.Other);
            }
        }

        /// <summary>
        /// Virtual OnSelectedChanged Method
        /// </summary>
        /// <param name="e">SelectedChangedEventArgs</param>
        protected virtual void OnSelectedChanged(SelectedChangedEventArgs e)
        {
            if (selectedChanged != null)
            {
                selectedChanged(this, e);
            }
        }

        internal void SetIndex(int cellIndex)
        {
            index = cellIndex;
        }

        internal void SetGrid(Grid parent)
        {
            grid = parent;
        }

        /// <summary>
        /// These let grid code in the same assembly feed mouse events to an element through its
        /// protected handlers.
        /// </summary>
        internal void DoMouseDown(MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        internal void DoMouseMove(MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        internal void DoMouseUp(MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        /// <summary>
        /// Called directly, this always inverts the selection and always raises SelectedChanged,
        /// whatever the current state. The repaint follows so the border shows the new state.
        /// </summary>
        internal void DoSelectionChange(SelectionSource source)
        {
            selected = !selected;
            OnSelectedChanged(new SelectedChangedEventArgs(source));
            Refresh();
        }

    }

    /// <summary>
    /// Cell is the class from which all grid Cell items are derived.
    /// </summary>
    public class Cell : GridElement
    {
        /// <summary>
        /// A cell is placed by its row and column headers and linked to its neighbours in both
        /// traversal orders. It raises drag events while the button is held and the pointer crosses
        /// other cells.
        /// </summary>
        private EventHandler cellDragStarted;
        private EventHandler cellDragOver;
        private EventHandler cellDragStopped;

        private int rowIndex;
        private int columnIndex;

        private Cell previousRowSibling;
        private Cell nextRowSibling;
        private Cell previousColumnSibling;
        private Cell nextColumnSibling;
        
        private GridColumnHeader columnParent;
        private GridRowHeader rowParent;

        /// <summary>
        /// Checked sets the fill colour, while Selected only adds the rectangle borders drawn in
        /// OnPaint.
        /// </summary>
        private bool isChecked;

        private bool mouseDown;
        private bool dragInProgress;

        private Cell currentDragTarget;

        /// <summary>
        /// Construct a new cell
        /// </summary>
        public Cell()
        {
            isChecked = false;
        }

        /// <summary>
        /// Event for when cell drag starts.
        /// </summary>
        public event EventHandler CellDragStarted
        {
            add
            {
                cellDragStarted += value;
            }

            remove
            {
                cellDragStarted -= value;
            }
        }

        /// <summary>
        /// Event for when cell drag stops.
        /// </summary>
        public event EventHandler CellDragStopped
        {
            add
            {
                cellDragStopped += value;
            }

            remove
            {
                cellDragStopped -= value;
            }
        }

        /// <summary>
        /// Event for when dragging over a new cell.
        /// </summary>
        public event EventHandler CellDragOver
        {
            add
            {
                cellDragOver += value;
            }

            remove
            {
                cellDragOver -= value;
            }
        }

        /// <summary>
        /// Cell's previous cell when traversing left and up.
        /// </summary>
        public Cell PreviousRowSibling
        {
            get
            {
                return previousRowSibling;
            }
        }

        /// <summary>
        /// Cell's next cell when traversing right and down.
        /// </summary>
        public Cell NextRowSibling
        {
            get
            {
                return nextRowSibling;
            }
        }

        /// <summary>
        /// Cell's previous cell when traversing up and left.
        /// </summary>
        public Cell PreviousColumnSibling
        {
            get
            {
                return previousColumnSibling;
            }
        }

        /// <summary>
        /// Cell's next cell when traversing down and right.
        /// </summary>
        public Cell NextColumnSibling
        {
            get
            {
                return nextColumnSibling;
            }
        }

        /// <summary>
        /// Cell's row index in corresponding column's cell list (same as Index).
        /// </summary>
        public int RowIndex
        {
            get
            {
                return rowIndex;
            }
        }

        /// <summary>
        /// Cell's column index in corresponding row's cell list.
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return columnIndex;
            }
        }

        /// <summary>
        /// Whether a cell is checked, overrides default selected functionality.
        /// </summary>
        public bool Checked
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
                // Repaints at once so the fill colour follows the new value.
                this.Refresh();
            }
        }

        /// <summary>
        /// Cell's column header.
        /// </summary>
        public GridColumnHeader ColumnHeader
        {
            get
            {
                return columnParent;
            }
        }

        /// <summary>
        /// Cell's row header.
        /// </summary>
        public GridRowHeader RowHeader
        {
            get
            {
                return rowParent;
            }
        }

        /// <summary>
        /// Event for cell paint.
        /// </summary>
        /// <param name="e">
        /// <see cref="System.Windows.Forms.PaintEventArgs"/>
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Color cellColor;

            if (Checked) // selected
                cellColor = SystemColors.HotTrack;
            else
                cellColor = SystemColors.Window;

            // Fill and text come first and borders last, so the selection outline is never painted
            // over.
            DrawCell(e.Graphics, cellColor);

            DrawText(e.Graphics);

            // Only the outer edges of the HotIndices rectangle are drawn. A cell within the column
            // range draws top or bottom when on the first or last row, and a cell within the row
            // range draws left or right when on the first or last column. A single-cell selection
            // draws all four.
            if (Selected)
            {
                // Two outline styles, chosen by whether the grid has an active control. Active: a
                // 4 px dark line at offset 1 with a 2 px window-coloured line at offset 3 inside
                // it. Inactive: a 1 px dark line on the outermost pixel with a 3 px
                // window-coloured band at offset 1.
                if (Grid.ActiveControl != null)
                {
                    using (Pen solidPen = new Pen(SystemBrushes.WindowText, 4.0f))
                    {
                        using (Pen thickPen = new Pen(SystemBrushes.Window, 2.0f))
                        {
                            // The range tests repeat so that every window-coloured line is drawn
                            // before any dark line, and the dark lines, drawn last, win where the
                            // pens overlap.
                            if (Grid.HotIndices.FirstColumnIndex <= columnIndex && Grid.HotIndices.LastColumnIndex >= columnIndex)
                            {
                                if (Grid.HotIndices.FirstRowIndex == rowIndex) // top border selected
                                {
                                    e.Graphics.DrawLine(thickPen, 0, 3, Width, 3);
                                }
                                if (Grid.HotIndices.LastRowIndex == rowIndex) // bottom border selected
                                {
                                    // For Height 20 this light line sits at y 17 and the dark
                                    // bottom line at y 19.
                                    e.Graphics.DrawLine(thickPen, 0, Height - 3, Width, Height - 3);
                                }
                            }
                            if (Grid.HotIndices.FirstRowIndex <= rowIndex && Grid.HotIndices.LastRowIndex >= rowIndex)
                            {
                                if (Grid.HotIndices.FirstColumnIndex == columnIndex) // left border selected
                                {
                                    e.Graphics.DrawLine(thickPen, 3, 0, 3, Height);
                                }
                                if (Grid.HotIndices.LastColumnIndex == columnIndex) // right border selected
                                {
                                    e.Graphics.DrawLine(thickPen, Width - 3, 0, Width - 3, Height);
                                }
                            }
                            
                            if (Grid.HotIndices.FirstColumnIndex <= columnIndex && Grid.HotIndices.LastColumnIndex >= columnIndex)
                            {
                                if (Grid.HotIndices.FirstRowIndex == rowIndex) // top border selected
                                {
                                    e.Graphics.DrawLine(solidPen, 0, 1, Width, 1);
                                }
                                if (Grid.HotIndices.LastRowIndex == rowIndex) // bottom border selected
                                {
                                    e.Graphics.DrawLine(solidPen, 0, Height - 1, Width, Height - 1);
                                }
                            }
                            if (Grid.HotIndices.FirstRowIndex <= rowIndex && Grid.HotIndices.LastRowIndex >= rowIndex)
                            {
                                if (Grid.HotIndices.FirstColumnIndex == columnIndex) // left border selected
                                {
                                    e.Graphics.DrawLine(solidPen, 1, 0, 1, Height);
                                }
                                if (Grid.HotIndices.LastColumnIndex == columnIndex) // right border selected
                                {
                                    e.Graphics.DrawLine(solidPen, Width - 1, 0, Width - 1, Height);
                                }
                            }
                        }
                    }
                }
                else // not the active control
                {
                    using (Pen thinPen = new Pen(SystemBrushes.WindowText, 1.0f))
                    {
                        using (Pen thickPen = new Pen(SystemBrushes.Window, 3.0f))
                        {
                            if (Grid.HotIndices.FirstColumnIndex <= columnIndex && Grid.HotIndices.LastColumnIndex >= columnIndex)
                            {
                                if (Grid.HotIndices.FirstRowIndex == rowIndex) // top border selected
                                {
                                    e.Graphics.DrawLine(thickPen, 0, 1, Width, 1);
                                }
                                if (Grid.HotIndices.LastRowIndex == rowIndex) // bottom border selected
                                {
                                    e.Graphics.DrawLine(thickPen, 0, Height - 2, Width, Height - 2);
                                }
                            }
                            if (Grid.HotIndices.FirstRowIndex <= rowIndex && Grid.HotIndices.LastRowIndex >= rowIndex)
                            {
                                if (Grid.HotIndices.FirstColumnIndex == columnIndex) // left border selected
                                {
                                    e.Graphics.DrawLine(thickPen, 1, 0, 1, Height);
                                }
                                if (Grid.HotIndices.LastColumnIndex == columnIndex) // right border selected
                                {
                                    e.Graphics.DrawLine(thickPen, Width - 2, 0, Width - 2, Height);
                                }
                            }

                            if (Grid.HotIndices.FirstColumnIndex <= columnIndex && Grid.HotIndices.LastColumnIndex >= columnIndex)
                            {
                                if (Grid.HotIndices.FirstRowIndex == rowIndex) // top border selected
                                {
                                    e.Graphics.DrawLine(thinPen, 0, 0, Width, 0);
                                }
                                if (Grid.HotIndices.LastRowIndex == rowIndex) // bottom border selected
                                {
                                    e.Graphics.DrawLine(thinPen, 0, Height - 1, Width, Height - 1);
                                }
                            }
                            if (Grid.HotIndices.FirstRowIndex <= rowIndex && Grid.HotIndices.LastRowIndex >= rowIndex)
                            {
                                if (Grid.HotIndices.FirstColumnIndex == columnIndex) // left border selected
                                {
                                    e.Graphics.DrawLine(thinPen, 0, 0, 0, Height);
                                }
                                if (Grid.HotIndices.LastColumnIndex == columnIndex) // right border selected
                                {
                                    e.Graphics.DrawLine(thinPen, Width - 1, 0, Width - 1, Height);
                                }
                            }
                        }
                    }
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Focus received event.
        /// </summary>
        /// <param name="e">
        /// <see cref="System.EventArgs"/>
        /// </param>
        protected override void OnGotFocus(EventArgs e)
        {
            // With no remembered element, focus is redirected to the first cell, so Grid.Cells
            // must not be empty. That cell's own OnGotFocus then finds LastActiveElement set and
            // does not redirect again.
            if (Grid.LastActiveElement == null)
            {
                Grid.LastActiveElement = Grid.Cells[0];
                Grid.Cells[0].Focus();
            }
            // Selected cells repaint because their border style depends on whether the grid has an
            // active control.
            foreach (Cell cell in Grid.SelectedCells)
                cell.Refresh();
            this.Refresh();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Focus lost event.
        /// </summary>
        /// <param name="e">
        /// <see cref="System.EventArgs"/>
        /// </param>
        protected override void OnLostFocus(EventArgs e)
        {
            // When focus has left the grid, every selected cell repaints in the inactive style.
            // Otherwise focus moved within the grid and only this cell needs redrawing.
            if (Grid.ActiveControl == null)
            {
                foreach (Cell cell in Grid.SelectedCells)
                    cell.Refresh();
            }
            else
                this.Refresh();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Mouse down event
        /// </summary>
        /// <param name="e">
        /// <see cref="System.Windows.Forms.MouseEventArgs"/>
        /// </param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Set here and cleared only in OnMouseUp. Moves count toward a drag only while it is
            // set.
            mouseDown = true;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Mouse move event.
        /// </summary>
        /// <param name="e">
        /// <see cref="System.Windows.Forms.MouseEventArgs"/>
        /// </param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (mouseDown)
            {
                // The point is mapped from this cell to the screen to grid coordinates, because a
                // Windows Forms control keeps receiving mouse moves after a button is pressed on
                // it, even with the pointer over another cell. GetChildAtPoint gives null outside
                // the grid's children.
                Control hitControl = Grid.GetChildAtPoint(Grid.PointToClient(PointToScreen(new Point(e.X, e.Y))));
                if (hitControl != null)
                {
                    if (!dragInProgress)
                    {
                        // Moving within the pressed cell is not a drag. The drag starts the first
                        // time the pointer reaches another child of the grid, even one that is not
                        // a cell, which then gets no drag-over.
                        if (hitControl != this)
                        {
                            dragInProgress = true;
                            OnCellDragStarted(EventArgs.Empty);
                            if (hitControl != currentDragTarget && hitControl is Cell)
                            {
                                currentDragTarget = hitControl as Cell;
                                // Drag-over is raised with the target cell as sender, once per
                                // entry. Staying on the same cell raises nothing more.
                                currentDragTarget.OnCellDragOver(EventArgs.Empty);
                            }
                        }
                    }
                    else
                    {
                        if (hitControl != currentDragTarget && hitControl is Cell)
                        {
                            currentDragTarget = hitControl as Cell;
                            currentDragTarget.OnCellDragOver(EventArgs.Empty);
                        }
                    }
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Mouse up event.
        /// </summary>
        /// <param name="e">
        /// <see cref="System.Windows.Forms.MouseEventArgs"/>
        /// </param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            mouseDown = false;
            dragInProgress = false;
            currentDragTarget = null;
            // Raised on every button release, even a plain click with no drag, so handlers must
            // allow a stop without a start.
            OnCellDragStopped(EventArgs.Empty);
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Cell drag starts event.
        /// </summary>
        /// <param name="e">
        /// <see cref="System.EventArgs"/>
        /// </param>
        protected virtual void OnCellDragStarted(EventArgs e)
        {
            if (cellDragStarted != null)
            {
                cellDragStarted(this, e);
            }
        }

        /// <summary>
        /// Cell drag stops event.
        /// </summary>
        /// <param name="e">
        /// <see cref="System.EventArgs"/>
        /// </param>
        protected virtual void OnCellDragStopped(EventArgs e)
        {
            if (cellDragStopped != null)
            {
                cellDragStopped(this, e);
            }
        }

        /// <summary>
        /// Cell drag over event.
        /// </summary>
        /// <param name="e">
        /// <see cref="System.EventArgs"/>
        /// </param>
        protected virtual void OnCellDragOver(EventArgs e)
        {
            if (cellDragOver != null)
            {
                cellDragOver(this, e);
            }
        }

        internal void SetRowIndex(int index)
        {
            rowIndex = index;
        }

        internal void SetColumnIndex(int index)
        {
            columnIndex = index;
        }

        internal void SetPreviousRowSibling(Cell sibling)
        {
            previousRowSibling = sibling;
        }

        internal void SetNextRowSibling(Cell sibling)
        {
            nextRowSibling = sibling;
        }

        internal void SetPreviousColumnSibling(Cell sibling)
        {
            previousColumnSibling = sibling;
        }

        internal void SetNextColumnSibling(Cell sibling)
        {
            nextColumnSibling = sibling;
        }

        internal void SetRowParent(GridRowHeader parent)
        {
            rowParent = parent;
            // Position and size are copied from the header when set. A header moved later is not
            // followed until this is called again.
            Top = parent.Top;
            Height = parent.Height;
        }

        internal void SetColumnParent(GridColumnHeader parent)
        {
            columnParent = parent;
            Left = parent.Left;
            Width = parent.Width;
        }

        internal void SetFocus()
        {
            Focus();
            // Focusing a cell this way selects it as a one-cell rectangle.
            Grid.SelectRectangleOfCells(this, this);
        }

        /// <summary>
        /// Draw text override.
        /// </summary>
        /// <param name="graphics">
        /// <see cref="System.Drawing.Graphics"/>
        /// </param>
        protected virtual void DrawText(Graphics graphics)
        {
            // Text is always black at (1,1), on either fill colour.
            graphics.DrawString(Text, this.Font, Brushes.Black, 1.0f, 1.0f);
        }

        /// <summary>
        /// Draw cell override.
        /// </summary>
        /// <param name="graphics">
        /// <see cref="System.Drawing.Graphics"/>
        /// </param>
        /// <param name="cellColor">
        /// <see cref="System.Drawing.Color"/>
        /// </param>
        protected virtual void DrawCell(Graphics graphics, Color cellColor)
        {
            using (Brush brush = new SolidBrush(cellColor))
            {
                using (Pen pen = new Pen(Color.LightGray))
                {
                    graphics.FillRectangle(brush, 0, 0, Width, Height); // area
                    // The outline is one pixel wider and taller than the given size, so Width - 1
                    // and Height - 1 keep its right and bottom edges inside the cell.
                    graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1); // border
                }
            }
        }
    }
}
