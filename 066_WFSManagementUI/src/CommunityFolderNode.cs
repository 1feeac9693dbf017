/*
 * Holds one navigation node's title, address, feed flag and lazily created view, attached as a
 * tree item's tag.
 */
namespace WFSManagementUI
{
    public class CommunityFolderNode
    {
        public IView View { get; set; }
        public string Site { get; set; }
        public string Title { get; set; }

        private bool isRssNode = false;
        public bool IsRssNode
        {
            get { return isRssNode; }
            set { isRssNode = value; }
        }
    }
}
