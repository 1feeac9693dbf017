using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.XPath;

namespace DAL
{
    /// <summary>
    /// Workflow collection that raises change notifications. Loading and saving go through an
    /// adapter picked from the provider.
    /// </summary>
    public class Workflows : ObservableCollection<Workflow>, IDALCollection
    {
        IDALProvider dalProvider = null;
        IDALDataAdapter dataAdapter = null;
        ObservableCollection<ErrorItem> errors = new ObservableCollection<ErrorItem>();

        /// <summary>
        /// Create a Workflow Collection using a specific provider
        /// </summary>
        /// <param name="provider">Provider to create Workflow Collection from</param>
        public Workflows(IDALProvider provider)
        {
            this.dalProvider = provider;
            InitDataAdapter();
        }

        /// <summary>
        /// Initialize the data adapter. The DataAdapter is what will retrieve/submit data to the DB for us, on behalf of the workflow collection.
        /// </summary>
        private void InitDataAdapter()
        {
            // Only SqlServer gets an adapter. For any other provider dataAdapter stays null.
            // QueryAll, Query and SubmitChanges call it without a check, while the other methods
            // return false or null, or do nothing.
            switch (this.dalProvider.Provider)
            {
                case DataProvider.SqlServer:
                    dataAdapter = new DAL.WorkflowSQLDataAdapter(this.dalProvider);
                    break;
                default:
                    return;
            }
                    
        }


        /// <summary>
        /// Check if there exists a workflow with the same name AND version has that passed in
        /// </summary>
        /// <param name="workflowName">Name of the workflow to check for</param>
        /// <param name="version">Version of workflow to check for</param>
        /// <returns>whether or not the there are more than 0 workflows with the same name and passed in version</returns>
        public bool WorkflowExistsWithSameNameAndVersion(string workflowName, string version)
        {
            //there can be more than one workflow of the same name but the version is 0.0.0.0 when the project is created
            //we need to allow them to add multiple projects with the same name (0.0.0.0) if version for the workflow undergoing creation is 0.0.0.0     
            if (String.Compare(version, "0.0.0.0") == 0)
            {
                return false;
            }
            else
            {
                // The is test is false for a null adapter too, so that case answers false.
                if (this.dataAdapter is WorkflowSQLDataAdapter)
                {
                    WorkflowSQLDataAdapter sqlDataAdapter = (WorkflowSQLDataAdapter)this.dataAdapter;
                    return sqlDataAdapter.WorkflowExistsWithSameNameAndVersion(this, workflowName, version);
                }
                else
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// Check if there exists a workflow with this name
        /// </summary>
        public bool WorkflowExists(string workflowName)
        {
            if (this.dataAdapter is WorkflowSQLDataAdapter)
            {
                WorkflowSQLDataAdapter sqlDataAdapter = (WorkflowSQLDataAdapter)this.dataAdapter;
                return sqlDataAdapter.WorkflowExists(this, workflowName);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Check if there exists a workflow with this ID
        /// </summary>
        /// <param name="id">check if there exists a workflow with this id</param>
        /// <returns>Return true if a workflow is found with the passed in ID</returns>
        public bool WorkflowExistsByID(int id)
        {
            if (this.dataAdapter is WorkflowSQLDataAdapter)
            {
                WorkflowSQLDataAdapter sqlDataAdapter = (WorkflowSQLDataAdapter)this.dataAdapter;
                return sqlDataAdapter.WorkflowExistsByID(this, id);
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Returns the stored project file as bytes, or null when there is no SQL adapter.
        /// </summary>
        public byte[] GetWorkflowProject(Workflow workflow)
        {
            if (this.dataAdapter is WorkflowSQLDataAdapter)
            {
                WorkflowSQLDataAdapter sqlDataAdapter = (WorkflowSQLDataAdapter)this.dataAdapter;
                return sqlDataAdapter.GetWorkflowProject(this, workflow);
            }
            else
                return null;
        }

        /// <summary>
        /// Does nothing when there is no SQL adapter.
        /// </summary>
        public void SetWorkflowProject(Workflow workflow, byte[] workflowContent)
        {
            if (this.dataAdapter is WorkflowSQLDataAdapter)
            {
                WorkflowSQLDataAdapter sqlDataAdapter = (WorkflowSQLDataAdapter)this.dataAdapter;
                sqlDataAdapter.SetWorkflowProject(this, workflow, workflowContent);
            }
        }

        /// <summary>
        /// Get an observable collection of errors related to this collection
        /// </summary>
        public ObservableCollection<ErrorItem> Errors
        {
            get{return errors;}
        }

        /// <summary>
        /// Query all records in the collection from the database.
        /// </summary>
        public void QueryAll ()
        {
            // Results are added to this collection through CreateObjectFromDataRow.
            dataAdapter.QueryAll(this);
        }

        public void Query(Dictionary<string, string> parameters)
        {
            dataAdapter.Query(this, parameters);
        }

        /// <summary>
        /// IDALCollection Implementation. Submits the pending changes through the data adapter.
        /// 
        /// Returns the inserted items - because we have to reset their ids based on the inserted data...
        /// </summary>
        /// <returns>ObservableCollection of insertedItems</returns>
        public ObservableCollection<DALDataItem> SubmitChanges()
        {
            // Inserted items are returned so their IDs can be reset from the inserted data.
            return this.dataAdapter.SubmitChanges(this);
        }

        public void QueryForLatestVersion(IDALCollection dalCollectionInterface, string workflowName)
        {
            // Results are loaded into this collection.
            if (this.dataAdapter is WorkflowSQLDataAdapter)
            {
                WorkflowSQLDataAdapter sqlDataAdapter = (WorkflowSQLDataAdapter)this.dataAdapter;
                sqlDataAdapter.QueryForLatestVersion(this, workflowName);
            }
        }

        /// <summary>
        /// Query for the workflow with the name and version passed in
        /// </summary>
        /// <param name="name">name of the workflow to fetch</param>
        /// <param name="version">version of the workflow to fetch</param>
        public void QueryWorkflowWithNameAndVersion(string name, string version)
        {
            if (this.dataAdapter is WorkflowSQLDataAdapter)
            {
                WorkflowSQLDataAdapter sqlDataAdapter = (WorkflowSQLDataAdapter)this.dataAdapter;
                sqlDataAdapter.QueryWorkflowWithNameAndVersion(this, name, version);
            }
        }

        /// <summary>
        /// Query for all of the versions of a workflow with the ID passed in
        /// </summary>
        /// <param name="id">id of the workflow whose versions to fetch</param>
        public void QueryWorkflowByID(int id)
        {
            if (this.dataAdapter is WorkflowSQLDataAdapter)
            {
                WorkflowSQLDataAdapter sqlDataAdapter = (WorkflowSQLDataAdapter)this.dataAdapter;
                sqlDataAdapter.QueryWorkflowWithID(this, id);
            }
        }
        /// <summary>
        ///  This is used by ALL query methods, and of course derived classes can use this as well to create objects from datarows.
        /// </summary>
        /// <param name="dr">row to create the workflow from</param>
        public void CreateObjectFromDataRow(DataRow dr)
        {
            // ID is read with no DBNull check, so every row must carry a non-null ID. Other null
            // columns keep the Workflow defaults.
            Workflow wf = new Workflow();

            // Check if the fields are null. If they are null, skip setting them and keep the Workflow object's defaults - just avoid a runtime exception
            wf.ID = (int)dr["ID"];
            if (!DBNull.Value.Equals(dr["Name"]))
                wf.Name = (string)dr["Name"];
            if (!DBNull.Value.Equals(dr["Version"]))
                wf.Version = (string)dr["Version"];
            // The (int) casts unbox, so CategoryID and Status must come back as Int32 values. A
            // value of another numeric type throws InvalidCastException.
            if (!DBNull.Value.Equals(dr["CategoryID"]))
                wf.CategoryID = (int)dr["CategoryID"];
            if (!DBNull.Value.Equals(dr["Status"]))
                wf.Status = (int)dr["Status"];
            if (!DBNull.Value.Equals(dr["CreatedBy"]))
                wf.CreatedBy = (string)dr["CreatedBy"];
            if (!DBNull.Value.Equals(dr["Description"]))
                wf.Description = (string)dr["Description"];
            if (!DBNull.Value.Equals(dr["FullName"]))
                wf.FullName = (string)dr["FullName"];
            if (!DBNull.Value.Equals(dr["CreatedOn"]))
                wf.CreatedOn = (DateTime)dr["CreatedOn"];

            // The setters above marked the item Modified. Reset it so freshly loaded items do not
            // count as changes.
            wf.RowState = DataRowState.Unchanged;
            // Add raises CollectionChanged for any bound view.
            this.Add(wf);

        }

        /// <summary>
        /// Add a new Workflow item
        /// </summary>
        /// <param name="workflow">workflow to add</param>
        public void AddNew(Workflow workflow)
        {
            // Marked Added rather than Modified, so the item counts as new. Its ID stays as set,
            // which is -1 for a new Workflow.
            workflow.RowState = DataRowState.Added;
            this.Add(workflow);
        }
    }
}
