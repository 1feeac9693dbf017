using System;
using System.Linq;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Xunit;

namespace FarmExtension.Tests
{
    public class StringTableTests
    {
        /// <summary>
        /// Message ids become PSE_&lt;subsystem name&gt;_&lt;id&gt; with the subsystem's name taken by its
        /// value from Enum.GetNames, which only works while the values run 0, 1, 2, ... without
        /// gaps or second names.
        /// </summary>
        [Fact]
        public void SubsystemValuesRunWithoutGapsOrSecondNames()
        {
            int[] values = Enum.GetValues(typeof(PSESubsystem)).Cast<int>().ToArray();
            Assert.Equal(Enum.GetNames(typeof(PSESubsystem)).Length, values.Distinct().Count());
            Assert.Equal(Enumerable.Range(0, values.Length), values.OrderBy(v => v));
        }

        /// <summary>
        /// The screens ask the string service, which reads the extension's message table only
        /// under a manifest name holding ".Resources.".
        /// </summary>
        [Fact]
        public void TheScreensFindTheirMessagesInTheMessageTable()
        {
            Assert.Equal("Folder AIE", Services.ResString.Get(PSESubsystem.Isolation, "$FolderAIE"));
        }
    }
}
