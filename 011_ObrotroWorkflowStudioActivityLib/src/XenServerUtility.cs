using System;
using System.Collections.Generic;
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    /// <summary>
    /// Shared XenAPI lookups for the VM activities. The methods are static and hold no state.
    /// </summary>
    class XenServerUtility
    {
        /// <summary>
        /// Gets a unique host object for the supplied host name
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="HostName">host name</param>
        /// <returns>null if no host name supplied. Otherwise, unique host object for the supplied name. If no host exists or if there are more than one host matching the supplied name, exceptions are raised</returns>
        public static XenRef<Host> GetUniqueHostReference(Session session, string HostName)
        {
            List<XenRef<Host>> hosts = null;
            XenRef<Host> host = null;
            string hostName = null;

            // A null, empty or whitespace-only name returns null. Callers read that as "no host
            // requested", not as an error.
            if (null != HostName)
            {
                hostName = HostName.Trim();
                if (hostName.Length > 0)
                {
                    hosts = XenAPI.Host.get_by_name_label(session, hostName);
                    // Name labels are not unique on the server. Anything other than exactly one
                    // match raises an error instead of picking one.
                    if (null == hosts || 0 == hosts.Count)
                    {
                        throw new XenServerException(ErrorCode.INVALID_HOST, "No host found with name: " + HostName);
                    }
                    else if (1 == hosts.Count)
                    {
                        host = hosts[0];
                    }
                    else
                    {
                        throw new XenServerException(ErrorCode.MULTIPLE_HOST, "More than one host found with name matching: " + HostName);
                    }
                }
            }

            return host;
        }

        /// <summary>
        /// Checks if the passed object reference is valid or not
        /// </summary>
        /// <typeparam name="T">XenRef object for which we need to check the validity</typeparam>
        /// <param name="reference">XenRef object for which we need to check the validity</param>
        /// <returns>True if valid. False if null, or a null reference whose opaque ref contains "NULL"</returns>
        public static bool IsReferenceValid<T>(XenRef<T> reference)
        {
            if (null == reference)
            {
                return false;
            }

            string opaqueRef = reference.ServerOpaqueRef;
            // Only a Null-kind reference whose opaque string contains "NULL" counts as invalid.
            // The Contains call runs only for Null kinds.
            if (reference.Kind == XenRefKind.Null && opaqueRef.Contains("NULL"))
            {
                return false;
            }

            return true;
        }
    }
}
