using Dazzle.Model;
using Microsoft.Win32;

namespace Dazzle.ResourceProvider
{
    /// <summary>
    /// Makes the providers of one type: from their saved registry key (Load) or from a new store
    /// name and URL (Create). Each returns null for a key or URL that is not of its type.
    /// </summary>
    public interface IProviderFactory
    {
        IProvider Load(IGlobalState mstate, RegistryKey key);
        IProvider Create(IGlobalState state, RegistryKey parentKey, string name, string configURL, bool fromMerchandisingServer);
        bool ValidateURLFormat(string configURL);
        ValidateURLStatus ValidateURLEnteredByUser(string configURL);
        string ConvertURL(string configURL);
    }
}
