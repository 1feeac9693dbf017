/*
 * Keeps a row state for a data item, Unchanged until set; MarkForDelete sets it to Deleted through
 * RowState.
 */
namespace DAL
{
    public class DALDataItem
    {
        private System.Data.DataRowState state = System.Data.DataRowState.Unchanged;
        public System.Data.DataRowState RowState
        {

            get { return state; }
            set { state = value; }
        }

        public void MarkForDelete()
        {
            RowState = System.Data.DataRowState.Deleted;
        }
    }
}
