using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Xunit;

namespace FarmExtension.Tests
{
    public class UserTextTests
    {
        /// <summary>
        /// The string service formats a message whenever its caller hands it arguments; a text whose braces
        /// are not format places throws FormatException where the message should show.
        /// </summary>
        [Fact]
        public void EveryMessageFormatsWithTheArgumentsItsCallersHand()
        {
            ResourceManager table = new ResourceManager("Obrotro.CMI.PSE.Resources.PSEStrings", typeof(Obrotro.CMI.PSE.Cmo.Farm.FarmCmo).Assembly);
            object[] args = { "a", "b", "c", "d", "e" };
            string[] broken = table.GetResourceSet(CultureInfo.InvariantCulture, true, true).Cast<DictionaryEntry>()
                .Where(entry => !Formats((string)entry.Value, args)).Select(entry => (string)entry.Key).ToArray();
            Assert.True(broken.Length == 0, "not a format: " + string.Join(" ", broken));
            Assert.Equal("The properties of the application Word could not be read.",
                Services.ResString.Get(PSESubsystem.APPS, "$FailedReadAppPropertiesText", "Word"));
        }

        private static bool Formats(string text, object[] args)
        {
            try
            {
                string.Format(CultureInfo.InvariantCulture, text, args);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>The open dialogs take these texts as their Filter, which throws unless it is description|pattern pairs.</summary>
        [Fact]
        public void TheFileDialogsFiltersAreFilters()
        {
            ComponentResourceManager icons = new ComponentResourceManager(typeof(Obrotro.CMI.PSE.CommonUI.Dialogs.IconBrowser.FileIconProviderUI));
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = icons.GetString("IconFilesofType");
                dialog.Filter = Services.ResString.Get(PSESubsystem.App, "$StreamedPackageFileFilter");
                dialog.Filter = Services.ResString.Get(PSESubsystem.Applications, "$IcaFileFilter") + "|*.ica|" + Services.File.AllFilesFilter;
            }
        }

        /// <summary>The discovery wizard lists the server page under its step caption and heads it with its title and description.</summary>
        [Fact]
        public void DiscoveryServerPageNamesItsStep()
        {
            using (Obrotro.CMI.PSE.Utils.Discovery.DiscoveryPage page = new Obrotro.CMI.PSE.Utils.Discovery.DiscoveryPage())
            {
                Assert.Equal("Servers", page.WizardStepCaption);
                Assert.Equal("Servers", page.WizardPageTitle);
                Assert.Equal("Name at least one server of each farm to discover.", page.WizardPageDescription);
            }
        }
    }
}
