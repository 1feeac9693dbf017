/*
 * Reads and writes WorkflowCategory items through SQL Server stored procedures for a collection.
 * QueryAll empties the collection and rebuilds it from dbo.GetWorkflowCategories through the
 * collection's CreateObjectFromDataRow. SubmitChanges runs a delete, update or insert procedure
 * for each item according to its RowState and turns update and insert results into fresh objects
 * for the returned list. It records failures in Errors and keeps going, then reloads the
 * collection. Deleted items are sent to the database but are not included in the returned list.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections.ObjectModel;
using System.Collections;
using System;
using System.Collections.Generic;


namespace DAL
{
    public class WorkflowCategorySQLDataAdapter : IDALDataAdapter
    {
        private IDALProvider dalProvider;
        private SQLDataProvider sqlProvider;

        public WorkflowCategorySQLDataAdapter(IDALProvider dalProvider)
        {
            
            this.dalProvider = dalProvider;
            // Only a SQLDataProvider sets this field, but QueryAll and SubmitChanges cast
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
            // No filtered query exists here; load with QueryAll.
            throw new System.NotSupportedException();
        }

        public void QueryAll(IDALCollection dalCollectionInterface)
        {
            IList dalCollection;

            // Clear and repopulate the items
            dalCollection = (IList)dalCollectionInterface;
            // The collection is emptied before the database call, so an exception from
            // ExecuteDataSet leaves it empty.
            dalCollection.Clear();

            SQLDataProvider sqlProvider = (SQLDataProvider)dalProvider;
            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
            DataSet dataSet = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.GetWorkflowCategories");

            if (dataSet.Tables.Count > 0)
            {
                // Rows come only from the first result table, and each is handed back to the
                // collection, which builds the item and adds it.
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
                
            // A null collection returns an empty list without contacting the database.
            if ( dalCollectionInterface == null )
                return changedItems;
            
            // Clearing here means Errors lists only the failures from this submission.
            dalCollectionInterface.Errors.Clear();

            IList genericcollection = (IList)dalCollectionInterface;

            // The foreach cast requires every element to be a WorkflowCategory; Unchanged and
            // Detached items match no case and are skipped.
            foreach (WorkflowCategory o in genericcollection)
            {                
                switch (o.RowState)
                {
                    case DataRowState.Deleted:                        
                        try
                        {
                            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
                            parameters.CreateParameters(1);
                            parameters.AddParameters(0, "@id", o.ID);

                            // A successful delete adds nothing to changedItems, so deleted
                            // categories do not appear in the result.
                            sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, "dbo.DeleteWorkflowCategory");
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
                            parameters.CreateParameters(3);
                            parameters.AddParameters(0, "@name", o.Name);
                            parameters.AddParameters(1, "@ID", o.ID);
                            parameters.AddParameters(2, "@ParentID", o.ParentID);

                            DataSet dataSet = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.UpdateWorkflowCategory");

                            if (dataSet != null && dataSet.Tables.Count > 0)
                            {
                                // A throwaway collection turns the procedure's rows into new
                                // WorkflowCategory objects; those objects, not o, are returned,
                                // and an empty result adds nothing.
                                WorkflowCategories sc = new WorkflowCategories(dalProvider);

                                foreach (DataRow dr in dataSet.Tables[0].Rows)
                                {
                                    sc.CreateObjectFromDataRow(dr);
                                }

                                foreach (WorkflowCategory sco in sc)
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
                            parameters.AddParameters(1, "@ParentID", o.ParentID);

                            // The insert sends no ID, so the returned rows are what give the
                            // caller the stored category.
                            DataSet dataSet = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.AddWorkflowCategory");

                            if (dataSet != null && dataSet.Tables.Count > 0)
                            {
                                // Update the local data collections from any return values
                                WorkflowCategories sc = new WorkflowCategories(dalProvider);

                                foreach (DataRow dr in dataSet.Tables[0].Rows)
                                {
                                    sc.CreateObjectFromDataRow(dr);
                                }

                                foreach (WorkflowCategory sco in sc)
                                {
                                    changedItems.Add(sco);
                                }
                                
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure keeps the original item and a message from
                            // ErrorUtil.LookupError, and the loop moves on to the next item.
                            ErrorItem eo = new ErrorItem();
                            eo.Exception = ex;
                            eo.DataItem = o;
                            eo.Message = ErrorUtil.LookupError(ex.Message);
                            dalCollectionInterface.Errors.Add(eo);

                        }
                        break;
                }
            }
           
            // The reload must come after the loop, since clearing the collection during foreach
            // would invalidate the enumerator. It also drops unsaved local edits, so a failed item
            // is kept only through Errors.
            QueryAll(dalCollectionInterface);
            // Example: one Deleted and one Added category that both succeed return only the
            // objects built from the rows dbo.AddWorkflowCategory returned.
            return changedItems;
        }

        #endregion
    }
}
