/*
 * A row header of the schedule grid that owns the cells in its row and tracks header drags made
 * with the mouse. Its cell collection gives each inserted cell its column index and links it into
 * a chain through the row-sibling pointers, which FirstCell, GetNextCell and the base
 * SelectAllCells walk. Mouse handling mirrors the column header. Mouse-down arms it, and moving
 * onto another row header starts a drag and reports each header the pointer enters. Mouse-up
 * resets it and raises the stop event.
 */
namespace Obrotro.CMI.PSE.CommonUI.ScheduleControl {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;

    /// <summary>
    /// Summary description for GridRowHeader.
    /// </summary>
    public class GridRowHeader : GridHeader {
		private RowCellCollection cells;
		/// <summary>
		/// mouseDown, dragInProgress and currentDragTarget together hold the drag state; OnMouseUp
		/// clears all three at once.
		/// </summary>
		private bool mouseDown = false;
		private bool dragInProgress = false;
		private GridRowHeader currentDragTarget = null;

		public event EventHandler RowHeaderDragStarted;
		public event EventHandler RowHeaderDragStopped;
		public event EventHandler RowHeaderDragOver;

		private GridRowHeader() : this("") {
		}

		public GridRowHeader(string name) : base(name) {
			this.cells = new RowCellCollection(this);
		}

		public RowCellCollection Cells {
			get {return this.cells;}
		}

		protected virtual void OnRowHeaderDragStarted(EventArgs e) {
			if (RowHeaderDragStarted != null)
				RowHeaderDragStarted(this, e);
		}

		protected virtual void OnRowHeaderDragStopped(EventArgs e) {
			if (RowHeaderDragStopped != null)
				RowHeaderDragStopped(this, e);
		}

		protected virtual void OnRowHeaderDragOver(EventArgs e) {
			if (RowHeaderDragOver != null)
				RowHeaderDragOver(this, e);
		}

		/// <summary>
		/// Null when the row has no cells, so a FirstCell/GetNextCell loop does nothing.
		/// </summary>
		public override Cell FirstCell {
			get {
				if (this.cells.Count > 0)
					return this.cells[0];
				return null;
			}
		}

		public override Cell LastCell {
			get {
				if (this.cells.Count > 0)
					return this.cells[this.cells.Count - 1];
				return null;
			}
		}

		/// <summary>
		/// Steps along the row chain that OnInsertComplete builds.
		/// </summary>
		public override Cell GetPreviousCell(Cell cell) {
			return cell.PreviousRowSibling;
		}

		public override Cell GetNextCell(Cell cell) {
			return cell.NextRowSibling;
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
					if (c is GridRowHeader) {
						// A drag starts only once the pointer reaches a different row header.
						// Example: press on 08:00 and move onto 09:00; DragStarted is raised on
						// 08:00 and DragOver on 09:00.
						if (dragInProgress == false) {
							if (c != this) {
								dragInProgress = true;
								OnRowHeaderDragStarted(EventArgs.Empty);
								currentDragTarget = c as GridRowHeader;
								currentDragTarget.OnRowHeaderDragOver(EventArgs.Empty);
							}
						} else {
							// During a drag, DragOver is raised only when the pointer enters a new
							// header, not on every move; moving back onto the source header counts
							// as well.
							if (c != currentDragTarget) {
								if (c is GridRowHeader) {
									currentDragTarget = c as GridRowHeader;
									currentDragTarget.OnRowHeaderDragOver(EventArgs.Empty);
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
			OnRowHeaderDragStopped(EventArgs.Empty);
			base.OnMouseUp (e);
		}

		public class RowCellCollection : CollectionBase {
			GridRowHeader parentRow;

			public RowCellCollection(GridRowHeader parent) {
				this.parentRow = parent;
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
			/// Each inserted cell gets its position as column index and is linked to the cells
			/// before and after it; later cells get their new positions as column indexes.
			/// Appending in order builds the chain: the third Add sets column index 2
			/// and links the cell after cells[1].
			/// </summary>
			protected override void OnInsertComplete(int index, object value) {
				Cell cell = (Cell)value;
				cell.SetColumnIndex(index);
				cell.SetRowParent(this.parentRow);
				if (index != 0) {
					Cell prevCell = (Cell)List[index - 1];
					cell.SetPreviousRowSibling(prevCell);
					prevCell.SetNextRowSibling(cell);
				}
				// Example: inserting X at index 1 into [A, B] gives X column 1, links A to X and X
				// to B, and renumbers B to column 2.
				if (index < List.Count - 1) {
					Cell nextCell = (Cell)List[index + 1];
					cell.SetNextRowSibling(nextCell);
					nextCell.SetPreviousRowSibling(cell);
					for (int i = index + 1; i < List.Count; i++)
						((Cell)List[i]).SetColumnIndex(i);
				}
				base.OnInsertComplete (index, value);
			}
		}
	}
}
