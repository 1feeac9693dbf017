/*
 * Tests how ToolBoxItemConfigCollection matches and removes toolbox entries by library name,
 * optional version and strong name. Items builds three entries: two versions of one library, and a
 * second library whose name has the first library's name as a prefix. Each test shows that a match
 * does not spill over into that second library.
 */
using WFSDesignerLibrary;
using Xunit;

namespace WorkflowDesigner.Tests
{
    // The toolbox tree entries that Add-/Remove-ActivityLibraryToTree edit are found by a
    // strong-name prefix built from a library name and an optional version.
    public class ToolboxConfigTests
    {
        /// <summary>
        /// Built fresh for each test, so removals and hidden flags in one test never reach another.
        /// </summary>
        private static ToolBoxItemConfigCollection Items()
        {
            ToolBoxItemConfigCollection items = new ToolBoxItemConfigCollection();
            items.Add(new ToolBoxItemConfigurationElement { Name = "Acme.Copy", AssemblyName = "Acme.Files, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", ShowInToolBox = true });
            items.Add(new ToolBoxItemConfigurationElement { Name = "Acme.Move", AssemblyName = "Acme.Files, Version=2.0.0.0, Culture=neutral, PublicKeyToken=null", ShowInToolBox = true });
            items.Add(new ToolBoxItemConfigurationElement { Name = "Acme.Ping", AssemblyName = "Acme.FilesExtra, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", ShowInToolBox = true });
            return items;
        }

        [Fact]
        public void ContainsMatchesLibraryNameAndVersionPrefix()
        {
            ToolBoxItemConfigCollection items = Items();
            Assert.True(items.Contains("acme.files", null));
            Assert.True(items.Contains("Acme.Files", "2.0"));
            Assert.False(items.Contains("Acme.Files", "3"));
            Assert.False(items.Contains("Acme", null));
            Assert.False(items.Contains(" ", null));
        }

        [Fact]
        public void RemoveByNameAndVersionLeavesOtherVersionsAndLibraries()
        {
            ToolBoxItemConfigCollection items = Items();
            // With no strong name and hide-only false, only the first library's version 1.0 entry
            // is dropped from the list.
            items.Remove(null, "Acme.Files", "1.0", false);
            Assert.Equal(2, items.Count);
            Assert.Equal("Acme.Move", items[0].Name);
            Assert.Equal("Acme.Ping", items[1].Name);
        }

        [Fact]
        public void RemoveByStrongNameWithHideOnlyKeepsTheItemHidden()
        {
            ToolBoxItemConfigCollection items = Items();
            // The strong name, compared without regard to case, picks the version 2.0 entry. With
            // hide-only true that entry stays in the list with ShowInToolBox false. The other
            // library's name, passed alongside, does not hide that library's entry.
            items.Remove("ACME.FILES, Version=2.0.0.0, Culture=neutral, PublicKeyToken=null", "Acme.FilesExtra", null, true);
            Assert.Equal(3, items.Count);
            Assert.False(items[1].ShowInToolBox);
            Assert.True(items[0].ShowInToolBox);
            Assert.True(items[2].ShowInToolBox);
        }
    }
}
