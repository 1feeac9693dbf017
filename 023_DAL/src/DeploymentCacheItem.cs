/*
 * Represents one cached deployment record (a workflow name, a server and a version, plus a
 * modification time) as a DALDataItem whose RowState records pending edits. The three-argument
 * constructor and every setter except WorkflowName's mark the item Modified. The time is kept in
 * UTC and handed back in local time. GetData copies the fields into a DataRow whose column names
 * follow the database table.
 */
using System;
using System.Data;

namespace DAL
{
    public class DeploymentCacheItem : DALDataItem, IDataConverter
    {
        /// <summary>
        /// Default to empty strings, so an item built with the parameterless constructor never
        /// returns null for these fields.
        /// </summary>
        string workflowName = "";
        string server = "";
        string version = "";
        /// <summary>
        /// Held in UTC; the ModificationTime property converts on the way in and on the way out.
        /// </summary>
        DateTime modificationTime;

        public DeploymentCacheItem(string workflowName, string server, string version)
        {
            this.Server = server;
            this.WorkflowName = workflowName;
            this.Version = version;
            RowState = DataRowState.Modified;
        }

        public DeploymentCacheItem()
        {
        }

        public string WorkflowName 
        { 
            get 
            {
                return this.workflowName; 
            } 
            set
            {
                this.workflowName = value;
            }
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

        public string Version 
        { 
            get 
            { 
                return this.version; 
            }
            set
            {
                this.version = value;
                RowState = DataRowState.Modified;
            }    

            
        }

        // The date and time that the Workflow was deployed.
        public DateTime ModificationTime 
        { 
            get 
            {                
                // Example: a stored value of 08:00 UTC is returned as 10:00 on a machine at UTC+2.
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
            table.Columns.Add("Name", System.Type.GetType("System.String"));
            table.Columns.Add("Server", System.Type.GetType("System.String"));
            table.Columns.Add("Version", System.Type.GetType("System.String"));
            table.Columns.Add("ModificationTime", System.Type.GetType("System.DateTime"));

            // Create a new Row
            DataRow row = table.NewRow();
            // NewRow creates a row with this schema but does not add it to the table, so the
            // returned row is detached.
            row["Name"] = WorkflowName;
            row["Server"] = Server;
            row["Version"] = Version;
            // Reads the property rather than the field, so the row carries local time, not the
            // stored UTC value.
            row["ModificationTime"] = ModificationTime;

            return row;
        }

        #endregion

        public override string ToString()
        {
            return this.Server;
        }

    }


}
