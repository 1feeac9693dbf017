using System;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.Forms.Controls.ManagedList
{
    /// <summary>
    /// Base of the managed list controls: a ListView with Add, Edit, Remove, Move up and Move down
    /// buttons. The derived control hands in its list and its panels' buttons; the clicks are raised
    /// as the Add, Edit, Remove, MoveUp and MoveDown events, and the buttons follow the selection.
    /// </summary>
    public class ManagedListViewBase : UserControl
    {
        public delegate void ItemManagementEventHandler(object sender, ItemManagementEventArgs e);

        /// <summary>
        /// The values for UseShortcutKeySet: the default keys, or the alternative ones for a second
        /// list on the same form.
        /// </summary>
        public enum ShortcutKeys
        {
            NoChanges = 0,
            DuplicateSupport = 1
        }

        /// <summary>
        /// A row that stays where it is: it is not removed or moved, and added items go before it
        /// when it is the last.
        /// </summary>
        public enum LockableRow
        {
            None,
            First,
            Last
        }

        public event ItemManagementEventHandler Add;
        public event ItemManagementEventHandler Edit;
        public event ItemManagementEventHandler Remove;
        public event ItemManagementEventHandler MoveUp;
        public event ItemManagementEventHandler MoveDown;

        protected ListView m_ManagedList;
        private LockableRow m_LockRow = LockableRow.None;
        private bool m_ClearListOnDisable = true;
        private Button m_AddButton;
        private Button m_EditButton;
        private Button m_RemoveButton;
        private Button m_MoveUpButton;
        private Button m_MoveDownButton;

        public ListView ManagedList
        {
            get { return m_ManagedList; }
            set
            {
                if (m_ManagedList != null)
                {
                    m_ManagedList.SelectedIndexChanged -= new EventHandler(ListView_SelectedIndexChanged);
                    m_ManagedList.DoubleClick -= new EventHandler(EditButton_Click);
                }
                m_ManagedList = value;
                if (m_ManagedList != null)
                {
                    m_ManagedList.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
                    m_ManagedList.DoubleClick += new EventHandler(EditButton_Click);
                }
                UpdateButtonStates();
            }
        }

        protected Button AddButton
        {
            get { return m_AddButton; }
            set { m_AddButton = Hook(m_AddButton, value, new EventHandler(AddButton_Click)); }
        }

        protected Button EditButton
        {
            get { return m_EditButton; }
            set { m_EditButton = Hook(m_EditButton, value, new EventHandler(EditButton_Click)); }
        }

        protected Button RemoveButton
        {
            get { return m_RemoveButton; }
            set { m_RemoveButton = Hook(m_RemoveButton, value, new EventHandler(RemoveButton_Click)); }
        }

        protected Button MoveUpButton
        {
            get { return m_MoveUpButton; }
            set { m_MoveUpButton = Hook(m_MoveUpButton, value, new EventHandler(MoveUpButton_Click)); }
        }

        protected Button MoveDownButton
        {
            get { return m_MoveDownButton; }
            set { m_MoveDownButton = Hook(m_MoveDownButton, value, new EventHandler(MoveDownButton_Click)); }
        }

        public LockableRow LockRow
        {
            get { return m_LockRow; }
            set { m_LockRow = value; UpdateButtonStates(); }
        }

        /// <summary>
        /// Whether the list's items are cleared when the control is disabled.
        /// </summary>
        public bool ClearListOnDisable
        {
            get { return m_ClearListOnDisable; }
            set { m_ClearListOnDisable = value; }
        }

        /// <summary>
        /// Adds an item at the end of the list, or before the locked last row, and selects it.
        /// </summary>
        public void AddItem(ListViewItem item)
        {
            int index = m_ManagedList.Items.Count;
            if (m_LockRow == LockableRow.Last && index > 0)
            {
                index--;
            }
            m_ManagedList.Items.Insert(index, item);
            m_ManagedList.SelectedItems.Clear();
            item.Selected = true;
            UpdateButtonStates();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Not when its form is disabled: Mono disables the owner form while a dialog it opens is shown.
            Form form = FindForm();
            if (!this.Enabled && m_ClearListOnDisable && m_ManagedList != null && (form == null || form.Enabled))
            {
                m_ManagedList.Items.Clear();
            }
            UpdateButtonStates();
        }

        /// <summary>
        /// Removes every selected item from the list.
        /// </summary>
        public void RemoveSelectedItems()
        {
            foreach (ListViewItem item in new System.Collections.ArrayList(m_ManagedList.SelectedItems))
            {
                if (!IsLocked(item.Index))
                {
                    m_ManagedList.Items.Remove(item);
                }
            }
            UpdateButtonStates();
        }

        private bool IsLocked(int index)
        {
            return (m_LockRow == LockableRow.First && index == 0)
                || (m_LockRow == LockableRow.Last && index == m_ManagedList.Items.Count - 1);
        }

        /// <summary>
        /// Whether the one selected item can move to target: inside the list, and neither it nor
        /// the target is the locked row.
        /// </summary>
        private bool CanMove(int index, int target)
        {
            return index >= 0 && target >= 0 && target < m_ManagedList.Items.Count
                && !IsLocked(index) && !IsLocked(target);
        }

        /// <summary>
        /// Edit needs one selected item, Remove at least one that is not locked; Move up and Move
        /// down need one item that can move that way.
        /// </summary>
        public void UpdateButtonStates()
        {
            int count = m_ManagedList == null ? 0 : m_ManagedList.SelectedItems.Count;
            int index = count == 1 ? m_ManagedList.SelectedIndices[0] : -1;
            bool removable = false;
            for (int i = 0; i < count; i++)
            {
                removable |= !IsLocked(m_ManagedList.SelectedIndices[i]);
            }
            if (m_EditButton != null) m_EditButton.Enabled = count == 1;
            if (m_RemoveButton != null) m_RemoveButton.Enabled = removable;
            if (m_MoveUpButton != null) m_MoveUpButton.Enabled = CanMove(index, index - 1);
            if (m_MoveDownButton != null) m_MoveDownButton.Enabled = CanMove(index, index + 1);
        }

        private Button Hook(Button old, Button button, EventHandler handler)
        {
            if (old != null) old.Click -= handler;
            if (button != null) button.Click += handler;
            return button;
        }

        private void Raise(ItemManagementEventHandler handler)
        {
            if (handler != null && m_ManagedList != null)
            {
                handler(this, new ItemManagementEventArgs(m_ManagedList));
            }
            UpdateButtonStates();
        }

        private void ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            Raise(Add);
        }

        private void EditButton_Click(object sender, EventArgs e)
        {
            if (m_ManagedList.SelectedItems.Count == 1)
            {
                Raise(Edit);
            }
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            if (m_ManagedList.SelectedItems.Count > 0)
            {
                Raise(Remove);
            }
        }

        private void MoveUpButton_Click(object sender, EventArgs e)
        {
            MoveSelected(-1, MoveUp);
        }

        private void MoveDownButton_Click(object sender, EventArgs e)
        {
            MoveSelected(1, MoveDown);
        }

        /// <summary>
        /// Moves the one selected item by offset places, keeps it selected, and raises the event.
        /// </summary>
        private void MoveSelected(int offset, ItemManagementEventHandler handler)
        {
            if (m_ManagedList.SelectedItems.Count != 1)
            {
                return;
            }
            ListViewItem item = m_ManagedList.SelectedItems[0];
            int target = item.Index + offset;
            if (!CanMove(item.Index, target))
            {
                return;
            }
            m_ManagedList.Items.Remove(item);
            m_ManagedList.Items.Insert(target, item);
            item.Selected = true;
            item.Focused = true;
            Raise(handler);
        }
    }
}
