/*
 * Keeps tracking detail rows in memory as four typed tables whose only link is the data set they
 * are registered in. The constructor creates each table, which lays out its own columns and key,
 * and adds it to Tables. The four properties return those same instances, so rows added through
 * them belong to this data set. Columns such as WorkflowInstanceInternalId, and ActivityInstanceId
 * outside its own table, are plain values: no relation or constraint ties them to any key, so
 * whoever fills the rows keeps them consistent. Each typed row caches its table and reads and
 * writes cells through that table's column objects.
 */
namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.Data;

    /// <summary>
    /// Typed data set behind one detail file of the XML tracking store (DetailDataSet): the
    /// workflow events, activity instances, activity status events and user events of one
    /// workflow type. Ids are numbered by the tables themselves, so a row's id is known once it
    /// is added.
    /// </summary>
    public class WFActivityDetailDataSet : DataSet
    {
        /// <summary>
        /// Assigned only in the constructor, so each property always returns the table instance
        /// that sits in Tables.
        /// </summary>
        private WorkflowInstanceEventDataTable tableWorkflowInstanceEvent;
        private ActivityInstanceDataTable tableActivityInstance;
        private ActivityExecutionStatusEventDataTable tableActivityExecutionStatusEvent;
        private UserEventDataTable tableUserEvent;

        public WFActivityDetailDataSet()
        {
            // DataSetName and the names each table passes to its base constructor are the element
            // names when the data set is written or read as XML, so renaming any of them stops
            // files already written from matching.
            this.DataSetName = "WFActivityDetailDataSet";
            this.tableWorkflowInstanceEvent = new WorkflowInstanceEventDataTable();
            this.tableActivityInstance = new ActivityInstanceDataTable();
            this.tableActivityExecutionStatusEvent = new ActivityExecutionStatusEventDataTable();
            this.tableUserEvent = new UserEventDataTable();
            // The order of these Adds fixes the tables' positions in Tables, 0 to 3 as listed.
            this.Tables.Add(this.tableWorkflowInstanceEvent);
            this.Tables.Add(this.tableActivityInstance);
            this.Tables.Add(this.tableActivityExecutionStatusEvent);
            this.Tables.Add(this.tableUserEvent);
        }

        public WorkflowInstanceEventDataTable WorkflowInstanceEvent { get { return this.tableWorkflowInstanceEvent; } }
        public ActivityInstanceDataTable ActivityInstance { get { return this.tableActivityInstance; } }
        public ActivityExecutionStatusEventDataTable ActivityExecutionStatusEvent { get { return this.tableActivityExecutionStatusEvent; } }
        public UserEventDataTable UserEvent { get { return this.tableUserEvent; } }

        /// <summary>
        /// Adds a long column that the table numbers itself and makes it the table's only primary
        /// key. Seed 1 and step 1 number the rows of an empty table 1, 2, 3 and so on. As the key,
        /// the column takes no DBNull and no repeat: adding a row whose id is already present makes
        /// Rows.Add throw a ConstraintException. It is static and takes the table as a parameter,
        /// so each nested table's constructor can call it on itself.
        /// </summary>
        private static DataColumn AutoId(DataTable table, string name)
        {
            DataColumn column = table.Columns.Add(name, typeof(long));
            column.AutoIncrement = true;
            column.AutoIncrementSeed = 1;
            column.AutoIncrementStep = 1;
            table.PrimaryKey = new DataColumn[] { column };
            return column;
        }

        /// <summary>
        /// Holds workflow-level events. AutoId runs first, so the id is column 0, and the other
        /// columns follow in the order added here, which is also the order of each row's ItemArray.
        /// </summary>
        public class WorkflowInstanceEventDataTable : DataTable
        {
            public WorkflowInstanceEventDataTable() : base("WorkflowInstanceEvent")
            {
                this.WorkflowInstanceEventIdColumn = AutoId(this, "WorkflowInstanceEventId");
                this.WorkflowInstanceInternalIdColumn = this.Columns.Add("WorkflowInstanceInternalId", typeof(long));
                this.TrackingWorkflowEventIdColumn = this.Columns.Add("TrackingWorkflowEventId", typeof(byte));
                this.EventDateTimeColumn = this.Columns.Add("EventDateTime", typeof(DateTime));
                this.EventOrderColumn = this.Columns.Add("EventOrder", typeof(int));
                // EventArgTypeId and EventArg may be left DBNull; the row type offers IsNull
                // checks for exactly these two.
                this.EventArgTypeIdColumn = this.Columns.Add("EventArgTypeId", typeof(int));
                this.EventArgColumn = this.Columns.Add("EventArg", typeof(byte[]));
                this.DbEventDateTimeColumn = this.Columns.Add("DbEventDateTime", typeof(DateTime));
            }

            public DataColumn WorkflowInstanceEventIdColumn { get; private set; }
            public DataColumn WorkflowInstanceInternalIdColumn { get; private set; }
            public DataColumn TrackingWorkflowEventIdColumn { get; private set; }
            public DataColumn EventDateTimeColumn { get; private set; }
            public DataColumn EventOrderColumn { get; private set; }
            public DataColumn EventArgTypeIdColumn { get; private set; }
            public DataColumn EventArgColumn { get; private set; }
            public DataColumn DbEventDateTimeColumn { get; private set; }

            /// <summary>
            /// NewRow creates the row through NewRowFromBuilder, so the cast always holds; the row
            /// stays detached, outside Rows, until AddWorkflowInstanceEventRow adds it.
            /// </summary>
            public WorkflowInstanceEventRow NewWorkflowInstanceEventRow() { return (WorkflowInstanceEventRow)this.NewRow(); }
            /// <summary>
            /// A row that already belongs to this table makes Rows.Add throw an ArgumentException,
            /// so each new row is added once.
            /// </summary>
            public void AddWorkflowInstanceEventRow(WorkflowInstanceEventRow row) { this.Rows.Add(row); }
            /// <summary>
            /// DataTable calls this for every row it creates, so all rows in this table are
            /// WorkflowInstanceEventRow objects.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WorkflowInstanceEventRow(builder); }
            /// <summary>
            /// DataTable uses this type when it builds row arrays, so Select, for example, returns
            /// WorkflowInstanceEventRow elements.
            /// </summary>
            protected override Type GetRowType() { return typeof(WorkflowInstanceEventRow); }
        }

        /// <summary>
        /// Typed view of one row: each property casts or stores the cell of one column through that
        /// column's DataColumn object. A getter on a cell holding DBNull throws an
        /// InvalidCastException, so test columns that may be unset first.
        /// </summary>
        public class WorkflowInstanceEventRow : DataRow
        {
            private WorkflowInstanceEventDataTable table;
            /// <summary>
            /// The cast gives typed access to the table's column properties, which every accessor
            /// below uses instead of looking columns up by name.
            /// </summary>
            internal WorkflowInstanceEventRow(DataRowBuilder rb) : base(rb) { this.table = (WorkflowInstanceEventDataTable)this.Table; }

            /// <summary>
            /// The table fills this id, so callers normally read it; a value set by hand must not
            /// repeat another row's key.
            /// </summary>
            public long WorkflowInstanceEventId { get { return (long)this[this.table.WorkflowInstanceEventIdColumn]; } set { this[this.table.WorkflowInstanceEventIdColumn] = value; } }
            public long WorkflowInstanceInternalId { get { return (long)this[this.table.WorkflowInstanceInternalIdColumn]; } set { this[this.table.WorkflowInstanceInternalIdColumn] = value; } }
            /// <summary>
            /// The setter takes a byte, so the stored value is always 0 to 255.
            /// </summary>
            public byte TrackingWorkflowEventId { get { return (byte)this[this.table.TrackingWorkflowEventIdColumn]; } set { this[this.table.TrackingWorkflowEventIdColumn] = value; } }
            public DateTime EventDateTime { get { return (DateTime)this[this.table.EventDateTimeColumn]; } set { this[this.table.EventDateTimeColumn] = value; } }
            public int EventOrder { get { return (int)this[this.table.EventOrderColumn]; } set { this[this.table.EventOrderColumn] = value; } }
            public int EventArgTypeId { get { return (int)this[this.table.EventArgTypeIdColumn]; } set { this[this.table.EventArgTypeIdColumn] = value; } }
            public byte[] EventArg { get { return (byte[])this[this.table.EventArgColumn]; } set { this[this.table.EventArgColumn] = value; } }
            public DateTime DbEventDateTime { get { return (DateTime)this[this.table.DbEventDateTimeColumn]; } set { this[this.table.DbEventDateTimeColumn] = value; } }

            /// <summary>
            /// Call these before reading EventArg or EventArgTypeId, whose getters throw on DBNull;
            /// the other columns have no such check here.
            /// </summary>
            public bool IsEventArgNull() { return this.IsNull(this.table.EventArgColumn); }
            public bool IsEventArgTypeIdNull() { return this.IsNull(this.table.EventArgTypeIdColumn); }
        }

        /// <summary>
        /// One row per activity instance, keyed by the long ActivityInstanceId from AutoId. The
        /// status-event and user-event tables have a long column of the same name, but no
        /// constraint checks it against this key.
        /// </summary>
        public class ActivityInstanceDataTable : DataTable
        {
            public ActivityInstanceDataTable() : base("ActivityInstance")
            {
                this.ActivityInstanceIdColumn = AutoId(this, "ActivityInstanceId");
                this.WorkflowInstanceInternalIdColumn = this.Columns.Add("WorkflowInstanceInternalId", typeof(long));
                this.QualifiedNameColumn = this.Columns.Add("QualifiedName", typeof(string));
                // ContextGuid and ParentContextGuid are not keys, so several rows may hold the
                // same Guid; only ActivityInstanceId is unique.
                this.ContextGuidColumn = this.Columns.Add("ContextGuid", typeof(Guid));
                this.ParentContextGuidColumn = this.Columns.Add("ParentContextGuid", typeof(Guid));
            }

            public DataColumn ActivityInstanceIdColumn { get; private set; }
            public DataColumn WorkflowInstanceInternalIdColumn { get; private set; }
            public DataColumn QualifiedNameColumn { get; private set; }
            public DataColumn ContextGuidColumn { get; private set; }
            public DataColumn ParentContextGuidColumn { get; private set; }

            public ActivityInstanceRow NewActivityInstanceRow() { return (ActivityInstanceRow)this.NewRow(); }
            public void AddActivityInstanceRow(ActivityInstanceRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ActivityInstanceRow(builder); }
            protected override Type GetRowType() { return typeof(ActivityInstanceRow); }
        }

        public class ActivityInstanceRow : DataRow
        {
            private ActivityInstanceDataTable table;
            internal ActivityInstanceRow(DataRowBuilder rb) : base(rb) { this.table = (ActivityInstanceDataTable)this.Table; }

            public long ActivityInstanceId { get { return (long)this[this.table.ActivityInstanceIdColumn]; } set { this[this.table.ActivityInstanceIdColumn] = value; } }
            public long WorkflowInstanceInternalId { get { return (long)this[this.table.WorkflowInstanceInternalIdColumn]; } set { this[this.table.WorkflowInstanceInternalIdColumn] = value; } }
            public string QualifiedName { get { return (string)this[this.table.QualifiedNameColumn]; } set { this[this.table.QualifiedNameColumn] = value; } }
            public Guid ContextGuid { get { return (Guid)this[this.table.ContextGuidColumn]; } set { this[this.table.ContextGuidColumn] = value; } }
            public Guid ParentContextGuid { get { return (Guid)this[this.table.ParentContextGuidColumn]; } set { this[this.table.ParentContextGuidColumn] = value; } }
        }

        /// <summary>
        /// Holds status changes of activity instances. Apart from the id, every value, including
        /// EventOrder and both date columns, is stored exactly as the caller sets it.
        /// </summary>
        public class ActivityExecutionStatusEventDataTable : DataTable
        {
            public ActivityExecutionStatusEventDataTable() : base("ActivityExecutionStatusEvent")
            {
                this.ActivityExecutionStatusEventIdColumn = AutoId(this, "ActivityExecutionStatusEventId");
                this.WorkflowInstanceInternalIdColumn = this.Columns.Add("WorkflowInstanceInternalId", typeof(long));
                this.ActivityInstanceIdColumn = this.Columns.Add("ActivityInstanceId", typeof(long));
                // A byte column, so only 0 to 255 can be stored.
                this.ExecutionStatusIdColumn = this.Columns.Add("ExecutionStatusId", typeof(byte));
                this.EventDateTimeColumn = this.Columns.Add("EventDateTime", typeof(DateTime));
                this.EventOrderColumn = this.Columns.Add("EventOrder", typeof(int));
                this.DbEventDateTimeColumn = this.Columns.Add("DbEventDateTime", typeof(DateTime));
            }

            public DataColumn ActivityExecutionStatusEventIdColumn { get; private set; }
            public DataColumn WorkflowInstanceInternalIdColumn { get; private set; }
            public DataColumn ActivityInstanceIdColumn { get; private set; }
            public DataColumn ExecutionStatusIdColumn { get; private set; }
            public DataColumn EventDateTimeColumn { get; private set; }
            public DataColumn EventOrderColumn { get; private set; }
            public DataColumn DbEventDateTimeColumn { get; private set; }

            public ActivityExecutionStatusEventRow NewActivityExecutionStatusEventRow() { return (ActivityExecutionStatusEventRow)this.NewRow(); }
            public void AddActivityExecutionStatusEventRow(ActivityExecutionStatusEventRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ActivityExecutionStatusEventRow(builder); }
            protected override Type GetRowType() { return typeof(ActivityExecutionStatusEventRow); }
        }

        /// <summary>
        /// Every getter casts the cell directly and there are no IsNull helpers, so set each column
        /// before it is read or the read throws.
        /// </summary>
        public class ActivityExecutionStatusEventRow : DataRow
        {
            private ActivityExecutionStatusEventDataTable table;
            internal ActivityExecutionStatusEventRow(DataRowBuilder rb) : base(rb) { this.table = (ActivityExecutionStatusEventDataTable)this.Table; }

            public long ActivityExecutionStatusEventId { get { return (long)this[this.table.ActivityExecutionStatusEventIdColumn]; } set { this[this.table.ActivityExecutionStatusEventIdColumn] = value; } }
            public long WorkflowInstanceInternalId { get { return (long)this[this.table.WorkflowInstanceInternalIdColumn]; } set { this[this.table.WorkflowInstanceInternalIdColumn] = value; } }
            public long ActivityInstanceId { get { return (long)this[this.table.ActivityInstanceIdColumn]; } set { this[this.table.ActivityInstanceIdColumn] = value; } }
            public byte ExecutionStatusId { get { return (byte)this[this.table.ExecutionStatusIdColumn]; } set { this[this.table.ExecutionStatusIdColumn] = value; } }
            public DateTime EventDateTime { get { return (DateTime)this[this.table.EventDateTimeColumn]; } set { this[this.table.EventDateTimeColumn] = value; } }
            public int EventOrder { get { return (int)this[this.table.EventOrderColumn]; } set { this[this.table.EventOrderColumn] = value; } }
            public DateTime DbEventDateTime { get { return (DateTime)this[this.table.DbEventDateTimeColumn]; } set { this[this.table.DbEventDateTimeColumn] = value; } }
        }

        /// <summary>
        /// For each event it stores ids, times, a key, a type id, a string, a byte array and a
        /// bool. The key, string and byte array are the only columns whose row setters accept null.
        /// </summary>
        public class UserEventDataTable : DataTable
        {
            public UserEventDataTable() : base("UserEvent")
            {
                this.UserEventIdColumn = AutoId(this, "UserEventId");
                this.WorkflowInstanceInternalIdColumn = this.Columns.Add("WorkflowInstanceInternalId", typeof(long));
                this.ActivityInstanceIdColumn = this.Columns.Add("ActivityInstanceId", typeof(long));
                this.EventDateTimeColumn = this.Columns.Add("EventDateTime", typeof(DateTime));
                this.EventOrderColumn = this.Columns.Add("EventOrder", typeof(int));
                this.UserDataKeyColumn = this.Columns.Add("UserDataKey", typeof(string));
                this.UserDataTypeIdColumn = this.Columns.Add("UserDataTypeId", typeof(int));
                this.UserData_StrColumn = this.Columns.Add("UserData_Str", typeof(string));
                this.UserData_BlobColumn = this.Columns.Add("UserData_Blob", typeof(byte[]));
                this.UserDataNonSerializableColumn = this.Columns.Add("UserDataNonSerializable", typeof(bool));
                this.DbEventDateTimeColumn = this.Columns.Add("DbEventDateTime", typeof(DateTime));
            }

            public DataColumn UserEventIdColumn { get; private set; }
            public DataColumn WorkflowInstanceInternalIdColumn { get; private set; }
            public DataColumn ActivityInstanceIdColumn { get; private set; }
            public DataColumn EventDateTimeColumn { get; private set; }
            public DataColumn EventOrderColumn { get; private set; }
            public DataColumn UserDataKeyColumn { get; private set; }
            public DataColumn UserDataTypeIdColumn { get; private set; }
            public DataColumn UserData_StrColumn { get; private set; }
            public DataColumn UserData_BlobColumn { get; private set; }
            public DataColumn UserDataNonSerializableColumn { get; private set; }
            public DataColumn DbEventDateTimeColumn { get; private set; }

            public UserEventRow NewUserEventRow() { return (UserEventRow)this.NewRow(); }
            public void AddUserEventRow(UserEventRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UserEventRow(builder); }
            protected override Type GetRowType() { return typeof(UserEventRow); }
        }

        /// <summary>
        /// Unlike the other row types, the setters for UserDataKey, UserData_Str and UserData_Blob
        /// turn null into DBNull, so an event may carry only some of them.
        /// </summary>
        public class UserEventRow : DataRow
        {
            private UserEventDataTable table;
            internal UserEventRow(DataRowBuilder rb) : base(rb) { this.table = (UserEventDataTable)this.Table; }

            public long UserEventId { get { return (long)this[this.table.UserEventIdColumn]; } set { this[this.table.UserEventIdColumn] = value; } }
            public long WorkflowInstanceInternalId { get { return (long)this[this.table.WorkflowInstanceInternalIdColumn]; } set { this[this.table.WorkflowInstanceInternalIdColumn] = value; } }
            public long ActivityInstanceId { get { return (long)this[this.table.ActivityInstanceIdColumn]; } set { this[this.table.ActivityInstanceIdColumn] = value; } }
            public DateTime EventDateTime { get { return (DateTime)this[this.table.EventDateTimeColumn]; } set { this[this.table.EventDateTimeColumn] = value; } }
            public int EventOrder { get { return (int)this[this.table.EventOrderColumn]; } set { this[this.table.EventOrderColumn] = value; } }
            /// <summary>
            /// The getter does not turn DBNull back into null: after UserDataKey = null, reading
            /// UserDataKey throws an InvalidCastException, so test IsNull on UserDataKeyColumn
            /// first. The same holds for the string and blob below.
            /// </summary>
            public string UserDataKey { get { return (string)this[this.table.UserDataKeyColumn]; } set { this[this.table.UserDataKeyColumn] = (object)value ?? DBNull.Value; } }
            public int UserDataTypeId { get { return (int)this[this.table.UserDataTypeIdColumn]; } set { this[this.table.UserDataTypeIdColumn] = value; } }
            public string UserData_Str { get { return (string)this[this.table.UserData_StrColumn]; } set { this[this.table.UserData_StrColumn] = (object)value ?? DBNull.Value; } }
            public byte[] UserData_Blob { get { return (byte[])this[this.table.UserData_BlobColumn]; } set { this[this.table.UserData_BlobColumn] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// A bool cannot be null, so this setter always stores true or false and never DBNull.
            /// </summary>
            public bool UserDataNonSerializable { get { return (bool)this[this.table.UserDataNonSerializableColumn]; } set { this[this.table.UserDataNonSerializableColumn] = value; } }
            public DateTime DbEventDateTime { get { return (DateTime)this[this.table.DbEventDateTimeColumn]; } set { this[this.table.DbEventDateTimeColumn] = value; } }
        }
    }
}
