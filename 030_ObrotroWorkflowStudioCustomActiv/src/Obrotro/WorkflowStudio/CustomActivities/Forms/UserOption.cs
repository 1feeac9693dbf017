/*
 * Runs a pick-list dialog. Options go into the left list, and the user copies them to the right
 * list with the arrow buttons or a double-click, and takes them back the same way. Each option's
 * Tag holds the position it was added at, and copies keep that Tag, so GetSelectedIndexes reports
 * positions in picking order whatever the sort. InitializeColumns must run before AddToList,
 * because the column count decides how many values each option takes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Forms
{
    /// <summary>
    /// Dialog of the UserOption activity: the options (with extra property columns) on the left,
    /// the options the user picked on the right. Each row keeps the index it was added with, and
    /// GetSelectedIndexes returns those indexes in the order they were picked.
    /// </summary>
    public class UserOption : Form
    {
        private Label uxMessage;
        private ListView uxOptions;
        private ListView uxSelected;
        private Button uxAdd;
        private Button uxRemove;
        private Button uxOK;
        private Button uxCancel;
        /// <summary>
        /// Attached to the option list only on the first column click.
        /// </summary>
        private ListViewColumnSorter sorter = new ListViewColumnSorter();
        private bool requireSelection;
        private bool allowDuplicates = true;

        public UserOption()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OK has no DialogResult of its own, so only uxOK_Click can close the dialog with OK;
        /// Cancel closes it directly with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxMessage = new Label();
            this.uxOptions = new ListView();
            this.uxSelected = new ListView();
            this.uxAdd = new Button();
            this.uxRemove = new Button();
            this.uxOK = new Button();
            this.uxCancel = new Button();
            this.SuspendLayout();
            this.uxMessage.Location = new System.Drawing.Point(12, 9);
            this.uxMessage.Size = new System.Drawing.Size(560, 40);
            this.uxMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            foreach (ListView list in new ListView[] { this.uxOptions, this.uxSelected })
            {
                list.View = View.Details;
                list.FullRowSelect = true;
                list.HideSelection = false;
                list.MultiSelect = true;
                list.Size = new System.Drawing.Size(250, 260);
            }
            this.uxOptions.Location = new System.Drawing.Point(12, 52);
            this.uxOptions.ColumnClick += new ColumnClickEventHandler(this.uxOptions_ColumnClick);
            this.uxOptions.DoubleClick += new EventHandler(this.uxAdd_Click);
            this.uxSelected.Location = new System.Drawing.Point(322, 52);
            this.uxSelected.DoubleClick += new EventHandler(this.uxRemove_Click);
            this.uxAdd.Location = new System.Drawing.Point(270, 140);
            this.uxAdd.Size = new System.Drawing.Size(44, 23);
            this.uxAdd.Text = ">>";
            this.uxAdd.Click += new EventHandler(this.uxAdd_Click);
            this.uxRemove.Location = new System.Drawing.Point(270, 170);
            this.uxRemove.Size = new System.Drawing.Size(44, 23);
            this.uxRemove.Text = "<<";
            this.uxRemove.Click += new EventHandler(this.uxRemove_Click);
            this.uxOK.Location = new System.Drawing.Point(416, 324);
            this.uxOK.Text = "OK";
            this.uxOK.Click += new EventHandler(this.uxOK_Click);
            this.uxCancel.Location = new System.Drawing.Point(497, 324);
            this.uxCancel.Text = "Cancel";
            this.uxCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.uxOK;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new System.Drawing.Size(584, 359);
            this.Controls.AddRange(new Control[] { this.uxMessage, this.uxOptions, this.uxAdd, this.uxRemove, this.uxSelected, this.uxOK, this.uxCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Icon = Resources.UserOption;
            this.ResumeLayout(false);
        }

        public string WindowTitle
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string Message
        {
            get { return uxMessage.Text; }
            set { uxMessage.Text = value; }
        }

        /// <summary>When true, OK does not close the dialog until at least one option is picked.</summary>
        public bool RequireSelection
        {
            get { return requireSelection; }
            set { requireSelection = value; }
        }

        /// <summary>When false, an option already picked is not picked again.</summary>
        public bool AllowDuplicates
        {
            get { return allowDuplicates; }
            set { allowDuplicates = value; }
        }

        /// <summary>
        /// One column for the option text, headed by the first name, and one more per further name.
        /// </summary>
        public void InitializeColumns(string[] names)
        {
            foreach (ListView list in new ListView[] { uxOptions, uxSelected })
            {
                list.Columns.Clear();
                // A null or blank first name gives the heading "Option". Both lists get the same
                // columns, so copied rows line up.
                list.Columns.Add(names != null && names[0].Trim().Length > 0 ? names[0].Trim() : "Option", 120);
                for (int i = 1; names != null && i < names.Length; i++)
                {
                    list.Columns.Add(names[i].Trim(), 80);
                }
            }
        }

        /// <summary>
        /// Adds an option; its index is the number of options added before it.
        /// </summary>
        public void AddToList(string text, string[] props)
        {
            ListViewItem item = new ListViewItem(text);
            // Example: the third option added gets Tag 2, and sorting never changes it.
            item.Tag = uxOptions.Items.Count;
            // Takes one value per column after the first. With three columns and props {"a"}, the
            // row gets "a" and "".
            for (int i = 0; i < uxOptions.Columns.Count - 1; i++)
            {
                item.SubItems.Add(props != null && i < props.Length ? props[i] : "");
            }
            uxOptions.Items.Add(item);
        }

        public void SelectItemByValue(string value)
        {
            foreach (ListViewItem item in uxOptions.Items)
            {
                // Matches exactly and case-sensitively. Every other option is deselected, and
                // several options with equal text are all selected.
                item.Selected = item.Text == value;
            }
        }

        public int[] GetSelectedIndexes()
        {
            List<int> indexes = new List<int>();
            foreach (ListViewItem item in uxSelected.Items)
            {
                indexes.Add((int)item.Tag);
            }
            return indexes.ToArray();
        }

        private void uxAdd_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in uxOptions.SelectedItems)
            {
                // Checked against the rows already picked, including ones added earlier in this
                // same click.
                if (!allowDuplicates && Array.IndexOf(GetSelectedIndexes(), (int)item.Tag) >= 0)
                {
                    continue;
                }
                // A clone is added, so the option stays available on the left.
                uxSelected.Items.Add((ListViewItem)item.Clone());
            }
        }

        private void uxRemove_Click(object sender, EventArgs e)
        {
            // Copied out first, because removing rows while enumerating SelectedItems would change
            // that collection under the loop.
            ListViewItem[] picked = new ListViewItem[uxSelected.SelectedItems.Count];
            uxSelected.SelectedItems.CopyTo(picked, 0);
            foreach (ListViewItem item in picked)
            {
                uxSelected.Items.Remove(item);
            }
        }

        private void uxOK_Click(object sender, EventArgs e)
        {
            if (requireSelection && uxSelected.Items.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(this, "You must select at least one option.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Returning without setting DialogResult keeps the dialog open for another try.
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void uxOptions_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A click on the sorted column reverses the order; another column sorts ascending.
            if (e.Column == sorter.SortColumn && sorter.Order == SortOrder.Ascending)
            {
                sorter.Order = SortOrder.Descending;
            }
            else
            {
                sorter.SortColumn = e.Column;
                sorter.Order = SortOrder.Ascending;
            }
            // The sorter is set on the first click, so options keep the order they were added in until then.
            uxOptions.ListViewItemSorter = sorter;
            uxOptions.Sort();
        }
    }
}
