/*
 * Column header of the grid that owns the cells down its column and turns a held mouse button
 * moved across headers into drag events. Its ColumnCellCollection stamps each inserted cell with
 * its row index and owning column and chains it to the cell above. The header then walks cells
 * along that chain. Moving onto another column header starts a drag here and raises DragOver on
 * each new header reached, and releasing the button ends it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI
{
	public class GridColumnHeader : GridHeader
	{
		public event EventHandler ColumnHeaderDragStarted;
		public event EventHandler ColumnHeaderDragOver;
		public event EventHandler ColumnHeaderDragStopped;
		private ColumnCellCollection cells;
		private bool mouseDown;
		private bool dragInProgress;
		private GridColumnHeader currentDragTarget;

		private GridColumnHeader():this(""){}

		public GridColumnHeader(string name)
			: base(name)
		{
			cells = new ColumnCellCollection(this);
		}

		public ColumnCellCollection Cells
		{
			get
			{
				return cells;
			}
		}

		protected virtual void OnColumnHeaderDragStarted(EventArgs e)
		{
			if (ColumnHeaderDragStarted !=  null)
			{
				ColumnHeaderDragStarted(this, e);
			}
		}

		protected virtual void OnColumnHeaderDragStopped(EventArgs e)
		{
			if (ColumnHeaderDragStopped !=  null)
			{
				ColumnHeaderDragStopped(this, e);
			}
		}

		protected virtual void OnColumnHeaderDragOver(EventArgs e)
		{
			if (ColumnHeaderDragOver !=  null)
			{
				ColumnHeaderDragOver(this, e);
			}
		}
		
		/// <summary>
		/// Null for an empty column, which ends GridHeader.SelectAllCells at once.
		/// </summary>
		public override Cell FirstCell
		{
			get
			{
				if (cells.Count > 0)
					return cells[0];
				
				return null;
			}
		}

		public override Cell LastCell
		{
			get
			{
				if (cells.Count > 0)
					return cells[cells.Count - 1];
				
				return null;
			}
		}

		/// <summary>
		/// Moves along the column through the sibling links set when each cell was inserted, not
		/// through list positions.
		/// </summary>
		public override Cell GetPreviousCell(Cell cell)
		{
			return cell.PreviousColumnSibling;
		}

		public override Cell GetNextCell(Cell cell)
		{
			return cell.NextColumnSibling;
		}


		protected override void OnMouseDown(MouseEventArgs e)
		{
			mouseDown = true;
			base.OnMouseDown (e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick (e);
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseDown)
			{
				// The event point is relative to this header, so it is mapped to screen and then
				// to grid coordinates before asking the grid which child is under the pointer.
				Control target = Grid.GetChildAtPoint(Grid.PointToClient(PointToScreen(new Point(e.X, e.Y))));
				
				if (target!=null)
				{
					if (target is GridColumnHeader)
					{
						// No drag begins while the pointer stays on this header or over children
						// that are not column headers. DragStarted fires on this header, but
						// DragOver fires on the target, so its handlers get the target as sender.
						if (!dragInProgress)
						{
							if (target!=this)
							{
								dragInProgress = true;
								OnColumnHeaderDragStarted(EventArgs.Empty);
								currentDragTarget = target as GridColumnHeader;
								currentDragTarget.OnColumnHeaderDragOver(EventArgs.Empty);
							}
						}
						else
						{
							// DragOver fires once per change of target, not on every move; moving
							// back onto this header makes it the target again.
							if (target!=currentDragTarget && target is GridColumnHeader)
							{
								currentDragTarget = target as GridColumnHeader;
								currentDragTarget.OnColumnHeaderDragOver(EventArgs.Empty);
							}
						}							
					}	
				}
			}

			base.OnMouseMove (e);
		}

		/// <summary>
		/// Raises DragStopped on every release, even when no drag had started.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			mouseDown = false;
			dragInProgress = false;
			currentDragTarget = null;
			OnColumnHeaderDragStopped(EventArgs.Empty);
			base.OnMouseUp(e);
		}

		public class ColumnCellCollection : CollectionBase
		{
			public ColumnCellCollection(GridColumnHeader parentColumn)
			{
				parent = parentColumn;
			}

			public Cell this[int index]
			{
				get
				{
					return ((Cell)(List[index]));
				}
				set
				{
					List[index] = value;
				}
			}

			public int Add(Cell value)
			{
				return (List.Add(value));
			}

			public int IndexOf(Cell value)
			{
				return (List.IndexOf(value));
			}

			public void Insert(int index, Cell value)
			{
				List.Insert(index, value);
			}

			public void Remove(Cell value)
			{
				List.Remove(value);
			}

			/// <summary>
			/// Example: adding a third cell puts it at index 2, gives it row index 2 and this
			/// column as parent, and links it with cells[1] both ways; its own next link stays
			/// unset until another cell follows it.
			/// </summary>
			protected override void OnInsertComplete(int index, object value)
			{
				Cell cell = value as Cell;
				cell.SetRowIndex(index);
				cell.SetColumnParent(parent);
				if (index != 0)
				{
					Cell previous = List[index-1] as Cell;
					cell.SetPreviousColumnSibling(previous);
					previous.SetNextColumnSibling(cell);
				}
				base.OnInsertComplete (index, value);
			}

			GridColumnHeader parent;
		}
	}

}
