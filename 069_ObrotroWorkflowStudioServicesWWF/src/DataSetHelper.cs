/*
 * Holds the names of the tables, relations and columns of a workflow deployment and scheduling
 * data set. It also holds SQL queries that each load one whole table, and composite format strings
 * for row filters. Every member is a compile-time constant, so there is no state and no call order
 * to keep. Callers fill the filter placeholders, for example with string.Format, before use. The
 * runtime, controller and certificate names form a second group after the deployment names.
 */
namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    internal static class DataSetHelper
    {
        /// <summary>
        /// Table names; each has a matching SELECT * query further down, so renaming a table means
        /// changing both strings.
        /// </summary>
        public const string DEPLOYEDWORKFLOW_TABLENAME = "DeployedWorkflow";

        public const string ACCOUNT_TABLENAME = "Account";

        public const string WORKFLOWSCHEDULE_TABLENAME = "WorkflowSchedule";

        public const string JOBINSTANCES_TABLENAME = "JobInstances";

        public const string WORKFLOWNAME_TABLENAME = "WorkflowName";

        public const string DEPLOYMENTHISTORY_TABLENAME = "DeploymentHistory";

        /// <summary>
        /// Relation names join two table names with an underscore; Account and WorkflowName each
        /// take part in three of them.
        /// </summary>
        public const string RELNAME_ACCOUNT_DW = "Account_DeployedWorkflow";

        public const string RELNAME_ACCOUNT_DH = "Account_DeploymentHistory";

        public const string RELNAME_ACCOUNT_WS = "Account_WorkflowSchedule";

        public const string RELNAME_DW_WS = "DeployedWorkflow_WorkflowSchedule";

        public const string RELNAME_WN_WS = "WorkflowName_WorkflowSchedule";

        public const string RELNAME_WN_DH = "WorkflowName_DeploymentHistory";

        public const string RELNAME_WN_DW = "WorkflowName_DeployedWorkflow";

        public const string A_ACCOUNTID_COLUMNNAME = "Account_ID";

        public const string A_ACCOUNTNAME_COLUMNNAME = "AccountName";

        public const string A_ACCOUNTSID_COLUMNNAME = "AccountSID";

        public const string DW_DEPLOYEDON_COLUMNNAME = "Deployed_On";

        public const string DW_DEPLOYEDBY_COLUMNNAME = "Deployed_By";

        public const string DW_SCHEDULED_COLUMNNAME = "Scheduled";

        public const string DW_WORKFLOWPATH_COLUMNNAME = "WorkflowPath";

        public const string DW_RULESPATH_COLUMNNAME = "RulesPath";

        public const string DW_XAMLPATH_COLUMNNAME = "XAMLPath";

        public const string DW_ALREADYLOCAL_COLUMNNAME = "AlreadyLocal";

        /// <summary>
        /// These two column names carry no table prefix; the filters below use DeployedWorkflow_ID
        /// both alone and together with Unschedule.
        /// </summary>
        public const string DEPLOYEDWORKFLOWID_COLUMNNAME = "DeployedWorkflow_ID";

        public const string WN_WORKFLOWNAME_COLUMNNAME = "WorkflowName";

        public const string WN_WORKFLOWSN_COLUMNNAME = "WorkflowStrongName";

        public const string DH_PERFORMEDON_COLUMNNAME = "Performed_On";

        public const string DH_PERFORMEDBY_COLUMNNAME = "Performed_By";

        public const string DH_DEPLOY_COLUMNNAME = "Deploy";

        public const string DH_REVOKE_COLUMNNAME = "Revoke";

        public const string DH_SCHEDULE_COLUMNNAME = "Schedule";

        public const string DH_UNSCHEDULE_COLUMNNAME = "Unschedule";

        public const string DH_ENABLE_COLUMNNAME = "Enable";

        public const string DH_DISABLE_COLUMNNAME = "Disable";

        public const string WS_SCHEDULEDON_COLUMNNAME = "Scheduled_On";

        public const string WS_SCHEDULEDBY_COLUMNNAME = "Scheduled_By";

        public const string WS_PARENTJOBID_COLUMNNAME = "Parent_Job_ID";

        public const string JOBID_COLUMNNAME = "Job_ID";

        /// <summary>
        /// Same text as DW_SCHEDULED_COLUMNNAME, so the two constants compare equal while naming a
        /// Scheduled column in different tables.
        /// </summary>
        public const string WS_SCHEDULED_COLUMNNAME = "Scheduled";

        public const string WS_DISABLED_COLUMNNAME = "Disabled";

        public const string WS_PARAMETERS_COLUMNNAME = "Parameters";

        public const string JI_WORKFLOWINSTANCE_COLUMNNAME = "WorkflowInstance";

        public const string JI_PARENTINST_COLUMNNAME = "ParentInstance";

        /// <summary>
        /// Each query has no WHERE clause, so it returns every row and every column of one table.
        /// </summary>
        public const string SELECT_DEPLOYEDWORKFLOW_TABLE = "SELECT * FROM DeployedWorkflow";

        public const string SELECT_ACCOUNT_TABLE = "SELECT * FROM Account";

        public const string SELECT_WORKFLOWSCHEDULE_TABLE = "SELECT * FROM WorkflowSchedule";

        public const string SELECT_WORKFLOWNAME_TABLE = "SELECT * FROM WorkflowName";

        public const string SELECT_DEPLOYMENTHISTORY_TABLE = "SELECT * FROM DeploymentHistory";

        public const string SELECT_JOBINSTANCES_TABLE = "SELECT * FROM JobInstances";

        /// <summary>
        /// Filter formats with placeholders: a quoted placeholder takes text, so
        /// string.Format(ACCOUNTNAME_ROW_SELECT, "Ops") gives AccountName = 'Ops'. Values are
        /// inserted verbatim, with no escaping done here.
        /// </summary>
        public const string ACCOUNTNAME_ROW_SELECT = "AccountName = '{0}'";

        /// <summary>
        /// Unlike the other filters, this placeholder is unquoted, so the value is compared as a
        /// number: 42 gives Account_ID = 42.
        /// </summary>
        public const string ACCOUNTID_ROW_SELECT = "Account_ID = {0}";

        public const string WORKFLOWSN_ROW_SELECT = "WorkflowStrongName = '{0}'";

        public const string WORKFLOWNAME_ROW_SELECT = "WorkflowName = '{0}'";

        public const string WORKFLOWPATH_ROW_SELECT = "WorkflowPath = '{0}'";

        public const string WORKFLOWSN_AND_NAME_ROW_SELECT = "WorkflowStrongName = '{0}' AND WorkflowName = '{1}'";

        public const string WORKFLOWID_ROW_SELECT = "DeployedWorkflow_ID = '{0}'";

        public const string JOBID_ROW_SELECT = "Job_ID = '{0}'";

        public const string PARENTJOBID_ROW_SELECT = "Parent_Job_ID = '{0}'";

        public const string WORKFLOWINSTANCE_SELECT = "WorkflowInstance = '{0}'";

        /// <summary>
        /// The leading space and OR let this be appended after WORKFLOWID_ROW_SELECT: IDs 3 and 7
        /// build DeployedWorkflow_ID = '3' OR DeployedWorkflow_ID = '7'.
        /// </summary>
        public const string OR_WORKFLOWID_SELECT = " OR DeployedWorkflow_ID = '{0}'";

        /// <summary>
        /// Both conditions must hold, so only rows of that workflow whose Unschedule flag is true
        /// match; DELETED_ROW_SELECT drops the ID test.
        /// </summary>
        public const string WORKFLOWID_AND_DELETED_ROW_SELECT = "DeployedWorkflow_ID = '{0}' AND Unschedule = true";

        public const string DELETED_ROW_SELECT = "Unschedule = true";

        /// <summary>
        /// This is a path expression, not a row filter. {0} has no quotes around it, so any quoting
        /// the comparison needs must be part of the substituted value.
        /// </summary>
        public const string ACCOUNT_WITH_NAME_SEARCH_PATH_FORMAT = "//Account[AccountName = {0}]";
        /// <summary>
        /// Runtime tables: RuntimeName rows, ControllingRuntime rows pairing ControllerID with
        /// ControlledID, and certificate rows per runtime.
        /// </summary>
        public const string RUNTIMENAME_TABLENAME = "RuntimeName";
        public const string CONTROLLINGRUNTIME_TABLENAME = "ControllingRuntime";
        public const string RUNTIMECERTIFICATE_TABLENAME = "RuntimeCertificate";
        /// <summary>
        /// Two relations tie RuntimeName to ControllingRuntime, and their names differ only by the
        /// trailing 1.
        /// </summary>
        public const string RELNAME_RUNTIME_CONTROLLED = "FK_RuntimeName_ControllingRuntime1";
        public const string RELNAME_RUNTIME_CONTROLLER = "FK_RuntimeName_ControllingRuntime";

        public const string RN_RUNTIMEID_COLUMNNAME = "RuntimeID";
        public const string RN_RUNTIMEMACHINENAME_COLUMNNAME = "RuntimeMachineName";
        public const string RN_RUNTIMESERVICENAME_COLUMNNAME = "RuntimeServiceName";
        public const string RN_RUNTIMEUSERNAME_COLUMNNAME = "RuntimeUserName";
        public const string RN_RUNTIMEINDEX_COLUMNNAME = "RuntimeIndex";
        public const string RN_RUNTIMEFLAGS_COLUMNNAME = "RuntimeFlags";

        public const string CTRL_CONTROLLERID_COLUMNNAME = "ControllerID";
        public const string CTRL_CONTROLLEDID_COLUMNNAME = "ControlledID";

        /// <summary>
        /// Same text as RN_RUNTIMEID_COLUMNNAME, so certificate rows and runtime rows share the
        /// RuntimeID column name.
        /// </summary>
        public const string RTCERT_RUNTIMEID_COLUMNNAME = "RuntimeID";
        public const string RTCERT_CERTIFICATETHUMBPRINT_COLUMNNAME = "CertificateThumbprint";
        public const string RTCERT_ISDEFAULT_COLUMNNAME = "IsDefault";

        public const string SELECT_RUNTIMES = "SELECT * FROM RuntimeName";
        public const string SELECT_CERTIFICATES = "SELECT * FROM RuntimeCertificate";

        public const string LOCAL_RUNTIME_SELECT = "RuntimeMachineName = '{0}'";

        /// <summary>
        /// RuntimeIndex is quoted here as text: machine Host01 with index 2 gives
        /// RuntimeMachineName = 'Host01' AND RuntimeIndex = '2'.
        /// </summary>
        public const string LOCAL_RUNTIME_MACHINE_INDEX_SELECT = "RuntimeMachineName = '{0}' AND RuntimeIndex = '{1}'";

        public const string RUNTIME_MACHINE_SERVICE_SELECT = "RuntimeMachineName = '{0}' AND RuntimeServiceName = '{1}'";

        public const string CONTROLLED_RUNTIME_SELECT = "ControlledID = '{0}'";

        /// <summary>
        /// Needs two arguments in order, the runtime ID and then the thumbprint; it matches only
        /// rows where both agree.
        /// </summary>
        public const string RUNTIME_THUMBPRINT_SELECT = "RuntimeID = '{0}' AND CertificateThumbprint = '{1}'";

        public const string RUNTIME_ID_SELECT = "RuntimeID = '{0}'";

        /// <summary>
        /// Takes no placeholder and matches every certificate row whose IsDefault flag is true,
        /// which may be none or several.
        /// </summary>
        public const string SELECT_DEFAULT_CERTIFICATE = "IsDefault = true";
    }
}
