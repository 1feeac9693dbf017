using System.Collections.Specialized;

namespace Obrotro.ObtaNo.Configuration
{
    /// <summary>
    /// Where configuration categories (name-value rows) are read from.
    /// </summary>
    public interface IConfigurationRepository
    {
        NameValueCollection GetCategory(string category);
    }
}
