/*
 * Builds a modal two-list picker: entries start in the left list through AddItems, entries already
 * chosen go straight to the right list through InitializeSelectedItems, and four buttons move the
 * highlighted entry between the lists or up and down within the right one. GetSelectedItems reads
 * the right list back in its displayed order, so the order the user arranged is the order
 * returned. Subclasses either set only the caption or add controls and refill the left list
 * through the protected ClearAvailable and RemoveAvailable. OK and Cancel close the form through
 * their DialogResult, and the form changes nothing outside itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Two-list dialog of the profiling editors: the available entries on the left, the chosen
    /// ones on the right, in the order the arrows and up/down buttons give them.
    /// </summary>
    public class ItemsSelector : Form
    {
        private ListBox uxAvailable = new ListBox();
        /// <summary>
        /// Right-hand list; the order of its entries is the order GetSelectedItems returns.
        /// </summary>
        private ListBox uxSelected = new ListBox();

        public ItemsSelector()
        {
            // One ToolTip serves all six buttons; MakeButton registers each button's tip text with
            // it.
            ToolTip tips = new ToolTip();
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 3;
            // The two lists split the spare width equally, while the middle column takes only the
            // width of the button column.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            uxAvailable.Dock = DockStyle.Fill;
            uxSelected.Dock = DockStyle.Fill;

            FlowLayoutPanel moves = new FlowLayoutPanel();
            moves.FlowDirection = FlowDirection.TopDown;
            moves.AutoSize = true;
            // Each arrow moves only the highlighted entry of its source list; with nothing
            // highlighted, Move does nothing.
            moves.Controls.Add(MakeButton(">", Resources.CTRL_ADD_ARROW_BTN, tips, delegate { Move(uxAvailable, uxSelected); }));
            moves.Controls.Add(MakeButton("<", Resources.CTRL_REMOVE_ARROW_BTN, tips, delegate { Move(uxSelected, uxAvailable); }));
            // Up is a step of -1 and Down a step of +1 in the right-hand list's index.
            moves.Controls.Add(MakeButton("Up", Resources.CTRL_MOVEUP_BTN, tips, delegate { Shift(-1); }));
            moves.Controls.Add(MakeButton("Down", Resources.CTRL_MOVEDOWN_BTN, tips, delegate { Shift(1); }));
            table.Controls.Add(uxAvailable, 0, 0);
            table.Controls.Add(moves, 1, 0);
            table.Controls.Add(uxSelected, 2, 0);

            Button ok = MakeButton("OK", Resources.CTRL_OK_BTN, tips, null);
            // A button's DialogResult closes a modal form by itself when the button is clicked, so
            // OK and Cancel need no click handlers.
            ok.DialogResult = DialogResult.OK;
            Button cancel = MakeButton("Cancel", Resources.CTRL_CANCEL_BTN, tips, null);
            cancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            // A RightToLeft flow puts the first-added button, Cancel, at the far right, with OK to
            // its left.
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            // The Fill table is added before the Bottom button row; WinForms docks controls from
            // the end of the collection backwards, so the button row takes its strip first and the
            // table fills what is left.
            Controls.Add(table);
            Controls.Add(buttons);
            // Enter presses OK and Esc presses Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 320);
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Creates a captioned button with a tooltip; a null handler leaves the click to whatever
        /// DialogResult the caller sets.
        /// </summary>
        private static Button MakeButton(string text, string tip, ToolTip tips, EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            tips.SetToolTip(b, tip);
            if (click != null) b.Click += click;
            return b;
        }

        private static void Move(ListBox from, ListBox to)
        {
            // Only the single highlighted entry moves.
            object item = from.SelectedItem;
            if (item != null)
            {
                from.Items.Remove(item);
                // Add returns the new index, so the moved entry ends up highlighted at the end of
                // the target list and can be moved on, or back, at once.
                to.SelectedIndex = to.Items.Add(item);
            }
        }

        private void Shift(int by)
        {
            int i = uxSelected.SelectedIndex;
            // Does nothing when no entry is selected or when the step would leave the list; e.g.
            // with 3 entries, Down on index 2 gives 3, which is not below the count, so nothing
            // happens.
            if (i < 0 || i + by < 0 || i + by >= uxSelected.Items.Count) return;
            object item = uxSelected.Items[i];
            // Removing and then inserting at i + by swaps the entry with its neighbour: with A, B,
            // C and B selected, Up removes B at 1 and inserts it at 0, giving B, A, C with B still
            // selected.
            uxSelected.Items.RemoveAt(i);
            uxSelected.Items.Insert(i + by, item);
            uxSelected.SelectedIndex = i + by;
        }

        /// <summary>Adds entries to the available list; a null array adds nothing.</summary>
        public void AddItems(string[] items)
        {
            if (items != null) uxAvailable.Items.AddRange(items);
        }

        /// <summary>Puts the already chosen entries in the selected list; a null array adds nothing.</summary>
        public void InitializeSelectedItems(string[] selectedItems)
        {
            if (selectedItems != null) uxSelected.Items.AddRange(selectedItems);
        }

        /// <summary>
        /// Used by subclasses that rebuild the left list from another source.
        /// </summary>
        protected void ClearAvailable()
        {
            uxAvailable.Items.Clear();
        }

        protected void RemoveAvailable(string[] items)
        {
            // Names not in the left list are skipped; ListBox removal matches items by Equals, so
            // strings match by value.
            if (items != null)
                foreach (string item in items) uxAvailable.Items.Remove(item);
        }

        public string[] GetSelectedItems()
        {
            List<string> selected = new List<string>();
            // The cast holds because every path that adds entries adds strings; the returned array
            // is a copy, so changing it leaves the dialog untouched.
            foreach (object item in uxSelected.Items) selected.Add((string)item);
            return selected.ToArray();
        }
    }

    /// <summary>Chooses the operating systems a profile targets.</summary>
    public class OSsSelector : ItemsSelector
    {
        /// <summary>
        /// Only the caption differs from the base dialog; callers fill both lists.
        /// </summary>
        public OSsSelector() { Text = Resources.PropName_TargetOS; }
    }

    /// <summary>Chooses the languages a profile targets.</summary>
    public class LanguagesSelector : ItemsSelector
    {
        public LanguagesSelector() { Text = Resources.PropName_Languages; }
    }
}
