/*
 * Reads values from the root element of a workflow markup (.xoml) file: the x:Name, x:Class and
 * Description attributes. The three directory-based methods each search projectDir and its
 * subfolders for *.xoml files, load the first one found into memory and parse it with XmlDocument.
 * ParseDescriptionFromStream does the same parsing for bytes already in hand. No file, no document
 * element or a missing attribute gives an empty string, while malformed XML makes Load throw.
 */
using System;
using System.IO;
using System.Xml;

namespace DAL
{
    public class XomlHelper
    {
        public XomlHelper()
        {
        }

        // search for the xoml file in project directory
        public static string ParseName(string projectDir)
        {
            // Only files[0] is used; when several files match, which one that is depends on the
            // order Directory.GetFiles returns.
            string[] files = Directory.GetFiles(projectDir, "*.xoml", SearchOption.AllDirectories);
            if (files.GetLength(0) <= 0)
                return "";

            byte[] filecontent = null;
            using (FileStream fs = File.Open(files[0], System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                filecontent = new byte[fs.Length];
                fs.Read(filecontent, 0, (int)fs.Length);
                fs.Close();
            }

            MemoryStream ms = new MemoryStream(filecontent);
            XmlDocument xd = new XmlDocument();
            // With no resolver, external resources such as a referenced DTD are not fetched during
            // loading.
            xd.XmlResolver = null;
            xd.Load(ms);

            if (xd.ChildNodes.Count <= 0)
                return "";

            // Takes the document element, which is the workflow element whether or not an XML
            // declaration or other nodes precede it.
            XmlNode root = xd.ChildNodes[0];
            XmlNode node = xd.DocumentElement;

            if (node != null)
            {
                // The lookup uses the qualified name, so it matches only when the file writes the
                // prefix as x; the same attribute under another prefix yields an empty string.
                XmlAttribute attribute = node.Attributes["x:Name"];
                if (attribute != null)
                {
                    return node.Attributes["x:Name"].InnerText;
                }
            }

            return "";
        }

        // search for the xoml file in project directory
        public static string ParseClassName(string projectDir)
        {
            string[] files = Directory.GetFiles(projectDir, "*.xoml", SearchOption.AllDirectories);
            if (files.GetLength(0) <= 0)
                return "";

            byte[] filecontent = null;
            using (FileStream fs = File.Open(files[0], System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                filecontent = new byte[fs.Length];
                fs.Read(filecontent, 0, (int)fs.Length);
                fs.Close();
            }

            MemoryStream ms = new MemoryStream(filecontent);
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.Load(ms);

            if (xd.ChildNodes.Count <= 0)
                return "";

            XmlNode root = xd.ChildNodes[0];
            XmlNode node = xd.DocumentElement;

            if( node != null )
            {
                // As in ParseName, the attribute is found only when it is written with the x
                // prefix.
                XmlAttribute attribute = node.Attributes["x:Class"];
                if (attribute != null)
                {
                    return node.Attributes["x:Class"].InnerText;
                }
            }

            return "";
        }

        public static string ParseDescription(string projectDir)
        {
            string[] files = Directory.GetFiles(projectDir, "*.xoml", SearchOption.AllDirectories);
            if (files.GetLength(0) <= 0)
                return "";

            byte[] filecontent = null;
            using (FileStream fs = File.Open(files[0], System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                filecontent = new byte[fs.Length];
                fs.Read(filecontent, 0, (int)fs.Length);
                fs.Close();
            }

            // The parsing step is shared with ParseDescriptionFromStream, which callers can also
            // use on content that was not read from disk.
            return ParseDescriptionFromStream(filecontent);

        }

        public static string ParseDescriptionFromStream(byte[] xomlFileStream)
        {
            // Despite its name, the parameter is a byte array; an empty or malformed array makes
            // Load throw XmlException.
            MemoryStream ms = new MemoryStream(xomlFileStream);
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.Load(ms);

            if (xd.ChildNodes.Count <= 0)
                return "";

            XmlNode root = xd.ChildNodes[0];
            XmlNode node = xd.DocumentElement;

            if (node != null)
            {
                // Description is read without a prefix, so it matches an unqualified attribute on
                // the root element.
                XmlAttribute attribute = node.Attributes["Description"];
                if (attribute != null)
                {
                    return node.Attributes["Description"].InnerText;
                }
            }

            return "";

        }
    }
}
