/*
 * Keeps the workflow servers as an observable list and hands loading and saving to a data adapter
 * picked from the provider when constructed. The adapter fills the list by calling
 * CreateObjectFromDataRow once per row, which stores each loaded item as Unchanged, while AddNew
 * stores new items as Added. SubmitChanges passes the list with those row states to the adapter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Workflow servers of the store, loaded and saved through the provider's adapter.
    /// </summary>
    public class Servers : ObservableCollection<Server>, IDALCollection
    {
        private IDALProvider dalProvider;
        private IDALDataAdapter dataAdapter;

        private ObservableCollection<ErrorItem> errors = new ObservableCollection<ErrorItem>();

        public Servers(IDALProvider provider)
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
                this.dataAdapter = new ServerSQLDataAdapter(this.dalProvider);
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

        /// <summary>
        /// Name and CategoryID must hold non-null values of those types; a DBNull or other type
        /// fails the cast and no item is added.
        /// </summary>
        public void CreateObjectFromDataRow(DataRow dr)
        {
            Server item = new Server();
            item.Name = (string)dr["Name"];
            item.CategoryID = (int)dr["CategoryID"];
            // Reset after the setters marked the item Modified.
            item.RowState = DataRowState.Unchanged;
            this.Add(item);
        }
        #endregion

        /// <summary>
        /// Set the item's properties before calling this, since the setters mark an item Modified
        /// and would replace Added.
        /// </summary>
        public void AddNew(Server item)
        {
            item.RowState = DataRowState.Added;
            this.Add(item);
        }
    }
}
