/*
 * Holds DeploymentDataItem objects for binding and hands loading, saving and the binary deployment
 * content to an adapter picked from the provider at construction. CreateObjectFromDataRow turns a
 * result row into an Unchanged item and adds it, and AddNew marks an item Added. Reading and
 * writing the byte content go only through the SQL Server adapter.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Security.Principal;

namespace DAL
{
    public class DeploymentDataItems : ObservableCollection<DeploymentDataItem>, IDALCollection
    {
        IDALProvider dalProvider;
        IDALDataAdapter dataAdapter;
        ObservableCollection<ErrorItem> errors = new ObservableCollection<ErrorItem>();

        public DeploymentDataItems(IDALProvider provider)
        {
            dalProvider = provider;
            InitDataAdapter();
        }

        void InitDataAdapter()
        {
            // Only a SqlServer provider gets an adapter, and QueryAll, Query and SubmitChanges use
            // the field directly, so they need it set.
            if (dalProvider.Provider == DataProvider.SqlServer)
            {
                dataAdapter = new DeploymentDataSQLDataAdapter(dalProvider);
            }
        }

        public byte[] GetDeploymentData(DeploymentDataItem dataItem)
        {
            if (dataAdapter is DeploymentDataSQLDataAdapter)
            {
                DeploymentDataSQLDataAdapter sqladapter = (DeploymentDataSQLDataAdapter)dataAdapter;
                return sqladapter.GetDeploymentData(dataItem);
            }
            // Null comes back when the adapter is not the SQL one, and SetDeploymentData does
            // nothing in that case.
            return null;
        }

        public void SetDeploymentData(DeploymentDataItem dataItem, byte[] content)
        {
            if (dataAdapter is DeploymentDataSQLDataAdapter)
            {
                DeploymentDataSQLDataAdapter sqladapter = (DeploymentDataSQLDataAdapter)dataAdapter;
                sqladapter.SetDeploymentData(dataItem, content);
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
            dataAdapter.Query(this, parameters);
        }

        public System.Collections.ObjectModel.ObservableCollection<DALDataItem> SubmitChanges()
        {
            return dataAdapter.SubmitChanges(this);
        }

        public void CreateObjectFromDataRow(DataRow dr)
        {
            DeploymentDataItem deploy = new DeploymentDataItem();
            if (!dr["Server"].Equals(System.DBNull.Value))
            {
                deploy.Server = (string)dr["Server"];
            }

            if (!dr["ModificationTime"].Equals(System.DBNull.Value))
            {
                // The time round-trips: on a UTC+2 machine, a cell value of 10:00 with Kind
                // Unspecified is stored as 08:00 UTC by the setter and read back as 10:00 by the
                // getter.
                deploy.ModificationTime = (DateTime)dr["ModificationTime"];
            }

            if (!dr["User"].Equals(System.DBNull.Value))
            {
                deploy.UserName = (string)dr["User"];
            }

            // The setters marked the item Modified, so it is reset to Unchanged after loading.
            deploy.RowState = DataRowState.Unchanged;
            Add(deploy);
        }

        #endregion
        // just add the deployment item
        public void AddNew(DeploymentDataItem dataItem)
        {
            dataItem.RowState = DataRowState.Added;
            this.Add(dataItem);
        }
    }
}
