/*
 * A column header of the schedule grid that owns the cells in its column and tracks header drags
 * made with the mouse. Its cell collection gives each inserted cell its row index and links it
 * into a chain through the column-sibling pointers, which FirstCell, GetNextCell and the base
 * SelectAllCells walk. Mouse handling is a small state machine. Mouse-down arms it, and moving
 * onto another column header starts a drag and reports each new header under the pointer. Mouse-up
 * resets it and raises the stop event.
 */
namespace Obrotro.CMI.PSE.CommonUI.ScheduleControl {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;

    /// <summary>
    /// Summary description for GridColumnHeader.
    /// </summary>
    public class GridColumnHeader : GridHeader {
		private ColumnCellCollection cells;
		/// <summary>
		/// mouseDown, dragInProgress and currentDragTarget together hold the drag state; OnMouseUp
		/// clears all three at once.
		/// </summary>
		private bool mouseDown = false;
		private bool dragInProgress = false;
		private GridColumnHeader currentDragTarget = null;

		public event EventHandler ColumnHeaderDragStarted;
		public event EventHandler ColumnHeaderDragStopped;
		public event EventHandler ColumnHeaderDragOver;

		private GridColumnHeader() : this("") {
		}

		public GridColumnHeader(string name) : base(name) {
			cells = new ColumnCellCollection(this);
		}

		public ColumnCellCollection Cells {
			get {return this.cells;}
		}

		protected virtual void OnColumnHeaderDragStarted(EventArgs e) {
			if (ColumnHeaderDragStarted != null)
				ColumnHeaderDragStarted(this, e);
		}

		protected virtual void OnColumnHeaderDragStopped(EventArgs e) {
			if (ColumnHeaderDragStopped != null)
				ColumnHeaderDragStopped(this, e);
		}

		protected virtual void OnColumnHeaderDragOver(EventArgs e) {
			if (ColumnHeaderDragOver != null)
				ColumnHeaderDragOver(this, e);
		}

		/// <summary>
		/// Null when the column has no cells, so a FirstCell/GetNextCell loop does nothing.
		/// </summary>
		public override Cell FirstCell {
			get {
				if (cells.Count > 0)
					return cells[0];
				return null;
			}
		}

		public override Cell LastCell {
			get {
				if (cells.Count > 0)
					return cells[cells.Count - 1];
				return null;
			}
		}

		/// <summary>
		/// Steps along the column chain that OnInsertComplete builds.
		/// </summary>
		public override Cell GetPreviousCell(Cell cell) {
			return cell.PreviousColumnSibling;
		}

		public override Cell GetNextCell(Cell cell) {
			return cell.NextColumnSibling;
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			mouseDown = true;
			base.OnMouseDown (e);
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			if (mouseDown) {
				// The point is mapped from this header's coordinates into the grid's, so
				// GetChildAtPoint finds the control under the pointer even after the pointer has
				// left this header while the button is held.
				Point point = Grid.PointToClient(this.PointToScreen(new Point(e.X, e.Y)));
				Control c = Grid.GetChildAtPoint(point);

				if (c != null) {
					if (c is GridColumnHeader) {
						// A drag starts only once the pointer reaches a different column header.
						// Example: press on Monday and move onto Tuesday; DragStarted is raised on
						// Monday and DragOver on Tuesday.
						if (dragInProgress == false) {
							if (c != this) {
								dragInProgress = true;
								OnColumnHeaderDragStarted(EventArgs.Empty);
								currentDragTarget = c as GridColumnHeader;
								currentDragTarget.OnColumnHeaderDragOver(EventArgs.Empty);
							}
						} else {
							// During a drag, DragOver is raised only when the pointer enters a new
							// header, not on every move; moving back onto the source header counts
							// as well, since it differs from the last target.
							if (c != currentDragTarget) {
								if (c is GridColumnHeader) {
									currentDragTarget = c as GridColumnHeader;
									currentDragTarget.OnColumnHeaderDragOver(EventArgs.Empty);
								}
							}
						}
					}
				}
			}
			
			base.OnMouseMove (e);
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			mouseDown = false;
			dragInProgress = false;
			currentDragTarget = null;
			// Raised on every mouse-up, even when no drag started.
			OnColumnHeaderDragStopped(EventArgs.Empty);
			base.OnMouseUp (e);
		}

		public class ColumnCellCollection : CollectionBase {
			GridColumnHeader parent;

			public ColumnCellCollection(GridColumnHeader parentColumn) {
				this.parent = parentColumn;
			}

			public Cell this[int index] {
				get {return (Cell)List[index];}
				set {List[index] = value;}
			}

			public int Add(Cell value) {
				return List.Add(value);
			}

			public int IndexOf(Cell value) {
				return List.IndexOf(value);
			}

			public void Insert(int index, Cell value) {		
				List.Insert(index, value);
			}

			public void Remove(Cell value) {
				List.Remove(value);
			}

			/// <summary>
			/// Each inserted cell gets its position as row index and is linked to the cells
			/// before and after it; the cells after it get their new row indices. Appending in
			/// order builds the chain: the third Add sets row index 2 and
			/// links the cell after cells[1].
			/// </summary>
			protected override void OnInsertComplete(int index, object value) {
				Cell cell = (Cell)value;
				cell.SetRowIndex(index);
				cell.SetColumnParent(parent);
				if (index != 0) {
					Cell prevCell = (Cell)List[index - 1];
					cell.SetPreviousColumnSibling(prevCell);
					prevCell.SetNextColumnSibling(cell);
				}
				// Example: inserting X at index 1 into [A, B] gives X row 1, links A to X and X to
				// B, and renumbers B to row 2.
				if (index < List.Count - 1) {
					Cell nextCell = (Cell)List[index + 1];
					cell.SetNextColumnSibling(nextCell);
					nextCell.SetPreviousColumnSibling(cell);
					for (int i = index + 1; i < List.Count; i++)
						((Cell)List[i]).SetRowIndex(i);
				}
				base.OnInsertComplete (index, value);
			}
		}
	}
}
