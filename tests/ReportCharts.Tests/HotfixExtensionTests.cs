/*
 * Covers the hotfix extension: saving configuration lists to a file and loading them back, and
 * finding which of the given servers have no record of a named hotfix. The second test works on
 * the hotfix store through RegistryHelper and clears it before and after. That way entries left
 * from other runs cannot change the outcome.
 */
using System.Globalization;
using System.IO;
using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
using Obrotro.CMI.HotfixInterface.Data;
using Xunit;

namespace ReportCharts.Tests
{
	// The hotfix extension's configuration files and its check of which servers lack a hotfix.
	public class HotfixExtensionTests
	{
		[Fact]
		public void SavedConfigurationFileLoadsBackWithLanguageAndUnknownArchitecture()
		{
			CollectionOfHotfixConfiguration saved = new CollectionOfHotfixConfiguration();
			saved.Add(new HotfixConfiguration("XA600W2K3R01", "Presentation Server", "W2K3", true, new CultureInfo(1033)));
			// Is64Bit is nullable; null marks an unknown architecture and must still be null after
			// loading, not false.
			saved.Add(new HotfixConfiguration("XA600W2K3E002", "Presentation Server", "W2K3", null, CultureInfo.InvariantCulture));
			string file = Path.GetTempFileName();

			try
			{
				Assert.True(HotfixConfiguration.SaveHotfixConfiguration(file, saved));
				CollectionOfHotfixConfiguration loaded = HotfixConfiguration.GetHotfixConfigurationFromFile(file);

				Assert.Equal(2, loaded.Count);
				Assert.Equal("XA600W2K3R01", loaded[0].HotfixName);
				Assert.True(loaded[0].Is64Bit);
				Assert.Equal(1033, loaded[0].Language.LCID);
				Assert.Null(loaded[1].Is64Bit);
				// The invariant culture loads back as itself, with LCID 127.
				Assert.Equal(127, loaded[1].Language.LCID);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void ServersWithoutAHotfixAreFoundByNameIgnoringCase()
		{
			Product product = new Product();
			product.Name = "Presentation Server";
			product.Version = "4.5";
			product.Language = new CultureInfo(1033);
			Hotfix hotfix = new Hotfix();
			hotfix.Name = "PSE450W2K3R01";
			hotfix.ServerName = "SRV1";
			hotfix.TargetProduct = product;
			hotfix.Language = new CultureInfo(1033);
			hotfix.OSPlatform = "W2K3";
			hotfix.HotfixType = "Rollup";
			hotfix.HotfixesReplaced = "";
			hotfix.Url = "";
			hotfix.InstalledBy = "admin";
			CollectionOfHotfix discovered = new CollectionOfHotfix();
			discovered.Add(hotfix);

			RegistryHelper.ClearRegistry();
			try
			{
				// SRV1 is now recorded as having the hotfix, while SRV2 has no entry at all.
				RegistryHelper.AddHotfixes(discovered);

				// The name is passed in lower case while the stored one is upper case, so the
				// match must ignore case; only SRV2 remains.
				System.Collections.Specialized.StringCollection without = new HotfixLibrary().GetServerWithoutHotfix("pse450w2k3r01", new[] { "SRV1", "SRV2" });

				Assert.Single(without);
				Assert.Equal("SRV2", without[0]);
			}
			finally
			{
				RegistryHelper.ClearRegistry();
			}
		}
	}
}
