/*
 * Drives the farm's configuration logging page and its database wizard through their modal
 * windows, and checks that page texts fit. PropertyDialog.Edit blocks in a modal loop, so a
 * Windows Forms timer inspects Application.OpenForms every 100 ms and answers each visible modal
 * form once. It queues clicks with BeginInvoke, and records captions, step labels, page titles and
 * message box texts in lists that the asserts read after Edit returns. The second test builds a
 * PropertyDialog for one page at a time and measures each visible label and check box against its
 * page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The farm's configuration logging database wizard, from its Configuration logging page, on a farm of Platinum servers.</summary>
    public class ConfigurationLoggingWizardTests : IClassFixture<MonitoredServers>
    {
        /// <summary>
        /// Created once per test class by xUnit and passed to every test through the constructor.
        /// </summary>
        private readonly MonitoredServers m_servers;

        public ConfigurationLoggingWizardTests(MonitoredServers servers)
        {
            m_servers = servers;
        }

        /// <summary>
        /// Searches the whole control tree under the form and returns the first match; throws
        /// IndexOutOfRangeException when no control has that name.
        /// </summary>
        private static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }

        private static Button BoxButton(CtxMessageBox box, string name)
        {
            // The box's buttons are reached through its non-public instance fields by reflection;
            // the cast throws if the field holds something other than a Button.
            return (Button)typeof(CtxMessageBox).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        [Fact]
        public void ConfigureDatabase_EachPageShowsItsStepAndTitle_AndTestingAtFinishSaysWhySqlClientRefused()
        {
            // Takes the last node below the discovered view tree whose scope objects include a
            // farm; Last throws if there is none.
            ViewTreeNode farm = KnowledgeBaseDiscoveryTests.Below(m_servers.Console.Snapin.Framework.DiscoveredViewTree)
                .Last(n => n.ScopeCmos != null && n.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.Farm.FarmCmo>().Any());
            // Single throws unless the farm node offers exactly one configuration log property
            // task.
            IPropertyEditTask task = m_servers.Console.Snapin.Tasks(farm).Cast<ICmiTask>().OfType<Obrotro.CMI.PSE.Cmo.Farm.Task.Properties.ConfigurationLogPropertyTask>().Single();
            // Written by the timer callback on the UI thread while Edit is blocked in its modal
            // loop, and read by the asserts only after Edit returns.
            string caption = null;
            string[] steps = null;
            List<string> pages = new List<string>();
            List<string> boxes = new List<string>();
            // Forms already handled, so a form still open on a later tick is not answered a second
            // time.
            List<Form> answered = new List<Form>();
            // This timer ticks on the UI thread, so it keeps firing inside the modal loops that
            // the dialogs run.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // ToList takes a snapshot, because answering a form can open or close others and
                // change OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !answered.Contains(f)).ToList())
                {
                    answered.Add(form);
                    CtxMessageBox box = form as CtxMessageBox;
                    WizardDialog wizard = form as WizardDialog;
                    if (box != null)
                    {
                        // "Test it now?" is answered Yes; the test's failure is read and closed.
                        boxes.Add(string.Concat(new[] { "messageTLabel", "messageTxLinkLabel" }
                            .Select(f => ((Control)typeof(CtxMessageBox).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).Text)));
                        // The confirmation box shows Yes; the failure box has no visible Yes, so
                        // its OK is clicked.
                        Button button = BoxButton(box, "yesButton").Visible ? BoxButton(box, "yesButton") : BoxButton(box, "okButton");
                        // Queued rather than clicked directly, so the tick handler returns before
                        // the box handles the click.
                        box.BeginInvoke((MethodInvoker)button.PerformClick);
                    }
                    else if (form is PropertyDialog)
                    {
                        // Both clicks run in one queued call, so the cancel click comes only after
                        // the configure-database click has returned.
                        form.BeginInvoke((MethodInvoker)delegate
                        {
                            ((Button)Find(form, "u_btnConfigureDatabase")).PerformClick();
                            ((Button)Find(form, "u_cancelButton")).PerformClick();
                        });
                    }
                    else if (wizard != null)
                    {
                        wizard.BeginInvoke((MethodInvoker)delegate
                        {
                            // Read on the first page, so the expected caption carries the step
                            // count 1/4.
                            caption = wizard.Text;
                            // Each child of the steps panel is one step label, taken in
                            // control-collection order.
                            steps = Find(wizard, "u_stepsPanel").Controls.Cast<Control>().Select(c => c.Text).ToArray();
                            pages.Add(Find(wizard, "u_pageTitleLabel").Text);
                            Find(wizard, "u_dataSourceCmbo").Text = "sqlhost01";
                            Find(wizard, "u_userNameTxt").Text = "logwriter";
                            Find(wizard, "u_passwordTxt").Text = "Secret1";
                            ((Button)Find(wizard, "u_nextButton")).PerformClick();
                            // Title of the page that the first Next click leads to.
                            pages.Add(Find(wizard, "u_pageTitleLabel").Text);
                            Find(wizard, "u_SQLDatabaseNameCombo").Text = "FarmConfigLog";
                            // Two more Next clicks reach Advanced options and then Summary, and
                            // each title is recorded.
                            foreach (string button in new[] { "u_nextButton", "u_nextButton" })
                            {
                                ((Button)Find(wizard, button)).PerformClick();
                                pages.Add(Find(wizard, "u_pageTitleLabel").Text);
                            }
                            // The summary's server and database fields, joined by a space, must
                            // echo what the first two pages were given.
                            pages.Add(Find(wizard, "u_DatabaseServerField").Text + " " + Find(wizard, "u_DatabaseNameField").Text);
                            // Finish starts the connection test; the boxes it raises are answered
                            // by later ticks while this click is still running.
                            try
                            {
                                ((Button)Find(wizard, "u_finishButton")).PerformClick();
                                // A failed test keeps the wizard open.
                                pages.Add(wizard.Visible ? Find(wizard, "u_pageTitleLabel").Text : "closed");
                            }
                            catch (Exception e)
                            {
                                // The exception is recorded by its type name so that the pages
                                // assertion fails with it, instead of the tick handler throwing.
                                pages.Add(e.GetType().Name);
                            }
                            ((Button)Find(wizard, "u_cancelButton")).PerformClick();
                        });
                    }
                }
            };
            // Started before Edit, since Edit does not return until the dialogs are closed.
            timer.Start();
            // As the console's window opens a property task.
            PropertyDialog.Edit(task, m_servers.Console.Snapin.CmosOfTask(farm, task), m_servers.Console.Snapin.ExtensionOfTask(farm, task), m_servers.Console.Snapin.Framework, null);
            // Disposing stops the timer once Edit has returned.
            timer.Dispose();

            Assert.Equal("Configuration Logging Database (1/4)", caption);
            Assert.Equal(new[] { "1. Connection", "2. Database", "3. Advanced options", "4. Summary" }, steps);
            // The final Summary shows that the failed test left the wizard open on its summary
            // page.
            Assert.Equal(new[] { "Database Connection", "Database Name", "Advanced Options", "Summary", "sqlhost01 FarmConfigLog", "Summary" }, pages);
            // SqlClient's own refusal (SQL Server is not here), not a NullReferenceException of a box without a parent.
            Assert.Equal(2, boxes.Count);
            // The first box is the prompt raised because no test had been run before Finish.
            Assert.Equal("The connection has not been tested. Test it now?", boxes[0]);
            // The second box carries the refusal text from the SQL client library.
            Assert.Contains("connection reset", boxes[1]);
        }

        /// <summary>
        /// The farm's Configuration logging page and a server's XML service page, opened on their own in the property dialog as the
        /// console opens it, show each text whole within the page at the dialog's opening size.
        /// </summary>
        [Fact]
        public void ConfigurationLoggingAndXmlServicePages_ShowTheirTextsWhole()
        {
            ViewTreeNode farm = KnowledgeBaseDiscoveryTests.Below(m_servers.Console.Snapin.Framework.DiscoveredViewTree)
                .Last(n => n.ScopeCmos != null && n.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.Farm.FarmCmo>().Any());
            // Node of the first discovered server.
            ViewTreeNode server = m_servers.Node(m_servers.Cmos<Obrotro.CMI.PSE.Cmo.Server.ServerCmo>()[0]);
            // Each entry pairs a node, the exact type of the property task to open, and the ID of
            // the one page to show.
            foreach (Tuple<ViewTreeNode, Type, string> opened in new[] {
                Tuple.Create(farm, typeof(Obrotro.CMI.PSE.Cmo.Farm.Task.Properties.ConfigurationLogPropertyTask), "PSE:FarmWide:ConfigurationLog"),
                Tuple.Create(server, typeof(Obrotro.CMI.PSE.Cmo.Server.Task.Properties.AllPropertiesTask), "PSE:XMLService") })
            {
                // Matches the exact runtime type, so a subclass of the wanted task would not be
                // taken.
                IPropertyEditTask task = m_servers.Console.Snapin.Tasks(opened.Item1).Cast<ICmiTask>().OfType<IPropertyEditTask>().Single(t => t.GetType() == opened.Item2);
                using (PropertyDialog dialog = new PropertyDialog())
                {
                    // Set before the pages are added; the assertion below checks that the single
                    // control in the page panel has this page ID.
                    dialog.StartingPageID = opened.Item3;
                    task.AddPropertyPages(dialog, m_servers.Console.Snapin.CmosOfTask(opened.Item1, task), m_servers.Console.Snapin.ExtensionOfTask(opened.Item1, task), m_servers.Console.Snapin.Framework);
                    // Show instead of ShowDialog, so the test keeps running and can measure the
                    // laid-out controls.
                    dialog.Show();
                    Control page = Find(dialog, "u_pagePanel").Controls.Cast<Control>().Single();
                    Assert.Equal(opened.Item3, ((IEditorPage)page).PageID);
                    foreach (Control text in page.Controls.Cast<Control>().Where(c => c.Visible && (c is CheckBox || c is Label || c is TLabel)))
                    {
                        // Measures the word-wrapped text at the control's width, minus 20 pixels
                        // for a check box's box and gap, with height left open; a 200-pixel check
                        // box wraps at 180.
                        Size needed = TextRenderer.MeasureText(text.Text, text.Font, new Size(text.Width - (text is CheckBox ? 20 : 0), 0), TextFormatFlags.WordBreak);
                        // Fails when a text runs past the page's right edge or needs more height
                        // than its control has; the message gives the text, its bounds and the
                        // page size.
                        Assert.True(text.Right <= page.ClientSize.Width && needed.Height <= text.Height, text.Text + ": " + text.Bounds + " in " + page.ClientSize);
                    }
                    dialog.Close();
                }
            }
        }
    }
}
