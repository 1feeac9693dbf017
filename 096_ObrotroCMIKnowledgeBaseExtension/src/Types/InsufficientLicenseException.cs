using System;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
    /// <summary>
    /// Provide insufficient License information. The exception is thrown when we are not able to provide
    /// a Sma instance, when an Sma instance is requested on a server that does not have the Sma license.
    /// </summary>
    public class InsufficientLicenseException : ApplicationException
    {
        /// <summary>
        /// Farm and Server are set only through the properties, never by the constructors. This
        /// type derives from ApplicationException, not SmaException, so it has no localised Details
        /// and a catch for SmaException does not catch it.
        /// </summary>
        private string m_farm;
        private string m_server;

        /// <summary>
        /// Constructs an InsufficientLicenseException object. 
        /// </summary>
        public InsufficientLicenseException()
        {
        }

        /// <summary>
        /// Constructs an InsufficientLicenseException object with given information. 
        /// </summary>
        /// <param name="message">Message</param>
        public InsufficientLicenseException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructs an InsufficientLicenseException object with given information. 
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Inner Exception that has occurred.</param>
        public InsufficientLicenseException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Gets and sets the Farm that gave rise to the inadequate license exception. 
        /// </summary>
        public string Farm
        {
            get { return m_farm; }
            set { m_farm = value; }
        }

        /// <summary>
        /// Gets and sets the Server that gave rise to the inadequate license exception.
        /// </summary>
        public string Server
        {
            get { return m_server; }
            set { m_server = value; }
        }

    }
    
}
