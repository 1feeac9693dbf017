/*
 * Wraps one server category, server or standard view as a node for a WPF tree, and works out its
 * name, id and children from the object it holds. Children are not stored: each read of SubNodes
 * filters the full category and server lists, which every node carries, by parent id and builds
 * new child nodes. Those child nodes all share the parent's two view caches. Because nodes are
 * rebuilt, Equals matches them by kind, name and id rather than by reference. The Trigger methods
 * raise PropertyChanged so a bound tree reads SubNodes or Name again after the data changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Obrotro.WorkflowStudio.Helpers;

using DAL;
using UIHelper;

namespace WFSManagementUI
{
    public class ServerTreeNode : INotifyPropertyChanged
    {
        //Parent
        public ServerTreeNode Parent { get; set; }

        //Server and server category information
        private object nodeData;

        //Server Category and server information
        private List<ServerCategory> allCategories;
        private List<Server> allServers;
        private bool isRoot = false;

        /// <summary>
        /// Nodes start expanded; Expanded only stores this flag and raises no change notice.
        /// </summary>
        private bool isExpanded = true;

        //Full path
        public string FullPath
        {
            get
            {
                List<string> names = new List<string>();
                // Names are gathered from this node up to the root and then reversed. For a root
                // named R, a category C and a server S, the result is R, C and S joined by the
                // platform directory separator, such as R\C\S on Windows.
                for (ServerTreeNode node = this; node != null; node = node.Parent)
                {
                    names.Add(node.Name);
                }
                char[] separator = {Path.DirectorySeparatorChar} ;
                return string.Join(separator[0].ToString(), names.ToArray().Reverse().ToArray());
            }
        }

        //Caches to hold the view information associated with categories and servers
        private Dictionary<string, object> serverViewCache = new Dictionary<string, object>();
        /// <summary>
        /// The constructor replaces these with the caches it is given, so a whole tree shares the
        /// instances its root received.
        /// </summary>
        private Dictionary<int, object> categoryViewCache = new Dictionary<int, object>();

        public ServerTreeNode(object nodeData, List<ServerCategory> allCategories, List<Server> allServers,
            ServerTreeNode parent,
            Dictionary<string, object> serverViewCache, 
            Dictionary<int, object> categoryViewCache)
        {
            this.nodeData = nodeData;
            this.allCategories = allCategories;
            this.allServers = allServers;
            this.Parent = parent;
            this.serverViewCache = serverViewCache;
            this.categoryViewCache = categoryViewCache;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equality matters because SubNodes makes new node objects on every read. Two nodes are
        /// equal when both are flagged as root, when both are servers whose names match ignoring
        /// case, or when the other is not a server and both have the same Id and a case-insensitive
        /// equal name.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            ServerTreeNode servNdObj = (ServerTreeNode)obj;

            //Empty root nodes are equal
            if (servNdObj.IsRoot && this.IsRoot)
            {
                return true;
            } 
    
            // A server node's Id is always -1, so servers are told apart by name alone.
            if (servNdObj.IsServer)
            {
                if (string.Compare(servNdObj.Name, this.Name, true, System.Globalization.CultureInfo.CurrentCulture) == 0)
                {
                    if (servNdObj.IsServer && this.IsServer)
                    {
                        return true;
                    }
                    if (!servNdObj.IsServer && !this.IsServer)
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (servNdObj.Id == this.Id
                    && string.Compare(servNdObj.Name, this.Name, true, System.Globalization.CultureInfo.CurrentCulture) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        //Get the id
        public int Id
        {
            get
            {
                // Only categories carry a real id; server nodes, standard-view nodes and nodes
                // with no data all report -1.
                if (nodeData is ServerCategory)
                {
                    ServerCategory category = (ServerCategory)nodeData;
                    return category.ID;
                }
                else if (nodeData is Server)
                {
                    return -1;
                }
                return -1;
            }

        }//End of ID

        public override string ToString()
        {
            // A node with no data shows as an empty string; otherwise its display text is its
            // Name.
            if (this.nodeData == null)
            {
                return "";
            }
            return this.Name;
        }

        public bool Expanded
        {
            get { return isExpanded; }
            set { isExpanded = value; }
        }

        /// <summary>
        /// Views are cached per server name or per category id in the shared dictionaries, so a
        /// view set on one node is found again from a rebuilt node for the same server or category.
        /// </summary>
        public IView View
        {
            set 
            {
                if (this.IsServer)
                {
                    // Dictionary.Add throws if the key is already present, so a view can be set
                    // only once per server name or per category id.
                    this.serverViewCache.Add(this.Name, value);
                }
                else
                {
                    this.categoryViewCache.Add(this.Id, value);
                }
            }
            get
            {
                if (this.IsServer)
                {
                    if (this.serverViewCache.ContainsKey(this.Name))
                    {
                        return (IView)this.serverViewCache[this.Name];
                    }

                }
                else
                {
                    if (this.categoryViewCache.ContainsKey(this.Id))
                    {
                        return (IView)this.categoryViewCache[this.Id];
                    }
                }
                // Null means no view has been cached for this node yet.
                return null;
            }
        }

        //Returns true if it is a server node, else returns false
        public bool IsServer
        {
            get
            {
                if (this.nodeData is Server)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsRoot
        {
            get
            {
                return isRoot;
            }
            set
            {
                isRoot = value;
            }
        }

        //Name
        public string Name
        {
            get
            {
                string name = "";
                if (nodeData is ServerCategory)
                {
                    ServerCategory category = (ServerCategory)nodeData;
                    name = category.Name;
                }
                if (nodeData is Server)
                {
                    Server server = (Server)nodeData;
                    name = server.Name;
                }
                // A standard view can supply a name, but the setter below ignores standard views,
                // and a node with no known data gets an empty name.
                if (this.nodeData is StandardView)
                {
                    StandardView view = (StandardView)nodeData;
                    name = view.Name;
                }

                return name;
            }
            set
            {
                if (nodeData is ServerCategory)
                {
                    ServerCategory category = (ServerCategory)nodeData;
                    category.Name = value;
                }
                if (nodeData is Server)
                {
                    Server server = (Server)nodeData;
                    server.Name = value;
                }
            }
        }//End of Name

        //Category
        public ServerCategory Category
        {
            get
            {
                if (nodeData is ServerCategory)
                {
                    ServerCategory category = (ServerCategory)nodeData;
                    return category;
                }
                return null;
            }
        }

        //Server
        public Server Server
        {
            get
            {
                if (this.nodeData is Server)
                {
                    return (Server)nodeData;
                }
                return null;
            }
        }

        //StandardView
        public StandardView StandardView
        {
            get
            {
                if (this.nodeData is StandardView)
                {
                    return (StandardView)nodeData;
                }
                return null;
            }
        }

        //Sub Nodes (SubCategories, Servers)
        public List<ServerTreeNode> SubNodes
        {
            get
            {
                //If this is a server, no need to search for categories and servers, it will not have sub nodes
                if (this.IsServer)
                {
                    return null;
                }

                IEnumerable<ServerCategory> subCategories = null;
                IEnumerable<Server> servers = null;
                List<ServerTreeNode> subNodes = new List<ServerTreeNode>();

                //Get the sub categories
                if (this.allCategories != null)
                {
                    try
                    {
                        // Sub categories are those whose ParentID equals this node's Id, sorted by
                        // name; they come before the servers in the returned list.
                        subCategories = from n in this.allCategories
                                where (n.ParentID == this.Id)
                                orderby n.Name ascending
                                select n;
                    }
                    catch (Exception e)
                    {
                        TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, e, EventID.GeneralException);
                    }

                    foreach (ServerCategory category in subCategories)
                    {
                        subNodes.Add(new ServerTreeNode(category, this.allCategories, this.allServers, this, this.serverViewCache, this.categoryViewCache));
                    }
                }

                //Get the servers
                if (this.allServers != null)
                {
                    try
                    {
                        // Servers belong here when their CategoryID equals this node's Id. For
                        // example, the root with Id 0 lists the servers with CategoryID 0, sorted
                        // by name.
                        servers = from n in this.allServers
                                  where (n.CategoryID == this.Id)
                                  orderby n.Name ascending
                                  select n;
                        if (servers != null)
                        {
                            foreach (Server server in servers)
                            {
                                ServerTreeNode newnode = new ServerTreeNode(server, this.allCategories, this.allServers, this, this.serverViewCache, this.categoryViewCache);
                                subNodes.Add(newnode);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, e, EventID.GeneralException);
                    }
                }
                // A fresh list of fresh nodes is built on every read, so changes made to a
                // returned list are not kept.
                return subNodes;
            }
        }

        //Trigger sub sategory and sub server changes
        public void TriggerSubCategoriesDataChange()
        {
            // Raising a change for SubNodes makes a bound tree read the property again, and so
            // rebuild the children from the current lists.
            this.OnDataChanged("SubNodes");
        }

        //Trigger name changes
        public void TriggerNameDataChange()
        {
            this.OnDataChanged("Name");
        }

        //INotifyPropertyChanged members
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnDataChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the check and the call cannot make it null.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        //Returns true if the id exists within the sub categories
        public bool IsChild(ServerTreeNode parentCategory, int id)
        { 
            // Searches depth first through the category descendants of parentCategory, not of this
            // node, for a category with the given id; server children are skipped because their
            // Category is null. If A holds B and B holds C, IsChild(A, C's ID) finds C through B.
            bool exists = false;

            foreach(ServerTreeNode category in parentCategory.SubNodes)
            {
                if (category.Category != null && category.Category.ID == id)
                {
                    exists = true;
                    break;
                }

                if (category.Category != null && IsChild(category, id))
                {
                    exists = true;
                    break;
                }
            }
            return exists;
        }

    }
}
