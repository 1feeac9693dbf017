/*
 * Runs SQL text on a remote server through a WMI class and loads the XML reply into an ADO.NET
 * DataSet. The constructor binds a ManagementClass to the server's namespace, and ExecuteQuery
 * calls that class's Query method through ExecuteSQL, then parses the returned persisted recordset
 * with XMLStringToDataTable. Failures reach the caller as QueryRMLocalDBException with a Reason.
 * The m_connectionOK flag is shared state: once the RPC server is reported unavailable, or after
 * Dispose, every later ExecuteQuery throws ServerDown without contacting the server.
 */
using System;
using System.Data;
using System.Management;

namespace Obrotro.CMI.ReportCentre.ReportTypes.ReportLib
{
    public class QueryRMLocalDB : IDisposable
    {
        #region Exception Class
        /// <summary>
        /// Carries a Reason for each failure. The message passed to the base class is empty in both
        /// constructors, so callers inspect Cause and the inner exception.
        /// </summary>
        public class QueryRMLocalDBException : ApplicationException
        {
            public enum Reason
            {
                AccessDenied = 0,           // Authentication failed for the XML service
                COMError,                   // Something else went wrong connecting to the XML service
                InvalidWMIVersion,          // WMI API mismatch - XML service doesn't speak local WMI API we expect
                InvalidXMLReturned,         // Returned XML can't be translated into a DataSet
                RemoteWMIError,             // A WMI level error occured remotely
                ServerDown,                 // Something communication related to remote server
                NotResourceManagerServer,   // Not a rm server
                WMIError,                   // Any other WMI error
            }

            private Reason m_reason;
            private long m_errorCode;
            private string m_extraInfo;

            public QueryRMLocalDBException(Reason reason, Exception e)
                : base("", e)
            {
                m_reason = reason;
            }

            public QueryRMLocalDBException(Reason reason, Exception e, long errorCode, string extraInfo)
                : base("", e)
            {
                m_reason = reason;
                m_errorCode = errorCode;
                m_extraInfo = extraInfo;
            }

            public Reason Cause
            {
                get { return m_reason; }
            }

            /// <summary>
            /// Returns the status code and result text set by the four-argument constructor, which
            /// ExecuteSQL uses for RemoteWMIError. Otherwise they are 0 and null.
            /// </summary>
            public long RemoteWMIErrorInfo(out string extraInfo)
            {
                extraInfo = m_extraInfo;
                return m_errorCode;
            }
        }
        #endregion Exception Class

        /// <summary>
        /// Compared with the method's ReturnValue after that value is read as unsigned and widened
        /// to long, so the unchecked cast keeps this constant positive and the two sides can match.
        /// </summary>
        private const long WBEM_E_ACCESS_DENIED = unchecked((long)0x80041003);
        private string m_server;
        private ManagementClass m_WmiClass;
        private bool m_connectionOK = true;

        public QueryRMLocalDB(string server)
        {
            m_server = server;

            ManagementScope mScope = new ManagementScope();
            mScope.Path.Server  = server;
            mScope.Path.NamespacePath = "root/Obrotro/management";
            // PacketPrivacy requests encrypted WMI traffic, a null Username uses the caller's own
            // credentials, and the scope's operations time out after 60 seconds.
            mScope.Options.Authentication = AuthenticationLevel.PacketPrivacy;
            mScope.Options.Username = null;
            mScope.Options.Timeout = new TimeSpan(0, 0, 60);

            ManagementPath mPath = new ManagementPath("RMLocalDB");

            m_WmiClass = new ManagementClass(mScope, mPath, null);
        }

        /// <summary>
        /// Execute a SQL query on the server
        /// </summary>
        public void ExecuteQuery(string query, DataSet ds, string tableName)
        {
            if (m_connectionOK == false)
                throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.ServerDown, null);
            string xmlResult = "";
            try
            {
                // A QueryRMLocalDBException thrown inside ExecuteSQL or XMLStringToDataTable
                // matches none of the catch clauses below, so it reaches the caller unchanged.
                ExecuteSQL(query, out xmlResult);
                XMLStringToDataTable(xmlResult, ds, tableName);

            }
            catch(System.Runtime.InteropServices.COMException e)
            {
                // Only this COM code marks the connection as down. Other COM failures leave later
                // calls free to try again.
                if(e.ErrorCode == unchecked((int)0x800706BA))   // The RPC server is unavailable
                {
                    m_connectionOK = false;
                    throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.ServerDown, e);
                }
                else
                {
                    throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.COMError, e);
                }
            }
            catch (ManagementException e)
            {
                // Namespace, class or path errors mean the server does not expose the expected WMI
                // class, so they are reported as InvalidWMIVersion. NotFound maps to
                // NotResourceManagerServer.
                switch(e.ErrorCode)
                {
                    case ManagementStatus.InvalidNamespace:
                    case ManagementStatus.InvalidClass:
                    case ManagementStatus.InvalidObjectPath:
                        throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.InvalidWMIVersion, e);

                    case ManagementStatus.AccessDenied:
                        throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.AccessDenied, e);

                    case ManagementStatus.NotFound:
                        throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.NotResourceManagerServer, e);

                    default:
                        throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.WMIError, e);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.AccessDenied, e);
            }
        }

        private void XMLStringToDataTable(string xmlString, DataSet ds, string tableName)
        {
            try
            {
                // The text is a recordset persisted as XML (rowset schema, then rs:data of z:row
                // elements); the rows are copied into ds under tableName with ADO.NET.
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(xmlString);
                System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("s", "uuid:BDC6E3F0-6DA3-11d1-A2A3-00AA00C14882");
                ns.AddNamespace("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
                ns.AddNamespace("rs", "urn:schemas-microsoft-com:rowset");
                ns.AddNamespace("z", "#RowsetSchema");
                // Rows are appended to an existing table of that name. Otherwise a new table is
                // added to ds.
                DataTable table = ds.Tables.Contains(tableName) ? ds.Tables[tableName] : ds.Tables.Add(tableName);
                System.Collections.Hashtable columns = new System.Collections.Hashtable();
                foreach (System.Xml.XmlElement attr in doc.SelectNodes("//s:Schema/s:ElementType/s:AttributeType", ns))
                {
                    // The column is named by rs:name when present, else by name. The lookup is
                    // keyed by the plain name attribute because that is the local name each z:row
                    // attribute carries, and a column that already exists keeps its type.
                    string name = attr.HasAttribute("name", ns.LookupNamespace("rs")) ? attr.GetAttribute("name", ns.LookupNamespace("rs")) : attr.GetAttribute("name");
                    System.Xml.XmlElement type = attr.SelectSingleNode("s:datatype", ns) as System.Xml.XmlElement;
                    // The dt:type is read from an s:datatype child if there is one, else from the
                    // AttributeType itself. A missing type yields an empty string and so a string
                    // column.
                    if (!table.Columns.Contains(name))
                        table.Columns.Add(name, AdoXmlType(type == null ? attr.GetAttribute("type", ns.LookupNamespace("dt")) : type.GetAttribute("type", ns.LookupNamespace("dt"))));
                    columns[attr.GetAttribute("name")] = table.Columns[name];
                }
                foreach (System.Xml.XmlElement row in doc.SelectNodes("//rs:data/z:row", ns))
                {
                    DataRow dataRow = table.NewRow();
                    foreach (System.Xml.XmlAttribute value in row.Attributes)
                    {
                        // Attributes with no matching column are ignored, and a column with no
                        // attribute in a row keeps its default value. Booleans accept "1" or
                        // "true" in any case. Other values convert with the invariant culture, so
                        // "3.5" parses the same on any locale.
                        DataColumn column = (DataColumn)columns[value.LocalName];
                        if (column != null)
                            dataRow[column] = column.DataType == typeof(bool) ? (value.Value == "1" || value.Value.ToLower() == "true") : Convert.ChangeType(value.Value, column.DataType, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    table.Rows.Add(dataRow);
                }
            }
            catch(Exception e)
            {
                // Any load, XPath, column or conversion failure, such as a FormatException from
                // ChangeType, is reported as InvalidXMLReturned.
                throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.InvalidXMLReturned, e);
            }
        }

        /// <summary>
        /// The column type for a persisted recordset's dt:type; types it does not list are read as text.
        /// </summary>
        private static Type AdoXmlType(string dataType)
        {
            switch (dataType)
            {
                case "int": case "i4": return typeof(int);
                case "i2": return typeof(short);
                case "i8": return typeof(long);
                case "ui1": return typeof(byte);
                case "r4": return typeof(float);
                case "float": case "r8": return typeof(double);
                case "number": return typeof(decimal);
                case "boolean": return typeof(bool);
                case "dateTime": case "dateTime.tz": return typeof(DateTime);
                default: return typeof(string);
            }
        }

        private void ExecuteSQL(string query, out string sqlResult)
        {
            // The WMI Query method takes the SQL in its query parameter and returns XML text in
            // results and a status in ReturnValue. The results text is read before the status so
            // it can go out as extra info with a RemoteWMIError.
            using (ManagementBaseObject methodParams = m_WmiClass.GetMethodParameters("Query"))
            {
                methodParams["query"] = query;
                using (ManagementBaseObject outParams = m_WmiClass.InvokeMethod("Query", methodParams, null))
                {
                    sqlResult = outParams["results"] as string;

                    long returnValue = System.Convert.ToUInt32(outParams["ReturnValue"]);
                    if (returnValue != 0)
                    {
                        if (returnValue == QueryRMLocalDB.WBEM_E_ACCESS_DENIED)
                        {
                            // An access rights error
                            throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.AccessDenied, null);
                        }
                        else
                        {
                            // A remote error
                            throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.RemoteWMIError, null, returnValue, sqlResult);
                        }
                    }
                }
            }
        }

        #region Dispose Implemntation

        public void Dispose()
        {
            Dispose(true);

            // Indicate that the instance has been disposed.
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            // Releases the ManagementClass once, since a second call finds it null. The flag is
            // cleared either way, so later queries throw ServerDown.
            if (disposing && m_WmiClass != null)
            {
                m_WmiClass.Dispose();
                m_WmiClass = null;
            }
            
            m_connectionOK = false;
        }
        #endregion Dispose Implementation

    }
}
