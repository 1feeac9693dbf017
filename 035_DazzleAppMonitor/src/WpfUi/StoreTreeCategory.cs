using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Dazzle.AppMonitor.WpfUi
{
    /// <summary>
    /// A node of the store's category tree. A published category such as "Office\Tools" is a path
    /// of nodes below the root; Path is that string, which resources list in PublishedCategories.
    /// The root raises ChildAdded and ChildRemoved for every node made or dropped below it.
    /// </summary>
    public class StoreTreeCategory : ResourceCategory, IDisposable
    {
        private const char Separator = '\\';
        private readonly StoreTreeCategory root;
        private readonly StoreTreeCategory parent;

        /// <summary>
        /// True when the node's own path was added, not only made as the parent of another.
        /// </summary>
        private bool published;

        public StoreTreeCategory(string name)
            : this(name, null)
        {
        }

        private StoreTreeCategory(string name, StoreTreeCategory parent)
            : base(name)
        {
            this.parent = parent;
            root = parent == null ? this : parent.root;
            Categories = new ObservableCollection<StoreTreeCategory>();
        }

        public ObservableCollection<StoreTreeCategory> Categories { get; private set; }

        public event EventHandler<EventArgs<StoreTreeCategory>> ChildAdded;
        public event EventHandler<EventArgs<StoreTreeCategory>> ChildRemoved;

        public string Path
        {
            get
            {
                if (parent == null)
                    return "";
                return parent.parent == null ? Name : parent.Path + Separator + Name;
            }
        }

        public void Add(string path)
        {
            StoreTreeCategory node = this;
            foreach (string part in path.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                StoreTreeCategory child = node.Categories.FirstOrDefault(c => c.Name == part);
                if (child == null)
                {
                    child = new StoreTreeCategory(part, node);
                    node.Categories.Add(child);
                    root.Raise(root.ChildAdded, child);
                }
                node = child;
            }
            node.published = true;
        }

        /// <summary>
        /// Drops the path's node when it has no children left, and each parent above it that
        /// was only made for it.
        /// </summary>
        public void Remove(string path)
        {
            StoreTreeCategory node = this;
            foreach (string part in path.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                node = node.Categories.FirstOrDefault(c => c.Name == part);
                if (node == null)
                    return;
            }
            node.published = false;
            while (node != this && !node.published && node.Categories.Count == 0)
            {
                node.parent.Categories.Remove(node);
                root.Raise(root.ChildRemoved, node);
                node = node.parent;
            }
        }

        public void Clear()
        {
            foreach (StoreTreeCategory child in Categories.ToList())
            {
                child.Clear();
                Categories.Remove(child);
                root.Raise(root.ChildRemoved, child);
            }
        }

        private void Raise(EventHandler<EventArgs<StoreTreeCategory>> handler, StoreTreeCategory node)
        {
            if (handler != null)
                handler(this, new EventArgs<StoreTreeCategory>(node));
        }

        public void Dispose()
        {
            Clear();
            ChildAdded = null;
            ChildRemoved = null;
        }
    }
}
