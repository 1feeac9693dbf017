/*
 * Collection of server categories that implements IDALCollection by forwarding QueryAll, Query and
 * SubmitChanges to an adapter chosen by provider kind at construction. During a load, the adapter
 * calls back CreateObjectFromDataRow for each row, and SubmitChanges fills Errors with any
 * failures.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Server categories of the store, loaded and saved through the provider's adapter.
    /// </summary>
    public class ServerCategories : ObservableCollection<ServerCategory>, IDALCollection
    {
        private IDALProvider dalProvider;
        private IDALDataAdapter dataAdapter;

        private ObservableCollection<ErrorItem> errors = new ObservableCollection<ErrorItem>();

        public ServerCategories(IDALProvider provider)
        {
            this.dalProvider = provider;
            this.InitDataAdapter();
        }

        /// <summary>
        /// Only SqlServer gets an adapter.
        /// </summary>
        private void InitDataAdapter()
        {
            if (dalProvider.Provider == DataProvider.SqlServer)
            {
                // For any other provider, dataAdapter stays null, so the forwarding methods need a
                // SqlServer provider.
                this.dataAdapter = new ServerCategorySQLDataAdapter(this.dalProvider);
            }
        }

        #region IDALCollection Members

        public ObservableCollection<ErrorItem> Errors
        {
            get { return this.errors; }
        }

        public void QueryAll()
        {
            this.dataAdapter.QueryAll(this);
        }

        public void Query(Dictionary<string, string> parameters)
        {
            this.dataAdapter.Query(this, parameters);
        }

        public ObservableCollection<DALDataItem> SubmitChanges()
        {
            return this.dataAdapter.SubmitChanges(this);
        }

        public void CreateObjectFromDataRow(DataRow dr)
        {
            ServerCategory item = new ServerCategory();
            // These direct casts need non-null columns; a DBNull in Name, ParentID or ID throws
            // InvalidCastException.
            item.Name = (string)dr["Name"];
            item.ParentID = (int)dr["ParentID"];
            item.ID = (int)dr["ID"];
            // Reset after the setters marked the item Modified.
            item.RowState = DataRowState.Unchanged;
            this.Add(item);
        }
        #endregion

        public void AddNew(ServerCategory item)
        {
            // Marking the item Added makes SubmitChanges send it as an insert. This must come
            // after any property sets, which would otherwise mark it Modified.
            item.RowState = DataRowState.Added;
            this.Add(item);
        }
    }
}
