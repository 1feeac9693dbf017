/*
 * Drives the hotfix views and the ApplyFilters dialog through their real controls. The "Apply
 * filter" link is clicked, the dialog that opens is filled in and confirmed, and the test reads
 * which records the view's explorer then lists. Helpers build hotfix and summary records, fill
 * combo boxes by item text and collect shown names. A separate test drives the comparison result's
 * hotfix list open and closed by clicking its heading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
using Obrotro.CMI.HotfixExtension.Cmos.Hotfix;
using Obrotro.CMI.HotfixExtension.Cmos.HotfixSummary;
using Obrotro.CMI.HotfixExtension.Views;
using Obrotro.CMI.HotfixInterface.Data;
using Xunit;

namespace Hotfix.Tests
{
    // The hotfix views' "Apply filter" link: it opens the filter dialog, whose layout and operator
    // lists come from its resources, and the view then shows only what the dialog let through. The
    // comparison result's lists open and close by their headings.
    public class HotfixFilterTests
    {
        /// <summary>
        /// A hotfix record with every field the views display filled in, so that only the name,
        /// server and install time differ between records.
        /// </summary>
        private static Obrotro.CMI.HotfixInterface.Data.Hotfix Fix(string name, string server, DateTime installed)
        {
            Obrotro.CMI.HotfixInterface.Data.Hotfix hotfix = new Obrotro.CMI.HotfixInterface.Data.Hotfix();
            hotfix.Name = name;
            hotfix.ServerName = server;
            hotfix.InstalledOn = installed;
            hotfix.InstalledBy = "admin";
            hotfix.HotfixType = "Hotfix";
            hotfix.Language = CultureInfo.InvariantCulture;
            hotfix.TargetProduct = new Product();
            hotfix.TargetProduct.Name = "Suite";
            return hotfix;
        }

        /// <summary>
        /// A summary record for one server with a given hotfix count, wrapped as the CMO the
        /// summary view lists.
        /// </summary>
        private static HotfixSummaryCmo Summary(string server, int count)
        {
            HotfixSummary summary = new HotfixSummary();
            summary.ServerName = server;
            summary.ProductName = "Suite";
            summary.Version = "4.5";
            summary.HotfixCount = count;
            return new HotfixSummaryCmo(summary);
        }

        // Clicks the view's "Apply filter" link; when the dialog has opened, fills it in and presses OK.
        private static void ApplyFilter(Control view, Action<Form> fill)
        {
            // Stays null unless a dialog was found and filled, which the assertion at the end
            // checks.
            Form shown = null;
            EventHandler idle = null;
            // The dialog is found as a visible open form that has an "m_buttonOK" control. The
            // handler unhooks itself first so it runs only once.
            idle = delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && form.Controls.ContainsKey("m_buttonOK"))
                    {
                        Application.Idle -= idle;
                        shown = form;
                        fill(form);
                        ((Button)form.Controls["m_buttonOK"]).PerformClick();
                        return;
                    }
                }
            };
            // The handler is hooked before the click because the click call does not return while
            // the dialog is open. Idle raised from inside that call is what lets the handler reach
            // the dialog.
            Application.Idle += idle;
            LinkLabel link = (LinkLabel)view.Controls.Find("m_lnkApplyFilter", true)[0];
            // OnLinkClicked is protected, so it is called by reflection, just as a user's click on
            // the link would raise it.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(null) });
            // Unhooked again in case no dialog ever opened, so a stale handler cannot act on forms
            // in later tests.
            Application.Idle -= idle;
            Assert.NotNull(shown);
        }

        /// <summary>
        /// Lists every CMO under every item of the named explorer. The names are sorted so the
        /// assertions do not depend on the order the view uses.
        /// </summary>
        private static List<string> Shown(Control view, string explorerName, Func<ICmo, string> name)
        {
            CmoExplorer explorer = (CmoExplorer)view.Controls.Find(explorerName, true)[0];
            List<string> names = new List<string>();
            foreach (CmoExplorerItem item in explorer.Items)
                foreach (ICmo cmo in item.CMOs)
                    names.Add(name(cmo));
            names.Sort();
            return names;
        }

        private static void Pick(Form dialog, string comboName, string item)
        {
            ComboBox combo = (ComboBox)dialog.Controls[comboName];
            // An item that is not in the list gives an index of -1, which clears the selection
            // instead of throwing.
            combo.SelectedIndex = combo.Items.IndexOf(item);
        }

        [Fact]
        public void DetailedViewFilterKeepsHotfixesInstalledAfterTheDate()
        {
            CollectionOfICmo cmos = new CollectionOfICmo();
            // Q100 falls before the cut-off day, Q300 falls on it and Q200 falls after it with a
            // time of day, which gives one record on each side of the boundary.
            cmos.Add(new HotfixCmo(Fix("Q100", "SRV1", new DateTime(2005, 3, 1))));
            cmos.Add(new HotfixCmo(Fix("Q200", "SRV1", new DateTime(2005, 6, 1, 14, 30, 0))));
            cmos.Add(new HotfixCmo(Fix("Q300", "SRV2", new DateTime(2005, 4, 1))));

            using (DetailedHotfix view = new DetailedHotfix(null, cmos, false))
            {
                ApplyFilter(view, delegate(Form dialog)
                {
                    // ToShortDateString uses the current culture, so the text is in the form the
                    // dialog parses.
                    dialog.Controls["m_cmboInstalledDate"].Text = new DateTime(2005, 4, 1).ToShortDateString();
                    Pick(dialog, "m_cmboDateOperator", ">");
                });

                // The day itself does not count as after it; the time of day is ignored.
                Assert.Equal(new[] { "Q200" }, Shown(view, "m_expDetails", c => c.Name).ToArray());
            }
        }

        [Fact]
        public void DetailedFilterIsRunAgainOverRefreshedHotfixes()
        {
            // The records the dialog filters first are set before the filter fields are filled in.
            CollectionOfICmo first = new CollectionOfICmo();
            first.Add(new HotfixCmo(Fix("Q100", "SRV1", new DateTime(2005, 3, 1))));
            CollectionOfICmo refreshed = new CollectionOfICmo();
            refreshed.Add(new HotfixCmo(Fix("Q100", "SRV1", new DateTime(2005, 3, 1))));
            refreshed.Add(new HotfixCmo(Fix("Q400", "SRV2", new DateTime(2005, 9, 1))));

            using (Obrotro.CMI.HotfixExtension.Dialogs.ApplyFilters dialog = new Obrotro.CMI.HotfixExtension.Dialogs.ApplyFilters())
            {
                // Gives the dialog its starting records before any filter is set.
                dialog.ResetInitialCmos(first);
                dialog.Controls["m_cmboInstalledDate"].Text = new DateTime(2005, 4, 1).ToShortDateString();
                Pick(dialog, "m_cmboDateOperator", ">");

                // A refreshed view hands the dialog its new records: the filter runs over them at once.
                Assert.True(dialog.ResetInitialCmos(refreshed));
                // Q100 falls before the cut-off and is filtered out again. Only the new Q400 is
                // left.
                Assert.Equal("Q400", ((ICmo)Assert.Single(dialog.FilteredCmos)).Name);
            }
        }

        [Fact]
        public void SummaryViewFilterComparesEachServersHotfixCount()
        {
            CollectionOfICmo cmos = new CollectionOfICmo();
            cmos.Add(Summary("SRV1", 2));
            cmos.Add(Summary("SRV2", 5));
            cmos.Add(Summary("WEB1", 7));

            using (SummaryHotfix view = new SummaryHotfix(null, cmos, false))
            {
                ApplyFilter(view, delegate(Form dialog)
                {
                    // The wildcard keeps SRV1 and SRV2 and drops WEB1. With "<=" and 5, SRV1 (2)
                    // passes and SRV2 (5) passes on equality.
                    dialog.Controls["m_cmboServer"].Text = "SRV*";
                    dialog.Controls["m_cmboHotfixCount"].Text = "5";
                    Pick(dialog, "m_cmboCountOperator", "<=");
                });

                Assert.Equal(new[] { "SRV1", "SRV2" }, Shown(view, "m_expSummary", c => ((HotfixSummaryCmo)c).ServerName).ToArray());
            }
        }

        [Fact]
        public void ComparisonResultsHotfixList_CollapsedWithMissingAndExtraHotfixes_OpensAndClosesByItsHeading()
        {
            // One configured hotfix goes into the list, one missing entry for SRV1 uses it, and
            // one extra installed hotfix is added. The hotfix list is expected to start collapsed.
            Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.HotfixConfiguration listed =
                new Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.HotfixConfiguration("Q100", "Suite", null, null, CultureInfo.InvariantCulture);
            Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.CollectionOfMissingHotfixConfiguration missing = new Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.CollectionOfMissingHotfixConfiguration();
            missing.Add(new Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.MissingHotfixConfiguration("SRV1", listed));
            CollectionOfHotfix extra = new CollectionOfHotfix();
            extra.Add(Fix("Q200", "SRV1", new DateTime(2005, 3, 1)));

            using (Form form = new Form())
            using (Results view = new Results(new Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.CollectionOfHotfixConfiguration(
                new[] { listed }), missing, extra))
            {
                form.Controls.Add(view);
                // Control.Visible reads false while any parent is hidden, so the form must be
                // shown for the list's Visible to report its own state.
                form.Show();
                CmoExplorer hotfixList = (CmoExplorer)view.Controls.Find("m_cmoExplorerConfiguration", true)[0];
                ListView list = hotfixList.Controls.OfType<ListView>().Single();
                // Single makes sure exactly one heading has this text, so the click goes to the
                // right label.
                Label heading = hotfixList.Controls.OfType<Label>().Single(l => l.Text == "Hotfix list");
                // OnClick is protected, so it is called by reflection to act as a click on the
                // heading.
                MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.False(list.Visible);

                click.Invoke(heading, new object[] { EventArgs.Empty });
                Assert.True(list.Visible);
                // When open, the explorer is taller than its heading and its list holds the one
                // configured hotfix.
                Assert.True(hotfixList.Height > heading.Height);
                Assert.Equal("Q100", ((ListViewItem)Assert.Single(list.Items)).Text);

                click.Invoke(heading, new object[] { EventArgs.Empty });
                Assert.False(list.Visible);
                // When closed, the explorer shrinks back to exactly the heading's height.
                Assert.Equal(heading.Height, hotfixList.Height);
            }
        }
    }
}
