using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Collections.Generic;
using Obrotro.CpsSdk.Localisation;
using Obrotro.CpsSdk.Framework;
using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.Exceptions
{
    /// <summary>
    /// The exception that is thrown when an operation cannot perform because the server is reporting an error 
    /// </summary>
    [Serializable, ComVisible(false)]
    public class ServerException : Exception, ISerializable
    {
        /// <summary>
        /// Null unless the four-argument constructor supplied it. Keys are the failing objects, and
        /// values are the exceptions built from each object's server error.
        /// </summary>
        private Dictionary<object, System.Exception> m_objectExceptions;

        /// <summary>
        /// Initializes a new instance of the ServerException class.
        /// </summary>
        public ServerException()
        {
            // Every constructor that builds a new instance sets this same HResult, so COM callers
            // see one code for all server errors.
            this.HResult = unchecked((int)0x80040001);
        }

        /// <summary>
        /// Initializes a new instance of the ServerException class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error. </param>
        public ServerException(string message)
            : base(message)
        {
            this.HResult = unchecked((int)0x80040001);
        }

        /// <summary>
        /// Initializes a new instance of the ServerException class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error. </param>
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified. </param>
        public ServerException(string message, System.Exception innerException)
            : base(message, innerException)
        {
            this.HResult = unchecked((int)0x80040001);
        }

        /// <summary>
        /// Initializes a new instance of the ServerException class with a specified error message,
        ///  a reference to the inner exception that is the cause of this exception and a dictionary
        ///  mapping object that caused the error to be returned to the exception received from the server
        /// </summary>
        /// <param name="message">The message that describes the error. </param>
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified. </param>
        /// <param name="objectExceptions">Dictionary of objects to errors</param>
        public ServerException(string message, System.Exception innerException, Dictionary<object, System.Exception> objectExceptions)
            : base(message, innerException)
        {
            // Only the reference is stored. A null argument leaves ObjectExceptions returning
            // null.
            this.m_objectExceptions = objectExceptions;
            this.HResult = unchecked((int)0x80040001);
        }

        /// <summary>
        /// Initialises a new instance
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Serialization content</param>
        protected ServerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor restores the message and HResult. The other fields come from
            // the shared helper, which pairs with the call in GetObjectData.
            Serialisation.SetObjectData(this, info, context);
        }

        /// <summary>
        /// creates a new unexpected response from server exception
        /// </summary>
        /// <returns>ServerException</returns>
        internal static ServerException NewUnexpectedResponseException()
        {
            return new ServerException(LocalisedStrings.GetString("ERROR_UNEXPECTED_RESPONSE_FROM_SERVER"));
        }

        /// <summary>
        /// Gets a dictionary mapping the objects (configuration, applications etc) that caused
        /// this exception to be translated from their server error codes to a local exception
        /// </summary>
        public virtual IDictionary<object, System.Exception> ObjectExceptions
        {
            // Null for instances not built by the four-argument constructor, including a single
            // non-batch failure.
            get { return m_objectExceptions; }
        }

        /// <summary>
        /// Sets a dictionary of all the objects that caused the error to be returned to their server error
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter), ComVisible(false), SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The base fields are written first, then this class's fields go through the same
            // helper the serialisation constructor reads with.
            Serialisation.GetObjectData(this, info, context);
        }
    }

    /// <summary>
    /// Used to track an object that has an error associated with it with the group id tat the error code corresponds to.
    /// </summary>
    internal class ServerErrorTracker
    {
        /// <summary>
        /// ThrowIfErrors reads these fields directly. The group id and error code are passed
        /// together to ImaException.
        /// </summary>
        private object m_obj;
        private int m_groupid;
        private int m_errorCode;

        /// <summary>
        /// Construct a new instance
        /// </summary>
        /// <param name="obj">The object that has the error</param>
        /// <param name="groupid">The group id the error code is applicable for</param>
        /// <param name="errorCode">The error code</param>
        public ServerErrorTracker(object obj, int groupid, int errorCode)
        {
            m_obj = obj;
            m_groupid = groupid;
            m_errorCode = errorCode;
        }

        /// <summary>
        /// Throws an exception if there are any objects in the list with an associated error code
        /// </summary>
        /// <param name="errors">list of errors</param>
        /// <param name="batch">is a batch exception expected</param>
        /// <exception cref="ServerException">If there is an error</exception>
        public static void ThrowIfErrors(List<ServerErrorTracker> errors, bool batch)
        {
            // A null or empty list means nothing failed, so nothing is thrown.
            if (errors == null || errors.Count == 0)
                return;

            // A single non-batch failure carries its error as InnerException and leaves
            // ObjectExceptions null.
            if (errors.Count == 1 && !batch)
            {
                throw new ServerException(LocalisedStrings.GetString("ERROR_OPERATION_ON_SERVER_FAILED"),
                    new ImaException(errors[0].m_errorCode, errors[0].m_groupid));
            }
            else
            {
                // Used for any batch, and also for several errors when batch is false.
                // InnerException is null, and each failing object gets an entry.
                Dictionary<object, System.Exception> dict = new Dictionary<object, System.Exception>();
                foreach (ServerErrorTracker tracker in errors)
                {
                    // An object listed twice keeps only its first error. A null object makes
                    // ContainsKey throw ArgumentNullException.
                    if (!dict.ContainsKey(tracker.m_obj))
                        dict.Add(tracker.m_obj, new ImaException(tracker.m_errorCode, tracker.m_groupid));
                }

                throw new ServerException(LocalisedStrings.GetString("ERROR_BATCH_OPERATION_ON_SERVER_FAILED"),
                    null, dict);
            }
        }
    }
}
