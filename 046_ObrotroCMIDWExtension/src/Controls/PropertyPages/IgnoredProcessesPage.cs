/*
 * Shows and edits which processes a monitoring profile ignores: a list of recommended process
 * names that a check box switches on or off, a system-processes check box, and an editable list of
 * additional names. The profile constructor loads the profile's IgnoredProcesses into the controls
 * and then clears IsDirty. Add, Edit and Remove change only the list view and set IsDirty.
 * UpdateIgnoredProcesses later copies the check boxes and list items back into the profile. The
 * Add and Edit dialogs receive ValidateProcessName as their name check, and isReadOnly keeps the
 * edit and remove buttons disabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Controls.PropertyPages.Forms;
using GalretiaMessageBox = Obrotro.WinFormsControls.Forms.CtxMessageBox;
using GalretiaButton = Obrotro.WinFormsControls.Forms.CtxButton;

namespace Obrotro.CMI.DWExtension.Controls.PropertyPages
{
	/// <summary>
	/// Property page for the processes that monitoring ignores.
	/// </summary>
	public class IgnoredProcessesPage : CmiLib.CustomControls.PropertyEditor.PageBase
	{
		/// <summary>
		/// Longest name ValidateProcessName accepts: a 255-character name passes and a
		/// 256-character name fails.
		/// </summary>
		private const int c_MaxProcessNameLength = 255;
		private TLabel u_mainLabel;
		private TLabel u_additionalProcessesLabel;
		private CheckBox u_ignoreRecommendedCheckBox;
		private ListView u_recommendedProcessesListView;
		private CheckBox u_ignoreSystemProcessesCheckBox;
		private ListView u_additionalProcessesListView;
		private Button u_removeButton;
		private Button u_editButton;
		private Button u_addButton;
		private System.ComponentModel.Container components = null;
		private ColumnHeader u_recommendedProcessesListViewColumnHeader;
		private ColumnHeader u_additionalProcessesListViewColumnHeader;
		/// <summary>
		/// Read by InitializeUIState and written by UpdateIgnoredProcesses; it is assigned only in
		/// SetIgnoredProcesses, so the parameterless constructor leaves it null.
		/// </summary>
		private MonitoringProfileCmoBase profile;
		/// <summary>
		/// Set by SetToReadOnly; while it is true, ManageAdditionalProcessButtonStates disables
		/// edit and remove whatever the selection is.
		/// </summary>
		private bool isReadOnly;

		#region CONSTRUCTORS

		/// <summary>
		/// Default Constructor
		/// </summary>
		public IgnoredProcessesPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Constructor for IgnoredProcessesPage
		/// </summary>
		/// <param name="profile">The monitoring profile</param>
		/// <param name="readOnly">If this object should be read-only</param>
		public IgnoredProcessesPage(MonitoringProfileCmoBase profile, bool readOnly) : this()
		{
			SetIgnoredProcesses(profile);

			if (readOnly)
			{
				SetToReadOnly();
			}
		}
		#endregion CONSTRUCTORS

		/// <summary>
		/// Sets the profile whose ignored processes are shown.
		/// </summary>
		/// <param name="targetProfile">The monitoring profile</param>
		private void SetIgnoredProcesses(MonitoringProfileCmoBase targetProfile)
		{
			profile = targetProfile;
			InitializePropertyPage();
			// Runs before the button-state update so that the first additional item is already
			// selected when that update decides whether edit and remove are enabled.
			InitializeUIState();
			ManageAdditionalProcessButtonStates();
			// Cleared last because setting the check boxes in InitializeUIState can raise their
			// CheckedChanged handlers, which set IsDirty; without this, a freshly loaded page
			// would count as changed.
			IsDirty = false;
		}

		/// <summary>
		/// Writes the settings in the UI back to the profile.
		/// </summary>
		public void UpdateIgnoredProcesses()
		{
			if (IsDirty)
			{
				// The notice appears only when something changed, and before the profile is
				// written.
				GalretiaMessageBox.Show(LocalisedString.Load("$IgnoredProcessInformationMessage"),
					LocalisedString.Load("$IgnoredProcessInformationCaption"),
					GalretiaButton.OK, MessageBoxIcon.Asterisk);

				profile.SdkObject.IgnoredProcesses.IgnoreRecommendedProcesses = u_ignoreRecommendedCheckBox.Checked;
				profile.SdkObject.IgnoredProcesses.IgnoreSystemProcesses = u_ignoreSystemProcessesCheckBox.Checked;
				// The additional list is replaced wholesale, cleared and then refilled in the list
				// view's order, so removed and renamed entries drop out of the profile.
				profile.SdkObject.IgnoredProcesses.AdditionalProcesses.Clear();
				foreach (ListViewItem item in u_additionalProcessesListView.Items)
				{
					profile.SdkObject.IgnoredProcesses.AdditionalProcesses.Add(item.Text);
				}
			}
		}

		#region Events
		private void u_additionalProcessesListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			ManageAdditionalProcessButtonStates();
		}

		private void u_ignoreRecommendedCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The recommended list is enabled only while its box is ticked; while disabled,
			// HideSelection hides its selected row.
			u_recommendedProcessesListView.Enabled = u_ignoreRecommendedCheckBox.Checked;
			u_recommendedProcessesListView.HideSelection = !u_recommendedProcessesListView.Enabled;
			IsDirty = true;
		}

		private void u_addButton_Click(object sender, EventArgs e)
		{
			// AddIgnoredProcess returns the empty string on cancel, so nothing is added and
			// IsDirty is left as it was.
			string processName = AddIgnoredProcess();
			if (processName != string.Empty)
			{
				AddAdditionalIgnoredProcess(processName);
				IsDirty = true;
			}
		}

		private void u_editButton_Click(object sender, EventArgs e)
		{
			// SelectedItems[0] relies on the edit button being enabled only when exactly one item
			// is selected, as ManageAdditionalProcessButtonStates arranges.
			string processName = EditIgnoredProcess(u_additionalProcessesListView.SelectedItems[0].Text);
			if (processName.Length != 0)
			{
				UpdateAdditionalIgnoredProcess(processName);
				IsDirty = true;
			}
		}

		private void u_removeButton_Click(object sender, EventArgs e)
		{
			// Removal and the dirty flag happen only on Yes; No leaves the list untouched.
			bool confirmed = MessageBox.Show(LocalisedString.Load("$ConfirmDeleteAdditionalProcess"),
				LocalisedString.Load("$ConfirmDeleteAdditionalProcessTitle"),
				MessageBoxButtons.YesNo) == DialogResult.Yes;
			if (confirmed)
			{
				RemoveAddtionalIgnoredProcesses();
				IsDirty = true;
			}
		}

		private void u_recommendedProcessesListView_SizeChanged(object sender, EventArgs e)
		{
			if (u_recommendedProcessesListView.Columns.Count > 0)
			{
				// A width of -2 sizes the column to its header, and for the last column, here the
				// only one, the list view stretches it to fill the remaining width, so it follows
				// the control's size.
				u_recommendedProcessesListView.Columns[0].Width = -2;
			}
		}

		private void u_additionalProcessesListView_SizeChanged(object sender, EventArgs e)
		{
			if (u_additionalProcessesListView.Columns.Count > 0)
			{
				// Same sizing rule as for the recommended list's single column.
				u_additionalProcessesListView.Columns[0].Width = -2;
			}
		}

		private void u_ignoreSystemProcessesCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Only marks the page changed; the box's value is read when UpdateIgnoredProcesses
			// runs.
			IsDirty = true;
		}
		#endregion

		/// <summary>
		/// Enables the edit and remove buttons according to the selection.
		/// </summary>
		private void ManageAdditionalProcessButtonStates()
		{
			// With no selection or in read-only mode both buttons are off; with one item both are
			// on; with two or more only remove is on, since editing works on a single item.
			if (isReadOnly || u_additionalProcessesListView.SelectedItems.Count == 0)
			{
				SetEditRemove(false, false);
				return;
			}
			if (u_additionalProcessesListView.SelectedItems.Count == 1)
			{
				SetEditRemove(true, true);
				return;
			}
			SetEditRemove(false, true);
		}

		private void SetEditRemove(bool editButtonState, bool removeButtonState)
		{
			u_editButton.Enabled = editButtonState;
			u_removeButton.Enabled = removeButtonState;
		}

		/// <summary>
		/// Fills the controls from the profile.
		/// </summary>
		public void InitializeUIState()
		{
			// Lists are filled before the check boxes are set, so the recommended box's
			// CheckedChanged handler acts on an already filled list.
			FillRecommendedProcesses();
			FillAdditionalProcesses();
			u_ignoreRecommendedCheckBox.Checked = profile.SdkObject.IgnoredProcesses.IgnoreRecommendedProcesses;
			u_ignoreSystemProcessesCheckBox.Checked = profile.SdkObject.IgnoredProcesses.IgnoreSystemProcesses;
		}

		private void FillAdditionalProcesses()
		{
			u_additionalProcessesListView.BeginUpdate();
			u_additionalProcessesListView.Items.Clear();
			// Profile names are copied into a List so they can be sorted; the visible order also
			// follows the list view's Ascending Sorting set in InitializeComponent.
			List<string> processes = new List<string>();
			foreach (string process in profile.SdkObject.IgnoredProcesses.AdditionalProcesses)
			{
				processes.Add(process);
			}
			processes.Sort();
			foreach (string process in processes)
			{
				u_additionalProcessesListView.Items.Add(process);
			}
			u_additionalProcessesListView.EndUpdate();
			if (u_additionalProcessesListView.Items.Count > 0)
			{
				// Selecting the first row lets a loaded page with entries start with edit and
				// remove usable.
				u_additionalProcessesListView.Items[0].Selected = true;
			}
		}

		private void FillRecommendedProcesses()
		{
			u_recommendedProcessesListView.BeginUpdate();
			u_recommendedProcessesListView.Items.Clear();
			List<string> processes = new List<string>();
			foreach (string process in profile.SdkObject.IgnoredProcesses.RecommendedProcesses)
			{
				processes.Add(process);
			}
			processes.Sort();
			// Sort followed by Reverse gives descending order, so a, b, c becomes c, b, a; the
			// accessible text below follows this order.
			processes.Reverse();
			StringBuilder accessibleText = new StringBuilder("");
			string separator = "";
			foreach (string process in processes)
			{
				u_recommendedProcessesListView.Items.Add(process);
				// Builds a comma list with no leading comma, because separator is empty only for
				// the first name.
				accessibleText.Append(separator).Append(process);
				separator = ",";
			}
			u_recommendedProcessesListView.EndUpdate();
			if (u_recommendedProcessesListView.Items.Count > 0)
			{
				u_recommendedProcessesListView.Items[0].Selected = true;
			}
			// Screen readers get the check box text followed by the names, for example
			// Text(c,b,a); with no recommended processes it ends in ().
			u_ignoreRecommendedCheckBox.AccessibleName = u_ignoreRecommendedCheckBox.Text + "(" + accessibleText.ToString() + ")";
		}

		private void AddAdditionalIgnoredProcess(string processName)
		{
			// Clears any existing selection so that only the new item ends up selected and
			// focused.
			foreach (ListViewItem item in u_additionalProcessesListView.SelectedItems)
			{
				item.Selected = false;
				item.Focused = false;
			}
			ListViewItem newItem = u_additionalProcessesListView.Items.Add(processName);
			newItem.Focused = true;
			newItem.Selected = true;
			// Refits the single column to the longest name after the list changes.
			u_additionalProcessesListView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
		}

		private void UpdateAdditionalIgnoredProcess(string updatedProcess)
		{
			// Only the first selected item is renamed; with no selection the text is unchanged but
			// the column is still refitted.
			if (u_additionalProcessesListView.SelectedIndices.Count > 0)
			{
				u_additionalProcessesListView.Items[u_additionalProcessesListView.SelectedIndices[0]].Text = updatedProcess;
			}
			u_additionalProcessesListView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
		}

		private void RemoveAddtionalIgnoredProcesses()
		{
			// Selected items are copied into an array first because removing an item changes
			// SelectedItems, which would break enumerating it directly.
			ListViewItem[] selectedItems = new ListViewItem[u_additionalProcessesListView.SelectedItems.Count];
			u_additionalProcessesListView.SelectedItems.CopyTo(selectedItems, 0);
			foreach (ListViewItem item in selectedItems)
			{
				u_additionalProcessesListView.Items.Remove(item);
			}
			u_additionalProcessesListView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
		}

		/// <summary>
		/// Checks a process name for length, invalid characters and duplicates.
		/// </summary>
		/// <param name="processName">Process name to check</param>
		/// <returns>True if the name can be used</returns>
		private bool ValidateProcessName(string processName)
		{
			// Rejects names that are too long, that contain characters not allowed in a file name,
			// or that match an additional entry ignoring case, for example Foo.exe when foo.exe is
			// listed; recommended names are not checked.
			if (processName.Length > c_MaxProcessNameLength)
			{
				return false;
			}
			if (processName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
			{
				return false;
			}
			foreach (ListViewItem item in u_additionalProcessesListView.Items)
			{
				if (item.Text.ToLower() == processName.ToLower())
				{
					return false;
				}
			}
			return true;
		}

		private string AddIgnoredProcess()
		{
			// The dialog receives ValidateProcessName to check entries; on OK its entered name is
			// returned, and otherwise the empty string that the caller treats as cancel.
			using (AddIgnoredProcessDialog dialog = new AddIgnoredProcessDialog(new Func<string, bool>(ValidateProcessName), profile.Extension.Framework))
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					return dialog.IgnoredProcessToAdd;
				}
				return string.Empty;
			}
		}

		private string EditIgnoredProcess(string ignoredProcessToEdit)
		{
			// Same pattern as AddIgnoredProcess, starting from the selected name; an empty result
			// means cancel.
			using (EditIgnoredProcessDialog dialog = new EditIgnoredProcessDialog(ignoredProcessToEdit, profile, new Func<string, bool>(ValidateProcessName)))
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					return dialog.EditedIgnoredProcess;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Initialises localized text for tab.
		/// </summary>
		public void InitializePropertyPage()
		{
			PropertyPageTitle = LocalisedString.Load("$PageTitle_IgnoredProcesses");
			PropertyPageDescription = LocalisedString.Load("$PageDescription_IgnoredProcesses");
		}

		private string[] GetExistingIgnoredProcesses()
		{
			// Recommended names count only while their box is ticked. For example, 2 ticked
			// recommended names and 3 additional ones give 5 slots, with recommended at 0-1 and
			// additional at 2-4; with the box unticked there are 3 slots.
			int recommendedCount = u_ignoreRecommendedCheckBox.Checked ? u_recommendedProcessesListView.Items.Count : 0;
			int additionalCount = u_additionalProcessesListView.Items.Count;
			string[] processes = new string[recommendedCount + additionalCount];
			for (int index = 0; index < recommendedCount; index++)
			{
				processes[index] = u_recommendedProcessesListView.Items[index].ToString();
			}
			for (int index = 0; index < additionalCount; index++)
			{
				processes[recommendedCount + index] = u_additionalProcessesListView.Items[index].ToString();
			}
			return processes;
		}

		/// <summary>
		/// Disable the controls in the page and place it in a read-only state
		/// </summary>
		private void SetToReadOnly()
		{
			// isReadOnly stops later button-state updates from re-enabling edit and remove; the
			// list views themselves stay enabled.
			isReadOnly = true;
			u_addButton.Enabled = false;
			u_editButton.Enabled = false;
			u_removeButton.Enabled = false;
			u_ignoreSystemProcessesCheckBox.Enabled = false;
			u_ignoreRecommendedCheckBox.Enabled = false;
		}

		/// <summary>
		/// Cleans up any resources that are in use.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is never assigned by InitializeComponent, so it stays null and only the
			// base disposal does work.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IgnoredProcessesPage));
			this.u_mainLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_additionalProcessesLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_ignoreRecommendedCheckBox = new System.Windows.Forms.CheckBox();
			this.u_recommendedProcessesListView = new System.Windows.Forms.ListView();
			this.u_recommendedProcessesListViewColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.u_ignoreSystemProcessesCheckBox = new System.Windows.Forms.CheckBox();
			this.u_additionalProcessesListView = new System.Windows.Forms.ListView();
			this.u_additionalProcessesListViewColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.u_removeButton = new System.Windows.Forms.Button();
			this.u_editButton = new System.Windows.Forms.Button();
			this.u_addButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// u_mainLabel
			// 
			resources.ApplyResources(this.u_mainLabel, "u_mainLabel");
			this.u_mainLabel.AccessibleName = null;
			this.u_mainLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_mainLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_mainLabel.MultiLine = true;
			this.u_mainLabel.Name = "u_mainLabel";
			this.u_mainLabel.TruncatedToolTipText = null;
			this.u_mainLabel.UnTruncatedToolTipText = null;
			// 
			// u_additionalProcessesLabel
			// 
			resources.ApplyResources(this.u_additionalProcessesLabel, "u_additionalProcessesLabel");
			this.u_additionalProcessesLabel.AccessibleName = null;
			this.u_additionalProcessesLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_additionalProcessesLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_additionalProcessesLabel.Name = "u_additionalProcessesLabel";
			this.u_additionalProcessesLabel.TruncatedToolTipText = null;
			this.u_additionalProcessesLabel.UnTruncatedToolTipText = null;
			// 
			// u_ignoreRecommendedCheckBox
			// 
			resources.ApplyResources(this.u_ignoreRecommendedCheckBox, "u_ignoreRecommendedCheckBox");
			this.u_ignoreRecommendedCheckBox.Name = "u_ignoreRecommendedCheckBox";
			this.u_ignoreRecommendedCheckBox.CheckedChanged += new System.EventHandler(this.u_ignoreRecommendedCheckBox_CheckedChanged);
			// 
			// u_recommendedProcessesListView
			// 
			resources.ApplyResources(this.u_recommendedProcessesListView, "u_recommendedProcessesListView");
			this.u_recommendedProcessesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.u_recommendedProcessesListViewColumnHeader});
			this.u_recommendedProcessesListView.FullRowSelect = true;
			this.u_recommendedProcessesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.u_recommendedProcessesListView.HideSelection = false;
			this.u_recommendedProcessesListView.MultiSelect = false;
			this.u_recommendedProcessesListView.Name = "u_recommendedProcessesListView";
			this.u_recommendedProcessesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.u_recommendedProcessesListView.UseCompatibleStateImageBehavior = false;
			this.u_recommendedProcessesListView.View = System.Windows.Forms.View.Details;
			this.u_recommendedProcessesListView.SizeChanged += new System.EventHandler(this.u_recommendedProcessesListView_SizeChanged);
			// 
			// u_recommendedProcessesListViewColumnHeader
			// 
			resources.ApplyResources(this.u_recommendedProcessesListViewColumnHeader, "u_recommendedProcessesListViewColumnHeader");
			// 
			// u_ignoreSystemProcessesCheckBox
			// 
			resources.ApplyResources(this.u_ignoreSystemProcessesCheckBox, "u_ignoreSystemProcessesCheckBox");
			this.u_ignoreSystemProcessesCheckBox.Name = "u_ignoreSystemProcessesCheckBox";
			this.u_ignoreSystemProcessesCheckBox.CheckedChanged += new System.EventHandler(this.u_ignoreSystemProcessesCheckBox_CheckedChanged);
			// 
			// u_additionalProcessesListView
			// 
			resources.ApplyResources(this.u_additionalProcessesListView, "u_additionalProcessesListView");
			this.u_additionalProcessesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.u_additionalProcessesListViewColumnHeader});
			this.u_additionalProcessesListView.FullRowSelect = true;
			this.u_additionalProcessesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.u_additionalProcessesListView.HideSelection = false;
			this.u_additionalProcessesListView.Name = "u_additionalProcessesListView";
			this.u_additionalProcessesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.u_additionalProcessesListView.UseCompatibleStateImageBehavior = false;
			this.u_additionalProcessesListView.View = System.Windows.Forms.View.Details;
			this.u_additionalProcessesListView.SelectedIndexChanged += new System.EventHandler(this.u_additionalProcessesListBox_SelectedIndexChanged);
			this.u_additionalProcessesListView.SizeChanged += new System.EventHandler(this.u_additionalProcessesListView_SizeChanged);
			// 
			// u_removeButton
			// 
			resources.ApplyResources(this.u_removeButton, "u_removeButton");
			this.u_removeButton.Name = "u_removeButton";
			this.u_removeButton.Click += new System.EventHandler(this.u_removeButton_Click);
			// 
			// u_editButton
			// 
			resources.ApplyResources(this.u_editButton, "u_editButton");
			this.u_editButton.Name = "u_editButton";
			this.u_editButton.Click += new System.EventHandler(this.u_editButton_Click);
			// 
			// u_addButton
			// 
			resources.ApplyResources(this.u_addButton, "u_addButton");
			this.u_addButton.Name = "u_addButton";
			this.u_addButton.Click += new System.EventHandler(this.u_addButton_Click);
			// 
			// IgnoredProcessesPage
			// 
			this.Controls.Add(this.u_addButton);
			this.Controls.Add(this.u_editButton);
			this.Controls.Add(this.u_removeButton);
			this.Controls.Add(this.u_additionalProcessesListView);
			this.Controls.Add(this.u_ignoreSystemProcessesCheckBox);
			this.Controls.Add(this.u_recommendedProcessesListView);
			this.Controls.Add(this.u_ignoreRecommendedCheckBox);
			this.Controls.Add(this.u_additionalProcessesLabel);
			this.Controls.Add(this.u_mainLabel);
			this.Name = "IgnoredProcessesPage";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion
	}
}
