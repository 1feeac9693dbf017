/*
 * Holds workflow categories as an observable list that also serves as the IDALCollection the SQL
 * adapter fills and submits. Loading goes through the adapter, which calls back into
 * CreateObjectFromDataRow once per row. AddNew marks new items so that SubmitChanges can find
 * them, and Errors collects the failures the adapter reports.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Data;

namespace DAL
{
    public class WorkflowCategories : ObservableCollection<WorkflowCategory>, IDALCollection
    {
        private IDALProvider dalProvider;
        private IDALDataAdapter dataAdapter;

        private ObservableCollection<ErrorItem> errors = new ObservableCollection<ErrorItem>();

        #region Constructors
        public WorkflowCategories(IDALProvider provider)
        {
            this.dalProvider = provider;
            this.InitDataAdapter();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Only DataProvider.SqlServer gets an adapter. For any other provider dataAdapter stays
        /// null, so QueryAll, Query and SubmitChanges need a SqlServer provider.
        /// </summary>
        private void InitDataAdapter()
        {
            DataProvider dataProvider = dalProvider.Provider;
            switch (dataProvider)
            {
                case DataProvider.SqlServer:
                    this.dataAdapter = new WorkflowCategorySQLDataAdapter(this.dalProvider);
                    break;
            }
        }

        #endregion
        #region IDALCollection Members

        public System.Collections.ObjectModel.ObservableCollection<ErrorItem> Errors
        {
            get { return this.errors; }
        }

        public void QueryAll()
        {
            this.dataAdapter.QueryAll(this);
        }

        public void Query(System.Collections.Generic.Dictionary<string, string> parameters)
        {
            this.dataAdapter.Query(this, parameters);
        }

        public System.Collections.ObjectModel.ObservableCollection<DALDataItem> SubmitChanges()
        {
            return this.dataAdapter.SubmitChanges(this);
        }

        public void CreateObjectFromDataRow(System.Data.DataRow dr)
        {
            WorkflowCategory workflow = new WorkflowCategory();
            workflow.Name = (string)dr["Name"];
            workflow.ParentID = (int)dr["ParentID"];
            workflow.ID = (int)dr["ID"];
            // This line must stay after the property assignments, because each setter marks the
            // item Modified. Resetting the state here makes freshly loaded rows count as
            // unchanged.
            workflow.RowState = DataRowState.Unchanged;
            this.Add(workflow);
        }
        #endregion

        public void AddNew(WorkflowCategory category)
        {
            // Marks the item Added before adding it. Setting any property afterwards switches its
            // state to Modified.
            category.RowState = DataRowState.Added;
            this.Add(category);
        }
    
    }
}
