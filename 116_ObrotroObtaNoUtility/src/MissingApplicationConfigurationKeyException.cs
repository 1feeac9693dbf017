using System;
using System.Runtime.Serialization;
using System.Text;
using System.Security.Permissions;
using Obrotro.ObtaNo.Utility.Properties;



namespace Obrotro.ObtaNo.Utility {
    /// <summary>
    /// Throw when required key is missing from the configuration file
    /// </summary>
    public class MissingApplicationConfigurationKeyException: Exception {
        /// <summary>
        /// ToString prints this fixed name rather than the runtime type, so subclasses print it
        /// too.
        /// </summary>
        private const string _className = "MissingApplicationConfigurationKeyException";

        // -------------------------------------------
        // Constructors
        // -------------------------------------------
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public MissingApplicationConfigurationKeyException():base() { }
        
        
        /// <summary>
        /// Exception with a message
        /// </summary>
        /// <param name="message">message key is required</param>
        public MissingApplicationConfigurationKeyException(String message):
            base(GenerateExceptionMessage(message)) { }
        
        /// <summary>
        /// Exception with a message and innerException
        /// </summary>
        /// <param name="message">message key is optional</param>
        /// <param name="innerException">innerException is optional</param>
        public MissingApplicationConfigurationKeyException(String message, Exception innerException):
            base(GenerateExceptionMessage(message), innerException) { }
        
        /// <summary>
        /// Serialization Constructor
        /// http://msdn2.microsoft.com/en-US/library/ms229064.aspx
        /// </summary>
        protected MissingApplicationConfigurationKeyException(
            SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Converts the exception to a string using the ToString method on the exception.
        /// </summary>
        public static implicit operator string(MissingApplicationConfigurationKeyException ex) {
            // Converting a null exception throws NullReferenceException.
            return ex.ToString();
        }

        // -------------------------------------------
        //  Public Methods
        // -------------------------------------------

        /// <summary>
        /// Generates the exception message in the following format: ClassName: CurrentMessage ---> InnerException Message <--,
        /// where the --->InnerException Message<--- is optional. 
        /// </summary>
        public override string ToString() {
            // The output is "MissingApplicationConfigurationKeyException: <message>", followed by
            // " ---> <inner> <---" when there is an inner exception. The stack trace follows on a
            // new line once the exception has been thrown.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}: {1}", _className, this.Message);
            if (this.InnerException != null) {
                sb.AppendFormat(" ---> {0} <---", this.InnerException.ToString());
            }
            //append a new line for the stack trace
            if (this.StackTrace != null) {
                sb.Append(Environment.NewLine);
                sb.Append(base.StackTrace);
            }

            return sb.ToString();
        }


        /// <summary>
        /// Sets the SerializationInfo with information about the exception.
        /// http://msdn2.microsoft.com/en-US/library/ms229064.aspx
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // The class adds no fields, so the base data is all that is serialized; the override
            // only adds the permission demand.
            base.GetObjectData(info, context);
        }

        // -------------------------------------------
        // Private Methods
        // -------------------------------------------

        /// <summary>
        /// Generates an exception message for key: Key to say the Configuartion Key is invalid.
        /// </summary>
        /// <param name="key">Config Key</param>
        private static string GenerateExceptionMessage(String key) {
            // The argument is a key name, not finished text. With the default resources,
            // "SMTP_SERVER_PORT" becomes "Configuration Key SMTP_SERVER_PORT is missing.", while
            // null or empty gives a fixed message.
            return String.IsNullOrEmpty(key) ? 
                String.Format(Resources.MissingApplicationConfigurationKey_MessageTemplateWithBadKeyName) :
                String.Format(Resources.MissingApplicationConfigurationKey_MessageTemplate, key);
        }

    }
}
