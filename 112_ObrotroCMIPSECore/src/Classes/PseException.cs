using System; 
using System.Runtime.Serialization; 
using System.Security.Permissions;  


namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// Serializable exception with one extra flag. Every added property has to be written in
    /// GetObjectData and read back in the serialization constructor under the same key.
    /// </summary>
    [Serializable]
	public class PseException : Exception
	{
		// Note: when you create a new property, ensure that you include the property in the serialization code below

		public PseException() 
            : base()
		{ }

        /// <summary>
        /// The same key is used for writing and reading. Renaming it breaks reading of previously
        /// serialized instances.
        /// </summary>
        private const string UseInnerExceptionForDetailsProperty = "UseInnerExceptionForDetails";

        public PseException(string message) : base(message) 
        {}

		public PseException(string message, Exception innerException) : base(message, innerException)
		{}

        public PseException(string message, Exception innerException, bool useInnerExceptionForDetails) : base(message, innerException)
        {
            UseInnerExceptionForDetails = useInnerExceptionForDetails;
        }

		#region Serialization

		// Note: when you create a new property, ensure that you include the property in the serialization code

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected PseException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			if (info != null)
			{
				// GetBoolean throws SerializationException when the key is absent from the stream.
				UseInnerExceptionForDetails = info.GetBoolean(UseInnerExceptionForDetailsProperty);
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			if (info != null)
			{
				info.AddValue(UseInnerExceptionForDetailsProperty, UseInnerExceptionForDetails);
			}
		}

		#endregion
		
        private bool _useInnerExceptionForDetails = false;
        public bool UseInnerExceptionForDetails
        {
            get { return _useInnerExceptionForDetails; }
            // The setter is private, so the flag is set only by a constructor. It defaults to
            // false.
            private set { _useInnerExceptionForDetails = value; }
        }
    }
}
