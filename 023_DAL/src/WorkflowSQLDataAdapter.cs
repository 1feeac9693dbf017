/*
 * Loads and saves workflow records and their stored project bytes through stored procedures on the
 * SQL provider's DBManager. The query methods clear the target collection first, then hand each
 * row of the first result table to the collection's CreateObjectFromDataRow, so the collection
 * holds exactly what the last query returned. SubmitChanges sends deleted, modified and added
 * workflows one by one, collects the rows the database returns, and finishes with QueryAll to
 * reload everything. Most methods catch exceptions and add an ErrorItem to the caller's Errors
 * list rather than throwing. QueryAll and QueryForLatestVersion do not catch, and their exceptions
 * reach the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Data;

namespace DAL
{
    public class WorkflowSQLDataAdapter : IDALDataAdapter
    {
        private IDALProvider dalProvider;
        private SQLDataProvider sqlProvider;

        public WorkflowSQLDataAdapter(IDALProvider dalProvider)
        {
            this.dalProvider = dalProvider;

            //set up the SQL provider
            if (dalProvider is SQLDataProvider)
            {
                sqlProvider = (SQLDataProvider)dalProvider;
            }
        }

        #region IDALDataAdapter Members

        /// <summary>
        /// Filtered queries are not offered here; the named Query methods below cover the lookups
        /// this adapter supports.
        /// </summary>
        public void Query(IDALCollection dalCollectionInterface, Dictionary<string, string> parameters)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reloads the whole workflow list. The collection is cleared before the call, so if the
        /// database call throws, the collection is left empty and the exception is not caught here.
        /// SubmitChanges ends with this call.
        /// </summary>
        public void QueryAll(IDALCollection dalCollectionInterface)
        {
            IList collection = (IList)dalCollectionInterface;

            //clear the collection first
            collection.Clear();

            //call the database
            SQLDataProvider sqlProvider = (SQLDataProvider)this.dalProvider;
            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
            DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.GetWorkflows");
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    dalCollectionInterface.CreateObjectFromDataRow(dr);
                }
            }
        }

        /// <summary>
        /// Follows the same clear-then-fill pattern as QueryAll, but passes the name as the only
        /// parameter to dbo.GetLatestWorkflow. Every row that procedure returns is added, so the
        /// collection may hold several items or none.
        /// </summary>
        public void QueryForLatestVersion(IDALCollection dalCollectionInterface, string workflowName)
        {
            IList collection = (IList)dalCollectionInterface;

            //clear the collection first
            collection.Clear();

            //call the database
            SQLDataProvider sqlProvider = (SQLDataProvider)this.dalProvider;
            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
            parameters.CreateParameters(1);
            parameters.AddParameters(0, "@workflowFullName", workflowName);
            DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.GetLatestWorkflow");
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    dalCollectionInterface.CreateObjectFromDataRow(dr);
                }
            }
        }

        /// <summary>
        /// Fills the collection with the rows of dbo.WorkflowExistsWithSameNameAndVersion, the same
        /// procedure that WorkflowExistsWithSameNameAndVersion only counts. Use this method when
        /// the matching records themselves are needed. The collection is cleared outside the try,
        /// so on failure it stays empty and the error goes to Errors, with its message run through
        /// ErrorUtil.LookupError.
        /// </summary>
        public void QueryWorkflowWithNameAndVersion(IDALCollection dalCollectionInterface, string name, string version)
        {
            IList collection = (IList)dalCollectionInterface;

            //clear the collection first
            collection.Clear();

            //call the database
            try
            {
                //call the database
                DBParameters parameters = new DBParameters(sqlProvider.DBManager);
                parameters.CreateParameters(2);
                parameters.AddParameters(0, "@name", name);
                parameters.AddParameters(1, "@version", version);

                DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.WorkflowExistsWithSameNameAndVersion");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        dalCollectionInterface.CreateObjectFromDataRow(dr);
                    }

                }
            }
            catch (Exception ex)
            {
                ErrorItem ei = new ErrorItem();
                ei.Exception = ex;
                ei.Message = ErrorUtil.LookupError(ex.Message);
                dalCollectionInterface.Errors.Add(ei);
            }
        }

        /// <summary>
        /// Looks up a workflow by ID through dbo.WorkflowExistsByID and adds any returned rows. An
        /// unknown ID leaves the collection empty with no error, while a failed call leaves it
        /// empty and adds an ErrorItem.
        /// </summary>
        public void QueryWorkflowWithID(IDALCollection dalCollectionInterface, int id)
        {
            IList collection = (IList)dalCollectionInterface;

            //clear the collection first
            collection.Clear();

            //call the database
            try
            {
                //call the database
                DBParameters parameters = new DBParameters(sqlProvider.DBManager);
                parameters.CreateParameters(1);
                parameters.AddParameters(0, "@id", id);
                DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.WorkflowExistsByID");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        dalCollectionInterface.CreateObjectFromDataRow(dr);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorItem ei = new ErrorItem();
                ei.Exception = ex;
                ei.Message = ErrorUtil.LookupError(ex.Message);
                dalCollectionInterface.Errors.Add(ei);
            }
        }

        /// <summary>
        /// Handles Deleted, Modified and Added items and skips Unchanged ones. Deletes track the
        /// original item. Updates and inserts track new objects built from the rows the procedure
        /// returns, so those reflect what the database sent back rather than the object that was
        /// submitted.
        /// </summary>
        public ObservableCollection<DALDataItem> SubmitChanges(IDALCollection dalCollectionInterface)
        {
            SQLDataProvider sqlProvider = (SQLDataProvider)this.dalProvider;

            //this holds the collection of items that were added, changed or
            //deleted. This way we can return which ones were hit so we can 
            //atomically realign items in the parent collection.
            ObservableCollection<DALDataItem> updatedItems = new ObservableCollection<DALDataItem>();

            //Bail if the collection is null
            if (dalCollectionInterface == null)
            {
                // With a null collection nothing is sent and the empty tracking list is returned.
                return updatedItems;
            }

            //clear all the errors first
            dalCollectionInterface.Errors.Clear();

            //go through the items and make the updates
            IList collection = (IList)dalCollectionInterface;
            // The foreach casts every element to Workflow, so the collection must hold only
            // Workflow objects.
            foreach (Workflow w in collection)
            {
                switch (w.RowState)
                {
                    case DataRowState.Deleted:
                        try
                        {
                            DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                            parameters.CreateParameters(1);
                            // Deletion needs only the ID, so the other fields of a deleted item
                            // are not sent.
                            parameters.AddParameters(0, "@id", w.ID);
                            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.DeleteWorkflow");

                            //add to tracking collection
                            updatedItems.Add(w);
                        }
                        catch (Exception ex)
                        {
                            ErrorItem ei = new ErrorItem();
                            ei.Exception = ex;
                            ei.DataItem = w;
                            ei.Message = ErrorUtil.LookupError(ex.Message);
                            dalCollectionInterface.Errors.Add(ei);
                        }
                        break;

                    case DataRowState.Modified:
                        try
                        {
                            DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                            parameters.CreateParameters(7);
                            parameters.AddParameters(0, "@id", w.ID);
                            parameters.AddParameters(1, "@name", w.Name);
                            parameters.AddParameters(2, "@categoryID", w.CategoryID);
                            parameters.AddParameters(3, "@status", w.Status);
                            parameters.AddParameters(4, "@description", w.Description);
                            parameters.AddParameters(5, "@fullname", w.FullName);
                            parameters.AddParameters(6, "@version", w.Version);
                            // ExecuteDataSet is used here because dbo.UpdateWorkflow returns rows,
                            // which are read back below.
                            DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.UpdateWorkflow");

                            if (ds != null && ds.Tables.Count > 0)
                            {
                                // A scratch Workflows collection built on the same provider turns
                                // the returned rows into Workflow objects, reusing its row mapping
                                // without touching the collection being submitted. If the
                                // procedure returns no table, the update still ran, but nothing is
                                // added to the tracking list.
                                Workflows wks = new Workflows(this.dalProvider);
                                
                                //get the results
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    wks.CreateObjectFromDataRow(dr);
                                }

                                //get back the return items that changed their rowstate
                                foreach (Workflow returnWorkflow in wks)
                                {
                                    //add to tracking collection
                                    updatedItems.Add(returnWorkflow);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorItem ei = new ErrorItem();
                            ei.Exception = ex;
                            ei.DataItem = w;
                            ei.Message = ErrorUtil.LookupError(ex.Message);
                            dalCollectionInterface.Errors.Add(ei);
                        }
                        break;

                    case DataRowState.Added:
                        try
                        {

                            DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                            // Six parameters are sent, without @id. AddParameters takes an
                            // explicit slot index, so @version goes in slot 4 and @fullname in
                            // slot 5 even though the calls are written in the other order.
                            parameters.CreateParameters(6);
                            parameters.AddParameters(0, "@name", w.Name);
                            parameters.AddParameters(1, "@categoryid", w.CategoryID);
                            parameters.AddParameters(2, "@status", w.Status);
                            parameters.AddParameters(3, "@description", w.Description);
                            parameters.AddParameters(5, "@fullname", w.FullName);
                            parameters.AddParameters(4, "@version", w.Version);
                            DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.AddWorkflow");

                            if (ds != null && ds.Tables.Count > 0)
                            {
                                // Follows the same read-back as the update branch: rows from
                                // dbo.AddWorkflow become new Workflow objects in the tracking
                                // list, and the submitted item w itself is not added.
                                Workflows wks = new Workflows(this.dalProvider);

                                //get the results
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    wks.CreateObjectFromDataRow(dr);
                                }

                                //get back the return items that changed their rowstate
                                foreach (Workflow returnWorkflow in wks)
                                {
                                    //add to tracking collection
                                    updatedItems.Add(returnWorkflow);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorItem ei = new ErrorItem();
                            ei.Exception = ex;
                            ei.DataItem = w;
                            ei.Message = ErrorUtil.LookupError(ex.Message);
                            dalCollectionInterface.Errors.Add(ei);
                        }
                        break;
                }
            }

            //then go through and refresh the main collection:
            QueryAll(dalCollectionInterface);

            //return the transition collection
            return updatedItems;
        }

        /// <summary>
        /// Returns the bytes stored in the Workflow column of the first row for this workflow's ID.
        /// It returns null when there is no row, the column holds DBNull, or the call fails. Only a
        /// failure adds an ErrorItem, and here it carries the raw exception message rather than a
        /// looked-up one.
        /// </summary>
        public byte[] GetWorkflowProject(IDALCollection dalCollectionInterface, Workflow workflow)
        {
            byte[] workflowBinaryContent = null;

            //call the database
            try
            {
                //call the database
                DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                parameters.CreateParameters(1);
                parameters.AddParameters(0, "@id", workflow.ID);
                DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.GetWorkflowProject");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // DBNull must be checked before the cast, because casting DBNull.Value to
                    // byte[] throws InvalidCastException.
                    if (!DBNull.Value.Equals(ds.Tables[0].Rows[0]["Workflow"]))
                    {
                        workflowBinaryContent = (byte[])ds.Tables[0].Rows[0]["Workflow"];
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorItem ei = new ErrorItem();
                ei.Exception = ex;
                ei.Message = ex.Message;
                dalCollectionInterface.Errors.Add(ei);
            }

            return workflowBinaryContent;
        }

        /// <summary>
        /// Stores the given bytes as the project for the workflow's ID. Nothing is returned, so
        /// callers learn of a failure only through Errors.
        /// </summary>
        public void SetWorkflowProject(IDALCollection dalCollectionInterface, Workflow workflow, byte[] workflowContent)
        {
            //call the database
            try
            {
                //call the database
                DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                parameters.CreateParameters(2);
                parameters.AddParameters(0, "@id", workflow.ID);
                parameters.AddParameters(1, "@workflow", workflowContent);
                sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.SetWorkflowProject");
            }
            catch (Exception ex)
            {
                ErrorItem ei = new ErrorItem();
                ei.Exception = ex;
                ei.Message = ex.Message;
                dalCollectionInterface.Errors.Add(ei);
            }
        }
        #endregion

        #region Custom Methods

        /// <summary>
        /// Returns true when dbo.WorkflowExistsWithSameNameAndVersion gives at least one row. A
        /// failed call also returns false, so callers must check Errors to tell "not found" from
        /// "failed".
        /// </summary>
        public bool WorkflowExistsWithSameNameAndVersion(IDALCollection dalCollectionInterface, string name, string version)
        {
            bool result = false;

            //call the database
            try
            {
                //call the database
                DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                parameters.CreateParameters(2);
                parameters.AddParameters(0, "@name", name);
                parameters.AddParameters(1, "@version", version);

                DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.WorkflowExistsWithSameNameAndVersion");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ErrorItem ei = new ErrorItem();
                ei.Exception = ex;
                ei.Message = ex.Message;
                dalCollectionInterface.Errors.Add(ei);
            }

            return result;
        }

        /// <summary>
        /// The ID counterpart of the name-and-version check, using the same procedure that
        /// QueryWorkflowWithID calls.
        /// </summary>
        public bool WorkflowExistsByID(IDALCollection dalCollectionInterface, int id)
        {
            bool result = false;

            //call the database
            try
            {
                //call the database
                DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                parameters.CreateParameters(1);
                parameters.AddParameters(0, "@id", id);
                DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.WorkflowExistsByID");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }

            }
            catch (Exception ex)
            {
                ErrorItem ei = new ErrorItem();
                ei.Exception = ex;
                ei.Message = ex.Message;
                dalCollectionInterface.Errors.Add(ei);
            }

            return result;
        }

        /// <summary>
        /// Checks by name only, through dbo.WorkflowExists. Any returned row gives true, and a
        /// failed call gives false with an ErrorItem added.
        /// </summary>
        public bool WorkflowExists(IDALCollection dalCollectionInterface, string name)
        {
            bool result = false;

            //call the database
            try
            {
                DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                parameters.CreateParameters(1);
                parameters.AddParameters(0, "@name", name);

                DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.WorkflowExists");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ErrorItem ei = new ErrorItem();
                ei.Exception = ex;
                ei.Message = ex.Message;
                dalCollectionInterface.Errors.Add(ei);
            }

            return result;
        }
        #endregion

    }
}
