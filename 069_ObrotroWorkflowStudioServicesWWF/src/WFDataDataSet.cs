/*
 * Builds two typed ADO.NET data sets by hand: each table class adds its columns in its constructor
 * and overrides NewRowFromBuilder and GetRowType, so every row made by NewRow, Rows.Add or ReadXml
 * is of the table's row class. The Add helpers take parent rows, copy their key values into the
 * child's foreign-key columns and pass all values in column order. WFDataDataSet links its tables
 * by DataRelations built without constraints, so navigation between rows works without any check
 * on keys; ControllingRuntimeDataDataSet declares no relations at all.
 */
namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.Data;

    /// <summary>
    /// Typed data set of the runtime data store (RuntimeDataStorageService): accounts, workflow
    /// names, their deployments, schedules, deployment history and job instances. The same
    /// tables are filled from the store's XML file or from its SQL database. A workflow name and
    /// its deployment share one DeployedWorkflow_ID; accounts are numbered by the table.
    /// </summary>
    public class WFDataDataSet : DataSet
    {
        public WFDataDataSet()
        {
            // Also the root element name when the set is written to or read from XML, so a stored
            // file must use the same name.
            this.DataSetName = "WFDataDataSet";
            this.Account = new AccountDataTable();
            this.WorkflowName = new WorkflowNameDataTable();
            this.DeployedWorkflow = new DeployedWorkflowDataTable();
            this.WorkflowSchedule = new WorkflowScheduleDataTable();
            this.DeploymentHistory = new DeploymentHistoryDataTable();
            this.JobInstances = new JobInstancesDataTable();
            // All tables must be in Tables before the relations are made, since a DataRelation can
            // join only columns of tables in the same data set.
            this.Tables.Add(this.Account);
            this.Tables.Add(this.WorkflowName);
            this.Tables.Add(this.DeployedWorkflow);
            this.Tables.Add(this.WorkflowSchedule);
            this.Tables.Add(this.DeploymentHistory);
            this.Tables.Add(this.JobInstances);

            // Relations only join the rows: the store keeps rows whose parent is gone (history of
            // revoked workflows), so no constraint is made.
            Relate("WorkflowName_DeployedWorkflow", this.WorkflowName.Columns["DeployedWorkflow_ID"], this.DeployedWorkflow.Columns["DeployedWorkflow_ID"]);
            // WorkflowName is parent of schedules and history through the same
            // DeployedWorkflow_ID, and DeployedWorkflow is a second parent of schedules on that
            // key, so one schedule row can be reached from either table.
            Relate("WorkflowName_WorkflowSchedule", this.WorkflowName.Columns["DeployedWorkflow_ID"], this.WorkflowSchedule.Columns["DeployedWorkflow_ID"]);
            Relate("WorkflowName_DeploymentHistory", this.WorkflowName.Columns["DeployedWorkflow_ID"], this.DeploymentHistory.Columns["DeployedWorkflow_ID"]);
            Relate("DeployedWorkflow_WorkflowSchedule", this.DeployedWorkflow.Columns["DeployedWorkflow_ID"], this.WorkflowSchedule.Columns["DeployedWorkflow_ID"]);
            // The account relations join an int key to int columns; a DataRelation needs equal
            // column types, so changing either side's type breaks the constructor.
            Relate("Account_DeployedWorkflow", this.Account.Columns["Account_ID"], this.DeployedWorkflow.Columns["Deployed_By"]);
            Relate("Account_WorkflowSchedule", this.Account.Columns["Account_ID"], this.WorkflowSchedule.Columns["Scheduled_By"]);
            Relate("Account_DeploymentHistory", this.Account.Columns["Account_ID"], this.DeploymentHistory.Columns["Performed_By"]);
        }

        public AccountDataTable Account { get; private set; }
        public WorkflowNameDataTable WorkflowName { get; private set; }
        public DeployedWorkflowDataTable DeployedWorkflow { get; private set; }
        public WorkflowScheduleDataTable WorkflowSchedule { get; private set; }
        public DeploymentHistoryDataTable DeploymentHistory { get; private set; }
        public JobInstancesDataTable JobInstances { get; private set; }

        /// <summary>
        /// createConstraints false adds neither a unique constraint on the parent column nor a
        /// foreign-key one on the child, so duplicate parent keys are allowed and GetChildRows
        /// simply returns every child whose value matches.
        /// </summary>
        private void Relate(string name, DataColumn parent, DataColumn child)
        {
            this.Relations.Add(new DataRelation(name, parent, child, false));
        }

        /// <summary>
        /// Takes alternating column names and types, for example ("A", typeof(int), "B",
        /// typeof(string)) adds two columns; an odd count fails with IndexOutOfRangeException and a
        /// misplaced item with InvalidCastException.
        /// </summary>
        private static void AddColumns(DataTable table, params object[] namesAndTypes)
        {
            for (int i = 0; i < namesAndTypes.Length; i += 2)
            {
                table.Columns.Add((string)namesAndTypes[i], (Type)namesAndTypes[i + 1]);
            }
        }

        public class AccountDataTable : DataTable
        {
            public AccountDataTable() : base("Account")
            {
                // New rows number 1, 2, 3 and on; the primary key makes Account_ID unique and
                // non-null and lets Rows.Find look an account up by it.
                DataColumn id = this.Columns.Add("Account_ID", typeof(int));
                id.AutoIncrement = true;
                id.AutoIncrementSeed = 1;
                this.PrimaryKey = new DataColumn[] { id };
                AddColumns(this, "AccountName", typeof(string), "AccountSID", typeof(string));
            }

            /// <summary>
            /// The cast holds because NewRow goes through NewRowFromBuilder below.
            /// </summary>
            public AccountRow NewAccountRow() { return (AccountRow)this.NewRow(); }
            public void AddAccountRow(AccountRow row) { this.Rows.Add(row); }
            /// <summary>
            /// DataTable calls this for every row it creates, including rows loaded from XML, so
            /// all rows here are AccountRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AccountRow(builder); }
            protected override Type GetRowType() { return typeof(AccountRow); }
        }

        public class AccountRow : DataRow
        {
            internal AccountRow(DataRowBuilder rb) : base(rb) { }
        }

        public class WorkflowNameDataTable : DataTable
        {
            public WorkflowNameDataTable() : base("WorkflowName")
            {
                // No primary key, so several rows may share a DeployedWorkflow_ID and nothing
                // rejects a duplicate.
                AddColumns(this, "DeployedWorkflow_ID", typeof(Guid), "WorkflowStrongName", typeof(string), "WorkflowName", typeof(string));
            }

            public WorkflowNameRow NewWorkflowNameRow() { return (WorkflowNameRow)this.NewRow(); }
            public void AddWorkflowNameRow(WorkflowNameRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WorkflowNameRow(builder); }
            protected override Type GetRowType() { return typeof(WorkflowNameRow); }
        }

        public class WorkflowNameRow : DataRow
        {
            internal WorkflowNameRow(DataRowBuilder rb) : base(rb) { }
        }

        public class DeployedWorkflowDataTable : DataTable
        {
            public DeployedWorkflowDataTable() : base("DeployedWorkflow")
            {
                // Deployed_By holds an Account_ID value, matching that column's int type.
                AddColumns(this, "DeployedWorkflow_ID", typeof(Guid), "Deployed_On", typeof(DateTime), "Deployed_By", typeof(int),
                    "WorkflowPath", typeof(string), "RulesPath", typeof(string), "XAMLPath", typeof(string), "AlreadyLocal", typeof(bool));
            }

            public DeployedWorkflowRow AddDeployedWorkflowRow(WorkflowNameRow parentWorkflowNameRow, DateTime deployedOn, AccountRow parentAccountRow,
                string workflowPath, string rulesPath, string xamlPath, bool alreadyLocal)
            {
                // Rows.Add with values assigns them by position, so this argument order must
                // follow the column order above; a null parent row throws NullReferenceException.
                return (DeployedWorkflowRow)this.Rows.Add(parentWorkflowNameRow["DeployedWorkflow_ID"], deployedOn, parentAccountRow["Account_ID"],
                    workflowPath, rulesPath, xamlPath, alreadyLocal);
            }

            public void AddDeployedWorkflowRow(DeployedWorkflowRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeployedWorkflowRow(builder); }
            protected override Type GetRowType() { return typeof(DeployedWorkflowRow); }
        }

        public class DeployedWorkflowRow : DataRow
        {
            internal DeployedWorkflowRow(DataRowBuilder rb) : base(rb) { }
        }

        public class WorkflowScheduleDataTable : DataTable
        {
            public WorkflowScheduleDataTable() : base("WorkflowSchedule")
            {
                AddColumns(this, "DeployedWorkflow_ID", typeof(Guid), "Scheduled_On", typeof(DateTime), "Scheduled_By", typeof(int),
                    "Parameters", typeof(byte[]), "Parent_Job_ID", typeof(Guid), "Job_ID", typeof(Guid), "Scheduled", typeof(bool), "Disabled", typeof(bool));
            }

            public WorkflowScheduleRow AddWorkflowScheduleRow(DeployedWorkflowRow parentDeployedWorkflowRow, DateTime scheduledOn, AccountRow parentAccountRow,
                byte[] parameters, Guid parentJobId, Guid jobId, bool scheduled, bool disabled)
            {
                // A null parameters array is stored as DBNull, the column's empty value; the Guid
                // and bool arguments cannot be null and are stored as given.
                return (WorkflowScheduleRow)this.Rows.Add(parentDeployedWorkflowRow["DeployedWorkflow_ID"], scheduledOn, parentAccountRow["Account_ID"],
                    (object)parameters ?? DBNull.Value, parentJobId, jobId, scheduled, disabled);
            }

            /// <summary>
            /// Rows.Remove deletes and accepts at once, so the row leaves the table without a
            /// Deleted state for a later update to see.
            /// </summary>
            public void RemoveWorkflowScheduleRow(WorkflowScheduleRow row) { this.Rows.Remove(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WorkflowScheduleRow(builder); }
            protected override Type GetRowType() { return typeof(WorkflowScheduleRow); }
        }

        public class WorkflowScheduleRow : DataRow
        {
            internal WorkflowScheduleRow(DataRowBuilder rb) : base(rb) { }
        }

        public class DeploymentHistoryDataTable : DataTable
        {
            public DeploymentHistoryDataTable() : base("DeploymentHistory")
            {
                // Job_ID comes first here, unlike the other tables, and AddDeploymentHistoryRow
                // follows that order; each action flag gets its own bool column.
                AddColumns(this, "Job_ID", typeof(Guid), "DeployedWorkflow_ID", typeof(Guid), "Performed_On", typeof(DateTime), "Performed_By", typeof(int),
                    "Deploy", typeof(bool), "Revoke", typeof(bool), "Schedule", typeof(bool), "Unschedule", typeof(bool), "Enable", typeof(bool), "Disable", typeof(bool));
            }

            public DeploymentHistoryRow AddDeploymentHistoryRow(Guid jobId, WorkflowNameRow parentWorkflowNameRow, DateTime performedOn, AccountRow parentAccountRow,
                bool deploy, bool revoke, bool schedule, bool unschedule, bool enable, bool disable)
            {
                // The workflow key is taken from a WorkflowName row, matching the
                // WorkflowName_DeploymentHistory relation rather than DeployedWorkflow.
                return (DeploymentHistoryRow)this.Rows.Add(jobId, parentWorkflowNameRow["DeployedWorkflow_ID"], performedOn, parentAccountRow["Account_ID"],
                    deploy, revoke, schedule, unschedule, enable, disable);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeploymentHistoryRow(builder); }
            protected override Type GetRowType() { return typeof(DeploymentHistoryRow); }
        }

        public class DeploymentHistoryRow : DataRow
        {
            internal DeploymentHistoryRow(DataRowBuilder rb) : base(rb) { }
        }

        public class JobInstancesDataTable : DataTable
        {
            public JobInstancesDataTable() : base("JobInstances")
            {
                // No relation touches this table; its Job_ID is matched to schedule Job_ID values
                // only by comparing them.
                AddColumns(this, "Job_ID", typeof(Guid), "WorkflowInstance", typeof(Guid), "ParentInstance", typeof(Guid));
            }

            public JobInstancesRow AddJobInstancesRow(Guid jobId, Guid workflowInstance, Guid parentInstance)
            {
                // Values go in column order: job, workflow instance, parent instance.
                return (JobInstancesRow)this.Rows.Add(jobId, workflowInstance, parentInstance);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new JobInstancesRow(builder); }
            protected override Type GetRowType() { return typeof(JobInstancesRow); }
        }

        public class JobInstancesRow : DataRow
        {
            internal JobInstancesRow(DataRowBuilder rb) : base(rb) { }
        }
    }

    /// <summary>
    /// Typed data set of the runtime configuration store (RuntimeDataStorageService): the
    /// runtimes of this machine and the certificates of each runtime, joined by RuntimeID.
    /// </summary>
    public class ControllingRuntimeDataDataSet : DataSet
    {
        /// <summary>
        /// No relation, key or constraint is declared, so RuntimeID values are neither checked for
        /// uniqueness nor for a matching runtime.
        /// </summary>
        public ControllingRuntimeDataDataSet()
        {
            this.DataSetName = "ControllingRuntimeDataDataSet";
            this.RuntimeName = new RuntimeNameDataTable();
            this.RuntimeCertificate = new RuntimeCertificateDataTable();
            this.Tables.Add(this.RuntimeName);
            this.Tables.Add(this.RuntimeCertificate);
        }

        public RuntimeNameDataTable RuntimeName { get; private set; }
        public RuntimeCertificateDataTable RuntimeCertificate { get; private set; }

        public class RuntimeNameDataTable : DataTable
        {
            public RuntimeNameDataTable() : base("RuntimeName")
            {
                this.Columns.Add("RuntimeID", typeof(Guid));
                this.Columns.Add("RuntimeMachineName", typeof(string));
                this.Columns.Add("RuntimeServiceName", typeof(string));
                this.Columns.Add("RuntimeUserName", typeof(string));
                this.Columns.Add("RuntimeIndex", typeof(int));
                this.Columns.Add("RuntimeFlags", typeof(int));
            }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row a RuntimeNameRow.
            /// </summary>
            public RuntimeNameRow NewRuntimeNameRow() { return (RuntimeNameRow)this.NewRow(); }
            public void AddRuntimeNameRow(RuntimeNameRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Removing a runtime leaves its certificate rows in place; nothing cascades.
            /// </summary>
            public void RemoveRuntimeNameRow(RuntimeNameRow row) { this.Rows.Remove(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RuntimeNameRow(builder); }
            protected override Type GetRowType() { return typeof(RuntimeNameRow); }
        }

        public class RuntimeNameRow : DataRow
        {
            internal RuntimeNameRow(DataRowBuilder rb) : base(rb) { }
        }

        public class RuntimeCertificateDataTable : DataTable
        {
            public RuntimeCertificateDataTable() : base("RuntimeCertificate")
            {
                this.Columns.Add("RuntimeID", typeof(Guid));
                this.Columns.Add("CertificateThumbprint", typeof(string));
                // Nothing here limits IsDefault to one certificate per runtime.
                this.Columns.Add("IsDefault", typeof(bool));
            }

            public RuntimeCertificateRow NewRuntimeCertificateRow() { return (RuntimeCertificateRow)this.NewRow(); }
            public void AddRuntimeCertificateRow(RuntimeCertificateRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Like the other Remove helpers, the row is deleted and accepted in one step.
            /// </summary>
            public void RemoveRuntimeCertificateRow(RuntimeCertificateRow row) { this.Rows.Remove(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RuntimeCertificateRow(builder); }
            protected override Type GetRowType() { return typeof(RuntimeCertificateRow); }
        }

        public class RuntimeCertificateRow : DataRow
        {
            internal RuntimeCertificateRow(DataRowBuilder rb) : base(rb) { }
        }
    }
}
