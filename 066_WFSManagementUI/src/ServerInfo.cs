/*
 * Wraps a server tree node for display, copying its name and recording in Type whether the node is
 * a server.
 */
namespace WFSManagementUI
{
    public class ServerInfo
    {
        public ServerInfo(ServerTreeNode node)
        {
            Node = node;
            Name = node.Name;
            if (node.IsServer)
            {
                Type = true;
            }
            else
            {
                Type = false;
            }
        }

        public bool Type { get; set; }

        public string Name { get; set; }

        public ServerTreeNode Node { get; set; }
    }
}
