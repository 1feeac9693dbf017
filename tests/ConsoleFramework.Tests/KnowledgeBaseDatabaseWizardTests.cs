using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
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
            Control[] panels = wizard.Controls.Find("u_OptionsPanel", true).Concat(wizard.Controls.Find("u_SummaryPanel", true)).ToArray();
            return Find(wizard, "u_pageTitleLabel").Text + string.Concat(panels.SelectMany(p => p.Controls.Cast<Control>()).Select(c => ": " + c.GetType().Name));
        }

        [Fact]
        public void CreateDatabase_EachPageShowsItsStepHeaderAndControls_BackAndNext()
        {
            ViewTreeNode configuration = KnowledgeBaseDiscoveryTests.Below(m_servers.Console.Snapin.Framework.DiscoveredViewTree).Single(n => n.LocalisedName == "Monitoring configuration");
            List<string> pages = new List<string>();
            string[] steps = null;
            char passwordChar = '\0';
            bool nextWithoutName = true;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                WizardDialog wizard = Application.OpenForms.OfType<WizardDialog>().FirstOrDefault(f => f.Visible);
                if (wizard == null)
                {
                    return;
                }
                timer.Dispose();
                steps = Find(wizard, "u_stepsPanel").Controls.Cast<Control>().Select(c => c.Text).ToArray();
                passwordChar = ((TextBox)Find(wizard, "u_passwordTxt")).PasswordChar;
                pages.Add(Shown(wizard));
                Find(wizard, "u_dataSourceCmbo").Text = "127.0.0.1";
                Click(wizard, "u_nextButton");
                pages.Add(Shown(wizard));
                nextWithoutName = Find(wizard, "u_nextButton").Enabled;
                Find(wizard, "u_SQLDatabaseNameCombo").Text = "Knowledge";
                foreach (string button in new[] { "u_nextButton", "u_nextButton", "u_backButton", "u_backButton", "u_nextButton", "u_nextButton" })
                {
                    Click(wizard, button);
                    pages.Add(Shown(wizard));
                }
                Click(wizard, "u_cancelButton");
            };
            timer.Start();
            m_servers.Console.Snapin.RunTask(configuration, CreateTask.Instance);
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
}
