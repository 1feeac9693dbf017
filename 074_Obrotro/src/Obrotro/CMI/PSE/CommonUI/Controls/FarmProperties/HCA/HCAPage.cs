using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Utils.Hmr;

namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties.HCA
{
    /// <summary>
    /// Health Checker page for PSEServerProperties
    /// </summary>
    [Core.Classes.SuppressUTOnClass(Core.Classes.UTTypes.ExpandModel, "")]
    [Core.Classes.SuppressUTOnField(Core.Classes.UTTypes.ListViewColumnHeader, "Accessible name intentionally doesn't match", "u_testList")]
    public partial class HCAPage : UseFarmPageBase
    {
        private Obrotro.CMI.PSE.Cmo.Farm.FarmCmo m_farm;

        IUseFarmSettings m_settings;

        /// <summary>
        /// Saved tests removed from the list, kept until PostSyncValidate sends them with Delete
        /// state.
        /// </summary>
        private List<HmrTest> m_deletedTests;
        /// <summary>
        /// Names of the tests in the list. Add, rename, copy and delete must all keep it in step so
        /// GetUniqueName and the dialog see the real set.
        /// </summary>
        private StringCollection m_usedTestNames;

        /// <summary>
        /// Constructor.
        /// </summary>
        public HCAPage() : base("PSE:ServerDefault:HMR")
        {
            InitializeComponent();

            m_usedTestNames = new StringCollection();
            m_deletedTests = new List<HmrTest>();

            // Must run after InitializeComponent, as it registers controls created there.
            InitializeUIController();

            ListViewColumnSorter.Attach(u_testList);

        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            if (!((IUseFarmSettings)dataModel).CanEditSettings)
            {
                return false;
            }

            return LicensableFeature.HealthCheckAgent.IsSupportedOn((ISupportEditionChecks)dataModel);
        }

        /// <summary>
        /// Set up registration of the UI Controller handlers to make sure that all fields that must be disabled/enabled appropriately are handled.
        /// </summary>
        private void InitializeUIController()
        {
            // Everything below the check box is enabled only while it is checked.
            UIController.Add(u_runTests, EnableChildrenWhen.Checked)
                .Add(u_testServerLinkLabel)
                .Add(u_testFarmLinkLabel)
                .Add(u_testList)
                .Add(u_buttonPanel);

            // Edit and Delete follow the list selection, refreshed from
            // u_TestList_SelectedIndexChanged.
            UIController.Add(u_testList, "SelectedIndices", UIController.Delegates.ListViewToEditButton)
                .Add(u_modify);

            UIController.Add(u_testList, "SelectedIndices", UIController.Delegates.ListViewToRemoveButton)
                .Add(u_delete);

            UIController.InitializeController();
        }

        /// <summary>
        /// Set up the bindings that will initialize the UI controls
        /// </summary>
        /// <returns>The list of bindings</returns>
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindingList = new DataSourceBindings(typeof(UseFarmSettingsPropertyModelBase));

            bool serverPage = false;

            if (DataModel is Obrotro.CMI.PSE.Cmo.Server.ServerPropertyModel)
            {
                EnableFarmSettingHeader(bindingList, "UseFarmSettingsForHmr", u_hcaServerPanel);
                // This can only display server-specific tests, so we need some funkier text.
                u_runTests.Text = u_strings["HcaAllowServerOverride"];
                u_testServerLinkLabel.Visible = true;
                serverPage = true;
            }
            else
            {
                // We are configuring farm defaults, so don't display the CopyFromFarm button.
                u_copyFromFarm.Visible = false;
                u_testFarmLinkLabel.Visible = true;
            }

            bindingList.Add("EnableHmr", u_runTests, true, false);

            // Event handlers use m_settings and m_farm, so bindings must be built before any
            // button is used.
            m_settings = (IUseFarmSettings)DataModel;
            m_farm = ((UseFarmSettingsPropertyModelBase) DataModel).Farm;

            // Only populate the list if necessary.
            if (serverPage && m_settings.UseFarmSettingsForHmr)
            {
                // A server page that follows farm settings shows no tests, and m_usedTestNames
                // stays empty.
                return bindingList;
            }

            using (ListViewUpdateHelper.CreateInstance(u_testList))
            {
                foreach (HmrTest test in m_settings.HmrTests)
                {
                    u_testList.Items.Add((ListViewItem)test);
                    this.m_usedTestNames.Add(test.Name);
                }
            }

            return bindingList;
        }

        /// <summary>
        /// Writes the edited tests back to the settings before validation.
        /// </summary>
        /// <returns>true - all settings are OK, false otherwise</returns>
        protected override bool PostSyncValidate()
        {
            // If the settings have been changed,
            if (IsDirty)
            {
                // if we are configuring server defaults and we are not overriding farm defaults, we are done.
                if (DataModel is Obrotro.CMI.PSE.Cmo.Server.ServerPropertyModel && m_settings.UseFarmSettingsForHmr)
                {
                    // The displayed list is not written back to the settings in this case.
                    return base.PostSyncValidate();
                }

                // Build the list from the displayed tests
                List<HmrTest> tests = new List<HmrTest>();
                foreach (ListViewItem item in u_testList.Items)
                {
                    tests.Add(HmrTest.ConvertFromListView(item));
                }
                // Add the deleted items so they can get deleted on the server.
                tests.AddRange(m_deletedTests);

                ReadOnlyCollection<HmrTest> testCollection = new ReadOnlyCollection<HmrTest>(tests);
                m_settings.HmrTests = testCollection;
                // Cleared so a later save does not send the same deletions again.
                m_deletedTests.Clear();
            }

            return base.PostSyncValidate();
        }

        /// <summary>
        /// Handler for the Copy From Farm button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_CopyFromFarm_Click(object sender, EventArgs e)
        {
            ReadOnlyCollection<HmrTest> tests = m_settings.FarmSpecificHmrTests;
            using (ListViewUpdateHelper.CreateInstance(u_testList))
            {
                foreach (HmrTest test in tests)
                {
                    HmrTest newTest = new HmrTest(test);
                    // Each copy gets a name not yet in use, and that name is recorded before the
                    // next copy, so two farm tests cannot collide either.
                    newTest.Name = GetUniqueName(newTest.Name);
                    m_usedTestNames.Add(newTest.Name);
                    u_testList.Items.Add((ListViewItem)newTest);
                }
            }
            // Marked dirty even when the farm has no tests to copy.
            IsDirty = true;
        }

        /// <summary>
        /// Handler for the Add button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_New_Click(object sender, EventArgs e)
        {
            HCATestDialog dialog = new HCATestDialog(m_settings.HmrSupportedActions);
            dialog.Test = new HmrTest();
            dialog.PrepareValidation(m_usedTestNames);
            dialog.PrepareForBrowse(m_farm, m_settings.FileBrowseServerName, m_settings.InstallDirectory);

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // Add state lets a delete before saving drop the test without sending anything.
                dialog.Test.State = HmrTest.Operation.Add;
                ListViewItem item = (ListViewItem)dialog.Test;
                u_testList.Items.Add(item);
                m_usedTestNames.Add(dialog.Test.Name);
                IsDirty = true;
            }
        }

        /// <summary>
        /// Handler for the Edit button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_Modify_Click(object sender, EventArgs e)
        {
            HCATestDialog dialog = new HCATestDialog(m_settings.HmrSupportedActions);
            dialog.Text = u_strings["HcaTest_Edit_Test"];

            dialog.PrepareValidation(m_usedTestNames);

            dialog.PrepareForBrowse(m_farm, m_settings.FileBrowseServerName, m_settings.InstallDirectory);

            // Only the first selected test is edited.
            dialog.Test = HmrTest.ConvertFromListView(u_testList.SelectedItems[0]);
            // Kept so m_usedTestNames can be updated if the dialog renames the test.
            string oldName = dialog.Test.Name;

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // A test not yet saved stays in Add state, so it is created rather than modified.
                if (dialog.Test.State != HmrTest.Operation.Add)
                {
                    dialog.Test.State = HmrTest.Operation.Modify;
                }

                ListViewItem item = (ListViewItem)dialog.Test;
                u_testList.Items[u_testList.SelectedIndices[0]] = item;
                if (oldName != dialog.Test.Name)
                {
                    m_usedTestNames.Remove(oldName);
                    m_usedTestNames.Add(dialog.Test.Name);
                }
                IsDirty = true;
            }
        }

        /// <summary>
        /// Handler for the Delete button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_Delete_Click(object sender, EventArgs e)
        {
            if (!Core.ServiceManager.Services.Message.ShowConfirm(this, u_strings["HcaDeleteTestWarning"], Obrotro.WinFormsControls.Forms.CtxButton.Yes))
            {
                return;
            }

            using (ListViewUpdateHelper.CreateInstance(u_testList))
            {
                foreach (ListViewItem selectedItem in u_testList.SelectedItems)
                {
                    HmrTest test = HmrTest.ConvertFromListView(selectedItem);
                    // Tests still in Add state were never saved, so they only leave the list. Only
                    // removing a saved test sets IsDirty here.
                    if (test.State != HmrTest.Operation.Add)
                    {
                        test.State = HmrTest.Operation.Delete;
                        m_deletedTests.Add(test);
                        IsDirty = true;
                    }

                    u_testList.Items.Remove(u_testList.SelectedItems[0]);
                    m_usedTestNames.Remove(test.Name);
                }
            }
        }

        /// <summary>
        /// Handler for the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_TestList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UIController.Refresh();
        }

        /// <summary>
        /// This handler allows the user to double-click a test to edit it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_testList_DoubleClick(object sender, EventArgs e)
        {
            u_Modify_Click(sender, e);
        }

        /// <summary>
        /// This function returns a unique name based on the test name parameter.
        /// </summary>
        /// <param name="testName">The name to equalize.</param>
        /// <returns>The new unique name, or the parameter, if the name is already unique.</returns>
        private string GetUniqueName(string testName)
        {
            // The result is trimmed even when the name is already unique. Example: with "Ping" and
            // "Ping_1" in use, "Ping" ends up as "Ping_2".
            StringBuilder unique = new StringBuilder(testName.Trim());
            if (! m_usedTestNames.Contains(unique.ToString()))
            {
                return unique.ToString();
            }

            // A name already ending in "_1" gets no second suffix. Example: with "Ping_1" in use,
            // "Ping_1" becomes "Ping_2", not "Ping_1_1".
            if (! unique.ToString().EndsWith("_1", StringComparison.InvariantCultureIgnoreCase))
            {
                unique.Append("_1");
            }

            int counter = 1;
            CultureInfo culture = CultureInfo.InvariantCulture;
            while (m_usedTestNames.Contains(unique.ToString()))
            {
                int start = unique.ToString().LastIndexOf("_", StringComparison.InvariantCultureIgnoreCase);
                // Only the text after the last underscore is rewritten, so digits earlier in the
                // name stay. Example: with "Test1" and "Test1_1" in use, "Test1" becomes "Test1_1"
                // and then "Test1_2".
                unique.Replace((counter++).ToString(culture), counter.ToString(culture), start, unique.Length - start);
            }

            return unique.ToString();
        }
    }
}
