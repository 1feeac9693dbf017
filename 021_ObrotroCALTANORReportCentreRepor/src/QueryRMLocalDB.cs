using System;
using System.Data;
using System.Management;
using ADODB;

namespace Obrotro.CALTANOR.ReportCentre.ReportTypes.ReportLib
{
    /// <summary>
    /// Runs SQL on a remote server through the WMI method Query of class RMLocalDB and loads the
    /// XML it returns into a DataSet. Every failure is rethrown as QueryRMLocalDBException with a
    /// Reason.
    /// </summary>
    public class QueryRMLocalDB : IDisposable
    {
        #region Exception Class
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

            public long RemoteWMIErrorInfo(out string extraInfo)
            {
                extraInfo = m_extraInfo;
                return m_errorCode;
            }
        }
        #endregion Exception Class

        /// <summary>
        /// 0x80041003 is a uint literal, so this long is the positive 2147749891, matching
        /// ReturnValue read through ToUInt32.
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
            // PacketPrivacy encrypts the WMI traffic; a null user name connects with the caller's
            // own credentials; calls give up after 60 seconds.
            mScope.Options.Authentication = AuthenticationLevel.PacketPrivacy;
            mScope.Options.Username = null;
            mScope.Options.Timeout = new TimeSpan(0, 0, 60);

            ManagementPath mPath = new ManagementPath("RMLocalDB");

            // No remote call is made here; failures reaching the server surface on the first
            // ExecuteQuery, where they are mapped to a Reason.
            m_WmiClass = new ManagementClass(mScope, mPath, null);
        }

        /// <summary>
        /// Execute a SQL query on the server
        /// </summary>
        public void ExecuteQuery(string query, DataSet ds, string tableName)
        {
            // Once the server has been seen as down, or the object disposed, every call fails with
            // ServerDown without contacting the server again.
            if (m_connectionOK == false)
                throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.ServerDown, null);
            string xmlResult = "";
            try
            {
                ExecuteSQL(query, out xmlResult);
                XMLStringToDataTable(xmlResult, ds, tableName);

            }
            catch(System.Runtime.InteropServices.COMException e)
            {
                if(e.ErrorCode == unchecked((int)0x800706BA))   // The RPC server is unavailable
                {
                    // Only this error marks the connection down; other COM errors leave later
                    // queries allowed.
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
                // A missing namespace, class or path means the remote side does not offer the
                // expected WMI interface.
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
                ADODB.Stream stream = new ADODB.StreamClass();
                stream.Open(System.Type.Missing, 
                    ADODB.ConnectModeEnum.adModeUnknown, 
                    ADODB.StreamOpenOptionsEnum.adOpenStreamUnspecified, 
                    "", "");
                stream.WriteText(xmlString, ADODB.StreamWriteEnum.adWriteChar);
                // Rewound so the recordset reads the XML from the start.
                stream.Position = 0;

                ADODB.Recordset rs = new ADODB.RecordsetClass();
                rs.Open(stream, System.Type.Missing,
                    ADODB.CursorTypeEnum.adOpenUnspecified,
                    ADODB.LockTypeEnum.adLockUnspecified,
                    0);
                stream.Close();

                System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter();
                // Copies the recordset rows into ds under tableName.
                adapter.Fill(ds, rs, tableName);
            }
            catch(Exception e)
            {
                // Any failure turning the text into rows, including an empty or null result, is
                // reported as InvalidXMLReturned.
                throw new QueryRMLocalDBException(QueryRMLocalDBException.Reason.InvalidXMLReturned, e);
            }
        }

        private void ExecuteSQL(string query, out string sqlResult)
        {
            using (ManagementBaseObject methodParams = m_WmiClass.GetMethodParameters("Query"))
            {
                methodParams["query"] = query;
                using (ManagementBaseObject outParams = m_WmiClass.InvokeMethod("Query", methodParams, null))
                {
                    // Read before ReturnValue is checked so that, on a remote error, the returned
                    // text travels in the exception as extraInfo.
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
            if (disposing && m_WmiClass != null)
            {
                m_WmiClass.Dispose();
                m_WmiClass = null;
            }
            
            // Set even when not disposing, so a disposed instance fails fast with ServerDown.
            m_connectionOK = false;
        }
        #endregion Dispose Implementation

    }
}
