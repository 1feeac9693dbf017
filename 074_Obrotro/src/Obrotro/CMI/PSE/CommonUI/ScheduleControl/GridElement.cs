/*
 * Base control for the pieces of the schedule grid. It stores a selected flag, an index and the
 * owning Grid, and raises SelectedChanged whenever the flag flips. Its internal Do methods let
 * code in the same assembly feed mouse events into the protected handlers.
 */
using System;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.CommonUI.ScheduleControl
{
    public class GridElement  : System.Windows.Forms.UserControl
    {
        public event SelectedChangedEventHandler SelectedChanged;

        private bool selected;
        private int index;
        private Grid grid;

        public GridElement()
        {
            TabStop = false;
        }

        /// <summary>
        /// This constructor does not run the parameterless one, so TabStop keeps its default here.
        /// </summary>
        public GridElement(string name)
        {
            this.Text = name;
        }

        public int Index
        {
            get
            {
                return index;
            }
        }

        public Grid Grid
        {
            get
            {
                return grid;
            }
        }

        public bool Selected
        {
            get
            {
                return selected;
            }
            // Assigning the current value does nothing; a different value flips the flag through
            // DoSelectionChange with source Other.
            set
            {
                if (selected != value)
                    DoSelectionChange(SelectionSource.Other);
            }
        }

        protected virtual void OnSelectedChanged(SelectedChangedEventArgs e)
        {
            if (SelectedChanged != null)
                SelectedChanged(this, e);
        }

        #region Private utility methods

        internal void SetIndex(int cellIndex)
        {
            index = cellIndex;
        }

        internal void SetGrid(Grid parent)
        {
            grid = parent;
        }

        internal void DoMouseDown(MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        internal void DoMouseMove(MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }

        internal void DoMouseUp(MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        /// <summary>
        /// Toggles rather than sets the flag, so each call flips the selection, raises
        /// SelectedChanged with the given source and repaints.
        /// </summary>
        internal void DoSelectionChange(SelectionSource source)
        {
            selected = !selected;
            OnSelectedChanged(new SelectedChangedEventArgs(source));
            Refresh();
        }

        #endregion
    }
}
