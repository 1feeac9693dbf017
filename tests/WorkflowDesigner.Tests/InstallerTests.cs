/*
 * Tests the parsing of strong assembly names and the enumeration of the assembly cache.
 * GetAssemblySNParts splits a full name into its parts. It returns false for a bare name or blank
 * text, leaving name null for the bare one. AssemblyCacheEnum is built from a full or partial
 * name, and GetNextAssembly is called until it returns null.
 */
using Obrotro.WorkflowStudio.Helpers.GAC;
using Obrotro.WorkflowStudio.InstallerCmdlets;
using Xunit;

namespace WorkflowDesigner.Tests
{
    public class InstallerTests
    {
        [Fact]
        public void StrongNameSplitsIntoNameVersionAndKey()
        {
            string name, version, culture, key;
            Assert.True(InstallerHelper.GetAssemblySNParts("Acme.Files, Version=1.2.0.0, Culture=neutral, PublicKeyToken=0123456789abcdef",
                out name, out version, out culture, out key));
            Assert.Equal("Acme.Files", name);
            Assert.Equal("1.2.0.0", version);
            Assert.Equal("0123456789abcdef", key);

            // A name with no Version or PublicKeyToken parts is rejected, and name is set to null
            // rather than to the part that was read.
            Assert.False(InstallerHelper.GetAssemblySNParts("Acme.Files", out name, out version, out culture, out key));
            Assert.Null(name);
            Assert.False(InstallerHelper.GetAssemblySNParts("  ", out name, out version, out culture, out key));
        }

        // Get-ActivityLibraryVersion and Test-AssemblyExists walk the assembly cache by library
        // name (here Mono's, which holds System 4.0.0.0).
        [Fact]
        public void CacheEnumListsCachedVersionsOfALibrary()
        {
            AssemblyCacheEnum cache = new AssemblyCacheEnum("System");
            System.Collections.Generic.List<string> found = new System.Collections.Generic.List<string>();
            // Each call returns one full display name, and null once no more matches remain, which
            // ends the loop.
            for (string name = cache.GetNextAssembly(); name != null; name = cache.GetNextAssembly())
            {
                found.Add(name);
            }
            Assert.Contains("System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", found);
            // Every match must start with "System, ", so a library whose name merely begins with
            // System, such as System.Core, must not be listed.
            Assert.All(found, n => Assert.StartsWith("System, ", n));
        }

        [Fact]
        public void CacheEnumFiltersOnVersionAndKey()
        {
            Assert.NotNull(new AssemblyCacheEnum("System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089").GetNextAssembly());
            // The right version with a different key token finds nothing, and so does a version
            // that is not cached; each part given narrows the search.
            Assert.Null(new AssemblyCacheEnum("System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0123456789abcdef").GetNextAssembly());
            Assert.Null(new AssemblyCacheEnum("System, Version=9.9.9.9").GetNextAssembly());
        }
    }
}
