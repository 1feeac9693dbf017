/*
 * Loads and saves Server items through SQL Server stored procedures on behalf of a collection.
 * QueryAll clears the collection and refills it from dbo.GetServers, calling the collection's
 * CreateObjectFromDataRow for each row. SubmitChanges sends each Deleted, Modified or Added item
 * to its procedure, collects per-item failures in the collection's Errors, and then reloads
 * everything. It reports the local objects themselves as changed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.ObjectModel;

namespace DAL
{
    public class ServerSQLDataAdapter : IDALDataAdapter
    {
        private IDALProvider dalProvider;
        private SQLDataProvider sqlProvider;

        public ServerSQLDataAdapter(IDALProvider dalProvider)
        {
            this.dalProvider = dalProvider;
            // Only a SQLDataProvider fills this field, and the methods below cast dalProvider
            // again, so any other provider makes them throw InvalidCastException.
            if (dalProvider is SQLDataProvider)
            {
                sqlProvider = (SQLDataProvider)dalProvider;
            }
        }

        #region IDALDataAdapter Members

        public void Query(IDALCollection dalCollectionInterface, System.Collections.Generic.Dictionary<string, string> parameters)
        {
            // Filtering by parameters is not offered; QueryAll is the only way to load.
            throw new System.NotSupportedException();
        }

        public void QueryAll(IDALCollection dalCollectionInterface)
        {
            IList dalCollection;

            // Clear and repopulate the items
            dalCollection = (IList)dalCollectionInterface;
            // The collection is emptied before the call, so a failing procedure leaves it empty.
            dalCollection.Clear();

            SQLDataProvider sqlProvider = (SQLDataProvider)dalProvider;
            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
            DataSet dataSet = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.GetServers");

            if (dataSet.Tables.Count > 0)
            {
                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    dalCollectionInterface.CreateObjectFromDataRow(dr);
                }
            }
        }

        public ObservableCollection<DALDataItem> SubmitChanges(IDALCollection dalCollectionInterface)
        {
            SQLDataProvider sqlProvider = (SQLDataProvider)dalProvider;
            ObservableCollection<DALDataItem> changedItems = new ObservableCollection<DALDataItem>();

            // A null collection gives an empty list back without touching the database.
            if (dalCollectionInterface == null)
                return changedItems;

            // Errors is cleared first, so it describes this submission only.
            dalCollectionInterface.Errors.Clear();

            IList genericcollection = (IList)dalCollectionInterface;

            // Every element must be a Server; Unchanged items match no case and are skipped.
            foreach (Server o in genericcollection)
            {
                switch (o.RowState)
                {
                    case DataRowState.Deleted:
                        try
                        {
                            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
                            parameters.CreateParameters(1);
                            // Servers are identified here by name alone, so the key sent is o.Name
                            // rather than an ID.
                            parameters.AddParameters(0, "@name", o.Name);

                            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.DeleteServer");
                            changedItems.Add(o);
                        }
                        catch (Exception ex)
                        {
                            ErrorItem eo = new ErrorItem();
                            eo.Exception = ex;
                            eo.DataItem = o;
                            eo.Message = ErrorUtil.LookupError(ex.Message);
                            dalCollectionInterface.Errors.Add(eo);

                        }
                        break;
                    case DataRowState.Modified:
                        try
                        {
                            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
                            parameters.CreateParameters(2);
                            parameters.AddParameters(0, "@name", o.Name);
                            parameters.AddParameters(1, "@categoryid", o.CategoryID);

                            // The update and the insert send the same two values, and
                            // ExecuteNonQuery returns no row, so o itself is reported as changed.
                            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.UpdateServer");
                            changedItems.Add(o);

                        }
                        catch (Exception ex)
                        {
                            ErrorItem eo = new ErrorItem();
                            eo.Exception = ex;
                            eo.DataItem = o;
                            eo.Message = ErrorUtil.LookupError(ex.Message);
                            dalCollectionInterface.Errors.Add(eo);

                        }
                        break;
                    case DataRowState.Added:
                        try
                        {
                            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
                            parameters.CreateParameters(2);
                            parameters.AddParameters(0, "@name", o.Name);
                            parameters.AddParameters(1, "@categoryid", o.CategoryID);

                            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.AddServer");
                            changedItems.Add(o);

                        }
                        catch (Exception ex)
                        {
                            // A failure is recorded with its item and a looked-up message, and the
                            // loop continues with the next item.
                            ErrorItem eo = new ErrorItem();
                            eo.Exception = ex;
                            eo.DataItem = o;
                            eo.Message = ErrorUtil.LookupError(ex.Message);
                            dalCollectionInterface.Errors.Add(eo);

                        }
                        break;
                }
            }

            // The reload comes after the loop so the collection is not changed while it is being
            // enumerated. Clear removes every local object, including ones whose change failed,
            // before the stored rows are loaded again.
            this.QueryAll(dalCollectionInterface);
            // Example: an Added and a Modified server that both succeed give a two-item list
            // holding those same objects, which Clear has already removed from the collection.
            return changedItems;
        }

        #endregion
    }
}
