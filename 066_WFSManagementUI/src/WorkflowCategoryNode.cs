using System;
using System.Collections.Generic;
using System.Linq;
using Obrotro.WorkflowStudio.Cmdlets;
using DAL;
using System.ComponentModel;
using System.IO;

namespace WFSManagementUI
{
    /// <summary>
    /// Tree node for Workflow category items.  
    /// </summary>
    public class WorkflowCategoryNode : INotifyPropertyChanged
    {
        #region fields

        private WorkflowCategory workflowCategory;
        private List<WorkflowCategory> allCategories;
        private bool isRoot;
        private Dictionary<int, object> viewCache = new Dictionary<int, object>();
        /// <summary>
        /// Nodes start expanded, and every node built by SubCategories starts again with this
        /// default.
        /// </summary>
        private bool isExpanded = true;
        
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="category"></param>
        public WorkflowCategoryNode(Dictionary<int, object> viewCache, WorkflowCategory category, List<WorkflowCategory> allCategories, WorkflowCategoryNode parent)
        {
            this.workflowCategory = category;
            this.allCategories = allCategories;
            this.Parent = parent;
            // This replaces the field's initial dictionary; child nodes receive this same cache,
            // so the whole tree shares one view per category ID.
            this.viewCache = viewCache;

        }

        /// <summary>
        /// Override the ToString method for this class to return the category name when called.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The tree shows this text for a node that has no data template.
            return this.workflowCategory.Name;
        }

        /// <summary>
        /// ID of the category
        /// </summary>
        public int ID
        {
            get { return this.workflowCategory.ID; }
        }

        /// <summary>
        /// Name of the category
        /// </summary>
        public string Name
        {
            get
            {
                return this.workflowCategory.Name;
            }
            set
            {
                // Setting the name raises no change notification; call TriggerNameDataChange
                // afterwards.
                this.workflowCategory.Name= value;
            }
        }

        /// <summary>
        /// Get or set the view assigned to this node.
        /// </summary>
        public IView View
        {
            get
            {
                // A category with no cached view returns null.
                if (viewCache.ContainsKey(ID))
                    return (IView)viewCache[ID];
                else
                    return null;
            }
            set
            {
                // Dictionary.Add throws if a view is already cached for this ID, so a view can be
                // assigned only once per category.
                viewCache.Add(ID, value);
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else
            {
                if (this.GetType() != obj.GetType())
                {
                    return false;
                }
                else
                {
                    WorkflowCategoryNode tmp = (WorkflowCategoryNode)obj;
                    // Nodes are equal when they share a category ID, whatever their name or
                    // parent, since SubCategories builds new node objects on every read.
                    if (this.ID == tmp.ID)
                        return true;
                    else
                        return false;
                }
            }
        }

        /// <summary>
        /// Determines if this node is the root node.
        /// </summary>
        public bool IsRoot
        {
            get { return isRoot; }
            set { isRoot = value; }
        }

        /// <summary>
        /// Determines if node was expanded or not.
        /// </summary>
        public bool Expanded
        {
            get { return isExpanded; }
            set
            {
                isExpanded = value;
            }
        }

        /// <summary>
        /// return the underlying workflow category
        /// </summary>
        public WorkflowCategory Category
        {
            get
            {
                return workflowCategory;
            }
        }

        /// <summary>
        /// Determines if the searchCategory is a child of the category passed in.
        /// This method is recursive.
        /// </summary>
        /// <param name="parentCategory"></param>
        /// <param name="searchCategory"></param>
        /// <returns></returns>
        public bool IsChild(WorkflowCategoryNode parentCategory, WorkflowCategory searchCategory)
        {
            bool isChild = false;
            // For each category in the list passed in
            foreach (WorkflowCategoryNode node in parentCategory.SubCategories)
            {
                // Matching is by ID, not by reference. ParentID links must form a tree; a cycle
                // would recurse without end.
                if (node.Category != null)
                {
                    //if the category passed in matches the category we searching for
                    if (node.Category.ID == searchCategory.ID)
                    {
                        // set return. value to true and break out of the loop.
                        isChild = true;
                        break;
                    }
                    else if (IsChild(node, searchCategory)) // if they don't match see if the category has children
                    {
                        isChild = true;
                        break;
                    }
                }
            }

            return isChild;
        }

        /// <summary>
        /// List of subcategories.
        /// </summary>
        public List<WorkflowCategoryNode> SubCategories
        {
            get
            {
                // A new list of new nodes is built on every read: children are taken from the
                // shared flat list by ParentID and sorted by name. A null list gives an empty
                // result.
                List<WorkflowCategoryNode> subCategories = new List<WorkflowCategoryNode>();

                if (allCategories != null)
                {
                    IEnumerable<WorkflowCategory> query;
                    try
                    {
                        //var query - find all sub categories for the current workflow category
                        query = from n in allCategories
                                where(n.ParentID==this.workflowCategory.ID)
                                orderby n.Name
                                select n;
                    }
                    catch(Exception e)
                    {
                        return subCategories;
                    }

                    //Create a new workflow category node out of each db workflow category
                    //and add it to the subcategories list
                    foreach (WorkflowCategory category in query)
                    {
                        subCategories.Add(new WorkflowCategoryNode(viewCache,category, allCategories,this));
                    }
                }

                return subCategories;
            }
        }

        /// <summary>
        /// Helper method which triggers the NotifyPropertChanged event and notifies the treeview that the subcategories list has been updated.
        /// </summary>
        public void TriggerSubCategoriesDataChange()
        {
            // Because SubCategories is rebuilt on each read, this notification makes bindings
            // fetch a fresh child list.
            OnDataChanged("SubCategories");
        }

        /// <summary>
        /// Helper method which triggers the NotifyPropertyChanged event and notifies the treeview that the name property has changed. 
        /// </summary>
        public void TriggerNameDataChange()
        {
            OnDataChanged("Name");
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnDataChanged(string PropertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }

        #endregion

        /// <summary>
        /// A null Parent marks the top of the path.
        /// </summary>
        public WorkflowCategoryNode Parent { get; set; }

        public string Path
        {
            get
            {
                List<string> parts = new List<string>();
                // Walks up to the root, then reverses so the root comes first. Example: root
                // "All", child "Finance", grandchild "Reports" gives "All\Finance\Reports" on
                // Windows.
                for (WorkflowCategoryNode workflowCategory= this; workflowCategory!= null; workflowCategory= workflowCategory.Parent)
                {
                    parts.Add(workflowCategory.Name);
                }

                parts.Reverse();
                return String.Join(System.IO.Path.DirectorySeparatorChar.ToString(), parts.ToArray());
            }
        }
    }
}
