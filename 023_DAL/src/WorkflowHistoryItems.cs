/*
 * Keeps workflow history notes as an observable list and hands loading and saving to a data
 * adapter picked from the provider when constructed. The adapter fills the list through
 * CreateObjectFromDataRow, which stores loaded notes as Unchanged, while AddNew stores new ones as
 * Added. SubmitChanges passes the list with those row states to the adapter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

namespace DAL
{
    /// <summary>
    /// History notes of workflows; Query takes the "WorkflowID" parameter to read one workflow's notes.
    /// </summary>
    public class WorkflowHistoryItems : ObservableCollection<WorkflowHistoryItem>, IDALCollection
    {
        private IDALProvider dalProvider;
        private IDALDataAdapter dataAdapter;

        private ObservableCollection<ErrorItem> errors = new ObservableCollection<ErrorItem>();

        public WorkflowHistoryItems(IDALProvider provider)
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
                this.dataAdapter = new WorkflowHistorySQLDataAdapter(this.dalProvider);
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
            // The dictionary goes to the adapter unchanged, and the adapter decides which keys it
            // reads.
            this.dataAdapter.Query(this, parameters);
        }

        public ObservableCollection<DALDataItem> SubmitChanges()
        {
            return this.dataAdapter.SubmitChanges(this);
        }

        /// <summary>
        /// WorkflowID and Description must hold non-null int and string values, or the cast fails
        /// before the item is added.
        /// </summary>
        public void CreateObjectFromDataRow(DataRow dr)
        {
            WorkflowHistoryItem item = new WorkflowHistoryItem();
            item.WorkflowID = (int)dr["WorkflowID"];
            item.Description = (string)dr["Description"];
            // Reset after the setters marked the item Modified.
            item.RowState = DataRowState.Unchanged;
            this.Add(item);
        }
        #endregion

        /// <summary>
        /// Set WorkflowID and Description first, because each setter marks the item Modified and
        /// would overwrite Added.
        /// </summary>
        public void AddNew(WorkflowHistoryItem item)
        {
            item.RowState = DataRowState.Added;
            this.Add(item);
        }
    }
}
