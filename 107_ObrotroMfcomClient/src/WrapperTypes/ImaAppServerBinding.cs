/*
 * Holds one application-to-server binding: the application UID, the server UID, and the command
 * line and working directory used on that server. Values come from an XML node with optional child
 * elements or straight from the four-argument constructor.
 */
using System;
using System.Xml;
using System.Globalization;

namespace Obrotro.MfcomClient.WrapperTypes
{
    public class ImaAppServerBinding
    {
        /// <summary>
        /// Elements missing from xml keep the defaults: ServerUid 0 and empty CommandLine and
        /// WorkingDirectory. Non-numeric ServerID text makes Parse throw.
        /// </summary>
        public ImaAppServerBinding(long appUid, XmlNode xml)
        {
            if (xml == null)
                throw new ArgumentNullException("xml");
            this.AppUid = appUid;
            XmlNode xmlElement = xml.SelectSingleNode("ServerID");
            if(xmlElement != null)
                this.ServerUid = (long)UInt64.Parse(xmlElement.InnerText, System.Globalization.CultureInfo.InvariantCulture);
            xmlElement = xml.SelectSingleNode("InitialProgram");
            if (xmlElement != null)
                this.CommandLine = xmlElement.InnerText;
            xmlElement = xml.SelectSingleNode("WorkDirectory");
            if (xmlElement != null)
                this.WorkingDirectory = xmlElement.InnerText;
        }

        public ImaAppServerBinding(long appUid, long serverUid, string commandLine, string workingDir)
        {
            this.AppUid = appUid;
            this.ServerUid = serverUid;
            this.CommandLine = commandLine;
            this.WorkingDirectory = workingDir;
        }

        private long m_appUid;
        public long AppUid
        {
            get { return m_appUid; }
            set { m_appUid = value; }
        }

        private long m_serverUid;
        public long ServerUid
        {
            get { return m_serverUid; }
            set { m_serverUid = value; }
        }

        private String m_commandLine = string.Empty;
        public string CommandLine
        {
            get { return m_commandLine; }
            // Null is stored as empty, so neither string property returns null.
            set { m_commandLine = value ?? string.Empty; }
        }

        private string m_workingDirectory = string.Empty;
        public string WorkingDirectory
        {
            get { return m_workingDirectory; }
            set { m_workingDirectory = value ?? string.Empty; }
        }
    }
}
