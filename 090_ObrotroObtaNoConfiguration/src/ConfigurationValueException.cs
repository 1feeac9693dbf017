using System;
using System.Runtime.Serialization;

namespace Obrotro.ObtaNo.Configuration
{
    /// <summary>
    /// Exception for Configuration Errors due to Value issues - indicates a problem with a specific configuration value.
    /// </summary>
    [Serializable]
    public class ConfigurationValueException : Exception, ISerializable
    {
        #region Fields

        /// <summary>
        /// Optional: it stays null unless a constructor that takes a value name is used.
        /// </summary>
        private string _valueName;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new ConfigurationValueException with the default Message
        /// </summary>
        public ConfigurationValueException()
            : base(Obrotro.ObtaNo.Configuration.Properties.Resources.EsConfigurationException_DefaultMessage)
        {
        }

        /// <summary>
        /// Creates a new ConfigurationValueException with the specified Message
        /// </summary>
        /// <param name="message">Key Message</param>
        public ConfigurationValueException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Deserialization constructor, see Exception
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Serialization Context</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        protected ConfigurationValueException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData, or the name is lost on
            // deserialization.
            this._valueName = info.GetString("ValueName");
        }

        /// <summary>
        /// Creates a new ConfigurationValueException with the specified Message
        /// </summary>
        /// <param name="message">Key Message</param>
        /// <param name="innerException">Inner Exception</param>
        public ConfigurationValueException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Creates a new ConfigurationValueException with the specified Message
        /// </summary>
        /// <param name="message">Key Message</param>
        /// <param name="valueName">Configuration Value Name</param>
        public ConfigurationValueException(string message, string valueName)
            : base(message)
        {
            this._valueName = valueName;
        }

        /// <summary>
        /// Creates a new ConfigurationValueException with the specified Message
        /// </summary>
        /// <param name="message">Key Message</param>
        /// <param name="valueName">Configuration Value Name</param>
        /// <param name="innerException">Inner Exception</param>
        public ConfigurationValueException(string message, string valueName, Exception innerException)
            : base(message, innerException)
        {
            this._valueName = valueName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the extended message.
        /// </summary>
        /// <returns></returns>
        public override string Message
        {
            get
            {
                // 'base.Message' is not garunteed to be null
                string message = base.Message;

                // if we have a specific key, append to message
                if (!String.IsNullOrEmpty(this._valueName))
                {
                    // Appended on a new line using the resource format and the current culture. A
                    // null or empty name leaves the base message unchanged.
                    message = message 
                        + Environment.NewLine 
                        + String.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.ConfigurationValueException_NameFormat, this._valueName);
                }

                // return our new string
                return(message);
            }
        }

        /// <summary>
        /// Configuration Value Name
        /// </summary>
        public string ValueName
        {
            get
            {
                return this._valueName;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Serializes this exception.
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Serialization Context</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call, so a null info fails with the argument name.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            base.GetObjectData(info, context);
            // Written as a string type, so a null ValueName survives the round trip as null.
            info.AddValue("ValueName", this._valueName, typeof(System.String));
        }

        #endregion

    }
}
