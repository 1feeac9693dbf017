// Stand-in helper for the farm's IMA COM server interop library: one kind of farm object
// (servers, applications, folders, sessions...) kept in memory as XML elements, read and written
// in the XML that the farm's COM calls take and return. Shared by the farm interop stand-ins.
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace ObrotroIMACOM
{
    public class XmlStore
    {
        /// <summary>HRESULT_FROM_WIN32(ERROR_NOT_FOUND): the result for a key that names no object.</summary>
        public const int NotFound = unchecked((int)0x80070490);

        private readonly XmlDocument m_doc = new XmlDocument();
        private readonly List<XmlElement> m_items = new List<XmlElement>();
        private readonly string m_rootName;
        private readonly string m_itemName;
        private readonly string[] m_keyNames;

        /// <param name="keyNames">the child elements that name an object in a key or in changed data</param>
        public XmlStore(string rootName, string itemName, params string[] keyNames)
        {
            m_rootName = rootName;
            m_itemName = itemName;
            m_keyNames = keyNames;
        }

        public object SyncRoot { get { return m_items; } }

        public List<XmlElement> Items
        {
            get { lock (m_items) return new List<XmlElement>(m_items); }
        }

        /// <summary>Adds an object from name/value pairs; a name with '/' makes nested elements.</summary>
        public XmlElement Add(params object[] nameValues)
        {
            XmlElement item = m_doc.CreateElement(m_itemName);
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
                SetValue(item, (string)nameValues[i], Convert.ToString(nameValues[i + 1]));
            lock (m_items) m_items.Add(item);
            return item;
        }

        public static string GetValue(XmlElement item, string path)
        {
            XmlNode node = item.SelectSingleNode(path);
            return node == null ? null : node.InnerText;
        }

        public static void SetValue(XmlElement item, string path, string value)
        {
            XmlElement parent = item;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                XmlElement child = parent[parts[i]];
                if (child == null)
                    child = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(parts[i]));
                parent = child;
            }
            parent.InnerText = value ?? "";
        }

        /// <summary>The object named by any key child that has a value.</summary>
        public XmlElement Find(XmlElement key)
        {
            lock (m_items)
            {
                foreach (string name in m_keyNames)
                {
                    XmlElement k = key[name];
                    if (k == null || k.InnerText.Length == 0)
                        continue;
                    XmlElement found = Find(name, k.InnerText);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        public XmlElement Find(string name, string value)
        {
            lock (m_items)
            {
                foreach (XmlElement item in m_items)
                {
                    string v = GetValue(item, name);
                    if (v != null && string.Equals(v, value, StringComparison.OrdinalIgnoreCase))
                        return item;
                }
            }
            return null;
        }

        public List<XmlElement> FindAll(string name, string value)
        {
            List<XmlElement> list = new List<XmlElement>();
            foreach (XmlElement item in Items)
                if (string.Equals(GetValue(item, name), value, StringComparison.OrdinalIgnoreCase))
                    list.Add(item);
            return list;
        }

        public void Remove(XmlElement item)
        {
            lock (m_items) m_items.Remove(item);
        }

        /// <summary>The key (or data) elements under the root of an XML request; empty for null.</summary>
        public static List<XmlElement> ReadElements(byte[] xml)
        {
            List<XmlElement> list = new List<XmlElement>();
            if (xml == null || xml.Length == 0)
                return list;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Encoding.UTF8.GetString(xml).TrimStart('\uFEFF'));
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                if (node is XmlElement)
                    list.Add((XmlElement)node);
            return list;
        }

        /// <summary>Resolves each key of a request; results hold 0 or NotFound per key, in order.</summary>
        public List<XmlElement> Resolve(byte[] keys, out int[] results)
        {
            List<XmlElement> keyList = ReadElements(keys);
            List<XmlElement> found = new List<XmlElement>();
            results = new int[keyList.Count];
            for (int i = 0; i < keyList.Count; i++)
            {
                XmlElement item = Find(keyList[i]);
                results[i] = item == null ? NotFound : 0;
                if (item != null)
                    found.Add(item);
            }
            return found;
        }

        /// <summary>The objects named by the keys, one element per found key.</summary>
        public byte[] Get(byte[] keys, out int[] results)
        {
            return Write(Resolve(keys, out results));
        }

        public byte[] GetAll()
        {
            return Write(Items);
        }

        /// <summary>Merges each element's children into the object it names.</summary>
        public int[] Update(byte[] data)
        {
            List<XmlElement> changes = ReadElements(data);
            int[] results = new int[changes.Count];
            for (int i = 0; i < changes.Count; i++)
            {
                XmlElement item = Find(changes[i]);
                if (item == null)
                {
                    results[i] = NotFound;
                    continue;
                }
                lock (m_items)
                {
                    foreach (XmlNode child in changes[i].ChildNodes)
                    {
                        if (!(child is XmlElement) || Array.IndexOf(m_keyNames, child.Name) >= 0)
                            continue;
                        XmlNode copy = m_doc.ImportNode(child, true);
                        XmlElement old = item[child.Name];
                        if (old != null)
                            item.ReplaceChild(copy, old);
                        else
                            item.AppendChild(copy);
                    }
                }
            }
            return results;
        }

        /// <summary>Removes the objects named by the keys.</summary>
        public int[] Delete(byte[] keys)
        {
            int[] results;
            foreach (XmlElement item in Resolve(keys, out results))
                Remove(item);
            return results;
        }

        public byte[] Write(IEnumerable<XmlElement> items)
        {
            return Write(m_rootName, items);
        }

        public static byte[] Write(string rootName, IEnumerable<XmlElement> items)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<").Append(rootName).Append(">");
            foreach (XmlElement item in items)
                sb.Append(item.OuterXml);
            sb.Append("</").Append(rootName).Append(">");
            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }
}
