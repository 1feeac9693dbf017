using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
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
    
        /// <summary>
        /// The folder part of a playlist entry "folder\name.lnk"; "" for an entry in the root.
        /// </summary>
        public static string DirectoryNameFromFilePath(string path)
        {
            return path.ChopLast('\\').Fst;
        }

        /// <summary>
        /// The file part of a path: what follows the last '\\'.
        /// </summary>
        public static string FilenameFromPath(string path)
        {
            return path.ChopLast('\\').Snd;
        }

        /// <summary>
        /// Splits s at the last separator: "a\\b\\c" gives ("a\\b", "c"); without one, ("", s).
        /// </summary>
        public static Pair<string, string> ChopLast(this string s, char separator)
        {
            int i = s.LastIndexOf(separator);
            return i < 0 ? new Pair<string, string>("", s) : new Pair<string, string>(s.Substring(0, i), s.Substring(i + 1));
        }

        /// <summary>
        /// A command line for the arguments: each quoted when it is empty or holds a space or a
        /// quote, quotes and the backslashes before them escaped as the C runtime reads them.
        /// </summary>
        public static string ToArgList(IList<string> args)
        {
            StringBuilder line = new StringBuilder();
            foreach (string arg in args)
            {
                if (line.Length > 0)
                    line.Append(' ');
                if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
                {
                    line.Append(arg);
                    continue;
                }
                line.Append('"');
                int backslashes = 0;
                foreach (char c in arg)
                {
                    if (c == '\\')
                    {
                        backslashes++;
                        continue;
                    }
                    line.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                    backslashes = 0;
                    line.Append(c);
                }
                line.Append('\\', backslashes * 2);
                line.Append('"');
            }
            return line.ToString();
        }

        /// <summary>
        /// The program's texts follow the user's regional language.
        /// </summary>
        public static void SetThreadCulture()
        {
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
        }
    }

    public class Pair<TFst, TSnd>
    {
        public Pair(TFst fst, TSnd snd)
        {
            Fst = fst;
            Snd = snd;
        }

        public TFst Fst { get; private set; }
        public TSnd Snd { get; private set; }
    }
}
