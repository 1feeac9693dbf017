using System.Collections.Generic;
using System.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2;
using Xunit;

namespace CustomActivities.Tests
{
    // The activities, validators, designers and the markup serializer stand on WF3
    // (System.Workflow.*), which Mono carries only as empty assemblies: these tests cover the rules
    // of the PowerShell activities that run without it.
    public class PowerShellActivityRuleTests
    {
        [Fact]
        public void WildcardPatternsPickMatchingPropertyNames()
        {
            List<string> names = new List<string> { "Id", "ProcessId", "Name", "a+b", "Handles" };
            List<string> matches = new List<string>();

            PSHelper.PutMatchesInList(names, new[] { " *Id ", "N?me", "a+b" }, ref matches);

            Assert.Equal(new[] { "Id", "ProcessId", "Name", "a+b" }, matches.ToArray());
        }

        [Fact]
        public void CsvEncodingShowsUnderItsNameAndIsReadBack()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(CSVEncoding));

            foreach (CSVEncoding encoding in new[] { CSVEncoding.Unicode, CSVEncoding.UTF7, CSVEncoding.UTF8, CSVEncoding.ASCII })
            {
                string shown = converter.ConvertToString(encoding);
                Assert.Equal(encoding.ToString(), shown);
                Assert.Equal(encoding, converter.ConvertFromString(shown.ToLowerInvariant()));
            }
        }
    }
}
