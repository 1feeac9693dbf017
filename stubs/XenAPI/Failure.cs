// Stand-in for the hypervisor's management API (XenAPI): an error returned by the server, whose
// first description entry is the error code.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    [Serializable]
    public class Failure : Exception
    {
        private readonly List<string> errorDescription;

        public Failure(params string[] errorDescription)
            : base(errorDescription.Length > 0 ? errorDescription[0] : string.Empty)
        {
            this.errorDescription = new List<string>(errorDescription);
        }

        public List<string> ErrorDescription
        {
            get { return errorDescription; }
        }
    }
}
