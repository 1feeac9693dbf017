/*
 * Loads and saves ServerCategory items for a collection through SQL Server stored procedures.
 * QueryAll empties the collection and refills it by passing each returned row to the collection's
 * CreateObjectFromDataRow. SubmitChanges walks the items and runs a delete, update or insert
 * procedure according to each item's RowState. It records failures in the collection's Errors
 * instead of stopping, then reloads the whole collection. It returns the changed items, using
 * objects rebuilt from the procedure results for updates and inserts.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections.ObjectModel;
using System.Collections;
using System;
using System.Collections.Generic;

using DAL;

namespace DAL
{
    public class ServerCategorySQLDataAdapter : IDALDataAdapter
    {
        private IDALProvider dalProvider;
        private SQLDataProvider sqlProvider;

        public ServerCategorySQLDataAdapter(IDALProvider dalProvider)
        {           
            this.dalProvider = dalProvider;
            // The field is set only for a SQLDataProvider, but QueryAll and SubmitChanges cast
            // dalProvider into locals of the same name, so any other provider makes them throw
            // InvalidCastException.
            if (dalProvider is SQLDataProvider)
            {
                sqlProvider = (SQLDataProvider)dalProvider;
            }
        }

        #region IDALDataAdapter Members

        public void Query(IDALCollection dalCollectionInterface, System.Collections.Generic.Dictionary<string, string> parameters)
        {
            // Filtered queries are not supported; callers load through QueryAll.
            throw new System.NotSupportedException();
        }

        public void QueryAll(IDALCollection dalCollectionInterface)
        {
            IList dalCollection;

            // Clear and repopulate the items
            dalCollection = (IList)dalCollectionInterface;
            // The collection is cleared before the procedure runs, so if ExecuteDataSet throws,
            // the collection is left empty.
            dalCollection.Clear();

            SQLDataProvider sqlProvider = (SQLDataProvider)dalProvider;
            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
            DataSet dataSet = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.GetServerCategories");

            if (dataSet.Tables.Count > 0)
            {
                // Only the first result table is read, and each row is handed back to the
                // collection, which builds the item and adds it.
                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    dalCollectionInterface.CreateObjectFromDataRow(dr);
                }
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<DALDataItem> SubmitChanges(IDALCollection dalCollectionInterface)
        {
            SQLDataProvider sqlProvider = (SQLDataProvider)dalProvider;
            ObservableCollection<DALDataItem> changedItems = new ObservableCollection<DALDataItem>();

            // A null collection gives an empty result without any database call.
            if (dalCollectionInterface == null)
                return changedItems;

            // Errors is cleared so that after the call it holds only this submission's failures.
            dalCollectionInterface.Errors.Clear();

            IList genericcollection = (IList)dalCollectionInterface;

            // The foreach cast requires every element to be a ServerCategory; Unchanged and
            // Detached items match no case and are left alone.
            foreach (ServerCategory o in genericcollection)
            {
                switch (o.RowState)
                {
                    case DataRowState.Deleted:
                        try
                        {
                            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
                            parameters.CreateParameters(1);
                            parameters.AddParameters(0, "@id", o.ID);

                            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.DeleteServerCategory");
                            // A deleted item is reported as the local object itself, because
                            // ExecuteNonQuery gives no row back.
                            changedItems.Add(o);
                        }
                        catch (Exception ex)
                        {
                            // Each failure is stored with its item and a message from
                            // ErrorUtil.LookupError, and the loop goes on to the next item.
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
                            parameters.CreateParameters(3);
                            parameters.AddParameters(0, "@name", o.Name);
                            parameters.AddParameters(1, "@id", o.ID);
                            parameters.AddParameters(2, "@parentid", o.ParentID);

                            DataSet dataSet = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.UpdateServerCategory");

                            if (dataSet != null && dataSet.Tables.Count > 0)
                            {
                                // A temporary collection turns the returned rows into fresh
                                // ServerCategory objects, and those objects, not o, go into
                                // changedItems.
                                ServerCategories sc = new ServerCategories(dalProvider);

                                foreach (DataRow dr in dataSet.Tables[0].Rows)
                                {
                                    sc.CreateObjectFromDataRow(dr);
                                }

                                foreach (ServerCategory sco in sc)
                                {
                                    changedItems.Add(sco);
                                }
                            }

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
                            parameters.AddParameters(1, "@parentid", o.ParentID);

                            // No @id is sent, so the rows the procedure returns are the only
                            // source of the stored category in changedItems; an empty result adds
                            // nothing.
                            DataSet dataSet = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.AddServerCategory");

                            if (dataSet != null && dataSet.Tables.Count > 0)
                            {
                                ServerCategories sc = new ServerCategories(dalProvider);

                                foreach (DataRow dr in dataSet.Tables[0].Rows)
                                {
                                    sc.CreateObjectFromDataRow(dr);
                                }

                                foreach (ServerCategory sco in sc)
                                {
                                    changedItems.Add(sco);
                                }
                            }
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
                }
            }
            // The reload comes after the loop because clearing the collection while foreach
            // enumerates it would throw. It also replaces the local objects, so an item whose
            // change failed is kept only through Errors.
            QueryAll(dalCollectionInterface);
            // Example: one Deleted and one Added item give the deleted object plus the objects
            // built from the rows dbo.AddServerCategory returned.
            return changedItems;
        }

        #endregion
    }
}
