namespace DAL
{
    /// <summary>
    /// A workflow server known to the store, by name, in one server category. Every setter marks
    /// the item Modified.
    /// </summary>
    public class Server : DALDataItem
    {
        private string name;
        private int categoryID;

        public Server()
        {
        }

        public Server(string name, int categoryID)
        {
            this.Name = name;
            this.CategoryID = categoryID;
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

        public int CategoryID
        {
            get { return categoryID; }
            set
            {
                categoryID = value;
                this.RowState = System.Data.DataRowState.Modified;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
