using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Obrotro.WI.ConfigLibraryImpl.Parsing
{
    /// <summary>
    /// The XML document of a PNAgent client configuration (config.xml). Elements are addressed by
    /// paths from the document such as "PNAgent_Configuration/Logon/LogonMethod"; the parser reads
    /// through it and the generator writes back into the same document, so elements and attributes
    /// that neither knows are kept.
    /// </summary>
    public class PNAClientConfigurationDocument
    {
        private XmlDocument document = new XmlDocument();

        /// <summary>
        /// Replaces the document with configData. Text that is no XML leaves an empty document and
        /// throws ConfigurationException.
        /// </summary>
        public void ReadDocument(string configData)
        {
            XmlDocument read = new XmlDocument();
            // The DOCTYPE names a DTD that is not at hand; it is kept but not fetched.
            read.XmlResolver = null;
            try
            {
                read.LoadXml(configData);
            }
            catch (XmlException e)
            {
                document = new XmlDocument();
                throw new ConfigurationException("The client configuration is not well-formed XML: " + e.Message, e, 0);
            }
            document = read;
        }

        /// <summary>
        /// The document as indented XML text.
        /// </summary>
        public string Config
        {
            get
            {
                XmlWriterSettings writerSettings = new XmlWriterSettings();
                writerSettings.Indent = true;
                writerSettings.Encoding = new UTF8Encoding(false);
                using (MemoryStream stream = new MemoryStream())
                {
                    using (XmlWriter writer = XmlWriter.Create(stream, writerSettings))
                    {
                        document.Save(writer);
                    }
                    return writerSettings.Encoding.GetString(stream.ToArray());
                }
            }
        }

        /// <summary>
        /// The element at path, taken from the document or, failing that, from its root element.
        /// </summary>
        public XmlNode GetSingleNode(string path)
        {
            XmlNode node = document.SelectSingleNode(path);
            if (node == null && document.DocumentElement != null)
            {
                node = document.DocumentElement.SelectSingleNode(path);
            }
            return node;
        }

        /// <summary>
        /// The element at path below node, or null when node is null or holds none.
        /// </summary>
        public XmlNode GetSingleNode(XmlNode node, string path)
        {
            return node == null ? null : node.SelectSingleNode(path);
        }

        public XmlNodeList GetNodes(string path)
        {
            return document.SelectNodes(path);
        }

        /// <summary>
        /// The text of the element at path, or null when there is none.
        /// </summary>
        public string GetValue(string path)
        {
            return GetValue(GetSingleNode(path));
        }

        public string GetValue(XmlNode node)
        {
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// The texts of every element at path, in document order.
        /// </summary>
        public string[] GetValues(string path)
        {
            XmlNodeList nodes = GetNodes(path);
            string[] values = new string[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
            {
                values[i] = nodes[i].InnerText;
            }
            return values;
        }

        /// <summary>
        /// The text of the element at path below node, or null.
        /// </summary>
        public string GetValue(XmlNode node, string path)
        {
            return GetValue(GetSingleNode(node, path));
        }

        public void SetValue(string path, string value)
        {
            SetValue(GetSingleNode(path), value);
        }

        public void SetValue(XmlNode node, string value)
        {
            node.InnerText = value;
        }

        /// <summary>
        /// Replaces the children of parent named name with one child per value.
        /// </summary>
        public void SetValues(XmlNode parent, string name, IEnumerable values)
        {
            RemoveNodes(parent, name);
            foreach (object value in values)
            {
                Append(parent, name, value.ToString());
            }
        }

        public XmlAttribute GetAttribute(XmlNode node, string name)
        {
            return node == null || node.Attributes == null ? null : node.Attributes[name];
        }

        public string GetAttributeValue(XmlNode node, string name)
        {
            XmlAttribute attribute = GetAttribute(node, name);
            return attribute == null ? null : attribute.Value;
        }

        public string GetAttributeValue(string path, string name)
        {
            return GetAttributeValue(GetSingleNode(path), name);
        }

        /// <summary>
        /// Sets the attribute name of node to value, adding the attribute when node has none.
        /// </summary>
        public void SetAttributeValue(XmlNode node, string name, string value)
        {
            XmlAttribute attribute = GetAttribute(node, name);
            if (attribute == null)
            {
                attribute = AppendAttribute(node, name);
            }
            attribute.Value = value;
        }

        public XmlAttribute AppendAttribute(XmlNode node, string name)
        {
            XmlAttribute attribute = name == "xmlns:xsi"
                ? document.CreateAttribute("xmlns", "xsi", "http://www.w3.org/2000/xmlns/")
                : document.CreateAttribute(name);
            node.Attributes.Append(attribute);
            return attribute;
        }

        public void SetAttributeValue(XmlAttribute attribute, string value)
        {
            attribute.Value = value;
        }

        public void RemoveAttribute(XmlAttribute attribute)
        {
            attribute.OwnerElement.Attributes.Remove(attribute);
        }

        /// <summary>
        /// The child element of parent named name, made at the end of parent when there is none.
        /// </summary>
        public XmlNode GetChildNode(XmlNode parent, string name)
        {
            XmlNode child = parent[name];
            if (child == null)
            {
                child = Append(parent, name);
            }
            return child;
        }

        /// <summary>
        /// Makes the document element named name.
        /// </summary>
        public XmlNode Append(string name)
        {
            return document.AppendChild(document.CreateElement(name));
        }

        public XmlNode Append(XmlNode parent, string name)
        {
            return parent.AppendChild(document.CreateElement(name));
        }

        public XmlNode Append(XmlNode parent, string name, string value)
        {
            XmlNode node = Append(parent, name);
            node.InnerText = value;
            return node;
        }

        public XmlNode Prepend(XmlNode parent, string name, string value)
        {
            XmlNode node = document.CreateElement(name);
            node.InnerText = value;
            return parent.PrependChild(node);
        }

        public void RemoveNodes(string path)
        {
            foreach (XmlNode node in ToList(GetNodes(path)))
            {
                RemoveSingleNode(node);
            }
        }

        public void RemoveNodes(XmlNode parent, string name)
        {
            foreach (XmlNode node in ToList(parent.SelectNodes(name)))
            {
                parent.RemoveChild(node);
            }
        }

        public void RemoveSingleNode(XmlNode node)
        {
            node.ParentNode.RemoveChild(node);
        }

        /// <summary>
        /// True when node holds no element.
        /// </summary>
        public bool HasNoChildNodes(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Puts the child elements of parent named in names first, in the order of names (several
        /// of one name keep their own order); the children not named follow as they stood.
        /// </summary>
        public void ReorderChildren(XmlNode parent, IEnumerable names)
        {
            ArrayList ordered = new ArrayList();
            foreach (string name in names)
            {
                ordered.AddRange(ToList(parent.SelectNodes(name)));
            }
            for (int i = ordered.Count - 1; i >= 0; i--)
            {
                XmlNode child = (XmlNode)ordered[i];
                parent.RemoveChild(child);
                parent.PrependChild(child);
            }
        }

        private static ArrayList ToList(XmlNodeList nodes)
        {
            ArrayList list = new ArrayList();
            foreach (XmlNode node in nodes)
            {
                list.Add(node);
            }
            return list;
        }
    }
}
