using System;
using System.Runtime.Serialization;

namespace Obrotro.ObtaNo.Configuration
{
    /// <summary>
    /// Indicates a Missing configuration value
    /// </summary>
    [Serializable]
    public class MissingConfigurationValueException : ConfigurationValueException
    {
        #region Constructors

        /// <summary>
        /// Constructs a new MissingConfigurationValueException
        /// </summary>
        public MissingConfigurationValueException()
            : base(Obrotro.ObtaNo.Configuration.Properties.Resources.MissingConfigurationValueException_Generic)
        {
        }

        /// <summary>
        /// Constructs a new MissingConfigurationValueException
        /// </summary>
        /// <param name="valueName">Name of the Value</param>
        public MissingConfigurationValueException(string valueName)
            : base(Obrotro.ObtaNo.Configuration.Properties.Resources.MissingConfigurationValueException_Generic, valueName)
        {
        }

        /// <summary>
        /// Serialization Constructor, see Exception
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        protected MissingConfigurationValueException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Constructs a new MissingConfigurationValueException
        /// </summary>
        /// <param name="message">Exception Message</param>
        /// <param name="innerException">Inner Exception</param>
        public MissingConfigurationValueException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructs a new MissingConfigurationValueException
        /// </summary>
        /// <param name="valueName">Name of the Value</param>
        /// <param name="message">Exception Message</param>
        public MissingConfigurationValueException(string valueName, string message)
            : base(message, valueName)
        {
        }


        #endregion
    }
}
