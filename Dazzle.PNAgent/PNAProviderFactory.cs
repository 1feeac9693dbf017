/*
 * Creates and reloads web stores saved as registry subkeys tagged "PNA". Create checks the URL,
 * writes the subkey and builds a provider from it, and Load rebuilds one from a subkey that
 * already exists. The URL helpers all share one check: the URL must be absolute and use http or
 * https.
 */
using System;
using Dazzle.Model;
using Dazzle.ResourceProvider;
using Microsoft.Win32;

namespace Dazzle.PNAgent
{
    /// <summary>
    /// Makes the stores reached over the web (http or https URL): their registry keys carry
    /// type "PNA".
    /// </summary>
    public class PNAProviderFactory : IProviderFactory
    {
        public static readonly PNAProviderFactory Static = new PNAProviderFactory();
        public const string PROVIDER_TYPE = "PNA";

        private PNAProviderFactory()
        {
        }

        public IProvider Load(IGlobalState mstate, RegistryKey key)
        {
            // A missing or non-string type value also fails this test, so such keys yield null.
            if ((key.GetValue("type") as string) != PROVIDER_TYPE)
                return null;
            // The id is the last segment of the key path, so a key ending in Stores\abc gives abc;
            // a name without a backslash is used whole, since -1 plus 1 is 0.
            return new PNAProvider(mstate, key.Name.Substring(key.Name.LastIndexOf('\\') + 1), key);
        }

        public IProvider Create(IGlobalState state, RegistryKey parentKey, string name, string configURL, bool fromMerchandisingServer)
        {
            // Checked before any registry write, so a bad URL leaves no subkey behind.
            if (!ValidateURLFormat(configURL))
                return null;
            string id = Utils.StoreIdFromStoreName(name);
            using (RegistryKey key = parentKey.CreateSubKey(id))
            {
                key.SetValue("type", PROVIDER_TYPE);
                key.SetValue("name", name);
                key.SetValue("url", configURL);
                key.SetValue("configuredByAdmin", fromMerchandisingServer.ToString());
                return new PNAProvider(state, id, key);
            }
        }

        public bool ValidateURLFormat(string configURL)
        {
            Uri uri;
            return Uri.TryCreate(configURL, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// A plain http store is refused where only secure stores may be added.
        /// </summary>
        public ValidateURLStatus ValidateURLEnteredByUser(string configURL)
        {
            if (!ValidateURLFormat(configURL))
                return ValidateURLStatus.Bad_Invalid_Format;
            // The format check above runs first, so new Uri here cannot throw; when only secure
            // stores may be added, an http URL is refused.
            if (Config.AllowAddStore == AllowAddStore.AnySecureStore && new Uri(configURL).Scheme != Uri.UriSchemeHttps)
                return ValidateURLStatus.BadSecurity;
            return ValidateURLStatus.OK;
        }

        public string ConvertURL(string configURL)
        {
            return ValidateURLFormat(configURL) ? new Uri(configURL).AbsoluteUri : null;
        }
    }
}
