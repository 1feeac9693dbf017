/*
 * Workflow carries one workflow record and keeps a row state, from its DALDataItem base, that
 * records whether it was edited. Every property setter except those of ID and TextStatus stores
 * the value and marks the item Modified, so code that fills an item through setters must reset
 * RowState afterwards to leave it Unchanged. The three-argument constructor ends Modified, while
 * the parameterless one keeps Unchanged. GetData copies the fields into a new row built on a
 * one-off DataTable schema, and TextStatus maps the numeric status through WFStatus to display
 * text.
 */
using System;
using System.Data;

namespace DAL
{
    public class Workflow : DALDataItem, IDataConverter
    {
        int id = -1;
        string name = "";
        int categoryID = 0;
        string categoryName = "";
        string createdBy = "";
        /// <summary>
        /// Both constructors set this to the current UTC time, so CreatedOn holds that time until
        /// assigned.
        /// </summary>
        DateTime createdOn;
        int status = 0;
        string version = "";
        string fullname = "";
        string description = "";


        public Workflow (string name, int categoryID, int status)
        {
            this.Name = name;
            this.CategoryID = categoryID;
            this.Status = status;
            this.createdOn = DateTime.Now.ToUniversalTime();
            // The item ends Modified whatever the setters did; a caller that needs Added must set
            // RowState itself.
            RowState = System.Data.DataRowState.Modified;
        }

        public Workflow()
        {
            // RowState stays at the base class's Unchanged default, since no setter runs here.
            createdOn = DateTime.Now.ToUniversalTime();
        }

        public int ID
        {
            get { return id; }
            // Unlike the other setters, this leaves RowState alone, so assigning an id does not
            // mark the item Modified.
            set { id = value; }
        }

        public string Name
        {

            get { return name; }
            set { name = value; RowState = System.Data.DataRowState.Modified; }
        }

        public int CategoryID
        {
            get { return categoryID; }
            set { categoryID = value; RowState = System.Data.DataRowState.Modified; }
        }

        public string CategoryName
        {
            get { return categoryName; }
            set { categoryName = value; RowState = System.Data.DataRowState.Modified; }
        }

        public string CreatedBy
        {
            get { return createdBy; }
            set { createdBy = value; RowState = System.Data.DataRowState.Modified; }
        }

        public DateTime CreatedOn
        {
            get { return createdOn; }
            set { createdOn = value; RowState = System.Data.DataRowState.Modified; }
        }

        public string TextStatus
        {
            get{
                string sstatus = "";
                // A status that matches none of the four cases yields the empty string.
                switch ((WFStatus)this.status)
                {
                    case WFStatus.CheckedOut:
                        sstatus = Properties.Resource1.CheckedOut;
                        break;
                    case WFStatus.Disabled:
                        sstatus = Properties.Resource1.Disabled;
                        break;
                    case WFStatus.Ready:
                        sstatus = Properties.Resource1.Ready;
                        break;
                    case WFStatus.NotCompiled:
                        sstatus = Properties.Resource1.NotCompiled;
                        break;
                }
                return sstatus;
            }
            // The value is discarded and RowState is untouched; the display text changes only
            // through Status.
            set { }

        }

        public int Status
        {
            get { return status; }
            set { status = value; RowState = System.Data.DataRowState.Modified; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; RowState = System.Data.DataRowState.Modified; }
        }

        public string FullName
        {
            get { return fullname; }
            set { fullname = value; RowState = System.Data.DataRowState.Modified; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; RowState = System.Data.DataRowState.Modified; }
        }


       public System.Data.DataRow GetData()
       {
            System.Data.DataTable dtInner = new DataTable ();

            // Create the columns.
            dtInner.Columns.Add("ID", System.Type.GetType("System.Int32"));
            // CategoryID and Status are Int16 columns while the properties are int, so a value
            // outside -32768 to 32767 makes the assignment into the row throw.
            dtInner.Columns.Add("CategoryID", System.Type.GetType("System.Int16"));
            dtInner.Columns.Add("Name", System.Type.GetType("System.String"));
            dtInner.Columns.Add("CreatedBy", System.Type.GetType("System.String"));
            dtInner.Columns.Add("CreatedOn", System.Type.GetType("System.DateTime"));
            dtInner.Columns.Add("Status", System.Type.GetType("System.Int16"));
            dtInner.Columns.Add("Version", System.Type.GetType("System.String"));
            dtInner.Columns.Add("FullName", System.Type.GetType("System.String"));
            dtInner.Columns.Add("Description", System.Type.GetType("System.String"));


            // NewRow gives a row with the table's schema but does not add it to dtInner.Rows, so
            // the returned row is Detached.
            System.Data.DataRow dr = dtInner.NewRow();

            dr["ID"] = this.ID;
            dr["CategoryID"] = this.CategoryID;
            dr["Name"] = this.Name;
            dr["CreatedOn"] = this.CreatedOn;
            dr["CreatedBy"] = this.CreatedBy;
            dr["Status"] = this.Status;
            dr["Version"] = this.Version;
            dr["FullName"] = this.FullName;
            dr["Description"] = this.Description;



            return dr;

        }

        public override string ToString ()
        {
            // Returns the name field directly, which is the empty string for a default-constructed
            // item.
            return this.name;
        }
    }
}
