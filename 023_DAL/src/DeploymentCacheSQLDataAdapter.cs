/*
 * Reads and writes deployment cache records, each keyed by workflow name, version and server,
 * through stored procedures on the SQL provider's DBManager. The existence checks and the
 * server-wide delete catch exceptions and add an ErrorItem to the caller's Errors list instead of
 * throwing. A false result can therefore mean either that no row was found or that the call
 * failed. SubmitChanges sends added and deleted items one at a time and then calls QueryAll.
 * QueryAll clears the collection and refills it through the collection's own
 * CreateObjectFromDataRow, so after a submit the collection holds fresh objects rather than the
 * ones submitted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Data;

namespace DAL
{
    public class DeploymentCacheSQLDataAdapter : IDALDataAdapter
    {
        private IDALProvider dalProvider;
        /// <summary>
        /// Set only when the provider passed in is a SQLDataProvider. The custom methods and
        /// SubmitChanges read DBManager through this field, while QueryAll casts dalProvider again
        /// itself.
        /// </summary>
        private SQLDataProvider sqlProvider;

        public DeploymentCacheSQLDataAdapter(IDALProvider dalProvider)
        {
            this.dalProvider = dalProvider;

            //set up the SQL provider
            if (dalProvider is SQLDataProvider)
            {
                sqlProvider = (SQLDataProvider)dalProvider;
            }
        }

        #region Custom Methods

        /// <summary>
        /// Returns true when dbo.DeploymentCacheItemExists yields at least one row in its first
        /// result table. No table, zero rows or an exception all give false; an exception also adds
        /// an ErrorItem whose Message comes from ErrorUtil.LookupError.
        /// </summary>
        public bool DeploymentCacheItemExists(IDALCollection dalCollectionInterface, string workflowName, string version)
        {
            bool result = false;

            //call the database
            try
            {
                DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                parameters.CreateParameters(2);
                parameters.AddParameters(0, "@workflow", workflowName);
                parameters.AddParameters(1, "@version", version);

                DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.DeploymentCacheItemExists");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ErrorItem ei = new ErrorItem();
                ei.Exception = ex;
                ei.Message = ErrorUtil.LookupError(ex.Message);
                dalCollectionInterface.Errors.Add(ei);
            }

            return result;
        }

        public bool IsWorkflowDeployed(IDALCollection dalCollectionInterface, string workflowName, string version, bool latestVersion)
        {
            bool result = false;

            //call the database
            try
            {
                DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                DataSet ds = null;

                //latest version of the workflow
                if (latestVersion)
                {
                    parameters.CreateParameters(1);
                    parameters.AddParameters(0, "@workflow", workflowName);
                    ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.IsLatestWorkflowDeployed");

                }
                else if(version != null)
                {
//workflow name & version
                    parameters.CreateParameters(2);
                    parameters.AddParameters(0, "@workflow", workflowName);
                    parameters.AddParameters(1, "@version", version);

                    ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.IsWorkflowVersionDeployed");

                }
                else
                {
                    //workflow name only
                    parameters.CreateParameters(1);
                    parameters.AddParameters(0, "@workflow", workflowName);

                    ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.IsWorkflowDeployed");
                }

                // Whichever procedure ran, a single row in the first table is enough to report the
                // workflow as deployed.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ErrorItem ei = new ErrorItem();
                ei.Exception = ex;
                ei.Message = ErrorUtil.LookupError(ex.Message);
                dalCollectionInterface.Errors.Add(ei);
            }

            return result;
        }

        /// <summary>
        /// Removes every cache entry for the given server in one stored procedure call. A failure
        /// is recorded in Errors and not rethrown, and the in-memory collection is left as it was.
        /// </summary>
        public void DeleteAllDeploymentCacheForServer(IDALCollection dalCollectionInterface, string server)
        {
            //call the database
            try
            {
                DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                parameters.CreateParameters(1);
                parameters.AddParameters(0, "@server", server);

                sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.DeleteAllDeploymentCacheForServer");
            }
            catch (Exception ex)
            {
                ErrorItem ei = new ErrorItem();
                ei.Exception = ex;
                ei.Message = ErrorUtil.LookupError(ex.Message);
                dalCollectionInterface.Errors.Add(ei);
            }
        }

        #endregion

        #region IDALDataAdapter Members

        /// <summary>
        /// Filtered queries are not offered by this adapter; callers use QueryAll or the custom
        /// methods instead.
        /// </summary>
        public void Query(IDALCollection dalCollectionInterface, Dictionary<string, string> parameters)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The collection is cleared before the database call, and the call is not wrapped in a
        /// try. If it throws, the collection is left empty and the exception reaches the caller.
        /// </summary>
        public void QueryAll(IDALCollection dalCollectionInterface)
        {
            IList collection = (IList)dalCollectionInterface;

            //clear the collection first
            collection.Clear();

            //call the database
            SQLDataProvider sqlProvider = (SQLDataProvider)this.dalProvider;
            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
            DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.GetDeploymentCacheItems");
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // The collection builds and adds each item itself; this adapter only feeds it
                    // the rows of the first result table.
                    dalCollectionInterface.CreateObjectFromDataRow(dr);
                }
            }
        }

        /// <summary>
        /// Only items in the Added or Deleted row state are sent; Modified and Unchanged items fall
        /// through the switch untouched. A failed item is recorded in Errors together with its
        /// DataItem, and the loop goes on, so one bad row does not stop the rest. The returned list
        /// holds only the items whose call succeeded.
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
            // The foreach casts every element to DeploymentCacheItem, so the collection must hold
            // only that type.
            foreach (DeploymentCacheItem item in collection)
            {
                switch (item.RowState)
                {
                    case DataRowState.Deleted:
                        try
                        {
                            DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                            parameters.CreateParameters(3);
                            parameters.AddParameters(0, "@name", item.WorkflowName);
                            parameters.AddParameters(1, "@version", item.Version);
                            parameters.AddParameters(2, "@server", item.Server);
                            // The delete is keyed by name, version and server together, the same
                            // three values sent when the item was added.
                            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.DeleteDeploymentCacheItem");

                            //add to tracking collection
                            updatedItems.Add(item);
                        }
                        catch (Exception ex)
                        {
                            ErrorItem ei = new ErrorItem();
                            ei.Exception = ex;
                            ei.DataItem = item;
                            ei.Message = ErrorUtil.LookupError(ex.Message);
                            dalCollectionInterface.Errors.Add(ei);
                        }
                        break;

                    case DataRowState.Added:
                        try
                        {

                            DBParameters parameters = new DBParameters(this.sqlProvider.DBManager);
                            parameters.CreateParameters(3);
                            parameters.AddParameters(0, "@name", item.WorkflowName);
                            parameters.AddParameters(1, "@version", item.Version);
                            parameters.AddParameters(2, "@server", item.Server);
                            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.AddDeploymentCacheItem");

                            //add to tracking collection
                            updatedItems.Add(item);
                        }
                        catch (Exception ex)
                        {
                            ErrorItem ei = new ErrorItem();
                            ei.Exception = ex;
                            ei.DataItem = item;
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
        #endregion

    }
}
