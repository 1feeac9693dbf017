/*
 * Checks the screens and files of publishing an application. The server selection dialog must lay
 * out its tree above its buttons. The type page's combo must hold the expected choices, and pairs
 * of AppProtocolTypes values must be equal or different. The publish-failure text must take the
 * folder name. Application settings must survive a write and read through the export task's
 * serializer. The forms are built but never shown, and the assembly attribute below runs the test
 * classes one at a time.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages;
using Obrotro.CMI.PSE.Cmo.App.Task;
using Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CpsSdk.Common;
using Xunit;

// libgdiplus and fontconfig crash when forms measure text on two threads at once: the classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FarmExtension.Tests
{
    /// <summary>The screens and files of publishing an application: the servers' dialog, the type page, the failure text, the export file.</summary>
    public class PublishingScreenTests
    {
        /// <summary>
        /// Searches the form and all nested children for the control with this name; Single throws
        /// when the name is missing or used twice, so a renamed control fails here.
        /// </summary>
        private static Control Find(Control form, string name)
        {
            return form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The sizes checked are those the constructor lays out. The tree must be at least 300 by
        /// 300 and lie wholly inside the client area, and each button must lie inside too.
        /// </summary>
        [Fact]
        public void ServerSelection_ShowsItsServerTreeAboveItsButtons_WithinTheDialog()
        {
            using (ServerMultiSelectDialog dialog = new ServerMultiSelectDialog())
            {
                Control tree = Find(dialog, "serverControl");
                Assert.True(tree.Width >= 300 && tree.Height >= 300, tree.Size.ToString());
                Assert.True(dialog.ClientRectangle.Contains(tree.Bounds));
                foreach (string button in new[] { "okButton", "cancelButton" })
                {
                    Control b = Find(dialog, button);
                    Assert.True(dialog.ClientRectangle.Contains(b.Bounds));
                    // A button whose top edge is above the tree's bottom edge overlaps the tree or
                    // sits beside it, and fails here with its own name as the message.
                    Assert.True(b.Top >= tree.Bottom, button);
                }
            }
        }

        /// <summary>The type page's choices of a server application, and the types that their callers read: installed is not streamed.</summary>
        [Fact]
        public void TypePage_NamesItsServerApplicationChoices_WhoseTypesKeepTheirCallersMeaning()
        {
            using (CpsTypePage page = new CpsTypePage())
            {
                // The items are cast to string, so the combo must hold plain strings, exactly
                // these two and in this order.
                Assert.Equal(new[] { "Installed application", "Streamed to server" }, ((ComboBox)Find(page, "serverAppCombo")).Items.Cast<string>());
            }
            // Each Equal pair names one value twice, so a caller testing the name on the right
            // sees the name on the left, for example ServerInstalled matching InstalledIca.
            Assert.Equal(AppProtocolTypes.InstalledIca, AppProtocolTypes.ServerInstalled);
            Assert.Equal(AppProtocolTypes.StreamedIca, AppProtocolTypes.Server);
            Assert.Equal(AppProtocolTypes.StreamedToDesktop, AppProtocolTypes.PresentationServer);
            Assert.Equal(AppProtocolTypes.DesktopIca, AppProtocolTypes.VM_Hosted_Apps);
            Assert.Equal(AppProtocolTypes.Content, AppProtocolTypes.App);
            // ServerInstalled must stay distinct from both cache-free and streamed kinds, or an
            // installed application would be read as one of them.
            Assert.NotEqual(AppProtocolTypes.ServerInstalled, AppProtocolTypes.AppNoCache);
            Assert.NotEqual(AppProtocolTypes.ServerInstalled, AppProtocolTypes.ServerStreamed);
        }

        /// <summary>
        /// The text's format place receives the folder argument, so "Applications" must land at the
        /// end of the sentence; a text without that place would not show it.
        /// </summary>
        [Fact]
        public void PublishFailure_NamesTheFolderItWasPublishedIn()
        {
            Assert.Equal("The application could not be published in the folder Applications.",
                Services.ResString.Get(PSESubsystem.PSE, "$ErrorPublishFailedText", "Applications"));
        }

        /// <summary>Export all writes the applications' settings with the task's serializer, and import reads them back.</summary>
        [Fact]
        public void ExportedApplicationSettings_AreReadBackByTheSameSerializer()
        {
            // CreateSerializer is called before the Serializer property is read.
            ExportAllAppSettingsTask.Instance.CreateSerializer();
            // A minimal document with one state holding only AppName is read, written back and
            // read again, so whatever the task writes is what it reads.
            var states = (Collection<AppCmo.AppCmoBaseState>)ExportAllAppSettingsTask.Instance.Serializer.Deserialize(new StringReader(
                "<ArrayOfAppCmoBaseState><AppCmoBaseState><AppName><Value>Editor</Value></AppName></AppCmoBaseState></ArrayOfAppCmoBaseState>"));
            StringWriter written = new StringWriter();
            ExportAllAppSettingsTask.Instance.Serializer.Serialize(written, states);

            var read = (Collection<AppCmo.AppCmoBaseState>)ExportAllAppSettingsTask.Instance.Serializer.Deserialize(new StringReader(written.ToString()));
            // The one state left after the round trip must still carry the name Editor.
            Assert.Equal("Editor", (string)Assert.Single(read).AppName);
        }
    }
}
