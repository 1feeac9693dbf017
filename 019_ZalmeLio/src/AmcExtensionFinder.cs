/*
 * Finds the installed products to remove: the framework itself plus each registered consumer of
 * it. GetExtensionsForUninstall first resolves the framework product code, from a registry value
 * or, failing that, from a fixed list of known codes. If none is found it returns an empty array
 * without reading consumers. Otherwise consumers are read from the subkeys of the consumers key,
 * and each is kept only if it has a display name and a product state other than Unknown. The
 * framework entry is appended last, so callers that keep the array order handle the consumers
 * before the framework.
 */
using System;
using System.Collections.Generic;
using ZalmeLio.WindowsInstaller;
using Microsoft.Win32;

namespace ZalmeLio
{
    static internal class AmcExtensionFinder
    {
        private const string SoftwareRegistrySubKeyName32 = "SOFTWARE";
        private const string SoftwareRegistrySubKeyName64 = @"SOFTWARE\Wow6432Node";
        private const string FrameworkRegistrySubKeyName = @"\Obrotro\ASC\Framework";
        private const string FrameworkConsumersRegistrySubKeyName = @"\Obrotro\ASC\Framework\Consumers";
        private static readonly string SoftwareRegistrySubKeyName;
        /// <summary>
        /// Product codes tried in array order when the registry holds no usable code; the first one
        /// reported in the Default state wins.
        /// </summary>
        private static readonly string[] KnownFrameworkProductCodes;

        static AmcExtensionFinder()
        {
            KnownFrameworkProductCodes = new string[] {
                "{48AE6E63-79C3-4346-9E73-73412BE84F48}",
                "{7A2438F7-D433-4614-8914-F6C4D62C3602}",
                "{5436F894-39CC-41D7-AEFC-AF5E2C7F0852}",
                "{8477B590-EF78-4E27-952D-0898C93A97BA}",
            };

            // A process with 8-byte pointers reads under Wow6432Node and a 4-byte one reads
            // SOFTWARE directly, so on a 64-bit system both kinds of process read the same 32-bit
            // registry view.
            SoftwareRegistrySubKeyName = IntPtr.Size > 4 ? AmcExtensionFinder.SoftwareRegistrySubKeyName64 : AmcExtensionFinder.SoftwareRegistrySubKeyName32;
        }

        /// <summary>
        /// Gets the list of AMC extensions present on the system.
        /// </summary>
        /// <returns>The list of extensions.</returns>
        public static AmcExtension[] GetExtensionsForUninstall()
        {
            string productCode = GetFrameworkProductCode();

            // Null or empty means no framework was found, so consumers are not looked up at all
            // and the caller gets a zero-length array rather than null.
            if (String.IsNullOrEmpty(productCode))
            {
                return new AmcExtension[0];
            }

            List<AmcExtension> extensions = GetFrameworkConsumers();

            // The framework's name comes from resources, because only its product code is read
            // from the registry.
            AmcExtension framework = new AmcExtension(productCode, ZalmeLio.Properties.Resources.FrameworkDisplayName);

            // Added after the consumers, so it is always the last element of the returned array.
            extensions.Add(framework);

            return extensions.ToArray();
        }

        /// <summary>
        /// Gets the product code for the framework.
        /// </summary>
        /// <returns>The product code, or null if the framework is not installed.</returns>
        private static string GetFrameworkProductCode()
        {
            string productCode = GetFrameworkProductCodeFromRegistry();

            if (!String.IsNullOrEmpty(productCode))
            {
                return productCode;
            }
            else
            {
                // This fallback also runs when the registry has a code whose product state is
                // Unknown.
                return GetFrameworkProductCodeFromList(KnownFrameworkProductCodes);
            }
        }

        private static string GetFrameworkProductCodeFromRegistry()
        {
            // For example, in a 64-bit process this yields SOFTWARE\Wow6432Node followed by the
            // framework path under HKLM, which the one-argument OpenSubKey opens read-only.
            string registrySubKeyName = AmcExtensionFinder.SoftwareRegistrySubKeyName + AmcExtensionFinder.FrameworkRegistrySubKeyName;
            LocalDebug.WriteLine("ZalmeLio - Framework registry base key name = {0}", registrySubKeyName);

            // Open the registry hive.
            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(registrySubKeyName))
            {
                // Read product code from registry.
                if (registryKey == null)
                {
                    LocalDebug.WriteLine("ZalmeLio - Framework registry key not found.");
                    return null;
                }

                // Because the value is read with "as string", a value stored with a non-string
                // type is treated like a missing one.
                string productCode = registryKey.GetValue("ProductCode") as string;

                if (String.IsNullOrEmpty(productCode))
                {
                    LocalDebug.WriteLine("ZalmeLio - Framework product code not found in registry.");
                    return null;
                }

                LocalDebug.WriteLine("ZalmeLio - Framework product code found in registry -> {0}", productCode);

                // Ensure that the product is installed.
                if (Product.GetProductState(productCode) == ZalmeLio.WindowsInstaller.InstallState.Unknown)
                {
                    // A code that is still in the registry for a product the installer does not
                    // know is rejected here, and the caller then falls back to the known list.
                    LocalDebug.WriteLine("ZalmeLio - Framework not installed.");
                    return null;
                }

                LocalDebug.WriteLine("ZalmeLio - Framework is installed -> {0}", productCode);
                return productCode;
            }
        }

        private static string GetFrameworkProductCodeFromList(IList<string> productCodes)
        {
            // Search for installation.
            foreach(string productCode in productCodes)
            {
                // The registry path accepts any state other than Unknown, but this scan accepts
                // only the Default state.
                LocalDebug.WriteLine("ZalmeLio - Checking framework product code from list -> {0}", productCode);

                if (Product.GetProductState(productCode) == ZalmeLio.WindowsInstaller.InstallState.Default)
                {
                    LocalDebug.WriteLine("ZalmeLio - Framework is installed.");
                    return productCode;
                }
            }

            LocalDebug.WriteLine("ZalmeLio - Framework not installed.");
            // Null when the list is empty or no code matched.
            return null;
        }

        private static List<AmcExtension> GetFrameworkConsumers()
        {
            string registrySubKeyName = AmcExtensionFinder.SoftwareRegistrySubKeyName + AmcExtensionFinder.FrameworkConsumersRegistrySubKeyName;
            LocalDebug.WriteLine("ZalmeLio - Framework consumers registry base key name = {0}", registrySubKeyName);

            List<AmcExtension> extensions = new List<AmcExtension>();

            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(registrySubKeyName))
            {
                if (registryKey != null)
                {
                    // Each subkey name is used directly as the consumer's product code.
                    foreach (string productCode in registryKey.GetSubKeyNames())
                    {
                        using (RegistryKey registrySubKey = registryKey.OpenSubKey(productCode))
                        {
                            if (registrySubKey == null)
                            {
                                // A subkey that is gone between enumeration and opening yields
                                // null and is skipped.
                                continue;
                            }

                            // Read the display name from the subkey.
                            string displayName = registrySubKey.GetValue("DisplayName") as string;

                            if (String.IsNullOrEmpty(displayName))
                            {
                                // Consumers without a non-empty string DisplayName are left out.
                                continue;
                            }

                            // Ensure that the product is installed.
                            if (Product.GetProductState(productCode) == ZalmeLio.WindowsInstaller.InstallState.Unknown)
                            {
                                continue;
                            }

                            // Reached only by consumers that have a name and a known product
                            // state.
                            LocalDebug.WriteLine("ZalmeLio - Framework consumer found -> {0}, {1}", productCode, displayName);

                            extensions.Add(new AmcExtension(productCode, displayName));
                        }
                    }
                }
            }

            // Empty, never null, when the consumers key is missing or no subkey passed the checks.
            return extensions;
        }
    }
}
