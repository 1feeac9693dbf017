using System;
using Obrotro.SMA;
using System.Text;
using System.Runtime.InteropServices;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;


namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{

    /// <summary>
    /// Provides exception, reason and resolution information related to an exception caught while trying to 
    /// communicate with SMA.
    /// </summary>
    public class SmaException : ApplicationException
    {
        /// <summary>
        /// All four fields stay null unless set. FormatLocalisedMessage leaves out each null part.
        /// </summary>
        private string m_affectedFarm;
        private string m_affectedServer;
        private string m_reason;
        private string m_resolution;

        
        /// <summary>
        /// Constructs the SMAException
        /// </summary>
        public SmaException()
        {

        }

        /// <summary>
        /// Constructs the SmaException with given information.
        /// </summary>
        /// <param name="message">Message</param>
        public SmaException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructs the SmaException with given information. 
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Inner Exception that has occurred</param>
        public SmaException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Gets and sets the Farm name that gave rise to the exception
        /// </summary>
        public string AffectedFarm
        {
            get { return m_affectedFarm; }
            set { m_affectedFarm = value; }
        }


        /// <summary>
        /// Gets and sets the server name that gave rise to the exception.
        /// </summary>
        public string AffectedServer
        {
            get { return m_affectedServer; }
            set { m_affectedServer = value; }
        }


        /// <summary>
        /// Gets and sets the reason for the exception.
        /// </summary>
        public string Reason
        {
            get { return m_reason; }
            set { m_reason = value; }
        }

        /// <summary>
        /// Gets and sets the resolution that can be applied in the event of an exception being raised.
        /// </summary>
        public string Resolution
        {
            get { return m_resolution; }
            set { m_resolution = value; }
        }


        /// <summary>
        /// Gets the exception details born by this instance.
        /// </summary>
        public string Details
        {
            // Rebuilt, and the localised strings reloaded, on every read.
            get { return FormatLocalisedMessage(); }
        }


        /// <summary>
        /// Builds the locale-sensitive message with the affected farm and server, the reason and the resolution.
        /// </summary>
        /// <returns></returns>
        protected virtual string FormatLocalisedMessage()
        {
            // Farm and server appear verbatim, while Reason and Resolution are resource keys
            // looked up with a "$" prefix. For example, farm F1 with reason X gives "<AffectedFarm
            // label> F1\n\n<Reason label> <text of $X>\n\n".
            StringBuilder formatted = new StringBuilder();

            if (AffectedFarm != null)
            {
                formatted.Append(LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$AffectedFarm"));
                formatted.Append(" ");
                formatted.Append(AffectedFarm);
                formatted.Append("\n");
            }

            if (AffectedServer != null)
            {
                formatted.Append(LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$AffectedServer"));
                formatted.Append(" ");
                formatted.Append(AffectedServer);
                formatted.Append("\n");
            }

            // The blank line separating the location block appears only when a farm or a server is
            // set.
            if (AffectedFarm != null || AffectedServer != null)
            {
                formatted.Append("\n");
            }

            if (Reason != null)
            {
                formatted.Append(LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$Reason"));
                formatted.Append(" ");
                formatted.Append(LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$" + Reason));
                formatted.Append("\n\n");
            }

            if (Resolution != null)
            {
                formatted.Append(LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$Resolution"));
                formatted.Append(" ");
                formatted.Append(LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$" + Resolution));
                formatted.Append("\n\n");
            }

            return formatted.ToString();
        }
    }

    /// <summary>
    /// Provides a derivation of the SmaException exception wrapper for instances where SMA is not enabled on a server.
    /// </summary>
    public class SmaEnabledException : SmaException
    {
        /// <summary>
        /// Constructs the SmaEnabledException
        /// </summary>
		public SmaEnabledException() : base()
		{
		}

        /// <summary>
        /// Constructs the SmaEnabledException
        /// </summary>
        /// <param name="message">Message</param>
        public SmaEnabledException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructs the SmaEnabledException
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Inner Exception that has occurred</param>
        public SmaEnabledException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }


    /// <summary>
    /// Provides a helper class for mapping COM exceptions thrown by SMA to the SMA exceptions defined here.
    /// </summary>
    public class SmaExceptionHelper
    {
        public static SmaException FromCOMException(COMException e, string message)
        {
            // The cast to uint lets the negative int HRESULT match hex case labels that exceed
            // int.MaxValue.
            uint errorCode = (uint)e.ErrorCode;

            switch (errorCode)
            {
                case 0x80010108:
                case 0x800706BA:
                    // Only these two codes map to SmaUnavailableException. Every other code gives
                    // a plain SmaException. The COMException is kept as the inner exception in
                    // both cases.
                    return new SmaUnavailableException(message, e);
            }

            // if we don't figure out what the exception was then we will just return an SmaException with the message
            return new SmaException(message, e);
        }
    }

    /// <summary>
    /// Provides the SMA unavailable exception.
    /// </summary>
    public class SmaUnavailableException : SmaException
    {
        /// <summary>
        /// Constructs the SmaUnavailableException
        /// </summary>
        public SmaUnavailableException() : this("", null)
        {
        }

        /// <summary>
        /// Constructs the SmaUnavailableException with given information.
        /// </summary>
        /// <param name="message">Message</param>
        public SmaUnavailableException(string message) : this(message, null)
        {
        }

        /// <summary>
        /// Constructs the SmaUnavailableException with given information.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Inner Exception that has occurred</param>
        public SmaUnavailableException(string message, Exception innerException) : base(message, innerException)
        {
            // These are resource keys, not text. Details resolves them as "$SmaUnavailable_Reason"
            // and "$SmaUnavailable_Resolution". Every constructor chains here, so every instance
            // carries both.
            Reason = "SmaUnavailable_Reason";
            Resolution = "SmaUnavailable_Resolution";
        }
    }

}
