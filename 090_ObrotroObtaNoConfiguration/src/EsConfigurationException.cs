using System;
using System.Runtime.Serialization;

namespace Obrotro.ObtaNo.Configuration
{
    /// <summary>
	/// Generic Spectacle Configuration Error. Could be used when we can't know what is seriously wrong
	/// Otherwise, this class should be subclassed and made more specific to define an error condition (that is detectable by the app)
	/// </summary>
    [Serializable]
    public class EsConfigurationException : Exception, ISerializable
    {

        /// <summary>
		/// Base constructor for creating a generic EsConfigurationException
		/// </summary>
        public EsConfigurationException()
            : base(Obrotro.ObtaNo.Configuration.Properties.Resources.EsConfigurationException_DefaultMessage)
        {
        }

        #region Constructors

        /// <summary>
        /// Creates a new EsConfigurationException using an exception message
        /// </summary>
        /// <param name="message">Exception Message</param>
        public EsConfigurationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates a new EsConfigurationException using an exception message and inner exception
        /// </summary>
        /// <param name="message">Exception Message</param>
        /// <param name="innerException">Inner Exception</param>
        public EsConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Deserialization constructor
        /// Used when deserializing the exception instance
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Serialization Context</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        protected EsConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Serializes the exception with the specified info and streaming context
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Serialization Context</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // There are no fields of its own, so the base call writes the whole state. A subclass
            // that adds fields must add them to info, as ConfigurationValueException does with
            // ValueName.
            base.GetObjectData(info, context);
        }		

        #endregion
    }
}
