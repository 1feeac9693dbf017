using Obrotro.CMI.ReportCentre.Dissemination.Localisation;
using System;

namespace Obrotro.CMI.ReportCentre.Dissemination
{
	/// <summary>
	/// Base exception of the Dissemination framework.
	/// </summary>
	[Serializable]
	public class Exception : System.ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public Exception ()	
		{}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">The exception description.</param>
		public Exception (string message) : base (message)
		{}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">The exception description.</param>
		/// <param name="innerException">Inner exception.</param>
		public Exception (string message, System.Exception innerException) : base (message, innerException)
		{}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="info">The serialisation info.</param>
		/// <param name="context">The serialisation context.</param>
		protected Exception(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{}
	}

    /// <summary>
    /// Encapsulates a localised version of that exception.
    /// </summary>
    public class LocalisedException : Exception 
    {
		/// <summary>
		/// Constructor.
		/// </summary>
        public LocalisedException() 
        {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="id">Exception string id.</param>
        public LocalisedException(string id) : base(LocalisedString.Load("Exception_", id))
        {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="id">Exception string id.</param>
        /// <param name="parameters">Parameters to put into the message.</param>
        public LocalisedException(string id, params object[] parameters) : base(LocalisedString.Load("Exception_", id, parameters))
        {}

        /// <summary>
        /// Constructor.
        /// </summary>
		/// <param name="innerException">Inner exception.</param>
		/// <param name="id">Exception string id.</param>
		public LocalisedException(System.Exception innerException, string id) : base(LocalisedString.Load("Exception_", id), innerException)
        {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="innerException">Inner exception.</param>
		/// <param name="id">Exception string id.</param>
		/// <param name="parameters">Parameters to put into the message.</param>
		public LocalisedException(System.Exception innerException, string id, params object[] parameters) : base(LocalisedString.Load("Exception_", id, parameters), innerException)
        {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="info">The serialisation info.</param>
		/// <param name="context">The serialisation context.</param>
		protected LocalisedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{}
	}
}
