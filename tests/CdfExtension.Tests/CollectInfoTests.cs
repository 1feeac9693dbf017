using System.IO;
using Obrotro.CMI.CdfExtension.Wizard;
using Obrotro.CMI.CdfExtension.Wizard.Page.CollectSysInfo;
using Xunit;

namespace CdfExtension.Tests
{
    public class CollectInfoTests
    {
        [Fact]
        public void CollectSystemInformation_OffersTheScriptShippedBesideTheExtension_WithItsNameDescriptionAndErrors()
        {
            // The select page offers each *.vbs of the Scripts folder that ParseFile accepts, listed by its name.
            FileInfo shipped = Assert.Single(new DirectoryInfo(WizCollectSystemInfo.GetScriptFilePath()).GetFiles("*.vbs"));
            ScriptFile script = new ScriptFile(shipped, ScriptFile.Language.de);

            Assert.True(script.ParseFile());
            Assert.Equal("Operating system", script.ToString());
            Assert.StartsWith("Writes the server's operating system", script.GetDescription());
            Assert.Equal("The server's operating system could not be read.", script.GetErrorString(1));
        }
    }
}
