using System;
using System.Web.Services;
using System.Workflow.ComponentModel;
using System.Collections.Generic;
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// Static helpers shared by the XenServer activities for host lookup, reference checks and
    /// dropdown input checks.
    /// </summary>
    class XenServerUtility
    {
        /// <summary>
        /// This method takes the reference to Xen Session and a host name and returns
        /// the XenRef object for the host whose name matches. If the host name value 
        /// specified is not found on the server, then an exception is thrown. If the
        /// name specified matches more than one host, then an exception is thrown
        /// </summary>
        /// <param name="session">Xen Session reference</param>
        /// <param name="HostName">Host name string</param>
        /// <returns>XenRef<XenAPI.Host> or Throws Exception</returns>
        public static XenRef<XenAPI.Host> GetUniqueHostReference(Session session, String HostName)
        {
            //Retrieve a handle to a list of Xen Server hosts
            List<XenRef<XenAPI.Host>> hostlist = null;
            XenRef<XenAPI.Host> hostref = null;
            String trimmedHostName = null;
            // A null, empty or whitespace-only HostName returns null without contacting the
            // server, so callers must handle a null reference.
            if (HostName != null)
            {
                trimmedHostName = HostName.Trim();

                if (trimmedHostName.Length > 0)
                {
                    // The lookup uses the trimmed name, while the error messages below quote
                    // HostName as given.
                    hostlist = XenAPI.Host.get_by_name_label(session, trimmedHostName);

                    // Name labels need not be unique. No match throws INVALID_HOST and more than
                    // one match throws MULTIPLE_HOST, so only a single match is returned.
                    if (hostlist == null || hostlist.Count == 0)
                    {
                        throw new XenServerException(ErrorCode.INVALID_HOST, ("No host found with name: " + HostName));
                    }
                    else if (hostlist.Count == 1)
                    {
                        hostref = hostlist[0];
                    }
                    else
                    {
                        throw new XenServerException(ErrorCode.MULTIPLE_HOST, ("More than one host found with name matching: " + HostName));
                    }
                }
            }

            return hostref;
        }

        /// <summary>
        /// Returns false for a null reference, or for a Null-kind reference whose opaque ref
        /// contains "NULL". Any other reference counts as valid.
        /// </summary>
        public static bool IsReferenceValid<T>(XenRef<T> reference)
        {
            if (reference == null)
            {
                return false;
            }

            string refString = reference.ServerOpaqueRef;

            if (reference.Kind == XenRefKind.Null && refString.Contains("NULL"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This method takes a dropdown list of values, and a selected value as the input
        /// and determines if the selected value is available in the list of values
        /// </summary>
        /// <param name="list">List of values to search in</param>
        /// <param name="value">Selected value</param>
        /// <returns>True/false depending on whether the selected value is available in the list</returns>
        public static bool IsValidDropDownValue(String[] list, String value)
        {
            Boolean isValid = false;
            // A null or blank value is never valid. The list itself must not be null, because its
            // Length is read below.
            if (((value == null) || (value.Trim().Length == 0)))
            {
                return false;
            }
            int count = 0;
            while (count < list.Length)
            {
                // The value is trimmed and both sides are lower-cased, but list entries are not
                // trimmed. For example, " Template " matches an entry "template".
                if (value.Trim().ToLower() == list[count++].ToLower())
                {
                    isValid = true;
                    break;
                }
            }

            return isValid;
        }
    }
}
