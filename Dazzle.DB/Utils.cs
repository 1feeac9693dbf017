using System.Text;
using System.Xml;

namespace Dazzle
{
    /// <summary>
    /// Helpers shared by the Dazzle programs and providers.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Adds a new element with the given name under parent and returns it.
        /// </summary>
        public static XmlElement AppendChild(this XmlNode parent, string name)
        {
            XmlDocument doc = parent as XmlDocument ?? parent.OwnerDocument;
            return (XmlElement)parent.AppendChild(doc.CreateElement(name));
        }

        /// <summary>
        /// The registry key name of a store under the Providers key: the store name with every
        /// character other than a letter or digit replaced by '_', e.g. "My Store\1" gives
        /// "My_Store_1".
        /// </summary>
        public static string StoreIdFromStoreName(string storeName)
        {
            StringBuilder id = new StringBuilder(storeName.Length);
            foreach (char c in storeName.Trim())
                id.Append(char.IsLetterOrDigit(c) ? c : '_');
            return id.ToString();
        }
    }
}
