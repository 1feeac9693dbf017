/*
 * A workflow category row with a name, an ID and a parent ID, where every property setter marks
 * the item Modified so that changes can be detected.
 */
namespace DAL
{
    public class WorkflowCategory : DALDataItem
    {
        #region Private members
        private string name;
        private int id;
        private int parentid;
        #endregion

        #region Constructors
        public WorkflowCategory()
        {
        }

        /// <summary>
        /// Marks the item Modified even though it is newly built. An item meant for insertion gets
        /// its Added state from WorkflowCategories.AddNew.
        /// </summary>
        public WorkflowCategory(string name, int id, int parentID)
        {
            this.Name = name;
            this.ID = id;
            this.ParentID = parentID;
            this.RowState = System.Data.DataRowState.Modified;
        }

        #endregion

        #region Properties
        public string Name
        {
            get { return name; }
            set 
            { 
                name = value;
                this.RowState = System.Data.DataRowState.Modified;
            }
        }

        public int ID
        {
            get { return id; }
            set 
            { 
                id = value;
                this.RowState = System.Data.DataRowState.Modified;
            }
        }

        public int ParentID
        {
            get { return parentid; }
            set 
            { 
                parentid = value;
                this.RowState = System.Data.DataRowState.Modified;
            }
        }

        #endregion
    }
}
