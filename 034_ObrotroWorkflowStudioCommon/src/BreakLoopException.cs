/*
 * Exception type that carries a message and an optional inner exception; its protected constructor
 * lets serialization rebuild it, as its Serializable mark allows.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace Obrotro.WorkflowStudio.Common
{
    [Serializable]
    public class BreakLoopException : ApplicationException
    {
        public BreakLoopException(string message) : base(message) { }
        public BreakLoopException(string message, Exception innerException) :
            base(message, innerException) { }
        protected BreakLoopException (SerializationInfo info, StreamingContext context) : base(info, context) { }

    }
}
