// Stand-in for the Operations Manager SDK's exceptions that its clients catch: credentials refused by
// the server, and an object the server does not hold.
using System;

namespace Microsoft.EnterpriseManagement.Common
{
    public class UnauthorizedAccessMonitoringException : Exception
    {
        public UnauthorizedAccessMonitoringException(string message) : base(message) { }
    }

    public class ObjectNotFoundException : Exception
    {
        public ObjectNotFoundException(string message) : base(message) { }
    }
}
