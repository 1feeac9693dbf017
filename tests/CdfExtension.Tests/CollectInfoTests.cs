/*
 * Checks how the collect-system-information page reads the header comments of VBScript files. One
 * test uses the script shipped in the Scripts folder, the other a temporary script with an error
 * tag whose suffix is not a number. Each test calls ParseFile before reading the name, description
 * and error texts.
 */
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
            // The shipped script is asked for in de, yet it gives the English texts asserted
            // below.
            ScriptFile script = new ScriptFile(shipped, ScriptFile.Language.de);

            Assert.True(script.ParseFile());
            Assert.Equal("Operating system", script.ToString());
            Assert.StartsWith("Writes the server's operating system", script.GetDescription());
            // Error texts are looked up by the number in their tag, here 1.
            Assert.Equal("The server's operating system could not be read.", script.GetErrorString(1));
        }

        [Fact]
        public void ScriptWithAnErrorTagThatIsNotANumber_IsStillOfferedWithItsOtherErrors()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".vbs");
            // Header lines written as VBScript comments: version, default language EN, then name,
            // description and two error tags, where ERRORX has no number.
            File.WriteAllLines(file, new string[] {
                "' CDFSCRIPT_VER=1.0", "' CDFSCRIPT_DEFAULT_LANG=EN", "' CDFSCRIPT_NAME_EN=Disks",
                "' CDFSCRIPT_DESCRIPTION_EN=Lists the disks.", "' CDFSCRIPT_ERRORX_EN=Unusable.", "' CDFSCRIPT_ERROR2_EN=No disks." });
            try
            {
                ScriptFile script = new ScriptFile(new FileInfo(file), ScriptFile.Language.en);
                // The malformed ERRORX line doesn't make parsing fail, and the ERROR2 text is
                // still found by its number.
                Assert.True(script.ParseFile());
                Assert.Equal("Disks", script.ToString());
                Assert.Equal("No disks.", script.GetErrorString(2));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
