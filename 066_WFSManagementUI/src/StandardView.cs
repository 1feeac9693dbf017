/*
 * Plain holder of a view name and a category id, which ServerTreeNode can wrap as node data to
 * show the view under that name.
 */
namespace WFSManagementUI
{
    public class StandardView
    {
        public StandardView(string name, int categoryId)
        {
            this.CategoryId = categoryId;
            this.name = name;
        }

        public StandardView()
        {
        }

        private string name;
        private int categoryId;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }
    }
}
