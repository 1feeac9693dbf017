/*
 * Holds the extension's lasting settings, such as server names, a data folder and upload options,
 * and serializes them through the shared serialisation helpers rather than field by field. On
 * load, the protected constructor only keeps the SerializationInfo. OnDeserialization then copies
 * the stored values into the fields once the formatter has read the whole graph.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using Ironring.Management.MMC.Serialisation;

namespace Obrotro.CMI.CdfExtension
{
	[Serializable]
    class PersistInfo : IPersistInfoV1, ISerializable, IDeserializationCallback
	{
        #region Fields

        [NonSerialized]
        private SerializationInfo m_serializationInfo;
        [NonSerialized]
        private StreamingContext m_streamingContext;

        // general
        StringCollection m_serverNames = new StringCollection();
        /// <summary>
        /// These initial values apply to a new instance. Field initializers also run before the
        /// deserialisation constructor's body, so they stay in place for any value the helper does
        /// not set.
        /// </summary>
        string m_dataPath = "";

        private string m_ftpServer = "uploads.example";
        private FTPOption m_ftpOption;

        string m_ftpPort = "21";
        string m_ftpUser = "";
        string m_ftpServerPath = "";
        string m_ftpProgram = "";
        string m_ftpParameters = "";

        #endregion
	
        #region Constructor
        
        public PersistInfo()
		{
		}

		// has to be defined to make sure we can deseriaize the object from persisted stream
		protected PersistInfo(SerializationInfo info, StreamingContext context) 
		{
			m_serializationInfo = info;
			m_streamingContext = context;
		}

		public void OnDeserialization(object sender) 
		{
			// Runs after the formatter has finished the graph. The info is cleared afterwards so
			// it is not kept alive with the object.
			DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
			m_serializationInfo = null;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			SerialisationHelper.GetObjectData(this, info, context);
		}
		
        #endregion

        #region Data Accessors

        public StringCollection ServerNames
        {
            get { return m_serverNames; }
            set { m_serverNames = value; }
        }

        public string DataPath
        {
            get { return m_dataPath; }
            set 
            { 
                m_dataPath = value;
                // Every stored path ends with a backslash: "C:\Data" becomes "C:\Data\", and
                // "C:\Data\" is left unchanged.
                if (!m_dataPath.EndsWith(@"\")) m_dataPath += @"\";
            }
        }

        public string FtpServer
        {
            get { return m_ftpServer; }
            set { m_ftpServer = value; }
        }

        public string FtpPort
        {
            get { return m_ftpPort; }
            set { m_ftpPort = value; }

        }

        public string FtpUser
        {
            get { return m_ftpUser; }
            set { m_ftpUser = value; }
        }
        
        public string FtpServerPath
        {
            get { return m_ftpServerPath; }
            set { m_ftpServerPath = value; }
        }

        public string FtpProgram
        {
            get { return m_ftpProgram; }
            set { m_ftpProgram = value; }
        }

        public string FtpParameters
        {
            get { return m_ftpParameters; }
            set { m_ftpParameters = value; }
        }
        public FTPOption FtpOption
        {
            get { return m_ftpOption; }
            set { m_ftpOption = value; }
        }

        #endregion
	}
}
