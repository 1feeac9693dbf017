/*
 * Reads services from a device over a connection opened earlier in the session. Which services are
 * returned depends on the optional name and the All and Internal switches, all three of which go
 * to the device in one call. The cmdlet takes the shared LorsaLinConnections object from the
 * session, resolves a connection from NSIP, and requires that connection's config cookie for
 * authentication. After the SOAP call, the service's cookie is copied back and saved to the
 * session. An empty answer becomes an error that names the requested service when there was one.
 * Otherwise each returned service is written to the pipeline separately.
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
    /// This cmdlet supports the activity service found in Workflow Studio.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "LorsaLin.Service")]
    public class GetLorsaLinServiceCommand : PSCmdlet
    {
        #region Cmdlet Parameters
        private string name;
        [Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("na")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        #endregion // Cmdlet Parameters

        #region Cmdlet Private Members
        /// <summary>
        /// These fields back the All and Internal switches; both stay false unless the switch is
        /// given.
        /// </summary>
        bool _all = false;
        bool _internal = false;
        string _nsip = null;

        /// <summary>
        /// As a SwitchParameter, All is set just by naming it on the command line, and the property
        /// stores it as a bool.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        public System.Management.Automation.SwitchParameter All
        {
            get { return _all; }
            set { _all = value; }
        }

        /// <summary>
        /// Internal behaves like All: naming it sets the field to true.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("in")]
        public System.Management.Automation.SwitchParameter Internal
        {
            get { return _internal; }
            set { _internal = value; }
        }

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
            // The connections object is shared through this session variable by every cmdlet of
            // the module; it is null until a connection has been stored.
            ncs = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");

            //Test to see if the object is valid.
            if (ncs == null)
            {
                // ThrowTerminatingError throws, so execution never reaches the GetConnection call
                // with a null object.
                ThrowTerminatingError(new ErrorRecord(new System.ArgumentException(), Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));
            }

            //Test to see if a connection exists - Exact
            //Retrieve the IP address of the open connection.
            string retNSIP = NSIP;
            // The address that GetConnection leaves in retNSIP, which may differ from NSIP, is the
            // device address used from here on.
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
                // record ends before any call.
                WriteError(new ErrorRecord(new System.ArgumentException(), string.Format(Resources.ERR_ConfigOnlyMissing), ErrorCategory.InvalidArgument, null));
                return;
            }

            // NSIP is overwritten with the resolved address so the URL and the key given to
            // AddConnection match.
            NSIP = retNSIP;
            NSConfigService svc = new NSConfigService();
            svc.Url = "http://" + NSIP + "/soap/";
            svc.Cookie = nc.NSConfigCookie;

            //A name cannot be combined with the All or Internal switches
            if (Name != null && Name.Trim() != "")
            {
                // A nonblank name combined with either switch is reported as an InvalidArgument
                // error record.
                if (All || Internal)
                {
                    WriteError(new ErrorRecord(new System.ArgumentException(), "You can supply either the \"ServiceName\" property or set \"All\" or \"Internal\"property to \"true\" not both", ErrorCategory.InvalidArgument, null));
                }
            }

            //Call the remote device and retrieve the specified service(s)
            getserviceResult result = null;
            // The name goes untrimmed and possibly null, and each switch converts implicitly to
            // its bool value for the call.
            result = svc.getservice(Name, All, Internal);
            //Update the context to keep it in sync
            nc.NSConfigCookie = svc.Cookie;
            // The cookie is stored before the result is checked, so the session keeps the latest
            // cookie even when no services come back.
            ncs.AddConnection(NSIP, nc);
            SessionState.PSVariable.Set("LorsaLinConnections", ncs);

            //Test the result to see if it was successful
            if (result != null)
            {
                //Test to see if there were entries that were found
                if (result.List == null || (result.List != null && result.List.Length == 0))
                {
                    //If we are looking for a specific entry, throw exception
                    if (Name != null && Name.Trim().Length > 0)
                    {
                        // This path is taken when a nonblank name was given and the list came back
                        // null or empty; the message shows Name untrimmed.
                        WriteError(new ErrorRecord(new System.ArgumentException(), string.Format(Resources.ERR_GetLorsaLinServiceCommand_NoServiceWithName, Name), ErrorCategory.InvalidArgument, null));
                        return;
                    }
                    //If this is a get all request, throw a generic error since theere 
                    //should always be entries
                    else
                    {
                        // Without a name, an empty answer means the device reported no services at
                        // all for the switches given.
                        WriteError(new ErrorRecord(new System.ArgumentException(), string.Format(Resources.ERR_GetLorsaLinServiceCommand_NoService), ErrorCategory.InvalidArgument, null));
                        return;
                    }
                }
            }
            // Enumeration is on, so each service in List is written as its own pipeline object.
            WriteObject(result.List, true);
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
