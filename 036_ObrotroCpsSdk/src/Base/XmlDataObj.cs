namespace Obrotro.CpsSdk.Base
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Text;
    using System.Data;
    using System.Security.Permissions;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Reflection;
    using System.Runtime.Serialization;

    using Obrotro.CpsSdk.Common;
    using Obrotro.CpsSdk.Diagnostics;
    using Obrotro.CpsSdk.Localisation;
    
    /// <summary>
    /// Represents data from Farm as a Node. Each node contains the data in the form of XML Elements.
    /// Certain XPath of Nodes refer to Farm class hierarchy which are stored in a XmlDataObj.
    /// This class provides uniform way of access for these nodes.
    /// The XPath of sub-nodes are stored for each node.
    /// </summary>
    [Serializable]
    internal class XmlDataObj : ISerializable
    {
        /// <summary>Farm tag</summary>
        internal const string FarmTag = "Farm";

        /// <summary>Server tag</summary>
        internal const string ServerTag = "Servers/Server";

        /// <summary>Application tag</summary>
        internal const string AppTag = "Applications/Application";

        /// <summary>Folder tag</summary>
        internal const string FolderTag = "Folders/Folder";

        /// <summary>Session tag</summary>
        internal const string SessionTag = "Sessions/Session";

        /// <summary>Application Protocol tag</summary>
        internal const string AppProtocolTag = "AppProtocols/AppProtocol";

        /// <summary>Folder Task tag</summary>
        internal const string FolderTaskTag = "Permissions/Permission";

        /// <summary>Farm Task tag</summary>
        internal const string FarmTaskTag = "TaskPermissions/TaskPermission";

        /// <summary>TCPAddress tag</summary>
        internal const string TCPAddressTag = "TCPAddresses/TCPAddress";

        /// <summary>Directory Entry (FileMetadata) tag</summary>
        internal const string DirEntryTag = "Files/File";

        /// <summary>Icon tag</summary>
        internal const string IconTag = "Icons/Icon";        

        /// <summary>ServerKeys Root tag</summary>
        internal const string ServerKeyRootTag = "ServerKeys";

        /// <summary>ServerKey tag</summary>
        internal const string ServerKeyTag = "ServerKey";

        /// <summary>AppKeys Root tag</summary>
        internal const string AppKeyRootTag = "ApplicationKeys";

        /// <summary>AppKey tag</summary>
        internal const string AppKeyTag = "ApplicationKey";

        /// <summary>FolderKeys Root tag</summary>
        internal const string FolderKeyRootTag = "FolderKeys";

        /// <summary>FolderKey tag</summary>
        internal const string FolderKeyTag = "FolderKey";

        /// <summary>SessionKeys Root tag</summary>
        internal const string SessionKeyRootTag = "SessionKeys";

        /// <summary>SessionKey tag</summary>
        internal const string SessionKeyTag = "SessionKey";

        /// <summary>Admin tag</summary>
        internal const string AdminTag = "AdminInfo";

        /// <summary>Admin Folder tag</summary>
        internal const string AdminFolderTag = "AdminInfo/OBDAPermissions/Folder";

        /// <summary>Offline licenses tag</summary>
        internal const string OfflineLicensesTag = "OfflineLicenses/OfflineLicense";
        
        /// <summary>
        /// The XmlNode that defines this object 
        /// </summary>
        [NonSerialized]
        private XmlNode m_node = null;

        /// <summary>
        /// Keeps track of where changes have been made that need to be sent to the
        /// server farm.
        /// </summary>
        private Dictionary<string, object> m_changes = new Dictionary<string, object>();

        /// <summary>
        /// Constructor that wraps the provided XmlNode as a managed farm object.
        /// </summary>
        /// <param name="node">The XmlNode that defines this farm object.</param>
        internal XmlDataObj(XmlNode node)
        {
            // The node must not be null; every accessor dereferences it.
            m_node = node;
        }

        /// <summary>
        /// Constructor for ISerializable.
        /// </summary>
        /// <param name="info">The SerializationInfo.</param>
        /// <param name="context">The StreamingContext.</param>
        protected XmlDataObj(SerializationInfo info, StreamingContext context)
        {
            // This constructor runs the field initialiser, so m_changes is a fresh, empty
            // dictionary after deserialization.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(info.GetString("node"));
            // OuterXml carries no XML declaration, so the first child of the rebuilt document is
            // the wrapped element itself. The node now sits in a new document of its own, separate
            // from any siblings it had before serialization.
            m_node = doc.FirstChild;
        }

        #region Private Members

        /// <summary>
        /// Use this property to set or get data from the XmlNode of this object.
        /// </summary>
        /// <param name="xpath">The xpath of the node which contains the data required.</param>
        /// <returns>Returns the data required.
        /// If the xpath denotes no existing node an exception is raised. Pending changes are returned before the node's text.
        /// </returns>
        private object this[string xpath]
        {
            get
            {
                object result = null;

                // A pending change hides the node text until CommitDataObjChanges runs. The value
                // comes back in the type it was stored with (int, uint or string), not as text, so
                // the typed getters must convert both forms.
                if (m_changes.TryGetValue(xpath, out result))
                {
                    return result;
                }

                XmlNode node = this.GetColumn(xpath);

                // InnerText joins the text of all descendants, so an element with child elements
                // returns their combined text.
                return node.InnerText;
            }
            set
            {
                // Existence is checked when the value is set. This is what lets
                // CommitDataObjChanges assume SelectSingleNode finds each key.
                this.ValidateColumn(xpath);

                m_changes[xpath] = value;
            }
        }

        /// <summary>
        /// Returns the Node as specified by the given xpath.
        /// </summary>
        /// <param name="xpath">The xpath specifying the column/node.</param>
        /// <returns>XmlNode</returns>
        private XmlNode GetColumn(string xpath)
        {
            // Locates the specified node within the hierarchy.
            XmlNode node = m_node.SelectSingleNode(xpath);

            // Ensure that the column was found.
            ThrowIfInvalidColumn(node, xpath);

            // Return the requested column to the caller.
            return node;
        }

        /// <summary>
        /// Check whether the node specified by the xpath exists.
        /// If not, raises an exception.
        /// </summary>
        /// <param name="xpath">The xpath specifying the column/node.</param>
        private void ValidateColumn(string xpath)
        {
            // Locates the specified node within the hierarchy.
            XmlNode node = m_node.SelectSingleNode(xpath);

            // Ensure that the column was found.
            ThrowIfInvalidColumn(node, xpath);
        }

        /// <summary>
        /// If the specified node is null, raise an exception.
        /// </summary>
        /// <param name="node">The node in question.</param>
        /// <param name="xpath">The xpath specifying the column/node.</param>
        private static void ThrowIfInvalidColumn(XmlNode node, string xpath)
        {
            // Make sure that the requested column exists in the table.
            if (node == null)
            {
                Tracer.Instance.TraceMsg("Data column not found: {0}", xpath);

                // A missing column is reported with the access-denied message. Only the trace line
                // records which xpath was missing.
                throw new InvalidOperationException(LocalisedStrings.GetString(
                                                        "ERROR_ACCESS_DENIED", new object[0]));
            }
        }

        /// <summary>
        /// Checks whether the node specified by the xpath exists.
        /// It doesnt raise any exception.
        /// </summary>
        /// <param name="xpath">The xpath specifying the column/node.</param>
        /// <returns>
        /// <c>true</c> if xpath Node exists; otherwise <c>false</c>.
        /// </returns>
        internal bool IsColumnValid(string xpath)
        {
            // Locates the specified node within the hierarchy.
            XmlNode node = m_node.SelectSingleNode(xpath);

            return !(node == null);
        }

        /// <summary>
        /// Gets the xpath denoting a integer property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a Integer property.</param>
        /// <returns>The integer property required.</returns>
        internal int GetIntProperty(string xPath)
        {
            return Convert.ToInt32(this[xPath]);
        }

        /// <summary>
        /// Sets the xpath denoting a integer property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a Integer property.</param>
        /// <param name="val">Value to set.</param>
        internal void SetIntProperty(string xPath, int val)
        {
            this[xPath] = val;
        }

        /// <summary>
        /// Gets the xpath denoting a UInteger property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a Uinteger property.</param>
        /// <returns>The Uinteger property required.</returns>
        internal uint GetUIntProperty(string xPath)
        {
            return Convert.ToUInt32(this[xPath]);
        }

        /// <summary>
        /// Sets the xpath denoting a UInteger property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a Uinteger property.</param>
        /// <param name="val">Value to set.</param>
        internal void SetUIntProperty(string xPath, uint val)
        {
            this[xPath] = val;
        }

        /// <summary>
        /// Gets the xpath denoting a Unique Id property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a Unique Id property.</param>
        /// <returns>The Integer Id required.</returns>
        internal long GetUidProperty(string xPath)
        {
            // Parsed as unsigned, then reinterpreted in an unchecked context. Values above
            // long.MaxValue come back negative, e.g. 18446744073709551615 becomes -1.
            return (long)Convert.ToUInt64(this[xPath]);
        }

        /// <summary>
        /// Gets the xpath denoting a String property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a String property.</param>
        /// <returns>The String required.</returns>
        internal string GetStringProperty(string xPath)
        {
            object obj = this[xPath];

            // Null arises only from a pending change set to null, since InnerText is never null.
            // It reads back as an empty string.
            if (obj == null)
            {
                return "";
            }

            return Convert.ToString(obj);
        }

        /// <summary>
        /// Sets the xpath denoting a String property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a String property.</param>
        /// <param name="val">Value to set.</param>
        internal void SetStringProperty(string xPath, string val)
        {
            this[xPath] = val;
        }

        /// <summary>
        /// Gets the xpath denoting a Boolean property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a Boolean property.</param>
        /// <returns>The Boolean property required.</returns>
        internal bool GetBooleanProperty(string xPath)
        {
            object obj = this[xPath];
            int prop = Convert.ToInt32(obj);
            // Any non-zero integer reads as true. Text such as "true" is not a number, so
            // Convert.ToInt32 throws FormatException for it.
            return Convert.ToBoolean(prop);
        }

        /// <summary>
        /// Sets the xpath denoting a Boolean property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a Boolean property.</param>
        /// <param name="val">Value to set.</param>
        internal void SetBooleanProperty(string xPath, bool val)
        {
            int intVal = Convert.ToInt32(val);
            // Stored as "1" or "0" rather than as a bool, so that committing and WriteXmlChanges
            // emit digits instead of "True"/"False". The getter can also parse the value back with
            // Convert.ToInt32.
            this[xPath] = Convert.ToString(intVal);
        }

        /// <summary>
        /// Gets the xpath denoting a time stamp property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a time stamp property.</param>
        /// <param name="convertToLocal">If true, converts UTC to local time. False is treated as default</param>
        /// <returns>The time stamp property required.</returns>
        internal DateTime GetTimeStampProperty(string xPath, bool convertToLocal)
        {
            object obj = this[xPath];

            try
            {
                // The text is a Windows file time, counted in 100-nanosecond units. Empty or
                // non-numeric text falls into the FormatException handler. Text too large for a
                // long throws OverflowException, which is not caught.
                long fileTime = Convert.ToInt64(obj);

                // Zero means "not set" and maps to default(DateTime) instead of the file-time
                // epoch.
                if (fileTime == 0)
                {
                    return new DateTime();
                }

                // A negative file time makes FromFileTimeUtc throw ArgumentOutOfRangeException,
                // which is not caught here.
                DateTime dtUTC = DateTime.FromFileTimeUtc(fileTime);
                return convertToLocal ? dtUTC.ToLocalTime() : dtUTC;
            }
            catch (FormatException)
            {
                //Not a valid number, hence the default DateTime is returned
                return new DateTime();
            }            
        }

        /// <summary>
        /// Gets the xpath denoting a time stamp property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a time stamp property.</param>
        /// <returns>The time stamp property required.</returns>
        internal DateTime GetTimeStampProperty(string xPath)
        {
            // Defaults to local time. Pass false to keep the value in UTC.
            return GetTimeStampProperty(xPath, true);
        }

        /// <summary>
        /// Gets the xpath denoting a time duration property.
        /// </summary>
        /// <param name="xPath">The xpath denoting a time duration property.</param>
        /// <returns>The time duration property required.</returns>
        internal TimeSpan GetTimeSpanProperty(string xPath)
        {
            long unixTime = Convert.ToInt64(this[xPath]);
            TimeSpan duration = TimeSpan.FromSeconds(unixTime / 10000000);

            return duration;
        }

        /// <summary>
        /// Extracts all nodes as specified by xpath from the given XML data.
        /// </summary>
        /// <param name="xpath">The xpath parameter.</param>
        /// <param name="xml">The xml data.</param>
        /// <returns>Returns the list of XmlDataObj found; the list is empty if the data is null.</returns>
        internal static List<XmlDataObj> GetXmlNodesFromXml(string xpath, byte[] xml)
        {
            List<XmlDataObj> list = new List<XmlDataObj>();

            // Null data yields an empty list, never null. Malformed XML throws XmlException from
            // Load.
            if (xml != null)
            {
                // Get the XML output.
                string ret = Encoding.UTF8.GetString(xml);

                // Display the XML data.
                Tracer.Instance.TraceMsg(ret);

                // Create TextReader.
                TextReader reader = new StringReader(ret);

                // Create XmlReader.
                XmlTextReader xmlreader = new XmlTextReader(reader);
                xmlreader.XmlResolver = null;

                // Create and load XmlDocument.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(xmlreader);

                // Get the specified nodes
                XmlNodeList nodes = doc.SelectNodes(xpath);

                // All returned objects share one document, so a commit through one is visible to
                // the others when they read the same nodes.
                foreach (XmlNode node in nodes)
                {
                    list.Add(new XmlDataObj(node));
                }
            }

            return list;
        }

        /// <summary>
        /// Gets xmlkeys for the specified list of keys.
        /// </summary>
        /// <param name="objs">The specified ServerKeys.</param>
        /// <param name="title">The title.</param>
        /// <param name="wd">The wd.</param>
        /// <returns>Returns byte[] of Server Keys.</returns>
        internal static byte[] GetXmlKeys(IList objs, string title, XmlWriterDelegate wd)
        {
            // A null list returns null. An empty list still returns a document containing only the
            // empty root element.
            if (objs == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            TextWriter writer = new StringWriter(sb);
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);

            xmlWriter.Formatting = Formatting.Indented;

            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement(title);

            foreach (object keyobj in objs)
            {
                // The delegate must write complete elements, leaving the writer at the same depth
                // it found it, or the closing calls below fail.
                wd(keyobj, xmlWriter);
            }

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            // Close flushes buffered output; reading the StringBuilder before this could miss the
            // tail of the document.
            xmlWriter.Close();

            Tracer.Instance.TraceMsg(sb.ToString());

            byte[] ret = Encoding.UTF8.GetBytes(sb.ToString());

            return ret;
        }

        /// <summary>
        /// Gets the child nodes.
        /// </summary>
        /// <param name="xpath">The xpath.</param>
        /// <returns>Returns array of Strings.</returns>
        internal List<string> GetChildNodes(string xpath)
        {
            List<string> values = new List<string>();

            XmlNodeList nodes = m_node.SelectNodes(xpath);

            foreach (XmlNode node in nodes)
            {
                // This reads the node directly, so uncommitted changes made through the indexer
                // are not reflected here.
                values.Add(node.InnerText);
            }

            return values;
        }

        /// <summary>
        /// To retrieve child items from the node specified by the node found
        /// by the xpath.
        /// For e.g. Applications/Application/AppIcons
        /// </summary>
        /// <param name="xpath">The xpath.</param>
        /// <returns>Returns array of XmlDataObj types</returns>
        internal List<XmlDataObj> GetChildXmlNodes(string xpath)
        {
            List<XmlDataObj> ret = new List<XmlDataObj>();

            XmlNodeList nodes = m_node.SelectNodes(xpath);

            foreach (XmlNode node in nodes)
            {
                // Each child wraps a node inside this object's document with its own empty change
                // list. Committing on a child edits the same tree this object reads.
                ret.Add(new XmlDataObj(node));
            }

            return ret;
        }

        /// <summary>
        /// Gets XML from the given DataObjChanges.
        /// </summary>
        /// <param name="objs">The specified DataObj parameters.</param>
        /// <param name="title">The parameter title.</param>
        /// <param name="GroupId">The groupId for the Group operation.</param>
        /// <param name="wd">The wd parameter.</param>
        /// <returns>byteArray of the Objected changes.</returns>
        public static byte[] GetXmlFromDataObjChanges(ICollection objs, string title, int GroupId, XmlGroupWriterDelegate wd)
        {
            StringBuilder sb = new StringBuilder();
            TextWriter writer = new StringWriter(sb);
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);

            xmlWriter.Formatting = Formatting.Indented;

            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement(title);

            // objs must not be null, since foreach over null throws NullReferenceException.
            foreach (object obj in objs)
            {
                wd(obj, GroupId, xmlWriter);
            }

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();

            Tracer.Instance.TraceMsg(sb.ToString());

            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        /// <summary>
        /// Gets the XML from the given DataObjChanges.
        /// </summary>
        /// <param name="objs">The specified DataObj parameters.</param>
        /// <param name="GroupId">The GroupId for the Group Operation.</param>
        /// <param name="wd">The wd parameter.</param>
        /// <param name="writer">the existing writer</param>
        /// <returns>the XMl</returns>
        public static XmlWriter GetXmlFromDataObjChanges(ICollection objs, int GroupId, XmlGroupWriterDelegate wd, XmlWriter writer)
        {
            // Writes into the caller's writer without a root element or document start and end.
            // The caller owns the structure and must close the writer. The same writer is returned
            // for chaining.
            foreach (object obj in objs)
            {
                wd(obj, GroupId, writer);
            }

            return writer;
        }

        /// <summary>
        /// Commits the DataObject changes.
        /// </summary>
        public void CommitDataObjChanges()
        {
            XmlNode node;
            foreach (string xpath in m_changes.Keys)
            {                               
                node = m_node.SelectSingleNode(xpath);
                node.InnerText = m_changes[xpath].ToString();                
            }

            // The list is cleared only after every write succeeds. If one write throws, all
            // changes stay pending, including those already copied into the node.
            m_changes.Clear();
        }

        /// <summary>
        /// Nullable to string.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <returns>Returns string.</returns>
        public static string NullableToString(object val)
        {
            if (val != null)
            {
                return val.ToString();
            }

            return null;
        }

        /// <summary>
        /// Writes the pending changes as xml elements.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void WriteXmlChanges(XmlWriter writer)
        {
            foreach (string xpath in m_changes.Keys)
            {
                // Each key becomes an element name, so it must be a plain name rather than a path
                // for the output to be well-formed. A null value produces an empty element. Order
                // follows dictionary enumeration, which is not guaranteed to match the order of
                // the setter calls.
                writer.WriteElementString(xpath, NullableToString(m_changes[xpath]));
            }
        }

        /// <summary>
        /// Checks whether there are changes to the DataObject.
        /// </summary>
        /// <returns>Returns bool type.</returns>
        public bool ChangesExist() 
        {
            bool isChanged = false;

            if (m_changes.Count > 0)
            {
                isChanged = true;
            }

            return isChanged;
        }

        /// <summary>
        /// Applies filter to select permissions.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>The list of AdminTask objects as selected by the filter.</returns>
        internal static ValueCollection<AdminTask> GetPermissions(AdminTaskFilter filter)
        {
            ValueCollection<AdminTask> permissions = new ValueCollection<AdminTask>();
            AdminTask task = AdminTask.Unknown;
            Type type = typeof(AdminTask);
            FieldInfo[] fields = type.GetFields();

            foreach (FieldInfo field in fields)
            {
                // Fields without a PermissionCategoryAttribute are never returned. This includes
                // the enum's own value field that GetFields also yields.
                object[] attributes = field.GetCustomAttributes(typeof(PermissionCategoryAttribute), false);

                if (attributes.Length > 0)
                {
                    Obrotro.CpsSdk.StringCollection categories = new Obrotro.CpsSdk.StringCollection();

                    foreach (object attrib in attributes)
                    {
                        PermissionCategoryAttribute attribCategory = (PermissionCategoryAttribute)attrib;
                        categories.Add(attribCategory.Category);
                    }

                    // The filter runs once per field, with every category that field carries. A
                    // field with several attributes is added at most once.
                    if (filter(categories))
                    {
                        // The instance passed to GetValue is ignored for static enum members and
                        // only fills the parameter. The value is converted through int, so every
                        // permission value must fit in an int.
                        AdminTask permission = (AdminTask)Convert.ToInt32(field.GetValue(task));
                        permissions.Add(permission);
                    }
                }
            }

            return permissions;
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see StreamingContext) for this serialization.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the node's XML is written, so pending changes in m_changes are not carried
            // across serialization. The deserialization constructor starts with an empty change
            // list.
            info.AddValue("node", m_node.OuterXml);
        }

        #endregion
    }
}
