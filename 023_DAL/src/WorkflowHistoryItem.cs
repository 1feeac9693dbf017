/*
 * Holds one note's workflow id and text. Any set, even of an equal value, marks the item Modified,
 * so loaders reset RowState to Unchanged after filling it.
 */
namespace DAL
{
    /// <summary>
    /// One history note of a workflow. Every setter marks the item Modified.
    /// </summary>
    public class WorkflowHistoryItem : DALDataItem
    {
        private int workflowID;
        private string description;

        public int WorkflowID
        {
            get { return workflowID; }
            set
            {
                workflowID = value;
                this.RowState = System.Data.DataRowState.Modified;
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                this.RowState = System.Data.DataRowState.Modified;
            }
        }

        /// <summary>
        /// Shows the description in lists; this is null while Description was never set.
        /// </summary>
        public override string ToString()
        {
            return this.Description;
        }
    }
}
