/*
 * Represents one deployment entry (a server and a user name, plus a modification time) as a
 * DALDataItem whose RowState records edits. Every setter and the two-argument constructor mark it
 * Modified. The time is stored in UTC and read back in local time, and GetData copies the values
 * into a detached DataRow whose columns follow the table's column names.
 */
using System;
using System.Data;

namespace DAL
{
    public class DeploymentDataItem : DALDataItem, IDataConverter
    {
        string server = "";
        string username = "";
        /// <summary>
        /// Held in UTC by the ModificationTime setter and converted back with ToLocalTime when
        /// read.
        /// </summary>
        DateTime modificationTime;


        public DeploymentDataItem(string server, string username)
        {
            this.Server = server;
            UserName = username;
            RowState = DataRowState.Modified;
        }

        public DeploymentDataItem()
        {

        }

        public string Server
        {
            get
            {
                return this.server;
            }
            set
            {
                this.server = value;
                RowState = DataRowState.Modified;
            }
        }

        public string UserName
        {
            get
            {
                return username;
            }

            set
            {
                username = value;
                RowState = DataRowState.Modified;
            }
        }

        // The date and time that the Workflow was deployed.
        public DateTime ModificationTime
        {
            get
            {
                return modificationTime.ToLocalTime();
            }
            set
            {
                this.modificationTime = value.ToUniversalTime();
                RowState = DataRowState.Modified;
            }
        }

        #region IDataConverter Members

        public DataRow GetData()
        {
            // Create a data row
            // The Name has to match the database table column names
            DataTable table = new DataTable();
            table.Columns.Add("Server", System.Type.GetType("System.String"));
            table.Columns.Add("ModificationTime", System.Type.GetType("System.DateTime"));
            // UserName goes into a column named User, the same column name DeploymentDataItems
            // reads when it loads rows.
            table.Columns.Add("User", System.Type.GetType("System.String"));


            // Create a new Row
            DataRow row = table.NewRow();
            row["Server"] = Server;
            // The property returns local time, so the row holds local time rather than the stored
            // UTC value.
            row["ModificationTime"] = ModificationTime;
            row["User"] = UserName;

            return row;
        }

        #endregion

        public override string ToString()
        {
            return this.Server;
        }

    }


}
