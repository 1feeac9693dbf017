/*
 * Row header counterpart of GridColumnHeader: it owns the cells across its row and reports row
 * drags. Its RowCellCollection gives each inserted cell its column index and owning row and chains
 * it to the cell on its left. The header walks cells through those row sibling links. While the
 * button is held, moving onto another row header raises RowHeaderDragStarted here and
 * RowHeaderDragOver on that header, and releasing raises RowHeaderDragStopped.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI
{
	public class GridRowHeader : GridHeader
	{

		public event EventHandler RowHeaderDragStarted;
		public event EventHandler RowHeaderDragOver;
		public event EventHandler RowHeaderDragStopped;
		private RowCellCollection cells;
		private bool mouseDown;
		private bool dragInProgress;
		private GridRowHeader currentDragTarget;


		private GridRowHeader():this(""){}
		
		public GridRowHeader(string name)
			: base(name)
		{
			cells = new RowCellCollection(this);
		}

		public RowCellCollection Cells
		{
			get
			{
				return cells;
			}
		}

		protected virtual void OnRowHeaderDragStarted(EventArgs e)
		{
			if (RowHeaderDragStarted !=  null)
			{
				RowHeaderDragStarted(this, e);
			}
		}

		protected virtual void OnRowHeaderDragStopped(EventArgs e)
		{
			if (RowHeaderDragStopped !=  null)
			{
				RowHeaderDragStopped(this, e);
			}
		}

		protected virtual void OnRowHeaderDragOver(EventArgs e)
		{
			if (RowHeaderDragOver !=  null)
			{
				RowHeaderDragOver(this, e);
			}
		}
		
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
		/// Left and right moves follow the row sibling links set at insert time, so SelectAllCells
		/// on a row covers it from left to right.
		/// </summary>
		public override Cell GetPreviousCell(Cell cell)
		{
			return cell.PreviousRowSibling;
		}

		public override Cell GetNextCell(Cell cell)
		{
			return cell.NextRowSibling;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			mouseDown = true;
			base.OnMouseDown (e);
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseDown)
			{
				// Maps the pointer from this header's coordinates through screen coordinates into
				// the grid's, then asks the grid which child is there; null means empty grid space
				// and is ignored.
				Control target = Grid.GetChildAtPoint(Grid.PointToClient(PointToScreen(new Point(e.X, e.Y))));
				
				if (target!=null)
				{
					if (target is GridRowHeader)
					{
						if (!dragInProgress)
						{
							if (target!=this)
							{
								dragInProgress = true;
								OnRowHeaderDragStarted(EventArgs.Empty);
								currentDragTarget = target as GridRowHeader;
								currentDragTarget.OnRowHeaderDragOver(EventArgs.Empty);
							}
						}
						else
						{
							// Once dragging, each move onto a different row header, including back
							// onto this one, raises RowHeaderDragOver on it once.
							if (target!=currentDragTarget && target is GridRowHeader)
							{
								currentDragTarget = target as GridRowHeader;
								currentDragTarget.OnRowHeaderDragOver(EventArgs.Empty);
							}
						}							
					}	
				}
			}

			base.OnMouseMove (e);
		}

		/// <summary>
		/// Clears all drag state and raises RowHeaderDragStopped on every release, whether or not a
		/// drag had begun.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			mouseDown = false;
			dragInProgress = false;
			currentDragTarget = null;
			OnRowHeaderDragStopped(EventArgs.Empty);
			base.OnMouseUp(e);
		}

		public class RowCellCollection : CollectionBase
		{
			public RowCellCollection(GridRowHeader parent)
			{
				parentRow = parent;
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
			/// A cell's position in a row is its column index, the reverse of the column
			/// collection. Example: the first cell added gets column index 0 and no left neighbour;
			/// the second gets index 1 and is linked both ways with the first.
			/// </summary>
			protected override void OnInsertComplete(int index, object value)
			{
				Cell cell = value as Cell;
				cell.SetColumnIndex(index);
				cell.SetRowParent(parentRow);
				if (index != 0)
				{
					Cell previous = List[index-1] as Cell;
					cell.SetPreviousRowSibling(previous);
					previous.SetNextRowSibling(cell);
				}
				base.OnInsertComplete (index, value);
			}

			GridRowHeader parentRow;
		}
	}

}
