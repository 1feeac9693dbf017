using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Obrotro.CpsSdk.Framework;

namespace Obrotro.CpsSdk.Exceptions
{
    /// <summary>
    /// The exception that is thrown if a problem occurs during a connection
    /// operation.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ConnectionException : Exception, ISerializable
    {
        #region Fields

        /// <summary>
        /// The runtime's formatter skips this field. Any value it has after deserialization depends
        /// on Framework.Serialisation.
        /// </summary>
        [NonSerialized]
        private FarmConnection      m_farmConnection;

        /// <summary>
        /// The name of the server that the subscription manager was connecting
        /// to when the error was encountered.
        /// </summary>
        private string              m_serverName;
        #endregion

        #region Constructors
        /// <summary>
        /// The constructor for a ConnectionException
        /// </summary>
        public ConnectionException()
        {
            // Every constructor except the serialization one sets this same HResult (0x80040001),
            // so change them together. The serialization constructor gets HResult back from the
            // stream through base(info, context).
            HResult = -2147221503;
        }

        /// <summary>
        /// The constructor for a ConnectionException.
        /// </summary>
        /// <param name="message">The detailed message associated with the exception.</param>
        public ConnectionException(string message)
            : base(message)
        {
            HResult = -2147221503;
        }

        /// <summary>
        /// The constructor for a ConnectionException.
        /// </summary>
        /// <param name="message">The detailed message associated with the exception.</param>
        /// <param name="innerException">Additional information to be supplied to the client of the exception.</param>
        public ConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
            HResult = -2147221503;
        }

        /// <summary>
        /// The constructor for a ConnectionException.
        /// </summary>
        /// <param name="message">The detailed message associated with the exception.</param>
        /// <param name="innerException">Additional information to be supplied to the client of the exception.</param>
        /// <param name="farmConnection">The farm connection the subscriber manager was using when the error occurred.</param>
        /// <param name="serverName">The name of the server contacted by the subscriber manager.</param>
        public ConnectionException(string message, Exception innerException, FarmConnection farmConnection, string serverName)
            : base(message, innerException)
        {
            // Both values are stored as given, including null. FarmConnection and ServerName stay
            // null when any other constructor is used.
            m_farmConnection = farmConnection;
            m_serverName = serverName;
            HResult = -2147221503;
        }

        /// <summary>
        /// The constructor for a ConnectionException.
        /// </summary>
        /// <param name="info">The serialized object data.</param>
        /// <param name="context">The source of the serialized data.</param>
        protected ConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Deserialize customized properties
            Framework.Serialisation.SetObjectData(this, info, context);
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Deprecated. Get a reference to the connection used by the subscription manager when the
        /// error occurred.
        /// </summary>
        public virtual FarmConnection FarmConnection
        {
            get { return m_farmConnection; }
        }

        /// <summary>
        /// Deprecated. Gets the name of the server contacted by the subscription manager when this
        /// error occurred.
        /// </summary>
        public virtual string ServerName
        {
            get { return m_serverName; }
        }
        #endregion Properties

        /// <summary>
        /// Implements the <see cref="ISerializable"/> interface to provide dymanic serialization
        /// of the <see cref="ConnectionException"/> object.
        /// </summary>
        /// <param name="info">The data to be serialized.</param>
        /// <param name="context">The destination of the serialized data.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base runs first and writes Message, InnerException, HResult and the other Exception
            // fields. The protected constructor reads those back through base(info, context)
            // before Framework.Serialisation restores the custom ones, so both sides keep the same
            // order.
            base.GetObjectData(info, context);
            // Serialize customized properties
            Framework.Serialisation.GetObjectData(this, info, context);
        }
    }
}
