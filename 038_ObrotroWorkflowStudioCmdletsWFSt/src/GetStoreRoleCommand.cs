/*
 * Writes the two store roles, Admin and Operator, to the pipeline without opening the data store.
 * BeginProcessing and EndProcessing wrap each run in a trace activity, and ProcessRecord traces
 * entry, success and exit around the write.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System.Collections.Generic;
    using System.Management.Automation;
    using DAL = DAL;
    using DAL;
    using Obrotro.WorkflowStudio.Helpers;
    using System.Diagnostics;

    [Cmdlet(VerbsCommon.Get, "StoreRole")]
    public class GetStoreRoleCommand : PSCmdlet
    {
        private IDALProvider datastore;

        [Parameter]
        [Alias("ds")]
        public IDALProvider DataStore
        {
            get { return this.datastore; }
            set { this.datastore = value; }
        }

        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.GetStoreRoleBegin);
            base.BeginProcessing();
        }


        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.GetStoreRoleEnd);
            base.EndProcessing();
        }
        
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            // A capacity of 2 matches the two entries, and the order here, Admin then Operator, is
            // the order of the output.
            List<RoleType> list = new List<RoleType>(2)
            {
                RoleType.Admin,
                RoleType.Operator
            };

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.GetStoreRoleSuccess, null);
            // Admin and Operator are written as two separate pipeline objects, not as one list.
            base.WriteObject(list, true);
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }

    }
}
