/*
 * Keeps a bindable list of DeploymentCacheItem objects and forwards loading and saving to a data
 * adapter chosen once from the provider. CreateObjectFromDataRow turns a result row into an
 * Unchanged item and adds it, and AddNew marks new items Added so they can be told apart from
 * loaded ones. The deployment checks and the per-server delete work only through the SQL Server
 * adapter; with any other adapter they return false or do nothing.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Security.Principal;

namespace DAL
{	
	public class DeploymentCacheItems : ObservableCollection<DeploymentCacheItem>, IDALCollection
	{			
		IDALProvider dalProvider;
		IDALDataAdapter dataAdapter;
		ObservableCollection<ErrorItem> errors = new ObservableCollection<ErrorItem>();

		public DeploymentCacheItems(IDALProvider provider)
		{
			dalProvider = provider;
			InitDataAdapter();
		}

		void InitDataAdapter()
		{
			// Only a SqlServer provider gets an adapter, and QueryAll, Query and SubmitChanges use
			// the field directly, so they need that provider.
			if (dalProvider.Provider == DataProvider.SqlServer)
			{
				dataAdapter = new DeploymentCacheSQLDataAdapter(dalProvider);
			}
		}

        public bool IsWorkflowDeployed(string workflowName, string version, bool latestVersion)
        {
            // An adapter other than the SQL one answers false, so false can also mean the check
            // did not run.
            if (dataAdapter is DeploymentCacheSQLDataAdapter)
            {
                DeploymentCacheSQLDataAdapter sqladapter = (DeploymentCacheSQLDataAdapter)dataAdapter;
                return sqladapter.IsWorkflowDeployed(this, workflowName, version, latestVersion);
            }
            return false;

        }

        public bool DeploymentCacheItemExists(IDALCollection dalCollectionInterface, string workflowName, string version)
        {
            if (dataAdapter is DeploymentCacheSQLDataAdapter)
            {
                DeploymentCacheSQLDataAdapter sqladapter = (DeploymentCacheSQLDataAdapter)dataAdapter;
                return sqladapter.DeploymentCacheItemExists(this, workflowName, version);
            }
            return false;
        }

        public void DeleteAllDeploymentCacheForServer(string server)
        {
            if (dataAdapter is DeploymentCacheSQLDataAdapter)
            {
                DeploymentCacheSQLDataAdapter sqladapter = (DeploymentCacheSQLDataAdapter)dataAdapter;
                sqladapter.DeleteAllDeploymentCacheForServer(this, server);
            }
        }

        #region IDALCollection Members

        public ObservableCollection<ErrorItem> Errors
		{
			get
			{
				return errors;
			}
		}

        public void QueryAll()
		{
			dataAdapter.QueryAll(this);
		}

        public void Query(System.Collections.Generic.Dictionary<string, string> parameters)
		{
			dataAdapter.Query( this, parameters);
		}

        public System.Collections.ObjectModel.ObservableCollection<DALDataItem> SubmitChanges()
		{
			return dataAdapter.SubmitChanges(this);            
		}
		
		public void CreateObjectFromDataRow( DataRow dr )
		{
            DeploymentCacheItem workflow = new DeploymentCacheItem();
            // Name is cast without a DBNull check, so a null name in the row throws
            // InvalidCastException, while a null Server or Version leaves that field as an empty
            // string. ModificationTime is not read from the row.
            workflow.WorkflowName = (string)dr["Name"];

            if (!dr["Server"].Equals(System.DBNull.Value))
            {
                workflow.Server = (string)dr["Server"];
            }

            if (!dr["Version"].Equals(System.DBNull.Value))
            {
                workflow.Version = (string)dr["Version"];
            }

            // The setters above marked the item Modified, so it is reset to Unchanged to show it
            // matches the stored row.
            workflow.RowState = DataRowState.Unchanged;
            Add(workflow);
		}

        #endregion
		// just add the deployment item
		public void AddNew( DeploymentCacheItem cacheItem )
		{
			cacheItem.RowState = DataRowState.Added;
			this.Add (cacheItem);
		}
	} 
}
