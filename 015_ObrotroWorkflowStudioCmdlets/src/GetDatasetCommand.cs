/*
 * Fetches the dataset from each workflow runtime it is given and writes it to the pipeline as an
 * XML document. ProcessRecord opens a WCF channel for each runtime and asks for the first chunk of
 * serialized bytes. While the runtime reports more bytes, it keeps asking for further chunks using
 * the returned ClientID. The joined bytes are read back with a BinaryFormatter whose
 * StringOnlyBinder rejects every type lookup, and the resulting string is parsed into an
 * XmlDataDocument. BeginProcessing and EndProcessing wrap the whole run in one trace activity.
 */
using System;
using System.Management.Automation; // PowerShell namespace
using System.IO;
using System.ServiceModel;
using System.Xml;
using System.Collections.Generic;

using Obrotro.WorkflowStudio.Cmdlets.Properties;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;


namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// <para type="synopsis">This cmdlet gets the dataset from the workflow runtime.</para>
    /// <para type="description">The cmdlet gets the dataset from the workflow runtime.</para>
    /// <para type="link">get-dataset</para>
    /// </summary>
    /// <seealso cref="Get-WorkflowRuntime">Get-WorkflowRuntime</seealso>
    /// <seealso cref="Add-WFSRoleAssignment">Add-WFSRoleAssignment</seealso>
    /// <seealso cref="Remove-WFSRoleAssignment">Remove-WFSRoleAssignment</seealso>
    [Cmdlet(VerbsCommon.Get, "Dataset")]
    public class GetDatasetCommand : Cmdlet, IDisposable
    {
        /// <summary>
        /// Runtimes come from the pipeline or the first positional argument, and ProcessRecord
        /// visits them in array order.
        /// </summary>
        private GALRETIAWorkflowRuntime[] workflowRT;
        /// <summary>
        /// Backs the Configuration switch, whose value is copied into each GetDatasetRequest.
        /// </summary>
        private bool config;

        /// <summary>
        /// <para type="description">Specifies the Workflow Runtimes from which
        /// a list of hosted workflows is to be acquired. This is usually provided
        /// as input to this cmdlet from the start-workflowruntime cmdlet.</para>
        /// </summary>
        [Parameter(Position = 0,
            Mandatory = true,
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true),
         Alias("wfrt")]
        [ValidateNotNullOrEmpty()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime
        {
            get { return workflowRT; }
            set { workflowRT = value; }
        }

        /// <summary>
        /// When -Configuration or its alias -config is given, each request is sent with
        /// Configuration set to true; when it is left out, false is sent.
        /// </summary>
        [Alias("config")]
        [Parameter]
        public SwitchParameter Configuration
        {
            get { return config; }
            set { config = value; }
        }


        /// <summary>
        /// Starts the trace activity under this cmdlet's tag, and EndProcessing stops the same tag,
        /// so the two must stay matched.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, (int)CmdletTraceTags.TAG_STARTCMDLETGETDATASET);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, (int)CmdletTraceTags.TAG_STARTCMDLETGETDATASET);
            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // The property is null only when no runtime was bound. The error is non-terminating
            // and the method returns before any channel is built.
            if (WorkflowRuntime == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(),
                    Resources.ERR_PARAM_NORUNTIME_GETDATASET, ErrorCategory.InvalidArgument,
                    null));
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            // GetWorkflowServiceChannel fills this in for each runtime, and the value goes into
            // both the first request and the follow-up requests as the client's message size
            // limit.
            long maxMessageSize = 0;
            WCFChannelGenerator ClntsideChannelBldr = new WCFChannelGenerator();
            foreach (GALRETIAWorkflowRuntime wfRT in WorkflowRuntime)
            {
                IWCFWorkflowService WorkFlowServiceClientProxy = null;
                WorkFlowServiceClientProxy = ClntsideChannelBldr.GetWorkflowServiceChannel(
                         wfRT.ServerName, wfRT.ServiceName, out maxMessageSize);
                // A null channel skips this runtime without writing an error.
                if (WorkFlowServiceClientProxy != null)
                {
                    GetDatasetRequest request = new GetDatasetRequest();
                    request.Configuration = (bool)this.Configuration;
                    request.MaxClientMessageSize = maxMessageSize;
                    GetDatasetResponse response = WorkFlowServiceClientProxy.GetDataset(request);
                    // A null response or an empty first chunk writes nothing for this runtime, but
                    // the channel is still closed below.
                    if (response != null && response.DatasetBytes != null && response.DatasetBytes.Length > 0)
                    {
                        List<byte> serializedData = new List<byte>(response.DatasetBytes);
                        if (response.MoreBytes)
                        {
                            // The ClientID from the first response ties the follow-up calls to
                            // this transfer, and the same request object is sent on every call.
                            GetNextDatasetRequest nextRequest = new GetNextDatasetRequest(response.ClientID);
                            nextRequest.ClientID = response.ClientID;
                            nextRequest.MaxClientMessageSize = maxMessageSize;
                            // Loops until a response is null or has MoreBytes false; a response
                            // with null bytes adds nothing but does not end the loop on its own.
                            // For example, chunks of 64, 64 and 10 bytes give a 138-byte buffer.
                            while (response != null && response.MoreBytes == true)
                            {
                                response = WorkFlowServiceClientProxy.GetMoreOfDataset(nextRequest);
                                if (response != null && response.DatasetBytes != null)
                                {
                                    serializedData.AddRange(response.DatasetBytes);
                                }
                            }
                        }
                        // The whole buffer is deserialized in one step, so every chunk must be
                        // collected before this point.
                        MemoryStream deserializationStream = new MemoryStream(serializedData.ToArray());
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        formatter.Binder = new StringOnlyBinder();
                        // The cast expects the payload to be a single string holding the dataset's
                        // XML.
                        string datasetXMLString = (string)formatter.Deserialize(deserializationStream);

                        XmlDataDocument datasetXml = new XmlDataDocument();
                        // With no resolver set, LoadXml does not fetch external resources such as
                        // DTDs that the text refers to.
                        datasetXml.XmlResolver = null;
                        datasetXml.LoadXml(datasetXMLString);
                        // Passing false writes the document as one object rather than enumerating
                        // its nodes.
                        WriteObject(datasetXml, false);
                    }
                    ((ICommunicationObject)WorkFlowServiceClientProxy).Close();
                }
            }
            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        /// <summary>
        /// Refuses every type other than the plain string the runtime sends.
        /// </summary>
        private sealed class StringOnlyBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Throws a SerializationException carrying the type name for every type the formatter
            /// asks it to resolve, so only a payload that needs no type lookup can be deserialized.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                throw new System.Runtime.Serialization.SerializationException(typeName);
            }
        }

        /// <summary>
        /// Helper method for tracing and logging. Currently no implementation.
        /// </summary>
        /// <param name="TaskName">Task name</param>
        /// <param name="RunResult">Run result code</param>
        /// <param name="LastError">Last error message</param>
        /// <param name="Notes">Additional notes</param>
        private void LogProgress(string TaskName,
                                int RunResult,
                            string LastError,
                            string Notes)
        {

        }

        #region IDisposable Members

        /// <summary>
        /// Nothing is held between calls; each channel opened in ProcessRecord is closed there.
        /// </summary>
        public void Dispose()
        {

        }

        #endregion
    }
}
