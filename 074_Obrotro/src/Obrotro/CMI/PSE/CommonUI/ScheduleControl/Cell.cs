/*
 * Implements one square of the schedule grid: a GridElement that knows its row and column
 * position, its four neighbouring cells and its row and column headers, and carries a Checked
 * flag. Code in the same assembly wires these links through the internal Set methods. SetRowParent
 * and SetColumnParent also copy the headers' position and size, so a cell's bounds follow its
 * headers. Painting fills the cell according to Checked and, when the cell is Selected, outlines
 * whichever of its sides lie on the edge of Grid.HotIndices, using a thicker style while the grid
 * has an active control. Mouse handling turns a press followed by moves across other cells into
 * CellDragStarted, CellDragOver and CellDragStopped events.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Obrotro.CMI.PSE.CommonUI.ScheduleControl
{
    public class Cell : GridElement
    {
        // Private variables
        private int rowIndex, columnIndex;
        private bool isChecked;
        /// <summary>
        /// Set by a press and cleared by release; OnMouseMove does drag tracking only while it is
        /// true.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// Becomes true once the pointer, with the button still down, first reaches a child of the
        /// grid other than this cell.
        /// </summary>
        private bool dragInProgress;
        private Cell previousRowSibling;
        private Cell nextRowSibling;
        private Cell previousColumnSibling;
        private Cell nextColumnSibling;
        /// <summary>
        /// The last cell that was told about the drag. It is compared with the child under the
        /// pointer so that CellDragOver fires once per entry into a cell, not on every move.
        /// </summary>
        private Cell currentDragTarget;
        private GridColumnHeader columnParent;
        private GridRowHeader rowParent;

        // Events
        public event System.EventHandler CellDragStarted;
        public event System.EventHandler CellDragStopped;
        public event System.EventHandler CellDragOver;

        // Constructors
        public Cell()
        {
            this.isChecked = false;
        }

        // Public properties
        public Cell PreviousRowSibling
        {
            get
            {
                return this.previousRowSibling;
            }
        }

        public Cell NextRowSibling
        {
            get
            {
                return this.nextRowSibling;
            }
        }

        public Cell PreviousColumnSibling
        {
            get
            {
                return this.previousColumnSibling;
            }
        }

        public Cell NextColumnSibling
        {
            get
            {
                return this.nextColumnSibling;
            }
        }

        public int RowIndex
        {
            get
            {
                return this.rowIndex;
            }
        }

        public int ColumnIndex
        {
            get
            {
                return this.columnIndex;
            }
        }

        public bool Checked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                // Setting Checked always repaints at once, even if the value is unchanged.
                this.isChecked = value;
                this.Refresh();
            }
        }

        public GridColumnHeader ColumnHeader
        {
            get
            {
                return this.columnParent;
            }
        }

        public GridRowHeader RowHeader
        {
            get
            {
                return this.rowParent;
            }
        }

        /// <summary>
        /// Painting goes in order: fill and border, then text, then the selection outline, so the
        /// outline lies on top. Outline sides are drawn only where this cell sits on the edge of
        /// the hot rectangle. With HotIndices spanning rows 2 to 4 and columns 1 to 3, cell (2,1)
        /// gets a top and a left line, cell (4,3) a bottom and a right line, and cell (3,2) none.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Draw cell
            Color cellColor;
            if (this.Checked)
                cellColor = SystemColors.HotTrack;
            else
                cellColor = SystemColors.Window;

            this.DrawCell(e.Graphics, cellColor);
            this.DrawText(e.Graphics);

            // Show selection/focus
            if (this.Selected)
            {
                // A non-null ActiveControl on the grid selects the focused style: a 4-pixel
                // WindowText line with a 2-pixel Window-coloured line just inside it. Otherwise a
                // 1-pixel WindowText line is drawn with a 3-pixel Window line inside. OnGotFocus
                // and OnLostFocus repaint the selected cells so they switch between these styles.
                if (this.Grid.ActiveControl != null)
                {
                    using (Pen pen1 = new Pen(SystemBrushes.WindowText, 4))
                    {
                        using (Pen pen2 = new Pen(SystemBrushes.Window, 2))
                        {
                            // Draw top
                            if ((this.Grid.HotIndices.FirstColumnIndex <= this.columnIndex) && (this.Grid.HotIndices.LastColumnIndex >= this.columnIndex))
                            {
                                if (this.Grid.HotIndices.FirstRowIndex == this.rowIndex)
                                    e.Graphics.DrawLine(pen2, 0, 3, (this.Width), 3);
                                if (this.Grid.HotIndices.LastRowIndex == this.rowIndex)
                                    e.Graphics.DrawLine(pen2, 0, this.Height - 3, this.Width, this.Height - 3);
                            }

                            // Draw left
                            if ((this.Grid.HotIndices.FirstRowIndex <= this.rowIndex) && (this.Grid.HotIndices.LastRowIndex >= this.rowIndex))
                            {
                                if (this.Grid.HotIndices.FirstColumnIndex == this.columnIndex)
                                    e.Graphics.DrawLine(pen2, 3, 0, 3, this.Height);
                                if (this.Grid.HotIndices.LastColumnIndex == this.columnIndex)
                                    e.Graphics.DrawLine(pen2, this.Width - 3, 0, this.Width - 3, this.Height);
                            }

                            // The WindowText pass runs after the Window pass, so the dark line is
                            // drawn over the light one where the two overlap.
                            if ((this.Grid.HotIndices.FirstColumnIndex <= this.columnIndex) && (this.Grid.HotIndices.LastColumnIndex >= this.columnIndex))
                            {
                                if (this.Grid.HotIndices.FirstRowIndex == this.rowIndex)
                                    e.Graphics.DrawLine(pen1, 0, 1, (this.Width), 1);
                                if (this.Grid.HotIndices.LastRowIndex == this.rowIndex)
                                    e.Graphics.DrawLine(pen1, 0, this.Height - 1, this.Width, this.Height - 1);
                            }

                            if ((this.Grid.HotIndices.FirstRowIndex <= this.rowIndex) && (this.Grid.HotIndices.LastRowIndex >= this.rowIndex))
                            {
                                if (this.Grid.HotIndices.FirstColumnIndex == this.columnIndex)
                                    e.Graphics.DrawLine(pen1, 1, 0, 1, this.Height);
                                if (this.Grid.HotIndices.LastColumnIndex == this.columnIndex)
                                    e.Graphics.DrawLine(pen1, this.Width - 1, 0, this.Width - 1, this.Height);
                            }
                        }
                    }
                }
                else
                {
                    using (Pen pen1 = new Pen(SystemBrushes.WindowText, 1))
                    {
                        using (Pen pen2 = new Pen(SystemBrushes.Window, 3))
                        {
                            // Draw top
                            if ((this.Grid.HotIndices.FirstColumnIndex <= this.columnIndex) && (this.Grid.HotIndices.LastColumnIndex >= this.columnIndex))
                            {
                                if (this.Grid.HotIndices.FirstRowIndex == this.rowIndex)
                                    e.Graphics.DrawLine(pen2, 0, 1, (this.Width), 1);
                                if (this.Grid.HotIndices.LastRowIndex == this.rowIndex)
                                    e.Graphics.DrawLine(pen2, 0, this.Height - 2, this.Width, this.Height - 2);
                            }

                            // Draw left
                            if ((this.Grid.HotIndices.FirstRowIndex <= this.rowIndex) && (this.Grid.HotIndices.LastRowIndex >= this.rowIndex))
                            {
                                if (this.Grid.HotIndices.FirstColumnIndex == this.columnIndex)
                                    e.Graphics.DrawLine(pen2, 1, 0, 1, this.Height);
                                if (this.Grid.HotIndices.LastColumnIndex == this.columnIndex)
                                    e.Graphics.DrawLine(pen2, this.Width - 2, 0, this.Width - 2, this.Height);
                            }

                            if ((this.Grid.HotIndices.FirstColumnIndex <= this.columnIndex) && (this.Grid.HotIndices.LastColumnIndex >= this.columnIndex))
                            {
                                if (this.Grid.HotIndices.FirstRowIndex == this.rowIndex)
                                    e.Graphics.DrawLine(pen1, 0, 0, (this.Width), 0);
                                if (this.Grid.HotIndices.LastRowIndex == this.rowIndex)
                                    e.Graphics.DrawLine(pen1, 0, this.Height - 1, this.Width, this.Height - 1);
                            }

                            if ((this.Grid.HotIndices.FirstRowIndex <= this.rowIndex) && (this.Grid.HotIndices.LastRowIndex >= this.rowIndex))
                            {
                                if (this.Grid.HotIndices.FirstColumnIndex == this.columnIndex)
                                    e.Graphics.DrawLine(pen1, 0, 0, 0, this.Height);
                                if (this.Grid.HotIndices.LastColumnIndex == this.columnIndex)
                                    e.Graphics.DrawLine(pen1, this.Width - 1, 0, this.Width - 1, this.Height);
                            }
                        }
                    }
                }
            }
            
            base.OnPaint(e);
        }

        /// <summary>
        /// If the grid has no last active element yet, the grid's first cell becomes that element
        /// and takes focus, so the first focus on the grid starts at Cells[0]. All selected cells
        /// and this one are then repainted, because their outline depends on the grid's
        /// active-control state.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if (this.Grid.LastActiveElement == null)
            {
                this.Grid.LastActiveElement = this.Grid.Cells[0];
                this.Grid.Cells[0].Focus();
            }

            foreach (Cell cell in Grid.SelectedCells)
            {
                cell.Refresh();
            }
            Refresh();

            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // A null ActiveControl means focus has left the grid's children, so every selected
            // cell is repainted in the unfocused style; otherwise only this cell needs repainting.
            if (this.Grid.ActiveControl == null )
            {
                foreach (Cell cell in Grid.SelectedCells)
                {
                    cell.Refresh();
                }
            }
            else
            {
                Refresh();
            }

            base.OnLostFocus(e);
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseDown = true;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// The pointer position is converted from this cell's coordinates to screen coordinates and
        /// then to the grid's client coordinates. The grid's child at that point is the hit target,
        /// so a move is resolved against the grid's layout rather than against the cell that
        /// receives the event.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (mouseDown)
            {
                Control childControl;

                // Find the control under the pointer position
                childControl = this.Grid.GetChildAtPoint(this.Grid.PointToClient(this.PointToScreen(new Point(e.X, e.Y))));

                if (childControl != null)
                {
                    // The drag starts only when the pointer first reaches another child; moving
                    // within the pressed cell never raises anything. Trace: press on A, then move
                    // onto B, and A raises CellDragStarted and B raises CellDragOver. Moving on to
                    // C raises CellDragOver from C, and returning to B raises it from B again.
                    if (!dragInProgress)
                    {
                        if (childControl != this)
                        {
                            dragInProgress = true;
                            OnCellDragStarted(new EventArgs());

                            // A child that is not a Cell still starts the drag but is never
                            // recorded as a target.
                            if ((childControl != currentDragTarget) && (childControl is Cell))
                            {
                                currentDragTarget = childControl as Cell;
                                currentDragTarget.OnCellDragOver(new EventArgs());
                            }
                        }
                    }
                    else
                    {
                        if ((childControl != currentDragTarget) && (childControl is Cell))
                        {
                            currentDragTarget = childControl as Cell;
                            currentDragTarget.OnCellDragOver(new EventArgs());
                        }
                    }
                }
            }
            
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Release clears all drag state and always raises CellDragStopped, including after a plain
        /// click with no drag.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            mouseDown = false;
            dragInProgress = false;
            currentDragTarget = null;
            OnCellDragStopped(new EventArgs());
            
            base.OnMouseUp(e);
        }

        protected virtual void OnCellDragStarted(EventArgs e)
        {
            if (this.CellDragStarted != null)
                CellDragStarted(this, e);
        }

        protected virtual void OnCellDragStopped(EventArgs e)
        {
            if (this.CellDragStopped != null)
                CellDragStopped(this, e);
        }


        /// <summary>
        /// Called on the target cell rather than on the pressed one, so the sender of CellDragOver
        /// is the cell under the pointer.
        /// </summary>
        protected virtual void OnCellDragOver(EventArgs e)
        {
            if (this.CellDragOver != null)
                CellDragOver(this, e);
        }
 
 
        #region Internal parent/child/sibling manipulation methods

        /// <summary>
        /// The index setters only store values; they do not move the control or update any
        /// siblings.
        /// </summary>
        internal void SetRowIndex(int index)
        {
            this.rowIndex = index;
        }

        internal void SetColumnIndex(int index)
        {
            this.columnIndex = index;
        }

        internal void SetPreviousRowSibling(Cell sibling)
        {
            this.previousRowSibling = sibling;
        }
        
        internal void SetNextRowSibling(Cell sibling)
        {
            this.nextRowSibling = sibling;
        }

        internal void SetPreviousColumnSibling(Cell sibling)
        {
            this.previousColumnSibling = sibling;
        }

        internal void SetNextColumnSibling(Cell sibling)
        {
            this.nextColumnSibling = sibling;
        }

        /// <summary>
        /// Top and Height are copied once, so a later change to the header does not move the cell
        /// until this is called again. A null parent throws NullReferenceException.
        /// </summary>
        internal void SetRowParent(GridRowHeader parent)
        {
            this.rowParent = parent;
            this.Top = parent.Top;
            this.Height = parent.Height;
        }
        
        /// <summary>
        /// The column header supplies Left and Width in the same way, so a cell's full bounds come
        /// from both parent calls.
        /// </summary>
        internal void SetColumnParent(GridColumnHeader parent)
        {
            this.columnParent = parent;
            this.Left = parent.Left;
            this.Width = parent.Width;
        }
        #endregion

        #region Internal utility methods

        /// <summary>
        /// Focuses this cell and makes it the whole selection by passing it as both corners of the
        /// rectangle.
        /// </summary>
        internal void SetFocus()
        {
            this.Focus();
            this.Grid.SelectRectangleOfCells(this, this);
        }

        #endregion

        #region Drawing methods

        protected virtual void DrawText(System.Drawing.Graphics graphics)
        {
            // Text is always drawn in black at (1,1), whether or not the cell is checked.
            graphics.DrawString(this.Text, this.Font, Brushes.Black, 1, 1);
        }

        protected virtual void DrawCell(System.Drawing.Graphics graphics, Color cellColor)
        {
            using (Brush fillBrush = new SolidBrush(cellColor))
            {
                using (Pen borderPen = new Pen(Color.LightGray))
                {
                    graphics.FillRectangle(fillBrush, 0, 0, this.Width, this.Height);
                    // The border is one pixel smaller than the control because a 1-pixel GDI+
                    // rectangle covers Width+1 by Height+1 pixels.
                    graphics.DrawRectangle(borderPen, 0, 0, this.Width - 1, this.Height - 1);
                }
            }
        }
        #endregion
    }
}
