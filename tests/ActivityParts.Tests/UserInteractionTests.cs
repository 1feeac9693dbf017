/*
 * Runs the user-interaction activities in workflows and checks their converters and list sorter
 * directly. Run declares two prefixes: u for the activities and e for the editors assembly that
 * supplies attachment values. It returns the completed or terminated event args of the run. The
 * option test relies on there being no interactive desktop, the mail test on a loopback port with
 * nothing listening, and the sorter test calls Compare on ListViewItems built by hand.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2;
using WorkflowRuns;
using Xunit;

namespace ActivityParts.Tests
{
    // The user-interaction activities (030): a run in a workflow, the property-grid converters of
    // their enums and the option list's column sorter.
    public class UserInteractionTests
    {
        private static EventArgs Run(string activity)
        {
            return WorkflowRunner.Start(WorkflowRunner.Flow("xmlns:u=\"clr-namespace:Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2;Assembly=Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2\""
                + " xmlns:e=\"clr-namespace:Obrotro.WorkflowStudio.CustomActivities.Editors;Assembly=Obrotro.WorkflowStudio.CustomActivities.Editors\"", activity)).Result;
        }

        // Mono reports no interactive desktop (Environment.UserInteractive is false), so the option
        // list takes its unattended choice, as under the runtime service.
        [Fact]
        public void UnattendedOptionIsPickedFromTheListOrEndsTheWorkflow()
        {
            // Items are split on commas and trimmed, so "beta" in "alpha, beta ,gamma" matches the
            // unattended choice and becomes SelectedItem.
            WorkflowCompletedEventArgs completed = Assert.IsType<WorkflowCompletedEventArgs>(Run("<u:UserOption x:Name=\"pick\" Message=\"Which server?\" List=\"alpha, beta ,gamma\" UnattendedSelection=\"beta\" />"));
            Assert.Equal("beta", ((UserOption)completed.WorkflowDefinition.GetActivityByName("pick")).SelectedItem);

            // A choice that is not in the list terminates the workflow with the message below.
            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(Run("<u:UserOption x:Name=\"pick\" Message=\"Which server?\" List=\"alpha,beta\" UnattendedSelection=\"delta\" />"));
            Assert.Equal("The unattended selection specified is not a valid value in the selection list.", terminated.Exception.Message);
        }

        // Send Email releases its attachment files also when the send fails (no mail server on the port).
        [Fact]
        public void SendEmailReleasesItsAttachmentsWhenTheSendFails()
        {
            string file = Path.GetTempFileName();
            // Port 0 lets the system pick a free port. Stopping the listener at once leaves
            // nothing listening on that port, so the send fails.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            try
            {
                // There are two recipients separated by "; ", and one attachment given through the
                // editors' FileWithConstructor element.
                WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(Run("<u:SendEmail x:Name=\"mail\" Host=\"localhost\" Port=\"" + port
                    + "\" From=\"wf@example.com\" Recipients=\"a@example.com; b@example.com\" Subject=\"Report\" Body=\"Attached.\">"
                    + "<u:SendEmail.Attachments><e:FileWithConstructor Value=\"" + file + "\" /></u:SendEmail.Attachments></u:SendEmail>"));
                // Only the prefix of the failure text is checked; the rest comes from the mail
                // client.
                Assert.StartsWith("The e-mail could not be sent: ", terminated.Exception.Message);
                // Opening with FileShare.None throws if any handle to the file is still open, so
                // this passes only if the activity released the attachment.
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void EnumsShowTheirDisplayTextAndReadItBackInAnyCase()
        {
            TypeConverter icon = TypeDescriptor.GetConverter(typeof(GALRETIAMessageBoxIcon));
            // The shown text is checked to be non-empty, then parsed back in upper case.
            string shown = icon.ConvertToString(GALRETIAMessageBoxIcon.Warning);
            Assert.False(string.IsNullOrEmpty(shown));
            Assert.Equal(GALRETIAMessageBoxIcon.Warning, icon.ConvertFromString(shown.ToUpperInvariant()));

            TypeConverter buttons = TypeDescriptor.GetConverter(typeof(FAMessageBoxButtons));
            Assert.Equal(FAMessageBoxButtons.YesNoCancel, buttons.ConvertFromString(buttons.ConvertToString(FAMessageBoxButtons.YesNoCancel)));
            // Text that is no display string falls back to the member names.
            Assert.Equal(FAMessageBoxButtons.OKCancel, buttons.ConvertFromString("OKCancel"));
            // The lower-case "low" parses to Low.
            Assert.Equal(MessagePriority.Low, TypeDescriptor.GetConverter(typeof(MessagePriority)).ConvertFromString("low"));
        }

        [Fact]
        public void ColumnSorterComparesTheChosenColumnAsCaseInsensitiveText()
        {
            ListViewItem a = new ListViewItem(new[] { "b", "apple" });
            ListViewItem b = new ListViewItem(new[] { "a", "Banana" });
            ListViewColumnSorter sorter = new ListViewColumnSorter();
            // Before an order is set, Compare returns 0 even though column 0 differs ("b" against
            // "a").
            Assert.Equal(0, sorter.Compare(a, b));
            sorter.SortColumn = 1;
            sorter.Order = SortOrder.Ascending;
            // Column 1 ascending puts "apple" before "Banana"; an ordinal comparison would reverse
            // them because upper case sorts first.
            Assert.True(sorter.Compare(a, b) < 0);
            sorter.Order = SortOrder.Descending;
            // Descending negates the same comparison.
            Assert.True(sorter.Compare(a, b) > 0);
            // Numbers compare as text: ascending puts "10" before "9".
            sorter.Order = SortOrder.Ascending;
            Assert.True(sorter.Compare(new ListViewItem(new[] { "", "9" }), new ListViewItem(new[] { "", "10" })) > 0);
        }
    }
}
