/*
 * Tests three parts of the hotfix extension: WildCardCompare with a wildcard inside the pattern,
 * CsvWriter's quoting of commas and output for null values, and HotfixLibrary.Refresh over
 * products stored by RegistryHelper when no refresh is needed. The registry test clears its stored
 * products both before and after, so other tests see no leftovers.
 */
using System;
using System.Globalization;
using System.IO;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Cmos.Management;
using Obrotro.CMI.HotfixExtension.Export;
using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
using Obrotro.CMI.HotfixExtension.Search;
using Obrotro.CMI.HotfixInterface.Data;
using Xunit;

namespace Hotfix.Tests
{
    // The hotfix filters' wildcard rule, the CSV export of the views, and a refresh of the hotfix
    // cache that finds nothing to rebuild.
    public class HotfixLibraryTests
    {
        [Fact]
        public void InnerWildcardMatchesAnEmptyRunBetweenSegments()
        {
            // Each "*" may match zero characters. "PSE450W2K3003" matches with empty runs after
            // "PSE" and after "450", while "PSE400..." has no "450" segment.
            WildCardCompare compare = new WildCardCompare("PSE*450*W2K3*");

            Assert.True(compare.Compare("PSE450W2K3003", true));
            Assert.False(compare.Compare("PSE400W2K3003", true));
        }

        [Fact]
        public void CsvExportQuotesCommasAndWritesNullAsAnEmptyField()
        {
            StringWriter text = new StringWriter();
            CsvWriter writer = new CsvWriter();
            // BeginDocument writes the lines that come before the data. The row checked below is
            // the fourth line of the output.
            writer.BeginDocument(text, "Hotfixes");
            writer.TableEntry(new[] {
                new CmoProperty("Name", "Name", "PSE450W2K3003"),
                new CmoProperty("InstalledBy", "Installed by", "Smith, John"),
                new CmoProperty("Url", "Url", null) });

            string[] lines = text.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // "Smith, John" is quoted because of its comma, the null Url becomes an empty field,
            // and every field is followed by a comma, which gives the ",," at the end.
            Assert.Equal("PSE450W2K3003,\"Smith, John\",,", lines[3]);
        }

        [Fact]
        public void RefreshWithNoPluginKeepsTheCacheAndLeavesTheLibraryIdle()
        {
            // Clearing before the test and again in the finally block keeps the stored products
            // from leaking into other tests.
            RegistryHelper.ClearRegistry();
            ProductServers product = new ProductServers();
            product.Product.Name = "Suite";
            product.Product.Version = "4.5";
            product.Product.Language = new CultureInfo(1033);
            product.Servers.Add(new Server("srv1"));
            product.Servers.Add(new Server("srv2"));
            RegistryHelper.AddProducts(new CollectionOfProductServers { product });
            try
            {
                HotfixLibrary library = new HotfixLibrary();
                // Refresh returns false when nothing was rebuilt. The servers stored in the
                // registry must still be readable after it.
                Assert.False(library.Refresh(new CollectionOfCmoTreeNode()));

                string[] servers = library.GetAllServers();
                // Sorted, because the order GetAllServers returns is not fixed.
                Array.Sort(servers);
                Assert.Equal(new[] { "srv1", "srv2" }, servers);
                bool running;
                // Asking for details of a management node must not leave a background job running.
                library.GetHotfixDetails(new CollectionOfCmoTreeNode { new CmoTreeNode(new ManagementCmo()) }, out running);
                Assert.False(running);
            }
            finally
            {
                RegistryHelper.ClearRegistry();
            }
        }
    }
}
