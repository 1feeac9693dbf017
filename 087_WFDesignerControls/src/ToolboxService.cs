/*
 * Implements the designer's IToolboxService and keeps the actual toolbox as a tree of
 * SelfHostToolboxItemList nodes under one unnamed root. At construction and on Refresh,
 * AddToolboxEntries pulls configured activities from ToolboxItemSource and user snippets from
 * ToolboxItemUserSnippetSource. It files each item under the list path named by its TreePath
 * through CreateActivityList, and it always ensures a top-level MySnippets folder. Data objects
 * are turned back into toolbox items directly when they carry a ToolboxItem, or else through
 * creator callbacks registered with AddCreator and found by FindToolboxItemCreator. A creator key
 * is the format name, optionally suffixed with a host's hash code.
 */
#region Using Directives

using System.Diagnostics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using Sxe = ActiproSoftware.SyntaxEditor;
using Obrotro.WorkflowStudio.Helpers;
using System.Windows.Forms;

using System.Workflow.Activities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.WFSResources.Properties;
using WFSDesignerLibrary;

#endregion



namespace WFDesignerControls
{
    /// <summary>
    /// Provides the default toolbox service for a designer instance.
    /// </summary>
    public class ToolboxService : IToolboxService
    {
        #region Local members

        /// <summary>
        /// Handed to the item sources when entries are built; changing it through Provider does not
        /// rebuild existing items until Refresh runs.
        /// </summary>
        IServiceProvider provider;
        /// <summary>
        /// Created on the first AddCreator call and null until then, which FindToolboxItemCreator
        /// and RemoveCreator both check. Keys are "format" for global creators or "format,
        /// hashcode" for host-scoped ones, and values are ToolboxItemCreatorCallback delegates.
        /// </summary>
        Hashtable customCreators;
        /// <summary>
        /// Read by GetSelectedToolboxItem and SetCursor; while null, no item is reported as
        /// selected and the cursor is left to the designer.
        /// </summary>
        Type currentSelection;
        IUserInterfaceService userInterfaceService;
        /// <summary>
        /// Root of the toolbox tree, with an empty name and no parent; top-level categories are its
        /// ChildLists.
        /// </summary>
        SelfHostToolboxItemList toolboxItems = new SelfHostToolboxItemList("", null);

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ToolboxService class.
        /// </summary>
        public ToolboxService()
        {
            // Without a user interface service, ToolboxItemSource returns an empty list, because
            // it needs that service to read the configuration.
            AddToolboxEntries();
        }

        /// <summary>
        /// Initializes a new instance of the ToolboxService class with the specified service provider.
        /// </summary>
        public ToolboxService(IServiceProvider provider, IUserInterfaceService userInterfaceService)
        {
            this.provider = provider;
            this.userInterfaceService = userInterfaceService;
            // Both fields must be assigned before AddToolboxEntries runs, because it hands them to
            // the item sources.
            AddToolboxEntries();
        }

        /// <summary>
        /// Gets or sets a service provider.
        /// </summary>
        public IServiceProvider Provider
        {
            get
            {
                return provider;
            }
            set
            {
                provider = value;
            }
        }

        #endregion
        /// <summary>
        /// Replacing the root affects every later lookup, including GetMySnippetsList and
        /// RemoveToolboxItem; Refresh clears and refills whichever root is current.
        /// </summary>
        public SelfHostToolboxItemList ToolboxItems
        {
            get
            {
                return toolboxItems;
            }
            set
            {
                toolboxItems = value;
            }
        }

        #region Local methods

        /// <summary>
        /// Merges both item sources into the tree, configured activities first. The configured
        /// source handles its own failures, while the snippet source is wrapped here, so a snippet
        /// error is traced and leaves the activities already added in place.
        /// </summary>
        private void AddToolboxEntries()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            #region Add Actions to toolbox 
            List<SelfHostToolboxItem> actionToolboxItems = new List<SelfHostToolboxItem>();

            IToolboxItemSource actionItemSource = new ToolboxItemSource(provider, userInterfaceService);

            actionToolboxItems.AddRange(actionItemSource.GetToolboxItems());

            foreach (SelfHostToolboxItem toolboxItem in actionToolboxItems)
            {
                // Returns the existing or newly created list for the item's path; for example,
                // TreePath "Workflow/Loops" yields root > Workflow > Loops.
                SelfHostToolboxItemList child = CreateActivityList(toolboxItems, toolboxItem.TreePath);

                child.Add(toolboxItem);
                // Sorting after each add keeps every category in SelfHostToolboxItemComparer
                // order, whatever order the source returned the items in.
                child.Sort(new SelfHostToolboxItemComparer());

            }
            #endregion


            #region Add User Snippets to toolbox 
            List<SelfHostToolboxItem> snippetToolboxItems = new List<SelfHostToolboxItem>();

            IToolboxItemSource snippetItemSource = new ToolboxItemUserSnippetSource(provider, userInterfaceService);
            try
            {
                snippetToolboxItems.AddRange(snippetItemSource.GetToolboxItems());
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8315);
            }

            foreach (SelfHostToolboxItem toolboxItem in snippetToolboxItems)
            {
                SelfHostToolboxItemList child = CreateActivityList(toolboxItems, toolboxItem.TreePath);

                child.Add(toolboxItem);
                child.Sort(new SelfHostToolboxItemComparer());
            }

            // Always add the mysnippets folder
            CreateActivityList(toolboxItems, Resources.MySnippets);

            #endregion
        }

        /// <summary>
        /// Walks or builds the chain of child lists named by a slash-separated path and returns the
        /// deepest one. For "A/B/C" where the root already has A but A has no B, B is created under
        /// A, then C under B, and C is returned. A split happens only at a slash past position 0,
        /// so "/A" stays the single name "/A", "A//B" gives "A" and "/B", and "A/" adds an
        /// empty-named level under A.
        /// </summary>
        private SelfHostToolboxItemList CreateActivityList(SelfHostToolboxItemList list, string path)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            string localPath = path;
            List<string> names = new List<string>();
            int i = localPath.IndexOf("/");
            while (i > 0)
            {
                names.Add(localPath.Substring(0, i));
                localPath = localPath.Substring(i + 1, localPath.Length - i - 1);
                i = localPath.IndexOf("/");
            }
            names.Add(localPath);

            SelfHostToolboxItemList currentList = list;

            // Check maybe this path could be added to an existing path.

            foreach (string name in names)
            {
                bool found = false;
                // Names are matched exactly and case-sensitively, and the first matching child is
                // followed.
                foreach (SelfHostToolboxItemList child in currentList.ChildLists)
                {
                    if (child.Name == name)
                    {
                        currentList = child;
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    // create a new path.
                    SelfHostToolboxItemList newList = new SelfHostToolboxItemList(name, currentList);
                    currentList.ChildLists.Add(newList);
                    // Sorting after each new list keeps sibling lists in
                    // SelfHostToolboxItemListComparer order.
                    currentList.ChildLists.Sort(new SelfHostToolboxItemListComparer());
                    currentList = newList;
                }
            }

            return currentList;

        }

        /// <summary>
        /// Returns the first registered creator whose format name the data object reports as
        /// present, and passes that name back through foundFormat. Hashtable key order is not
        /// defined, so when several registered formats are present, which one is chosen is not
        /// fixed.
        /// </summary>
        private ToolboxItemCreatorCallback FindToolboxItemCreator(IDataObject dataObj, IDesignerHost host, out string foundFormat)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            foundFormat = string.Empty;
            ToolboxItemCreatorCallback cb = null;
            if (customCreators != null)
            {
                IEnumerator registeredFormats = customCreators.Keys.GetEnumerator();
                while (registeredFormats.MoveNext())
                {
                    string registeredFormat = (string)registeredFormats.Current;
                    // Keys from AddCreator look like "MyFormat" or "MyFormat, 12345". Splitting on
                    // the comma gives the format name and, for scoped creators, " 12345", which is
                    // trimmed before it is compared with the host's hash code string.
                    string[] parts = registeredFormat.Split(',');
                    string formatName = parts[0];
                    if (dataObj.GetDataPresent(formatName))
                    {
                        // A scoped creator is skipped when no host is given or the host's hash
                        // code differs, so a creator registered for one host is not used for
                        // another.
                        if (parts.Length != 1)
                        {
                            // This creator is not global, ensure that the host matches
                            if (host == null || !host.GetHashCode().ToString().Equals(parts[1].Trim()))
                            {
                                continue;
                            }
                        }
                        cb = (ToolboxItemCreatorCallback)customCreators[registeredFormat];
                        foundFormat = formatName;
                        break;
                    }
                }
            }
            return cb;
        }

        /// <summary>
        /// Searches only the root's direct children by name, which is where AddToolboxEntries
        /// creates the MySnippets folder; returns null if no such folder is there.
        /// </summary>
        public SelfHostToolboxItemList GetMySnippetsList()
        {
            SelfHostToolboxItemList mysnippetlist = null;

            foreach (SelfHostToolboxItemList child in ToolboxItems.ChildLists)
            {
                if (child.Name == Resources.MySnippets)
                {
                    mysnippetlist = child;
                    break;
                }
            }
            return mysnippetlist;
        }

       

        /// <summary>
        /// Only items directly in the MySnippets list are searched, not nested folders. The first
        /// snippet with a matching Id is removed, and nothing happens if none matches or the folder
        /// is absent.
        /// </summary>
        public void RemoveSnippet(string snippetID)
        {
            SelfHostToolboxItemList list = GetMySnippetsList();
            if (list != null)
            {
                SelfHostToolboxItem toRemove = null;
                foreach (SelfHostToolboxItem item in list)
                {
                    if (item is SnippetSelfHostToolboxItem)
                    {
                        SnippetSelfHostToolboxItem snippetItem = item as SnippetSelfHostToolboxItem;
                        if (snippetItem.Snippet.Id == snippetID)
                        {
                            toRemove = item;
                            break;
                        }
                    }
                }
                if (toRemove != null)
                {
                    list.Remove(toRemove);
                }
            }
        }
      
        #endregion

       #region ToolboxService members

        /// <summary>
        /// Builds a ToolboxItem for a type. A public, non-abstract IComponent type gets the item
        /// type its ToolboxItemAttribute names, a plain ToolboxItem when the attribute is the
        /// default one, or null when the attribute is ToolboxItemAttribute.None. A type that is
        /// itself a ToolboxItem subclass is instantiated directly, and any other type yields null.
        /// </summary>
        public static ToolboxItem GetToolboxItem(Type toolType)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            if (toolType == null)
                throw new ArgumentNullException("toolType");

            ToolboxItem ti = null;

            // If what we are creating is public, then automagically look up an
            // attribute that points to the creator.
            if ((toolType.IsPublic || toolType.IsNestedPublic) && typeof(IComponent).IsAssignableFrom(toolType) && !toolType.IsAbstract)
            {
                // Read through TypeDescriptor rather than plain reflection, so attributes supplied
                // by type descriptor providers are seen as well.
                ToolboxItemAttribute attr = (ToolboxItemAttribute)TypeDescriptor.GetAttributes(toolType)[typeof(ToolboxItemAttribute)];

                // If the attribute is the default value of IDTToolboxItem, then 
                // create a standard IDTToolboxItem.  If the attribute is null
                // then don't create this as a tool.
                if (attr != null && !attr.IsDefaultAttribute())
                {
                    Type itemType = attr.ToolboxItemType;
                    if (itemType != null)
                    {
                        // A constructor taking the Type is preferred. Otherwise a parameterless
                        // one is used and the item is bound afterwards with Initialize. If the
                        // item type has neither, the result stays null.
                        ConstructorInfo ctor = itemType.GetConstructor(new Type[] { typeof(Type) });
                        if (ctor != null)
                        {
                            ti = (ToolboxItem)ctor.Invoke(new object[] { toolType });
                        }
                        else
                        {

                            ctor = itemType.GetConstructor(new Type[] { });

                            if (ctor != null)
                            {
                                ti = (ToolboxItem)ctor.Invoke(new object[] { });

                                ti.Initialize(toolType);
                            }
                        }
                    }

                }
                else if (!attr.Equals(ToolboxItemAttribute.None))
                {
                    ti = new ToolboxItem(toolType);
                }
            }
            else
            {
                // Custom tool!  Ask it if it supports being serialized.

                if (typeof(ToolboxItem).IsAssignableFrom(toolType))
                {
                    try
                    {
                        // The true argument allows a non-public parameterless constructor; any
                        // construction failure is swallowed and null is returned.
                        ti = (ToolboxItem)Activator.CreateInstance(toolType, true);
                    }
                    catch
                    {
                    }
                }
            }

            return ti;
        }

        /// <summary>
        /// Adds a new ToolboxItemCreatorCallback to this service.
        /// </summary>
        public void AddCreator(ToolboxItemCreatorCallback creator, string format)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            // A null host registers a global creator keyed by the bare format name.
            AddCreator(creator, format, null);
        }

        public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            // The format is required because it is the lookup key; the host is optional and only
            // scopes the key.
            if (creator == null || format == null)
            {
                throw new ArgumentNullException((creator == null ? "creator" : "format"));
            }

            if (customCreators == null)
            {
                customCreators = new Hashtable();
            }
            else
            {
                // Builds the same key as the store below and RemoveCreator: "Text" with a host
                // whose hash code is 42 becomes "Text, 42". Registering an existing key throws
                // with the CreatorAlreadyRegistered message.
                string fk = format;
                if (host != null)
                {
                    fk += ", " + host.GetHashCode().ToString();
                }
                if (customCreators.ContainsKey(fk))
                {
                    string err = string.Format(Resources.CreatorAlreadyRegistered, format);
                    throw new Exception(err);
                }
            }
            // The callback is stored under the same key the duplicate check and RemoveCreator
            // build, which is also the key FindToolboxItemCreator reads it back with.
            customCreators[host != null ? format + ", " + host.GetHashCode().ToString() : format] = creator;
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
        }

        public void AddToolboxItem(ToolboxItem toolboxItem, string category)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
        }

        public void AddToolboxItem(ToolboxItem toolboxItem)
        {
        
        }

        /// <summary>
        /// Files the item under its TreePath, creating folders as needed, and returns the list it
        /// landed in. Unlike AddToolboxEntries, it does not re-sort that list.
        /// </summary>
        public SelfHostToolboxItemList AddToolboxItem(SelfHostToolboxItem toolboxItem)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            SelfHostToolboxItemList child = null;

            child = CreateActivityList(toolboxItems, toolboxItem.TreePath);

            child.Add(toolboxItem);
            return child;
        }

        /// <summary>
        /// Gets the category names in the toolbox.
        /// </summary>
        public CategoryNameCollection CategoryNames
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                // A new collection holding the single Workflow category name is built on every
                // read.
                return new CategoryNameCollection(new string[] { Resources.Workflow });
            }
        }
        /// <summary>
        /// Gets the ToolboxItem held by the specified serialized Object.
        /// </summary>

        public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host)
        {
            // Accepts only an IDataObject; anything else yields null.
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            // Does the data Object support the toolbox item format?
            IDataObject dataObj = serializedObject as IDataObject;

            if (null == dataObj)
            {
                return null;
            }

            // Data stored under the ToolboxItem type, as SerializeToolboxItem writes it, is
            // returned as is. Registered creators are tried only when that data is absent, and the
            // chosen creator receives the data object and the matched format name.
            object data = dataObj.GetData(typeof(ToolboxItem));
            ToolboxItem tool = data as ToolboxItem;

            // No? Is it some other registered format...
            if (null == tool)
            {
                string foundFormat;
                ToolboxItemCreatorCallback cb = FindToolboxItemCreator(dataObj, host, out foundFormat);
                if (null != cb)
                {
                    return cb(dataObj, foundFormat);
                }
            }

            return tool;
        }

        /// <summary>
        /// Gets the ToolboxItem held by the specified serialized Object.
        /// </summary>

        public ToolboxItem DeserializeToolboxItem(object serializedObject)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            // A null host limits the creator search to global creators.
            return DeserializeToolboxItem(serializedObject, null);
        }

        /// <summary>
        /// Gets the currently selected ToolboxItem Object.
        /// </summary>

        public ToolboxItem GetSelectedToolboxItem(IDesignerHost host)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            // The host is not used; selection is not tracked per host.
            return GetSelectedToolboxItem();
        }

        /// <summary>
        /// Gets the currently selected ToolboxItem Object.
        /// </summary>

        public ToolboxItem GetSelectedToolboxItem()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            ToolboxItem item = null;
            // Each call builds a new ToolboxItem from the selected type instead of caching one; a
            // type that fails to load is traced and null is returned.
            if (currentSelection != null)
            {
                try
                {
                    item = GetToolboxItem(currentSelection);
                }
                catch (TypeLoadException e)
                {
                    TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, e, EventID.GeneralError);
                }
            }
                
            return item;
        }

       
        public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            return new ToolboxItemCollection(new ToolboxItem[]{});
        }

        public ToolboxItemCollection GetToolboxItems(string category)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return new ToolboxItemCollection(new ToolboxItem[]{});
        }

        public ToolboxItemCollection GetToolboxItems(IDesignerHost host)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return new ToolboxItemCollection(new ToolboxItem[] { });
        }

        public ToolboxItemCollection GetToolboxItems()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            return new ToolboxItemCollection(new ToolboxItem[] { });
        }

        public bool IsSupported(object serializedObject, ICollection filterAttributes)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return true;
        }

        public bool IsSupported(object serializedObject, IDesignerHost host)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether the specified serialized Object is a ToolboxItem.
        /// </summary>

        public bool IsToolboxItem(object serializedObject, IDesignerHost host)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            // Is this Object a toolbox item?
            IDataObject dataObj = serializedObject as IDataObject;

            if (dataObj == null)
            {
                return false;
            }

            // Makes the same two checks as DeserializeToolboxItem without creating anything: a
            // ToolboxItem payload or a matching creator is enough.
            if (dataObj.GetDataPresent(typeof(ToolboxItem)))
            {
                return true;
            }

            // Can we create a tool from this Object
            string foundFormat;
            ToolboxItemCreatorCallback cb = FindToolboxItemCreator(dataObj, host, out foundFormat);
            if (cb != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a value indicating whether the specified serialized Object is a ToolboxItem.
        /// </summary>

        public bool IsToolboxItem(object serializedObject)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            // Without a host, only global creators count.
            return IsToolboxItem(serializedObject, null);
        }

        /// <summary>
        /// Refreshes the ToolboxService so that it reflects the latest from all ToolboxItemProviders.
        /// </summary>
        public void Refresh()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            // All three collections of the root are emptied before rebuilding, so no stale folders
            // survive; AddToolboxEntries then recreates MySnippets and the loaded snippets.
            ToolboxItems.Children.Clear();
            ToolboxItems.ChildLists.Clear();
            ToolboxItems.Clear();
            AddToolboxEntries();
        }

        /// <summary>
        /// Removes the creator from the list of creators this service maintains.
        /// </summary>
        public void RemoveCreator(string format, IDesignerHost host)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            // Removing a key that was never registered, or calling this before any creator exists,
            // does nothing.
            if (format == null)
            {
                throw new ArgumentNullException("format");
            }

            if (customCreators != null)
            {
                // The key must match the one built in AddCreator exactly. Removing with a
                // different host, or with no host for a scoped creator, leaves the creator in
                // place.
                string fk = format;
                if (host != null)
                {
                    fk += ", " + host.GetHashCode().ToString();
                }
                customCreators.Remove(fk);
            }
        }

        /// <summary>
        /// Removes the creator from the list of creators this service maintains.
        /// </summary>
        public void RemoveCreator(string format)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            RemoveCreator(format, null);
        }

       
        /// <summary>
        /// Removes a toolbox item from the first list in the toolbox tree that contains it.
        /// </summary>
        public SelfHostToolboxItemList RemoveToolboxItem(SelfHostToolboxItem toolboxItem)
        {
            SelfHostToolboxItemList retVal = null;
            // Depth-first walk with an explicit stack. Child lists are pushed before the current
            // list's items are checked, and the walk stops at the first list that holds the item.
            // Returns that list, or null when no list holds the item.
            Stack<SelfHostToolboxItemList> containerStack = new Stack<SelfHostToolboxItemList>();

            // Add the root list.

            containerStack.Push(ToolboxItems);

            while (containerStack.Count > 0)
            {
                SelfHostToolboxItemList container = containerStack.Pop();

                // Push all child lists.
                foreach (SelfHostToolboxItemList child in container.ChildLists)
                {
                    containerStack.Push(child);
                }

                SelfHostToolboxItem item = null;
                foreach (SelfHostToolboxItem temp in container)
                {
                    // Matches by == against the item passed in, not by name or type.
                    if (temp == toolboxItem)
                    {
                        item = temp;
                        break;
                    }
                }

                if (item != null)
                {
                    retVal = container;
                    container.Remove(item);
                    break;
                }
            }

            return retVal;
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
        }

        /// <summary>
        /// Gets the category in the toolbox.
        /// </summary>
        public string SelectedCategory
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                // Always reports the Workflow category, and the setter discards any assignment.
                return Resources.Workflow;
            }
            set
            {
            }
        }

        public void SelectedToolboxItemUsed()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            throw new Exception(Resources.ERR_METHOD_NOTIMPLEMENTED);
        }
        /// <summary>
        /// Serializes the specified ToolboxItem.
        /// </summary>
        public object SerializeToolboxItem(ToolboxItem toolboxItem)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            // The item is stored under the ToolboxItem type key, which is the first thing
            // DeserializeToolboxItem and IsToolboxItem look for.
            DataObject dataObj = new DataObject();
            dataObj.SetData(typeof(ToolboxItem), toolboxItem);
            return dataObj;
        }

        /// <summary>
        /// Notifies the ToolboxService that the cursor should be set to the service cursor.
        /// </summary>
        /// <remarks>
        /// true if the the cursor was set; otherwise false indicating that this ToolboxService
        /// did not want to set the cursor and the designer should restore the cursor back to 
        /// the system cursor.
        /// </remarks>
        public bool SetCursor()
        {
            // A crosshair cursor is shown only while a tool type is selected.
            if (currentSelection != null)
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                Cursor.Current = Cursors.Cross;
                return true;
            }

            return false;
        }

        public void SetSelectedToolboxItem(ToolboxItem toolboxItem)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
        }

        #endregion
    }
}
