/*
 * Enables a service group, or one member of it, on a device through a connection opened earlier in
 * the session. ProcessRecord first rejects blank group names. It then takes the shared
 * LorsaLinConnections object from the session and resolves a connection from the optional NSIP.
 * That connection must carry a config cookie, which authenticates the SOAP request. After the
 * call, the cookie the service ends with is copied back to the connection and the connections
 * object is saved to the session. Only then does the return code choose between a terminating
 * error and writing the group name to output.
 */
using System.Management.Automation;
using System;
using System.Net;
using System.Net.Security;
using System.Net.NetworkInformation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// This cmdlet supports the activity enableservicegroup found in Workflow Studio.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Enable, "LorsaLin.ServiceGroup")]
    public class EnableLorsaLinServiceGroupCommand : PSCmdlet
    {
        #region Cmdlet Parameters
        private string name;
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("na")]
        public string Name
        {
            get { return name; }
            set { name = value; }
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

        private string memberName;
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        public string MemberName
        {
            get { return memberName; }
            set { memberName = value; }
        }

        /// <summary>
        /// Port stays uint.MaxValue when the caller gives none, and that value is sent to the
        /// device unchanged.
        /// </summary>
        private uint port = uint.MaxValue;
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("po")]
        public uint Port
        {
            get { return port; }
            set { port = value; }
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

            // ValidateNotNullOrEmpty does not reject whitespace, so "   " is caught here with a
            // non-terminating error and the next pipeline record still runs.
            if (Name == null || Name.Trim().Length == 0)
            {
                WriteError(new ErrorRecord(new System.ArgumentException(), Resources.ERR_EnableLorsaLinServiceGroupCommand_ServiceGroupReqd, ErrorCategory.InvalidArgument, null));
                return;
            }

            //Get the connections object
            LorsaLinConnections ncs = null;
            // The session variable is shared by all cmdlets of this module; it is null until a
            // connection has been stored there.
            ncs = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");

            //Test to see if the object is valid.
            if (ncs == null)
            {
                // ThrowTerminatingError throws, so the null object is never used below.
                ThrowTerminatingError(new ErrorRecord(new System.ArgumentException(), Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));
            }

            //Test to see if a connection exists - Exact
            //Retrieve the IP address of the open connection.
            string retNSIP = NSIP;
            // The address left in retNSIP after this call, possibly different from the NSIP
            // supplied, is the one used for the URL and for saving the connection.
            LorsaLinConnection nc = ncs.GetConnection(ref retNSIP);

            //If we couldn't find the connection, throw error and return
            if (nc == null)
            {
                WriteError(new ErrorRecord(new System.ArgumentException(), Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));
                return;
            }

            //Test to see of the request has a valid cookie that will be used for authentication
            if (nc != null && nc.NSConfigCookie == null)
            {
                // A connection without a config cookie cannot authenticate the request, so the
                // record stops before anything is sent.
                WriteError(new ErrorRecord(new System.ArgumentException(), string.Format(Resources.ERR_ConfigOnlyMissing), ErrorCategory.InvalidArgument, null));
                return;
            }

            // NSIP takes the resolved address so that the URL and the AddConnection key match.
            NSIP = retNSIP;
            NSConfigService svc = new NSConfigService();
            svc.Url = "http://" + NSIP + "/soap/";
            svc.Cookie = nc.NSConfigCookie;

            // Here the group name is sent as the caller typed it, with MemberName and Port, none
            // of them trimmed.
            simpleResult result = svc.enableservicegroup(Name, MemberName, Port);
            //Update the context to keep it in sync
            nc.NSConfigCookie = svc.Cookie;
            // The cookie is stored before the return code is checked, so a failed request still
            // leaves the current cookie for the next cmdlet.
            ncs.AddConnection(NSIP, nc);
            SessionState.PSVariable.Set("LorsaLinConnections", ncs);
            //Test the result to see if the operation was successful.
            if (result.rc != 0)
            {
                // A nonzero code throws and ends the pipeline; the device message becomes the
                // exception text and the code becomes the error id.
                ThrowTerminatingError(new ErrorRecord(new UnauthorizedAccessException(result.message), result.rc.ToString(), ErrorCategory.InvalidOperation, svc));
            }
            // The output is the group name as supplied, so a following cmdlet can take it from the
            // pipeline.
            WriteObject(Name, true);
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
