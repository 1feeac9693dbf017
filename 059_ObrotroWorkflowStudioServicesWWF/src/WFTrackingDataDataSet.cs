/*
 * Keeps the tracking store's catalog of types, workflows and activities, and its list of workflow
 * instances, in memory as four typed tables registered in one data set. The constructor builds
 * each table, which lays out its own columns, and the properties return those instances. Only Type
 * and WorkflowInstance get a key from AutoId; Workflow and Activity have none, so duplicate rows
 * are accepted. Columns that carry another table's id, such as WorkflowTypeId, are plain ints with
 * no relation behind them, so the code filling the rows keeps them in step.
 */
namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.Data;

    /// <summary>
    /// Typed data set behind the XML tracking store's main file (XMLTrackingHelper): the types, the
    /// workflows and their activities, and one row per tracked workflow instance. Ids are
    /// numbered by the tables themselves, so a row's id is known once it is added.
    /// </summary>
    public class WFTrackingDataDataSet : DataSet
    {
        /// <summary>
        /// Assigned only in the constructor, so the properties always return the tables registered
        /// in Tables.
        /// </summary>
        private TypeDataTable tableType;
        private WorkflowDataTable tableWorkflow;
        private ActivityDataTable tableActivity;
        private WorkflowInstanceDataTable tableWorkflowInstance;

        public WFTrackingDataDataSet()
        {
            // DataSetName and each table's name are the XML element names when the set is written
            // or read, so renaming one stops files already written from matching.
            this.DataSetName = "WFTrackingDataDataSet";
            this.tableType = new TypeDataTable();
            this.tableWorkflow = new WorkflowDataTable();
            this.tableActivity = new ActivityDataTable();
            this.tableWorkflowInstance = new WorkflowInstanceDataTable();
            this.Tables.Add(this.tableType);
            this.Tables.Add(this.tableWorkflow);
            this.Tables.Add(this.tableActivity);
            this.Tables.Add(this.tableWorkflowInstance);
        }

        public TypeDataTable Type { get { return this.tableType; } }
        public WorkflowDataTable Workflow { get { return this.tableWorkflow; } }
        public ActivityDataTable Activity { get { return this.tableActivity; } }
        public WorkflowInstanceDataTable WorkflowInstance { get { return this.tableWorkflowInstance; } }

        /// <summary>
        /// Keys the same way as WFActivityDetailDataSet's helper, but the column type is passed in:
        /// TypeId is an int, WorkflowInstanceInternalId a long. Seed 1 and step 1 number an empty
        /// table's rows 1, 2, 3. As the only primary key, the column refuses DBNull, and a repeated
        /// id makes Rows.Add throw a ConstraintException.
        /// </summary>
        private static DataColumn AutoId(DataTable table, string name, System.Type type)
        {
            DataColumn column = table.Columns.Add(name, type);
            column.AutoIncrement = true;
            column.AutoIncrementSeed = 1;
            column.AutoIncrementStep = 1;
            table.PrimaryKey = new DataColumn[] { column };
            return column;
        }

        /// <summary>
        /// One row per type, numbered by TypeId. TypeFullName and AssemblyFullName have no key or
        /// unique constraint, so the same type added twice gets two ids unless the caller looks it
        /// up first.
        /// </summary>
        public class TypeDataTable : DataTable
        {
            public TypeDataTable() : base("Type")
            {
                this.TypeIdColumn = AutoId(this, "TypeId", typeof(int));
                this.TypeFullNameColumn = this.Columns.Add("TypeFullName", typeof(string));
                this.AssemblyFullNameColumn = this.Columns.Add("AssemblyFullName", typeof(string));
                this.IsInstanceTypeColumn = this.Columns.Add("IsInstanceType", typeof(bool));
                this.LastInsertDateTimeColumn = this.Columns.Add("LastInsertDateTime", typeof(DateTime));
            }

            public DataColumn TypeIdColumn { get; private set; }
            public DataColumn TypeFullNameColumn { get; private set; }
            public DataColumn AssemblyFullNameColumn { get; private set; }
            public DataColumn IsInstanceTypeColumn { get; private set; }
            public DataColumn LastInsertDateTimeColumn { get; private set; }

            /// <summary>
            /// NewRow builds the row through NewRowFromBuilder, so the cast always holds; the row
            /// stays detached until AddTypeRow adds it to Rows.
            /// </summary>
            public TypeRow NewTypeRow() { return (TypeRow)this.NewRow(); }
            public void AddTypeRow(TypeRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TypeRow(builder); }
            /// <summary>
            /// DataTable uses the returned type for the row arrays it builds, so Select, for
            /// example, yields TypeRow elements.
            /// </summary>
            protected override System.Type GetRowType() { return typeof(TypeRow); }
        }

        /// <summary>
        /// Each getter unboxes or casts its cell, so reading a column that is still DBNull throws
        /// an InvalidCastException.
        /// </summary>
        public class TypeRow : DataRow
        {
            private TypeDataTable table;
            internal TypeRow(DataRowBuilder rb) : base(rb) { this.table = (TypeDataTable)this.Table; }

            public int TypeId { get { return (int)this[this.table.TypeIdColumn]; } set { this[this.table.TypeIdColumn] = value; } }
            public string TypeFullName { get { return (string)this[this.table.TypeFullNameColumn]; } set { this[this.table.TypeFullNameColumn] = value; } }
            public string AssemblyFullName { get { return (string)this[this.table.AssemblyFullNameColumn]; } set { this[this.table.AssemblyFullNameColumn] = value; } }
            public bool IsInstanceType { get { return (bool)this[this.table.IsInstanceTypeColumn]; } set { this[this.table.IsInstanceTypeColumn] = value; } }
            public DateTime LastInsertDateTime { get { return (DateTime)this[this.table.LastInsertDateTimeColumn]; } set { this[this.table.LastInsertDateTimeColumn] = value; } }
        }

        /// <summary>
        /// No primary key and no generated column: the caller sets WorkflowTypeId, and nothing
        /// stops two rows from sharing one.
        /// </summary>
        public class WorkflowDataTable : DataTable
        {
            public WorkflowDataTable() : base("Workflow")
            {
                this.WorkflowTypeIdColumn = this.Columns.Add("WorkflowTypeId", typeof(int));
                // MaxLength stays at its default of -1, meaning unlimited, so a whole definition
                // text fits in one cell.
                this.WorkflowDefinitionColumn = this.Columns.Add("WorkflowDefinition", typeof(string));
            }

            public DataColumn WorkflowTypeIdColumn { get; private set; }
            public DataColumn WorkflowDefinitionColumn { get; private set; }

            public WorkflowRow NewWorkflowRow() { return (WorkflowRow)this.NewRow(); }
            public void AddWorkflowRow(WorkflowRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WorkflowRow(builder); }
            protected override System.Type GetRowType() { return typeof(WorkflowRow); }
        }

        public class WorkflowRow : DataRow
        {
            private WorkflowDataTable table;
            internal WorkflowRow(DataRowBuilder rb) : base(rb) { this.table = (WorkflowDataTable)this.Table; }

            public int WorkflowTypeId { get { return (int)this[this.table.WorkflowTypeIdColumn]; } set { this[this.table.WorkflowTypeIdColumn] = value; } }
            public string WorkflowDefinition { get { return (string)this[this.table.WorkflowDefinitionColumn]; } set { this[this.table.WorkflowDefinitionColumn] = value; } }
        }

        /// <summary>
        /// Lists activities of a workflow type by qualified name, with no key. A row points at its
        /// parent only through the ParentQualifiedName string, and no relation checks that the name
        /// exists.
        /// </summary>
        public class ActivityDataTable : DataTable
        {
            public ActivityDataTable() : base("Activity")
            {
                this.WorkflowTypeIdColumn = this.Columns.Add("WorkflowTypeId", typeof(int));
                this.QualifiedNameColumn = this.Columns.Add("QualifiedName", typeof(string));
                this.ActivityTypeIdColumn = this.Columns.Add("ActivityTypeId", typeof(int));
                this.ParentQualifiedNameColumn = this.Columns.Add("ParentQualifiedName", typeof(string));
            }

            public DataColumn WorkflowTypeIdColumn { get; private set; }
            public DataColumn QualifiedNameColumn { get; private set; }
            public DataColumn ActivityTypeIdColumn { get; private set; }
            public DataColumn ParentQualifiedNameColumn { get; private set; }

            public ActivityRow NewActivityRow() { return (ActivityRow)this.NewRow(); }
            public void AddActivityRow(ActivityRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ActivityRow(builder); }
            protected override System.Type GetRowType() { return typeof(ActivityRow); }
        }

        /// <summary>
        /// Only ParentQualifiedName maps DBNull to null on read; the other three getters throw on
        /// DBNull.
        /// </summary>
        public class ActivityRow : DataRow
        {
            private ActivityDataTable table;
            internal ActivityRow(DataRowBuilder rb) : base(rb) { this.table = (ActivityDataTable)this.Table; }

            public int WorkflowTypeId { get { return (int)this[this.table.WorkflowTypeIdColumn]; } set { this[this.table.WorkflowTypeIdColumn] = value; } }
            public string QualifiedName { get { return (string)this[this.table.QualifiedNameColumn]; } set { this[this.table.QualifiedNameColumn] = value; } }
            public int ActivityTypeId { get { return (int)this[this.table.ActivityTypeIdColumn]; } set { this[this.table.ActivityTypeIdColumn] = value; } }
            // A root activity has no parent: null is kept as DBNull.
            public string ParentQualifiedName { get { return this.IsNull(this.table.ParentQualifiedNameColumn) ? null : (string)this[this.table.ParentQualifiedNameColumn]; } set { this[this.table.ParentQualifiedNameColumn] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// One row per tracked instance, keyed by the long WorkflowInstanceInternalId from AutoId.
        /// WorkflowInstanceId is a Guid column with no unique constraint, so finding an instance by
        /// Guid needs a search, and a second row with the same Guid is not refused.
        /// </summary>
        public class WorkflowInstanceDataTable : DataTable
        {
            public WorkflowInstanceDataTable() : base("WorkflowInstance")
            {
                this.WorkflowInstanceInternalIdColumn = AutoId(this, "WorkflowInstanceInternalId", typeof(long));
                this.WorkflowInstanceIdColumn = this.Columns.Add("WorkflowInstanceId", typeof(Guid));
                this.ContextGuidColumn = this.Columns.Add("ContextGuid", typeof(Guid));
                // Like ContextGuid, the three Caller columns unbox to Guid on read, so a cell left
                // DBNull throws instead of yielding Guid.Empty.
                this.CallerInstanceIdColumn = this.Columns.Add("CallerInstanceId", typeof(Guid));
                this.CallerContextGuidColumn = this.Columns.Add("CallerContextGuid", typeof(Guid));
                this.CallerParentContextGuidColumn = this.Columns.Add("CallerParentContextGuid", typeof(Guid));
                this.WorkflowTypeIdColumn = this.Columns.Add("WorkflowTypeId", typeof(int));
                this.InitializedDateTimeColumn = this.Columns.Add("InitializedDateTime", typeof(DateTime));
                this.DbInitializedDateTimeColumn = this.Columns.Add("DbInitializedDateTime", typeof(DateTime));
                // A new row starts with DBNull in EndDateTime and DbEndDateTime; their getters
                // unbox, so test IsNull on these columns before reading them.
                this.EndDateTimeColumn = this.Columns.Add("EndDateTime", typeof(DateTime));
                this.DbEndDateTimeColumn = this.Columns.Add("DbEndDateTime", typeof(DateTime));
            }

            public DataColumn WorkflowInstanceInternalIdColumn { get; private set; }
            public DataColumn WorkflowInstanceIdColumn { get; private set; }
            public DataColumn ContextGuidColumn { get; private set; }
            public DataColumn CallerInstanceIdColumn { get; private set; }
            public DataColumn CallerContextGuidColumn { get; private set; }
            public DataColumn CallerParentContextGuidColumn { get; private set; }
            public DataColumn WorkflowTypeIdColumn { get; private set; }
            public DataColumn InitializedDateTimeColumn { get; private set; }
            public DataColumn DbInitializedDateTimeColumn { get; private set; }
            public DataColumn EndDateTimeColumn { get; private set; }
            public DataColumn DbEndDateTimeColumn { get; private set; }

            public WorkflowInstanceRow NewWorkflowInstanceRow() { return (WorkflowInstanceRow)this.NewRow(); }
            public void AddWorkflowInstanceRow(WorkflowInstanceRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WorkflowInstanceRow(builder); }
            protected override System.Type GetRowType() { return typeof(WorkflowInstanceRow); }
        }

        /// <summary>
        /// Every setter takes a value type, so none of them can store DBNull; clearing a cell needs
        /// the untyped indexer.
        /// </summary>
        public class WorkflowInstanceRow : DataRow
        {
            private WorkflowInstanceDataTable table;
            internal WorkflowInstanceRow(DataRowBuilder rb) : base(rb) { this.table = (WorkflowInstanceDataTable)this.Table; }

            public long WorkflowInstanceInternalId { get { return (long)this[this.table.WorkflowInstanceInternalIdColumn]; } set { this[this.table.WorkflowInstanceInternalIdColumn] = value; } }
            public Guid WorkflowInstanceId { get { return (Guid)this[this.table.WorkflowInstanceIdColumn]; } set { this[this.table.WorkflowInstanceIdColumn] = value; } }
            public Guid ContextGuid { get { return (Guid)this[this.table.ContextGuidColumn]; } set { this[this.table.ContextGuidColumn] = value; } }
            public Guid CallerInstanceId { get { return (Guid)this[this.table.CallerInstanceIdColumn]; } set { this[this.table.CallerInstanceIdColumn] = value; } }
            public Guid CallerContextGuid { get { return (Guid)this[this.table.CallerContextGuidColumn]; } set { this[this.table.CallerContextGuidColumn] = value; } }
            public Guid CallerParentContextGuid { get { return (Guid)this[this.table.CallerParentContextGuidColumn]; } set { this[this.table.CallerParentContextGuidColumn] = value; } }
            public int WorkflowTypeId { get { return (int)this[this.table.WorkflowTypeIdColumn]; } set { this[this.table.WorkflowTypeIdColumn] = value; } }
            public DateTime InitializedDateTime { get { return (DateTime)this[this.table.InitializedDateTimeColumn]; } set { this[this.table.InitializedDateTimeColumn] = value; } }
            public DateTime DbInitializedDateTime { get { return (DateTime)this[this.table.DbInitializedDateTimeColumn]; } set { this[this.table.DbInitializedDateTimeColumn] = value; } }
            public DateTime EndDateTime { get { return (DateTime)this[this.table.EndDateTimeColumn]; } set { this[this.table.EndDateTimeColumn] = value; } }
            public DateTime DbEndDateTime { get { return (DateTime)this[this.table.DbEndDateTimeColumn]; } set { this[this.table.DbEndDateTimeColumn] = value; } }
        }
    }
}
