/*
 * SQL Server adapter for deployment records, where every stored procedure keys a row by its Server
 * value. QueryAll refills the collection through the collection's own CreateObjectFromDataRow.
 * SubmitChanges sends each item's pending change by RowState and then calls QueryAll.
 * GetDeploymentData and SetDeploymentData move the content bytes for one server. Every call casts
 * the provider to SQLDataProvider and uses its DBManager, which must already be open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Sends deployment records (one per server) to SQL Server, and reads and writes the deployment
    /// content stored with each record.
    /// </summary>
    public class DeploymentDataSQLDataAdapter : IDALDataAdapter
    {
        private IDALProvider dalProvider;

        public DeploymentDataSQLDataAdapter(IDALProvider dalProvider)
        {
            this.dalProvider = dalProvider;
        }

        #region Custom Methods

        /// <summary>
        /// The content stored for the item's server, or null when there is none.
        /// </summary>
        public byte[] GetDeploymentData(DeploymentDataItem dataItem)
        {
            // The cast throws InvalidCastException if the adapter was built with any other
            // provider.
            SQLDataProvider sqlProvider = (SQLDataProvider)dalProvider;
            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
            // CreateParameters(n) prepares n slots, and each AddParameters call fills one slot by
            // index.
            parameters.CreateParameters(1);
            parameters.AddParameters(0, "@server", dataItem.Server);
            object content = sqlProvider.DBManager.ExecuteScalar(CommandType.StoredProcedure, parameters, "dbo.GetDeploymentData");
            // The as cast turns both DBNull and a missing row, which give no byte array, into
            // null.
            return content as byte[];
        }

        public void SetDeploymentData(DeploymentDataItem dataItem, byte[] content)
        {
            SQLDataProvider sqlProvider = (SQLDataProvider)dalProvider;
            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
            parameters.CreateParameters(3);
            parameters.AddParameters(0, "@server", dataItem.Server);
            parameters.AddParameters(1, "@user", dataItem.UserName);
            // A null content value reaches the procedure as SQL NULL, because PrepareCommand
            // replaces it with DBNull.
            parameters.AddParameters(2, "@content", content);
            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.SetDeploymentData");
        }

        #endregion

        #region IDALDataAdapter Members

        public void Query(IDALCollection dalCollectionInterface, Dictionary<string, string> parameters)
        {
            // Only full loads are supported here, so callers must use QueryAll.
            throw new NotSupportedException();
        }

        public void QueryAll(IDALCollection dalCollectionInterface)
        {
            // The collection must also implement IList, and clearing it first makes a reload
            // replace the items instead of appending to them.
            IList collection = (IList)dalCollectionInterface;
            collection.Clear();

            SQLDataProvider sqlProvider = (SQLDataProvider)dalProvider;
            // No parameters are created, so the procedure is called without arguments.
            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
            DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.GetDeploymentDataItems");
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    dalCollectionInterface.CreateObjectFromDataRow(dr);
                }
            }
        }

        /// <summary>
        /// Sends each item by its RowState; a failure goes to Errors and the rest still run. The
        /// collection is reloaded afterwards.
        /// </summary>
        public ObservableCollection<DALDataItem> SubmitChanges(IDALCollection dalCollectionInterface)
        {
            SQLDataProvider sqlProvider = (SQLDataProvider)dalProvider;
            ObservableCollection<DALDataItem> updatedItems = new ObservableCollection<DALDataItem>();

            // A null collection returns an empty result without any database call.
            if (dalCollectionInterface == null)
                return updatedItems;

            // Errors therefore lists only the failures from this submit.
            dalCollectionInterface.Errors.Clear();

            IList collection = (IList)dalCollectionInterface;
            // Every element must be a DeploymentDataItem, because the foreach casts it, and that
            // cast happens outside the try.
            foreach (DeploymentDataItem item in collection)
            {
                try
                {
                    DBParameters parameters = new DBParameters(sqlProvider.DBManager);
                    switch (item.RowState)
                    {
                        case DataRowState.Added:
                            parameters.CreateParameters(2);
                            parameters.AddParameters(0, "@server", item.Server);
                            parameters.AddParameters(1, "@user", item.UserName);
                            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.AddDeploymentData");
                            break;
                        case DataRowState.Modified:
                            parameters.CreateParameters(2);
                            parameters.AddParameters(0, "@server", item.Server);
                            parameters.AddParameters(1, "@user", item.UserName);
                            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.UpdateDeploymentData");
                            break;
                        case DataRowState.Deleted:
                            parameters.CreateParameters(1);
                            parameters.AddParameters(0, "@server", item.Server);
                            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.DeleteDeploymentData");
                            break;
                        default:
                            // Unchanged items are neither sent nor reported; continue skips the
                            // Add below.
                            continue;
                    }
                    // Only items whose procedure call completed without throwing are reported.
                    updatedItems.Add(item);
                }
                catch (Exception ex)
                {
                    ErrorItem ei = new ErrorItem();
                    ei.Exception = ex;
                    ei.DataItem = item;
                    // The user-facing text comes from ErrorUtil.LookupError, while the raw
                    // exception stays available in the Exception property.
                    ei.Message = ErrorUtil.LookupError(ex.Message);
                    dalCollectionInterface.Errors.Add(ei);
                }
            }

            // The reload replaces every item with a fresh one from the database. The objects
            // returned in updatedItems are therefore no longer in the collection, and the pending
            // changes of failed items survive only in Errors.
            QueryAll(dalCollectionInterface);
            return updatedItems;
        }

        #endregion
    }
}
