/*
 * A dialog that lets the user choose a subset of given strings by ticking check boxes. The caller
 * adds the entries with AddItems, ticks the current choice with InitializeSelectedItems, shows the
 * form and, after OK, reads the ticked entries with GetSelectedItems. AddItems must come first,
 * because the ticking step only walks entries already in the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.CustomActivities.Editors.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// Dialog listing the entries of PropertyColumnEditor as check boxes; the checked entries are
    /// the selection, in list order.
    /// </summary>
    public class ColumnSelector : Form
    {
        private CheckedListBox uxItems;
        private Button uxOk;
        private Button uxCancel;

        public ColumnSelector()
        {
            uxItems = new CheckedListBox();
            // A single click toggles the box, instead of first selecting the row and then needing
            // a second click.
            uxItems.CheckOnClick = true;
            uxItems.Dock = DockStyle.Fill;

            uxOk = new Button();
            uxOk.Text = Resources.CTRL_OK_BTN;
            uxOk.DialogResult = DialogResult.OK;
            uxCancel = new Button();
            uxCancel.Text = Resources.CTRL_CANCEL_BTN;
            uxCancel.DialogResult = DialogResult.Cancel;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            // Because the flow runs right to left, Cancel, added first, sits at the right edge
            // with OK to its left.
            buttons.Controls.Add(uxCancel);
            buttons.Controls.Add(uxOk);

            Controls.Add(uxItems);
            Controls.Add(buttons);
            AcceptButton = uxOk;
            CancelButton = uxCancel;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(280, 320);
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Adds the entries unchecked; a null array adds nothing.
        /// </summary>
        public void AddItems(string[] items)
        {
            if (items != null)
                uxItems.Items.AddRange(items);
        }

        /// <summary>
        /// Checks each listed entry whose text equals one of the given items.
        /// </summary>
        public void InitializeSelectedItems(string[] selectedItems)
        {
            // Unlisted entries are unticked. For example, entries {A, B, C} with selectedItems {C,
            // A} leave A and C ticked.
            for (int i = 0; i < uxItems.Items.Count; i++)
                uxItems.SetItemChecked(i, Array.IndexOf(selectedItems, (string)uxItems.Items[i]) >= 0);
        }

        public string[] GetSelectedItems()
        {
            // CheckedItems follows list order, so ticking C and then A still returns {A, C}.
            List<string> selected = new List<string>();
            foreach (object item in uxItems.CheckedItems)
                selected.Add((string)item);
            return selected.ToArray();
        }
    }
}
