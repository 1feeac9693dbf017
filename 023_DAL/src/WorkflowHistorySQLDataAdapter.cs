/*
 * Loads, adds and deletes workflow history rows through SQL Server stored procedures, using the
 * DBManager of an opened SQLDataProvider. Query and QueryAll clear the collection, run
 * dbo.GetWFHistoryItems and pass each row of the first result table to the collection's
 * CreateObjectFromDataRow. SubmitChanges inserts only Added items and logs failures in the
 * collection's Errors, while Delete returns its failure instead.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Collections.ObjectModel;

namespace DAL
{
    public class WorkflowHistorySQLDataAdapter : IDALDataAdapter
    {
        IDALProvider dalProvider;
        /// <summary>
        /// Set only when the given provider is an SQLDataProvider; Delete relies on it, while the
        /// other methods cast dalProvider themselves.
        /// </summary>
        SQLDataProvider sqlProvider;

        public WorkflowHistorySQLDataAdapter(IDALProvider dalProvider) 
        {
            this.dalProvider = dalProvider;
            if (dalProvider is SQLDataProvider)
            {
                sqlProvider = (SQLDataProvider)dalProvider;
            }          
        }		
		
		public void Query(IDALCollection dalCollectionInterface, 
            Dictionary<string, string> parameters) 
        {
			// The collection must also implement IList or this cast throws; clearing first makes
			// each query replace, not append.
			IList collection = (IList)dalCollectionInterface;
			collection.Clear();
            // Defaults to 0 when the key is absent or its value is null; {"WorkflowID": "42"}
            // sends 42, and a non-numeric value makes int.Parse throw.
            int workflowID = 0;
            if(parameters.ContainsKey("WorkflowID"))
            {
                string id = parameters["WorkflowID"];
                if (id != null)
                {
                    workflowID = int.Parse(id);
                }
                               
            }
            SQLDataProvider iProvider = (SQLDataProvider)dalProvider;
			DBParameters dbParameters = new DBParameters(iProvider.DBManager);
            dbParameters.CreateParameters(1);
			dbParameters.AddParameters(0,"@workflowID",workflowID);
			DataSet ds = iProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, 
				dbParameters, "dbo.GetWFHistoryItems");
            // Only the first result table is read; a call returning no table leaves the collection
            // empty.
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    dalCollectionInterface.CreateObjectFromDataRow(dr);
                }
            }
			
		}

        public void QueryAll(IDALCollection dalCollectionInterface)
        {
            IList collection = (IList)dalCollectionInterface;
			collection.Clear();

			SQLDataProvider iProvider = (SQLDataProvider)dalProvider;
			DBParameters dbParameters = new DBParameters(iProvider.DBManager);
			
			DataSet ds = iProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, 
				dbParameters, "dbo.GetWFHistoryItems");
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    dalCollectionInterface.CreateObjectFromDataRow(dr);
                }
            }
        }       

        /// <summary>
        /// Returns null on success; any exception becomes an ErrorItem with no data item attached.
        /// </summary>
        public ErrorItem Delete(int workflowID) 
        {
			ErrorItem err = null;
			
				try
				{
					DBParameters dbParameters = new DBParameters(sqlProvider.DBManager);
					dbParameters.CreateParameters(1);
					dbParameters.AddParameters(0, "@workflowID", workflowID);
					sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, dbParameters, "dbo.DeleteWFHistoryItem");
				} 
                catch(Exception ex)
                {
					err = new ErrorItem();
					err.Exception = ex;
                    err.DataItem = null;
					err.Message = ErrorUtil.LookupError(ex.Message);					
                }
            
			return err;
        }		
       

        public ObservableCollection<DALDataItem> SubmitChanges(IDALCollection dalCollectionInterface)
        {
			SQLDataProvider iProvider = (SQLDataProvider)dalProvider;
            // Receives each item whose insert succeeded; it is returned empty when no collection
            // is passed.
            ObservableCollection<DALDataItem> unchangedItems = new ObservableCollection<DALDataItem>();

            if (dalCollectionInterface == null)
            {
                return unchangedItems;
            }

			// Errors from an earlier submit are dropped so the list reflects only this call.
			dalCollectionInterface.Errors.Clear();
			IList collection = (IList)dalCollectionInterface;

			foreach (WorkflowHistoryItem whi in collection) 
            {
				switch(whi.RowState) 
                {
					// Each Added item is inserted with its WorkflowID and Description; a failure
					// is recorded against that item and the loop moves on.
					case DataRowState.Added:							
							try
							{
								DBParameters dbParameters = new DBParameters(iProvider.DBManager);
								dbParameters.CreateParameters(2);
                                dbParameters.AddParameters(0, "@workflowID", whi.WorkflowID);
								dbParameters.AddParameters(1, "@description", whi.Description);
								iProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure,dbParameters,"dbo.AddWFHistoryItem");
                                unchangedItems.Add(whi);
							} 
							catch(Exception ex)
							{
								ErrorItem err = new ErrorItem();
								err.Exception = ex;
                                err.DataItem = whi;
                                err.Message = ErrorUtil.LookupError(ex.Message);
								dalCollectionInterface.Errors.Add(err);
							}
												
						    break;
                    // Items in any other row state are skipped, so edits and removals are not
                    // written by this method.
                    default:
                        break;
				}
			}
            return unchangedItems;
        }        
    }
  }
