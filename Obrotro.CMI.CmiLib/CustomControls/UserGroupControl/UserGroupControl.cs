/*
 * Keeps a list of user and group accounts in m_allObjects and mirrors it in a list view that
 * ShowObjects rebuilds after every change; each row's Tag holds its account, so selected rows map
 * back to accounts. Add runs an object picker, directly when there is one and through a menu when
 * there are several, and passes the result to AddObjects, which skips names already listed. Remove
 * and the Delete key take out the selected accounts. UsersListChanged is raised only when the list
 * actually changes, and the Add and Remove buttons follow the picker count and the selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.CustomControls.UserGroupControl
{
    /// <summary>
    /// A list of user and group accounts that the user fills with the control's object pickers
    /// (one Add entry per picker) and empties with Remove. An account already listed is not added again.
    /// </summary>
    public class UserGroupControl : UserControl
    {
        private readonly Label m_label;
        private readonly ListView m_list;
        private readonly Button m_addButton;
        private readonly Button m_removeButton;
        private readonly ContextMenuStrip m_pickerMenu;
        /// <summary>
        /// The accounts themselves; the list view only displays them and is rebuilt from this
        /// collection.
        /// </summary>
        private CollectionOfIIdentity m_allObjects = new CollectionOfIIdentity();
        private CollectionOfIObjectPicker m_pickers = new CollectionOfIObjectPicker();

        /// <summary>Raised when the user adds or removes accounts.</summary>
        public event EventHandler UsersListChanged;

        /// <summary>Raised when the selection in the list changes.</summary>
        public event EventHandler SelectedIndexChanged;

        public UserGroupControl()
        {
            m_label = new Label();
            m_label.AutoSize = true;
            m_label.Location = new Point(0, 0);

            m_list = new ListView();
            m_list.View = View.List;
            // Keeps the selection highlighted when focus moves to the buttons.
            m_list.HideSelection = false;
            m_list.Location = new Point(0, 18);
            m_list.Size = new Size(220, 120);
            m_list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_list.SelectedIndexChanged += new EventHandler(OnListSelectedIndexChanged);
            m_list.KeyDown += new KeyEventHandler(OnListKeyDown);

            m_addButton = new Button();
            m_addButton.Text = "&Add...";
            m_addButton.Location = new Point(228, 18);
            m_addButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_addButton.Click += new EventHandler(OnAddClick);

            m_removeButton = new Button();
            m_removeButton.Text = "&Remove";
            m_removeButton.Location = new Point(228, 48);
            m_removeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_removeButton.Enabled = false;
            m_removeButton.Click += new EventHandler(OnRemoveClick);

            m_pickerMenu = new ContextMenuStrip();

            Size = new Size(306, 140);
            Controls.Add(m_label);
            Controls.Add(m_list);
            Controls.Add(m_addButton);
            Controls.Add(m_removeButton);
            // There are no pickers yet, so Add also starts disabled.
            UpdateButtons();
        }

        /// <summary>Every listed account; setting it replaces the list.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CollectionOfIIdentity AllObjects
        {
            get { return m_allObjects; }
            set
            {
                // Null becomes an empty list; assigning a list does not raise UsersListChanged.
                m_allObjects = value ?? new CollectionOfIIdentity();
                ShowObjects();
            }
        }

        /// <summary>The accounts selected in the list.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CollectionOfIIdentity SelectedObjects
        {
            get
            {
                CollectionOfIIdentity selected = new CollectionOfIIdentity();
                // A new collection is built from the selected rows' Tag on each read.
                foreach (ListViewItem row in m_list.SelectedItems)
                {
                    selected.Add((IIdentity)row.Tag);
                }
                return selected;
            }
        }

        /// <summary>The text over the list.</summary>
        [Localizable(true)]
        public string ListDisplayName
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }

        /// <summary>Whether several accounts can be selected (and removed) at once.</summary>
        public bool MultiSelect
        {
            get { return m_list.MultiSelect; }
            set { m_list.MultiSelect = value; }
        }

        /// <summary>The pickers that Add offers; the list shows the first picker's icons.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CollectionOfIObjectPicker ObjectPickerCollection
        {
            get { return m_pickers; }
            set
            {
                m_pickers = value ?? new CollectionOfIObjectPicker();
                // The menu is rebuilt with one entry per picker, in collection order, labelled
                // with the picker's DisplayName, or its Name when that is null. Each entry's Tag
                // carries its picker for OnPickerChosen.
                m_pickerMenu.Items.Clear();
                foreach (IObjectPicker picker in m_pickers)
                {
                    ToolStripItem entry = m_pickerMenu.Items.Add(picker.DisplayName ?? picker.Name);
                    entry.Tag = picker;
                    entry.Click += new EventHandler(OnPickerChosen);
                }
                // Icons come from the first picker only. ShowObjects then redraws the rows,
                // because icon indexes are used only when an image list is set.
                m_list.SmallImageList = m_pickers.Count > 0 ? m_pickers[0].ImageList : null;
                ShowObjects();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Adds the accounts not listed yet (by name, whatever its case); returns how many were added.
        /// </summary>
        public int AddObjects(CollectionOfIIdentity identities)
        {
            int added = 0;
            if (identities == null) return added;
            foreach (IIdentity identity in identities)
            {
                // Null entries are skipped. Each added account counts as listed at once, so a name
                // repeated within the same input is added only once. Example: three accounts, one
                // of them already listed, give 2.
                if (identity != null && !IsListed(identity))
                {
                    m_allObjects.Add(identity);
                    added++;
                }
            }
            // When every account was already listed, nothing is redrawn and no event is raised.
            if (added > 0)
            {
                ShowObjects();
                OnUsersListChanged(EventArgs.Empty);
            }
            return added;
        }

        /// <summary>Removes the selected accounts.</summary>
        public void RemoveSelected()
        {
            // The selection is read before any removal, because rebuilding the list clears it.
            CollectionOfIIdentity selected = SelectedObjects;
            if (selected.Count == 0) return;
            foreach (IIdentity identity in selected)
            {
                m_allObjects.Remove(identity);
            }
            ShowObjects();
            OnUsersListChanged(EventArgs.Empty);
        }

        private bool IsListed(IIdentity identity)
        {
            foreach (IIdentity listed in m_allObjects)
            {
                // Names are compared ordinally and without case, so "Admins" and "ADMINS" count as
                // the same account.
                if (string.Equals(listed.Name, identity.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private void ShowObjects()
        {
            // BeginUpdate and EndUpdate stop the list from redrawing for each added row.
            m_list.BeginUpdate();
            m_list.Items.Clear();
            foreach (IIdentity identity in m_allObjects)
            {
                // Without an image list, rows get index -1, which shows no icon.
                ListViewItem row = new ListViewItem(identity.Name, m_list.SmallImageList == null ? -1 : identity.IconIndex);
                row.Tag = identity;
                m_list.Items.Add(row);
            }
            m_list.EndUpdate();
            // Clearing the rows also clears the selection, so this turns Remove off.
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            m_addButton.Enabled = m_pickers.Count > 0;
            m_removeButton.Enabled = m_list.SelectedItems.Count > 0;
        }

        private void Pick(IObjectPicker picker)
        {
            AddObjects(picker.InvokeDialog(Handle));
        }

        private void OnAddClick(object sender, EventArgs e)
        {
            // With no pickers nothing happens; with several, the user picks one from the menu
            // shown below the button.
            if (m_pickers.Count == 1)
            {
                Pick(m_pickers[0]);
            }
            else if (m_pickers.Count > 1)
            {
                m_pickerMenu.Show(m_addButton, new Point(0, m_addButton.Height));
            }
        }

        private void OnPickerChosen(object sender, EventArgs e)
        {
            Pick((IObjectPicker)((ToolStripItem)sender).Tag);
        }

        private void OnRemoveClick(object sender, EventArgs e)
        {
            RemoveSelected();
        }

        private void OnListKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveSelected();
            }
        }

        private void OnListSelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
            // The Remove button is updated for the new selection before listeners hear of the
            // change.
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }

        protected virtual void OnUsersListChanged(EventArgs e)
        {
            if (UsersListChanged != null) UsersListChanged(this, e);
        }
    }
}
