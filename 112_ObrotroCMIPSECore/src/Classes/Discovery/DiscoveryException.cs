/*
 * Carries a DiscoveryResult alongside the message and keeps it across serialization by storing it
 * as an int under the "DiscoveryResult" key.
 */
using System;
using System.Runtime.Serialization;

namespace Obrotro.CMI.PSE.Core.Classes.Discovery
{
    /// <summary>
    /// Ends the discovery of a farm with the result that discovery reports for it.
    /// </summary>
    [Serializable]
    public class DiscoveryException : Exception
    {
        private readonly DiscoveryResult m_discoveryResult;

        public DiscoveryException(string message, DiscoveryResult discoveryResult)
            : base(message)
        {
            m_discoveryResult = discoveryResult;
        }

        protected DiscoveryException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the int written by GetObjectData; the key name and the int cast must stay in
            // step between the two methods.
            m_discoveryResult = (DiscoveryResult)info.GetInt32("DiscoveryResult");
        }

        public DiscoveryResult DiscoveryResult
        {
            get { return m_discoveryResult; }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("DiscoveryResult", (int)m_discoveryResult);
        }
    }
}
