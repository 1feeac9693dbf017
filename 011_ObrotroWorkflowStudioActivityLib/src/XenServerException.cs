/*
 * Exception thrown by the XenServer activities to report failures, with an optional numeric code.
 * Code stays 0 unless the errorCode constructor is used; the message-and-inner constructor called
 * by ConnectToServer and GetVM leaves it at 0.
 */
using System;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    internal class XenServerException : Exception
    {
        private int code = 0;

        public int Code
        {
            get
            {
                return code;
            }
        }

        public XenServerException(string message)
            : base(message)
        {
            code = 0;
        }

        public XenServerException(string message, Exception innerException)
            : base(message, innerException)
        {
            code = 0;
        }

        public XenServerException(int errorCode, string message)
            : this(message)
        {
            code = errorCode;
        }
    }

}
