using System;
using System.Runtime.Serialization;
using Ironring.Management.MMC;


namespace Obrotro.CMI.HotfixInterface.Data
{
    [Serializable()]
    public class Server
    {
        string m_name;
        string m_OSplatform;
        /// <summary>
        /// Null is kept distinct from false, so an unset value is not read as "not 64-bit".
        /// </summary>
        bool? m_is64Bit;

        /* NON Serialized objects */
        [NonSerialized] SerializationInfo m_serializationInfo;
        [NonSerialized] StreamingContext m_streamingContext;

        /// <summary>
        /// Private, so code outside the class must use the constructor that takes a name.
        /// </summary>
        private Server() { }

        public Server(string name)
        {
            this.Name = name;
        }

        public string Name { get { return m_name; } set { m_name = value; } }
        public string OSPlatform { get { return m_OSplatform; } set { m_OSplatform = value; } }
        public bool? Is64Bit { get { return m_is64Bit; } set { m_is64Bit = value; } }

#region ToString()
        /* Override to return strings for nice display */
        public override string ToString()
        {
            // Returns null when Name was never set or was set to null.
            return this.Name;
        }
#endregion


        /* Restores the saved streaming data once deserialisation is complete */
        public void OnDeserialization(Object sender)
        {
            // Applies the info saved by the deserialisation constructor, then drops the reference.
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
            m_serializationInfo = null;
        }

        /* Writes the object data for serialisation */
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
        }


        /* Special constructor for deserialisation */
        protected Server(SerializationInfo info, StreamingContext context)
	    {
            /* Save the streaming data for later use in deserialization callback. */
            m_serializationInfo = info;
            m_streamingContext = context;
        }
	}
}
