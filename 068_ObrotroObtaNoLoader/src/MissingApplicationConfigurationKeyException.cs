using System;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Obrotro.ObtaNo.Loader
{
    /// <summary>
    /// Exception thrown when an application setting was expected to be found in the configuration file,
    /// but it was not. 
    /// </summary>
    public class MissingApplicationConfigurationKeyException : Exception
    {
        /// <summary>
        /// This name is fixed, so a subclass still prints this class name in ToString.
        /// </summary>
        private const string _className = "MissingApplicationConfigurationKeyException";

        /// <summary>
        /// Initializes a new instance of the MissingApplicationConfigurationKeyException class
        /// </summary>
        public MissingApplicationConfigurationKeyException()
            : base() { }
        /// <summary>
        /// Initializes a new instance of the MissingApplicationConfigurationKeyException class
        /// </summary>
        /// <param name="message">The message that describes this exception</param>
        public MissingApplicationConfigurationKeyException(string message)
            : base(GenerateExceptionMessage(message)) { }
        /// <summary>
        /// Initializes a new instance of the MissingApplicationConfigurationKeyException class
        /// </summary>
        /// <param name="message">The message that describes this exception</param>
        /// <param name="innerException">The inner exception that is associated with this exception</param>
        public MissingApplicationConfigurationKeyException(string message, Exception innerException)
            : base(GenerateExceptionMessage(message), innerException) { }

        /// <summary>
        /// Initializes a new instance of the MissingApplicationConfigurationKeyException class with serialized data.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        protected MissingApplicationConfigurationKeyException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        /// string cast override
        public static implicit operator string(MissingApplicationConfigurationKeyException ex) { return ex.ToString(); }
        /// <summary>
        /// Provide exception as a string representation
        /// </summary>
        /// <returns>String representation of exception and any inner exceptions</returns>
        public override string ToString()
        {
            StringBuilder returnValue = new StringBuilder();

            // When the parameterless constructor was used, Message is the base default text.
            returnValue.AppendFormat("{0}: {1}", _className, Message);

            // The inner exception's full ToString is embedded here, including its own stack trace.
            if (InnerException != null)
                returnValue.AppendFormat(" ---> {0} <---", InnerException.ToString());

            // StackTrace is null until the exception is thrown, so an instance that was never
            // thrown prints a single line.
            if (StackTrace != null)
            {
                returnValue.Append(Environment.NewLine);
                returnValue.Append(StackTrace);
            }
            return returnValue.ToString();
        }
        /// <summary>
        /// Serializes this exception
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This class adds no fields, so the base class serializes everything.
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// Generates a customized error message
        /// </summary>
        /// <param name="key">name of the key in the config file that was missing - can not be null or empty</param>
        /// <returns>Customized exception message</returns>
        private static string GenerateExceptionMessage(string key)
        {
            // The constructors pass the name of the missing key here, not message text. A null or
            // empty name selects the template that has no key in it.
            if (!String.IsNullOrEmpty(key))
            {
                // The template must contain a {0} placeholder for the key. It is formatted with
                // the current culture, not the invariant one.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, Obrotro.ObtaNo.Loader.Properties.Resources.MissingApplicationConfigurationKey_MessageTemplate, key);
            }
            else
            {
                // No arguments are passed here, so this template must not reference {0}, or
                // String.Format throws FormatException.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, Obrotro.ObtaNo.Loader.Properties.Resources.MissingApplicationConfigurationKey_MessageTemplateWithBadKeyName);
            }
        }
    }
}
