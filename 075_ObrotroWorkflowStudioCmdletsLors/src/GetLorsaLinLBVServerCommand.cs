/*
 * Reads load-balancing virtual servers from a device over a connection already opened in the
 * session. The optional name is passed straight to the device, so one call serves both a named
 * lookup and a request for the whole list. It follows the same steps as the other cmdlets here:
 * take the shared LorsaLinConnections object, resolve a connection from NSIP, and require its
 * config cookie. It then calls the SOAP service and saves the refreshed cookie back to the
 * session. An empty answer becomes an error whose wording depends on whether a name was given;
 * otherwise each returned entry is written to the pipeline separately.
 */
using System.Management.Automation;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Net.NetworkInformation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// This cmdlet supports the activity lbvserver found in Workflow Studio.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "LorsaLin.LBVServer")]
    public class GetLorsaLinLBVServerCommand : PSCmdlet
    {
        #region Cmdlet Parameters
        private string name;
        /// <summary>
        /// Name is optional, so ProcessRecord may pass null on to the service call.
        /// </summary>
        [Parameter(Position = 0, Mandatory=false, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("na")]
        public string Name
        {
            get { return name; }
            set { name = value;}
        }

        #endregion // Cmdlet Parameters

        #region Cmdlet Private Members
        string _nsip = null;
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        public string NSIP
        {
            get { return _nsip; }
            set { _nsip = value; }
        }

       #endregion // Cmdlet Private Members

        #region Cmdlet Public Methods
        #endregion // Cmdlet Public Methods

        #region Cmdlet Overrides
        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        protected override void ProcessRecord()
        {
            //Get the connections object
            LorsaLinConnections ncs = null;
            // The shared connections object comes from the session variable; it is null until a
            // connection has been stored.
            ncs = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");

            //Test to see if the object is valid.
            if (ncs == null)
            {
                // ThrowTerminatingError throws, so the null object is never used below.
                ThrowTerminatingError(new ErrorRecord(new System.ArgumentException(), Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));
            }

            //Test to see if a connection exists
            //Retrieve the IP address of the open connection.
            string retNSIP = NSIP;
            // The address left in retNSIP after this call, not necessarily the NSIP supplied,
            // becomes the device address below.
            LorsaLinConnection nc = ncs.GetConnection(ref retNSIP);

            //If we couldn't find the connection, throw error and return
            //Needed for Test framework that test for this cmdlets presence. Otherwise, we need not write an error. 
            if (nc == null)
            {
                WriteError(new ErrorRecord(new System.ArgumentException(), Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));
                return;
            }

            //Test to see of the request has a valid cookie that will be used for authentication
            if (nc != null && nc.NSConfigCookie == null)
            {
                // Without a config cookie there is nothing to authenticate the SOAP call, so this
                // record ends with a non-terminating error.
                WriteError(new ErrorRecord(new System.ArgumentException(), string.Format(Resources.ERR_ConfigOnlyMissing), ErrorCategory.InvalidArgument, null));
                return;
            }

            // NSIP takes the resolved address so the URL and the AddConnection key agree.
            NSIP = retNSIP;
            NSConfigService svc = new NSConfigService();
            svc.Url = "http://" + NSIP + "/soap/";
            svc.Cookie = nc.NSConfigCookie;

            // Name goes to the device untrimmed and possibly null.
            getlbvserverResult result = svc.getlbvserver(Name);
            //Update the context to keep it in sync
            nc.NSConfigCookie = svc.Cookie;
            // The cookie is saved before the result is examined, so the next cmdlet gets the
            // latest cookie whatever this call returned.
            ncs.AddConnection(NSIP, nc);
            SessionState.PSVariable.Set("LorsaLinConnections", ncs);

            //Test the result to see if it was successful
            if (result != null)
            {
                //Test to see if there were entries that were found
                if (result.List == null || (result.List != null && result.List.Length == 0))
                {
                    //If we are looking for a specific entry, throw exception
                    if ((Name != null) && (Name.Trim().Length > 0))
                    {
                        // A missing or empty list after a named lookup reports that name as not
                        // found. The name is trimmed for the message, so " vs1 " appears as "vs1".
                        WriteError(new ErrorRecord(new ArgumentException(),
                                        string.Format(Resources.ERR_GetLorsaLinLBVServerCommand_VS_Not_Found,
                                                Name.Trim()), ErrorCategory.InvalidArgument,
                                        null));
                    }
                    //If this is a get all request, throw a generic error since theere 
                    //should always be entries
                    else
                    {
                        // With no name, or only spaces, an empty list means the device returned no
                        // virtual servers at all, and a generic message is written.
                        WriteError(new ErrorRecord(new ArgumentException(),
                                        string.Format(Resources.ERR_GetLorsaLinLBVServerCommand_No_VS_Found),
                                        ErrorCategory.InvalidArgument,
                                        null));
                    }
                    // After either error nothing is written to output for this record, and the
                    // pipeline continues with the next one.
                    return;
                }

            }
            //result returns a sysbase object. This activity normally works with lb object
            //we need to send only the lb object.
            WriteObject(result.List, true);
            // WriteObject was called with enumeration on, so each virtual server in List reaches
            // the pipeline as its own object rather than as one array.
            return;
        }
        #endregion // Cmdlet Overrides

        #region Cmdlet Utility Methods
        private void LogProgress(String TaskName, int RunResult, String LastError, string Notes)
        {
        }
        #endregion // Cmdlet Utility Methods
    }
}
