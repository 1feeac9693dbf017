/*
 * Edits the allowed UPN suffixes of an explicit authentication configuration, where an empty
 * suffix list means any suffix is allowed. Two radio buttons choose between any suffix and a
 * restricted list, and the list is enabled only while the restrict option is checked.
 * PopulateFromData derives that choice from whether the stored list has entries.
 * UpdateConfiguration writes either an empty list or the list's texts. ValidateInput and
 * RequiredFieldsFilled check that a restricted choice has at least one suffix, and changes to the
 * choice or the list contents raise UpdateUPN through UpdateControlStates.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms;
using Obrotro.WI.Configuration.Authentication;
using System.Collections.Generic;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls
{
    [UITests.Support.UITestsIgnoreMember("u_ListView", UITests.Support.IgnoreCategory.AccessibleName)]
    public partial class UPNSuffixes : UserControl
    {
        public UPNSuffixes()
        {
            InitializeComponent();
            u_upnSuffixesList.UseShortcutKeySet = (int)AERUDManagedListView.ShortcutKeys.DuplicateSupport;
            u_upnSuffixesList.ClearListOnDisable = false;
        }
        internal ListView Suffixes
        {
            get
            {
                return u_upnSuffixesList.ManagedList;
            }
            // The setter swaps the inner ListView of the suffix list for the given one.
            set
            {
                u_upnSuffixesList.ManagedList = value;
            }
        }
        internal delegate void UPNChanged();
        internal bool ValidateInput()
        {
            bool isValid = true;
            // Example: restrict checked with zero entries shows the warning and returns false;
            // every other case returns true.
            if (u_restrictUPN.Checked == true && u_upnSuffixesList.ManagedList.Items.Count == 0)
            {
                MessageBoxHelper.WarningBox("$ManageAuth_NoUPNSuffixSpecified");
                isValid = false;
            }
            return isValid;
        }

        internal void PopulateFromData(IExplicitUDPAuth conf)
        {
            u_upnSuffixesList.ManagedList.Items.Clear();

            foreach (object o in conf.UPNSuffixes)
            {
                string item = (string)o;
                // Each entry is cast to string and empty strings are dropped, so a list holding
                // only empty strings loads as any suffix.
                if (item.Length > 0)
                {
                    u_upnSuffixesList.ManagedList.Items.Add(item);
                }
            }

            // Enabled state of the the list control is not reliable as its 
            // state may not reflect the actual suffix list state, use ListView.Enabled 
            // instead.
            // Sync UI according to existence of items in the list.
            u_upnSuffixesList.Enabled = !(u_upnSuffixesList.ManagedList.Items.Count == 0);
            // Setting the restrict button raises its CheckedChanged when the value changes, which
            // reruns UpdateControlStates and UpdateUPN.
            u_restrictUPN.Checked = u_upnSuffixesList.Enabled;
            u_anyUPN.Checked = !u_restrictUPN.Checked;
        }

        internal void UpdateConfiguration(IExplicitUDPAuth conf)
        {
            if (u_anyUPN.Checked == true)
            {
                // Any suffix is saved as an empty list even when the disabled list view still
                // holds entries.
                conf.UPNSuffixes = new List<string>();
            }
            else
            {
                List<string> suffixes = new List<string>(u_upnSuffixesList.ManagedList.Items.Count);
                foreach (ListViewItem item in u_upnSuffixesList.ManagedList.Items)
                {
                    // Suffixes are saved in list view order.
                    suffixes.Add(item.Text);
                }

                conf.UPNSuffixes = suffixes;
            }
        }

        internal bool RequiredFieldsFilled()
        {
            /*
                if user choose to select "Any UPN suffix can be used", return true
                else1, if the user has chosen "Restrict to the following UPN suffixes" and add a UPN successfully, return true 
                else2, return false.
                */
            return (u_anyUPN.Checked || (u_upnSuffixesList.Enabled && u_upnSuffixesList.ManagedList.Items.Count > 0));
        }

        #region Events
        private void u_restrictUPN_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_upnSuffixesList_Add(object sender, ItemManagementEventArgs e)
        {
            // The dialog receives the current suffixes as strings, along with an empty starting
            // value.
            AddUPNSuffixForm form = new AddUPNSuffixForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
            ParentForm.AddOwnedForm(form);
            DialogResult dlgResult = form.ShowDialog();
            if (dlgResult == DialogResult.OK)
            {
                u_upnSuffixesList.ManagedList.Items.Add(form.UPNSuffix);
                // Runs UpdateControlStates so that UpdateUPN reports the added suffix.
                UpdateControlStates();
                e.Handled = true;
            }
        }

        private void u_upnSuffixesList_Edit(object sender, ItemManagementEventArgs e)
        {
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem selectedItem = e.ManagedList.SelectedItems[0];
                EditUPNSuffixForm form = new EditUPNSuffixForm(UIStringsHelper.ToStringCollection(e.ManagedList), selectedItem.Text);
                ParentForm.AddOwnedForm(form);
                DialogResult dlgResult = form.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    // The text is rewritten in place and no UpdateControlStates call follows, so
                    // an edit does not raise UpdateUPN.
                    selectedItem.Text = form.UPNSuffix;
                    e.Handled = true;
                }
            }
        }

        private void u_upnSuffixesList_Remove(object sender, ItemManagementEventArgs e)
        {
            // Only a single selected suffix is removed; with several selected nothing happens and
            // the event stays unhandled.
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                e.ManagedList.Items.Remove(e.ManagedList.SelectedItems[0]);
                UpdateControlStates();
                e.Handled = true;
            }
        }

        internal event UPNChanged UpdateUPN;
        #endregion


        #region Helpers
        private void UpdateControlStates()
        {
            // Runs on each toggle of the restrict button, including unchecking, and after each add
            // and remove.
            u_upnSuffixesList.Enabled = u_restrictUPN.Checked;
            if (UpdateUPN != null)
                UpdateUPN();
        }
        #endregion
    }
}
