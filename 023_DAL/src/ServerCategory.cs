/*
 * Data item for one category node, where ParentID holds the ID of the parent category. Each
 * property set flags the item as changed so that SubmitChanges sends it. Loaders must therefore
 * reset RowState to Unchanged after filling the properties.
 */
namespace DAL
{
    /// <summary>
    /// A server category in the category tree. Every setter marks the item Modified.
    /// </summary>
    public class ServerCategory : DALDataItem
    {
        private string name;
        private int id;
        private int parentid;

        public ServerCategory()
        {
        }

        public ServerCategory(string name, int id, int parentID)
        {
            this.Name = name;
            this.ID = id;
            this.ParentID = parentID;
            // The property setters above have already set Modified; this line states the final
            // state explicitly.
            this.RowState = System.Data.DataRowState.Modified;
        }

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
    }
}
