/*
 * Keeps one static list of provider factories for the whole program, and sends provider loading,
 * provider creation and URL checks to those factories. Each operation asks the factories in the
 * order they were registered and uses the first one that accepts. So factories must be registered
 * before any of these calls. Resource ids are split at their first "@@".
 */
using System.Collections.Generic;
using System.Linq;
using Dazzle.Model;
using Microsoft.Win32;

namespace Dazzle.ResourceProvider
{
    /// <summary>
    /// The registered provider factories, and the resource id (RID = "providerID@@id") rules.
    /// </summary>
    public static class ResourceUtils
    {
        private const string RidSeparator = "@@";
        private static readonly List<IProviderFactory> factories = new List<IProviderFactory>();

        public static void RegisterProviderFactory(IProviderFactory factory)
        {
            // Registering an equal factory again adds nothing, so no factory is asked twice.
            if (!factories.Contains(factory))
                factories.Add(factory);
        }

        public static string ProviderIdFromRID(string rid)
        {
            return rid.Substring(0, rid.IndexOf(RidSeparator));
        }

        public static string IdWithinProviderFromRID(string rid)
        {
            return rid.Substring(rid.IndexOf(RidSeparator) + RidSeparator.Length);
        }

        /// <summary>
        /// Loads a provider for each subkey of sitesKey that a registered factory claims, and adds it
        /// to the global state.
        /// </summary>
        public static void LoadProviders(IGlobalState state, RegistryKey sitesKey)
        {
            foreach (string name in sitesKey.GetSubKeyNames())
            {
                // The key is closed once Load returns.
                using (RegistryKey key = sitesKey.OpenSubKey(name))
                {
                    // Select is lazy, so factories after the first non-null Load are never asked.
                    // A key that no factory claims is skipped.
                    IProvider provider = factories.Select(f => f.Load(state, key)).FirstOrDefault(p => p != null);
                    if (provider != null)
                        state.Providers.Add(provider);
                }
            }
        }

        /// <summary>
        /// Creates a provider for the URL by the first factory that accepts it; null when none does.
        /// </summary>
        public static IProvider CreateProvider(IGlobalState state, RegistryKey parentKey, string name, string configURL, bool fromMerchandisingServer)
        {
            foreach (IProviderFactory factory in factories)
            {
                IProvider provider = factory.Create(state, parentKey, name, configURL, fromMerchandisingServer);
                if (provider != null)
                    return provider;
            }
            return null;
        }

        public static IList<IProvider> GetProviders(IGlobalState state, bool includeDisabled)
        {
            // Enabled uses the user's override when set, else the admin value. The result is a new
            // list, so editing it leaves state.Providers unchanged.
            return state.Providers.Where(p => includeDisabled || p.Enabled).ToList();
        }

        public static ValidateURLStatus ValidateURLForProvider(string configURL)
        {
            IProviderFactory factory = factories.FirstOrDefault(f => f.ValidateURLFormat(configURL));
            // With no matching factory, the user-entry check never runs.
            return factory == null ? ValidateURLStatus.Bad_Invalid_Format : factory.ValidateURLEnteredByUser(configURL);
        }

        public static string ConvertURLForProvider(string configURL)
        {
            IProviderFactory factory = factories.FirstOrDefault(f => f.ValidateURLFormat(configURL));
            // Null means no registered factory recognises the URL's format.
            return factory == null ? null : factory.ConvertURL(configURL);
        }
    }
}
