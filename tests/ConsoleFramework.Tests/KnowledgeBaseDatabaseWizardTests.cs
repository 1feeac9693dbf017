/*
 * Drives the knowledge base's Create database wizard and Edit database property dialog through
 * their controls, checking the steps listed, the pages that Next and Back reach, that the edit
 * dialog's pages and buttons fit at its opening size, and the pool sizes it loads. The snap-in
 * shows each dialog from RunTask, so the test code reaches it from a WinForms timer started
 * beforehand, or through ServerTasksTests.WhenShown, whose ticks run on the UI thread while the
 * dialog is up. Values gathered there are asserted once RunTask returns. The edit tests first
 * finish the create wizard, so the database they edit has been named and stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The knowledge base's Create database wizard, run from Monitoring configuration after discovery.</summary>
    public class KnowledgeBaseDatabaseWizardTests : IClassFixture<MonitoredServers>
    {
        private readonly MonitoredServers m_servers;

        public KnowledgeBaseDatabaseWizardTests(MonitoredServers servers)
        {
            m_servers = servers;
        }

        /// <summary>
        /// Searches nested controls too; an absent name throws on the [0] index instead of
        /// returning null.
        /// </summary>
        private static Control Find(Form wizard, string name)
        {
            return wizard.Controls.Find(name, true)[0];
        }

        private static void Click(Form wizard, string button)
        {
            ((Button)Find(wizard, button)).PerformClick();
        }

        /// <summary>The page shown: its header, and the controls its panel holds (for the pages that fill a panel).</summary>
        private static string Shown(Form wizard)
        {
            // Either panel may be absent; a page with neither contributes only its header.
            Control[] panels = wizard.Controls.Find("u_OptionsPanel", true).Concat(wizard.Controls.Find("u_SummaryPanel", true)).ToArray();
            // For example, a page titled "Advanced Options" whose panel holds one
            // SQLAdvancedOptions control gives "Advanced Options: SQLAdvancedOptions".
            return Find(wizard, "u_pageTitleLabel").Text + string.Concat(panels.SelectMany(p => p.Controls.Cast<Control>()).Select(c => ": " + c.GetType().Name));
        }

        [Fact]
        public void CreateDatabase_EachPageShowsItsStepHeaderAndControls_BackAndNext()
        {
            // Single throws unless exactly one node below the discovered tree has this name.
            ViewTreeNode configuration = KnowledgeBaseDiscoveryTests.Below(m_servers.Console.Snapin.Framework.DiscoveredViewTree).Single(n => n.LocalisedName == "Monitoring configuration");
            List<string> pages = new List<string>();
            // These defaults fail every assert below if the tick never found the wizard: null
            // steps, a '\0' password char and Next still counted as enabled.
            string[] steps = null;
            char passwordChar = '\0';
            bool nextWithoutName = true;
            // A Windows Forms timer ticks on the UI thread, so it runs while the wizard is shown
            // from RunTask.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                WizardDialog wizard = Application.OpenForms.OfType<WizardDialog>().FirstOrDefault(f => f.Visible);
                // Until the wizard is visible the tick returns and polls again 100 ms later.
                if (wizard == null)
                {
                    return;
                }
                // Disposing first stops further ticks, so the steps below run once.
                timer.Dispose();
                steps = Find(wizard, "u_stepsPanel").Controls.Cast<Control>().Select(c => c.Text).ToArray();
                passwordChar = ((TextBox)Find(wizard, "u_passwordTxt")).PasswordChar;
                pages.Add(Shown(wizard));
                // The Connection page needs a data source before Next moves on.
                Find(wizard, "u_dataSourceCmbo").Text = "127.0.0.1";
                Click(wizard, "u_nextButton");
                pages.Add(Shown(wizard));
                // Read before a database name is typed, to show Next is withheld until then.
                nextWithoutName = Find(wizard, "u_nextButton").Enabled;
                Find(wizard, "u_SQLDatabaseNameCombo").Text = "Knowledge";
                // From Database Name: Next to Advanced, Next to Summary, Back to Advanced, Back to
                // Name, Next to Advanced, Next to Summary, giving the last six expected pages.
                foreach (string button in new[] { "u_nextButton", "u_nextButton", "u_backButton", "u_backButton", "u_nextButton", "u_nextButton" })
                {
                    Click(wizard, button);
                    pages.Add(Shown(wizard));
                }
                // Cancelling closes the wizard, which lets RunTask return.
                Click(wizard, "u_cancelButton");
            };
            timer.Start();
            m_servers.Console.Snapin.RunTask(configuration, CreateTask.Instance);
            // Also stops the timer when the wizard never showed.
            timer.Dispose();

            Assert.Equal(new[] { "1. Connection", "2. Database name", "3. Advanced options", "4. Summary" }, steps);
            Assert.Equal('*', passwordChar);
            Assert.False(nextWithoutName);
            Assert.Equal(new[]
            {
                "Database Connection", "Database Name", "Advanced Options: SQLAdvancedOptions", "Summary: SQLSummary",
                "Advanced Options: SQLAdvancedOptions", "Database Name", "Advanced Options: SQLAdvancedOptions", "Summary: SQLSummary"
            }, pages);
        }
    }

    /// <summary>Edit database's property dialog, once the wizard has named the database.</summary>
    public class KnowledgeBaseDatabasePropertiesTests : IClassFixture<MonitoredServers>
    {
        private readonly MonitoredServers m_servers;

        public KnowledgeBaseDatabasePropertiesTests(MonitoredServers servers)
        {
            m_servers = servers;
        }

        /// <summary>Runs the task on Monitoring configuration; act gets its dialog once shown.</summary>
        private void Run<TDialog>(ICmiTask task, Action<TDialog> act) where TDialog : Form
        {
            // Single throws unless exactly one such node exists.
            ViewTreeNode configuration = KnowledgeBaseDiscoveryTests.Below(m_servers.Console.Snapin.Framework.DiscoveredViewTree).Single(n => n.LocalisedName == "Monitoring configuration");
            // Registered before RunTask so the polling is running when the dialog appears.
            ServerTasksTests.WhenShown(act);
            m_servers.Console.Snapin.RunTask(configuration, task);
        }

        [Fact]
        public void EditDatabase_AtItsOpeningSize_EachPageAndTheButtonsShowWhole()
        {
            Run<WizardDialog>(CreateTask.Instance, wizard =>
            {
                wizard.Controls.Find("u_dataSourceCmbo", true)[0].Text = "127.0.0.1";
                ((Button)wizard.Controls.Find("u_nextButton", true)[0]).PerformClick();
                wizard.Controls.Find("u_SQLDatabaseNameCombo", true)[0].Text = "Knowledge";
                // Name page, Next to Advanced, Next to Summary, then Finish stores the database
                // that EditTask edits.
                foreach (string button in new[] { "u_nextButton", "u_nextButton", "u_finishButton" })
                {
                    ((Button)wizard.Controls.Find(button, true)[0]).PerformClick();
                }
            });
            List<string> cut = new List<string>();
            int pages = 0;
            Run<PropertyDialog>(EditTask.Instance, dialog =>
            {
                TreeView tree = (TreeView)dialog.Controls.Find("u_treeView", true)[0];
                foreach (TreeNode node in tree.Nodes)
                {
                    tree.SelectedNode = node;
                    Control page = (Control)dialog.CurrentPage;
                    pages++;
                    // A control counts as cut off when its right or bottom edge passes the page's
                    // client area; each entry reads "node text: control name".
                    cut.AddRange(page.Controls.Cast<Control>().Where(c => c.Right > page.ClientSize.Width || c.Bottom > page.ClientSize.Height).Select(c => node.Text + ": " + c.Name));
                }
                foreach (string name in new[] { "u_okButton", "u_cancelButton", "u_applyButton" })
                {
                    Control button = dialog.Controls.Find(name, true)[0];
                    // Buttons are checked against their parent's client area: below its bottom, or
                    // left of its left edge.
                    if (button.Bottom > button.Parent.ClientSize.Height || button.Left < 0)
                    {
                        cut.Add(name);
                    }
                }
                ((Button)dialog.Controls.Find("u_cancelButton", true)[0]).PerformClick();
            });

            // Only the tree's top-level nodes are visited, so this counts three pages.
            Assert.Equal(3, pages);
            Assert.Empty(cut);
        }

        [Fact]
        public void EditDatabase_AdvancedOptionsShowTheStoredMinimumPoolSize()
        {
            Run<WizardDialog>(CreateTask.Instance, wizard =>
            {
                wizard.Controls.Find("u_dataSourceCmbo", true)[0].Text = "127.0.0.1";
                ((Button)wizard.Controls.Find("u_nextButton", true)[0]).PerformClick();
                wizard.Controls.Find("u_SQLDatabaseNameCombo", true)[0].Text = "Knowledge";
                ((Button)wizard.Controls.Find("u_nextButton", true)[0]).PerformClick();
                ((NumericUpDown)wizard.Controls.Find("u_minPoolSizeControl", true)[0]).Value = 5;
                foreach (string button in new[] { "u_nextButton", "u_finishButton" })
                {
                    ((Button)wizard.Controls.Find(button, true)[0]).PerformClick();
                }
            });
            // Stays null, failing the assert, if no page holds the pool size controls.
            decimal[] pool = null;
            Run<PropertyDialog>(EditTask.Instance, dialog =>
            {
                TreeView tree = (TreeView)dialog.Controls.Find("u_treeView", true)[0];
                foreach (TreeNode node in tree.Nodes)
                {
                    tree.SelectedNode = node;
                    Control page = (Control)dialog.CurrentPage;
                    // Pages without the minimum pool control are skipped; the one that has it sets
                    // pool.
                    if (page.Controls.Find("u_minPoolSizeControl", true).Length > 0)
                    {
                        // Read in order minimum then maximum, matching the expected { 5, 100 }.
                        pool = new[] { "u_minPoolSizeControl", "u_maxPoolSizeControl" }.Select(name => ((NumericUpDown)page.Controls.Find(name, true)[0]).Value).ToArray();
                    }
                }
                ((Button)dialog.Controls.Find("u_cancelButton", true)[0]).PerformClick();
            });

            // Stored as Min Pool Size=5 and the default Max Pool Size=100: the minimum loads before the maximum.
            Assert.Equal(new decimal[] { 5, 100 }, pool);
        }
    }
}
