using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.Explorer;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

namespace Obrotro.CMI.CmiLib.CustomControls.CmiExplorer
{
    /// <summary>
    /// The console's object explorer: a list of managed objects shown as icons, a list or detail
    /// columns, with the objects' tasks on the context menu. Changes made between BeginUpdate and
    /// EndUpdate are shown once, at EndUpdate.
    /// </summary>
    public class CmoExplorer : UserControl
    {
        private readonly ListView m_list;
        private bool m_enableSingleExplorerCollapse;
        private bool m_singleExplorerCollapsed;
        private readonly Label m_legend;
        private readonly ImageList m_smallImages;
        private readonly ImageList m_largeImages;
        private readonly ExplorerItemCollection m_items;
        private ICmiFramework3 m_framework;
        private int m_updateDepth;
        private bool m_changedInUpdate;
        private bool m_autoSort;
        private bool m_canBeDeleted;
        private bool m_canBePrinted;
        private bool m_canBeRefreshed;
        private bool m_canCopy;
        private bool m_drawCustomFocusRectangle;
        private ICmoExplorerView m_cmoExplorerViewType = ICmoExplorerView.List;
        private ExplorerView m_explorerViewType = ExplorerView.Details;
        private ExplorerGraphicalViewIconSize m_graphicalIconSize = ExplorerGraphicalViewIconSize.Large;
        private Point m_graphicalBackgroundImageOrigin = Point.Empty;
        private string m_graphicalBackgroundImagePath;
        private bool m_graphicalShowCustomControls = true;
        private bool m_graphicalShowLabels = true;
        private ToolTip m_toolTip;

        /// <summary>Raised when the explorer's own refresh command is chosen.</summary>
        public event EventHandler CMIRefresh;

        /// <summary>Raised when the user asks to fetch the objects' data again (F5).</summary>
        public event EventHandler RefreshCmoData;

        public CmoExplorer()
        {
            m_items = new ExplorerItemCollection(new EventHandler(OnItemsChanged));
            m_smallImages = new ImageList();
            m_smallImages.ColorDepth = ColorDepth.Depth32Bit;
            m_smallImages.ImageSize = new Size(16, 16);
            m_largeImages = new ImageList();
            m_largeImages.ColorDepth = ColorDepth.Depth32Bit;
            m_largeImages.ImageSize = new Size(32, 32);

            m_legend = new Label();
            m_legend.Dock = DockStyle.Top;
            m_legend.TextAlign = ContentAlignment.MiddleCenter;
            m_legend.Visible = false;

            m_list = new ListView();
            m_list.Dock = DockStyle.Fill;
            m_list.HideSelection = false;
            m_list.FullRowSelect = true;
            m_list.ShowItemToolTips = true;
            m_list.SmallImageList = m_smallImages;
            m_list.LargeImageList = m_largeImages;
            m_list.ContextMenuStrip = new ContextMenuStrip();
            m_list.ContextMenuStrip.Opening += new CancelEventHandler(OnContextMenuOpening);
            m_list.ItemActivate += new EventHandler(OnItemActivate);
            m_list.KeyDown += new KeyEventHandler(OnListKeyDown);

            Controls.Add(m_list);
            Controls.Add(m_legend);
            ApplyView();
        }

        #region Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICmiFramework3 CmiFramework
        {
            get { return m_framework; }
            set { m_framework = value; }
        }

        /// <summary>Shows the view of a task that is a search, run on the chosen objects (the console sets it).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action<ICmiTask, ICmiExtension, CollectionOfICmo> ShowTaskView { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ExplorerItemCollection Items
        {
            get { return m_items; }
        }

        /// <summary>The items the user has selected, in the order they are shown.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ArrayList SelectedItems
        {
            get
            {
                ArrayList selected = new ArrayList();
                foreach (ListViewItem row in m_list.SelectedItems)
                {
                    selected.Add(row.Tag);
                }
                return selected;
            }
        }

        /// <summary>Whether the explorer may collapse its list (SingleExplorerCollapsed).</summary>
        public bool EnableSingleExplorerCollapse
        {
            get { return m_enableSingleExplorerCollapse; }
            set
            {
                m_enableSingleExplorerCollapse = value;
                m_list.Visible = !(m_enableSingleExplorerCollapse && m_singleExplorerCollapsed);
            }
        }

        private Label m_caption;
        private int m_expandedHeight;

        /// <summary>
        /// Whether the list is collapsed, when collapsing is enabled. A single explorer shows its Text as a caption
        /// above its list; collapsed, it keeps only the caption's height. A click on the caption opens or closes the list.
        /// </summary>
        public bool SingleExplorerCollapsed
        {
            get { return m_singleExplorerCollapsed; }
            set
            {
                if (m_enableSingleExplorerCollapse)
                {
                    if (m_caption == null)
                    {
                        m_caption = new Label();
                        m_caption.Dock = DockStyle.Top;
                        m_caption.Font = new Font(Font, FontStyle.Bold);
                        m_caption.Height = m_caption.Font.Height + 6;
                        m_caption.TextAlign = ContentAlignment.MiddleLeft;
                        m_caption.Text = Text;
                        m_caption.Click += delegate { SingleExplorerCollapsed = !m_singleExplorerCollapsed; };
                        Controls.Add(m_caption);
                    }
                    if (value && !m_singleExplorerCollapsed)
                        m_expandedHeight = Height;
                    Height = value ? m_caption.Height : Math.Max(m_expandedHeight, Height);
                }
                m_singleExplorerCollapsed = value;
                m_list.Visible = !(m_enableSingleExplorerCollapse && m_singleExplorerCollapsed);
            }
        }

        /// <summary>Whether icons arrange themselves in the icon views.</summary>
        public bool AutoArrangeOnDisplay
        {
            get { return m_list.AutoArrange; }
            set { m_list.AutoArrange = value; }
        }

        /// <summary>Whether the items are put in order whenever they change.</summary>
        public bool AutoSort
        {
            get { return m_autoSort; }
            set
            {
                m_autoSort = value;
                if (value) Sort();
            }
        }

        public bool CanBeDeleted
        {
            get { return m_canBeDeleted; }
            set { m_canBeDeleted = value; }
        }

        public bool CanBePrinted
        {
            get { return m_canBePrinted; }
            set { m_canBePrinted = value; }
        }

        /// <summary>Whether the context menu offers the refresh command.</summary>
        public bool CanBeRefreshed
        {
            get { return m_canBeRefreshed; }
            set { m_canBeRefreshed = value; }
        }

        /// <summary>Whether Ctrl+C copies the names of the selected objects.</summary>
        public bool CanCopy
        {
            get { return m_canCopy; }
            set { m_canCopy = value; }
        }

        public bool DrawCustomFocusRectangle
        {
            get { return m_drawCustomFocusRectangle; }
            set { m_drawCustomFocusRectangle = value; }
        }

        /// <summary>How the objects are shown; the list style shows them as ExplorerViewType says.</summary>
        public ICmoExplorerView CmoExplorerViewType
        {
            get { return m_cmoExplorerViewType; }
            set
            {
                m_cmoExplorerViewType = value;
                ApplyView();
            }
        }

        public ExplorerView ExplorerViewType
        {
            get { return m_explorerViewType; }
            set
            {
                m_explorerViewType = value;
                ApplyView();
            }
        }

        /// <summary>The text shown over the list while it holds no objects.</summary>
        [Localizable(true)]
        public string EmptyLegend
        {
            get { return m_legend.Text; }
            set
            {
                m_legend.Text = value;
                ShowLegend();
            }
        }

        public ExplorerGraphicalViewIconSize ExplorerGraphicalViewIconSize
        {
            get { return m_graphicalIconSize; }
            set
            {
                m_graphicalIconSize = value;
                ApplyView();
            }
        }

        public Point ExplorerGraphicalViewBackgroundImageOrigin
        {
            get { return m_graphicalBackgroundImageOrigin; }
            set { m_graphicalBackgroundImageOrigin = value; }
        }

        /// <summary>The picture file behind the graphical view; none when null or missing.</summary>
        public string ExplorerGraphicalViewBackgroundImagePath
        {
            get { return m_graphicalBackgroundImagePath; }
            set
            {
                m_graphicalBackgroundImagePath = value;
                ApplyView();
            }
        }

        public bool ExplorerGraphicalViewShowCustomControls
        {
            get { return m_graphicalShowCustomControls; }
            set { m_graphicalShowCustomControls = value; }
        }

        /// <summary>Whether the graphical view writes the objects' names under their icons.</summary>
        public bool ExplorerGraphicalViewShowLabels
        {
            get { return m_graphicalShowLabels; }
            set
            {
                m_graphicalShowLabels = value;
                ShowItems();
            }
        }

        /// <summary>The console's tooltip, which shows the legend's text when the list is empty.</summary>
        public ToolTip ToolTip
        {
            get { return m_toolTip; }
            set
            {
                m_toolTip = value;
                if (m_toolTip != null) m_toolTip.SetToolTip(m_legend, m_legend.Text);
            }
        }

        #endregion

        #region Loading and updating

        public void BeginUpdate()
        {
            m_updateDepth++;
        }

        public void EndUpdate()
        {
            if (m_updateDepth > 0 && --m_updateDepth == 0 && m_changedInUpdate)
            {
                m_changedInUpdate = false;
                ShowItems();
            }
        }

        /// <summary>Replaces the shown items with these explorer items.</summary>
        public void LoadViewWithCmoExplorerItems(ArrayList items)
        {
            BeginUpdate();
            m_items.Clear();
            m_items.AddRange(items);
            EndUpdate();
        }

        /// <summary>The entry that shows the object, or null.</summary>
        public ExplorerItem GetExplorerItem(ICmo cmo)
        {
            foreach (ExplorerItem item in m_items)
            {
                CmoExplorerItem cmoItem = item as CmoExplorerItem;
                if (cmoItem != null && HoldsCmo(cmoItem, cmo))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows what changed about the objects: entries of deleted objects go, the others are drawn
        /// again with their new names, icons and details.
        /// </summary>
        public void OnCmosChanged(CollectionOfICmo cmos, NotificationFlags flags)
        {
            const NotificationFlags deleted = NotificationFlags.Deleted | NotificationFlags.Removed | NotificationFlags.NotificationObjectDeleted;
            BeginUpdate();
            foreach (ICmo cmo in cmos)
            {
                ExplorerItem item = GetExplorerItem(cmo);
                if (item == null) continue;
                if ((flags & deleted) != 0)
                {
                    m_items.Remove(item);
                }
                else
                {
                    m_changedInUpdate = true;
                }
            }
            EndUpdate();
        }

        /// <summary>Puts the items in order: objects that order themselves first by that, others by name.</summary>
        public void Sort()
        {
            m_items.Sort(null);
        }

        private static bool HoldsCmo(CmoExplorerItem item, ICmo cmo)
        {
            foreach (ICmo held in item.CMOs)
            {
                if (held == cmo || (held != null && cmo != null && held.GlobalObjectIdentifier == cmo.GlobalObjectIdentifier && held.GetType() == cmo.GetType()))
                {
                    return true;
                }
            }
            return false;
        }

        private void OnItemsChanged(object sender, EventArgs e)
        {
            if (m_updateDepth > 0)
            {
                m_changedInUpdate = true;
            }
            else
            {
                ShowItems();
            }
        }

        private void ShowItems()
        {
            if (m_autoSort && m_updateDepth == 0)
            {
                m_items.SortInPlace();
            }
            bool graphical = m_cmoExplorerViewType == ICmoExplorerView.Graphical;
            m_list.BeginUpdate();
            try
            {
                m_list.Items.Clear();
                m_smallImages.Images.Clear();
                m_largeImages.Images.Clear();
                ShowColumns();
                foreach (ExplorerItem item in m_items)
                {
                    ListViewItem row = new ListViewItem(graphical && !m_graphicalShowLabels ? string.Empty : item.Text);
                    row.Tag = item;
                    row.ToolTipText = item.ToolTipText;
                    row.ImageIndex = AddImage(item.SmallImage, item.LargeImage);
                    foreach (ColumnHeader column in m_list.Columns)
                    {
                        if (column.Index > 0) row.SubItems.Add(item.GetDetail((string)column.Tag));
                    }
                    Point location = item.ImageLocation;
                    m_list.Items.Add(row);
                    item.ListViewItem = row;
                    if (location != Point.Empty && (m_list.View == View.LargeIcon || m_list.View == View.SmallIcon))
                    {
                        row.Position = location;
                    }
                }
            }
            finally
            {
                m_list.EndUpdate();
            }
            ShowLegend();
        }

        private int AddImage(Image small, Image large)
        {
            if (small == null && large == null) return -1;
            m_smallImages.Images.Add(small ?? large);
            m_largeImages.Images.Add(large ?? small);
            return m_smallImages.Images.Count - 1;
        }

        /// <summary>The name column, then the detail columns of the first object's type that show by default.</summary>
        private void ShowColumns()
        {
            m_list.Columns.Clear();
            ColumnHeader nameColumn = m_list.Columns.Add(string.Empty, 200);
            nameColumn.Tag = "Name";
            CmoExplorerItem first = m_items.Count > 0 ? m_items[0] as CmoExplorerItem : null;
            if (first == null) return;
            ICmiExtension extension = m_framework == null ? null : m_framework.GetExtensionInfoForCmo(first.Cmo);
            foreach (DetailColumn column in DetailColumns(first.Cmo.GetType()))
            {
                string header = extension == null ? null : extension.GetLocalisedStringForID(column.Attribute.ColumnLocalisedNameID);
                if (string.IsNullOrEmpty(header)) header = column.PropertyName;
                if (column.PropertyName == "Name")
                {
                    nameColumn.Text = header;
                    nameColumn.Width = column.Attribute.ColumnWidth;
                    continue;
                }
                if (!column.Attribute.DefaultVisible) continue;
                ColumnHeader header2 = m_list.Columns.Add(header, column.Attribute.ColumnWidth);
                header2.Tag = column.PropertyName;
            }
        }

        /// <summary>The detail columns a type of object declares, in their column order.</summary>
        public static ArrayList DetailColumns(Type cmoType)
        {
            ArrayList columns = new ArrayList();
            foreach (PropertyInfo property in cmoType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                CmiDetailColumnAttribute attribute = (CmiDetailColumnAttribute)Attribute.GetCustomAttribute(property, typeof(CmiDetailColumnAttribute));
                if (attribute != null)
                {
                    columns.Add(new DetailColumn(property.Name, attribute));
                }
            }
            columns.Sort();
            return columns;
        }

        /// <summary>A property of an object type shown as a column.</summary>
        public class DetailColumn : IComparable
        {
            private readonly string m_propertyName;
            private readonly CmiDetailColumnAttribute m_attribute;

            public DetailColumn(string propertyName, CmiDetailColumnAttribute attribute)
            {
                m_propertyName = propertyName;
                m_attribute = attribute;
            }

            public string PropertyName { get { return m_propertyName; } }
            public CmiDetailColumnAttribute Attribute { get { return m_attribute; } }

            public int CompareTo(object obj)
            {
                return m_attribute.ColumnNumber.CompareTo(((DetailColumn)obj).m_attribute.ColumnNumber);
            }
        }

        private void ShowLegend()
        {
            m_legend.Visible = m_items.Count == 0 && !string.IsNullOrEmpty(m_legend.Text);
            if (m_toolTip != null) m_toolTip.SetToolTip(m_legend, m_legend.Text);
        }

        /// <summary>Maps the explorer's view settings onto the list.</summary>
        private void ApplyView()
        {
            View view;
            switch (m_cmoExplorerViewType)
            {
                case ICmoExplorerView.Small:
                case ICmoExplorerView.SmallIcon:
                    view = View.SmallIcon;
                    break;
                case ICmoExplorerView.IconView:
                case ICmoExplorerView.Graphical:
                case ICmoExplorerView.CmoExplorerViewItemsOnly:
                    view = View.LargeIcon;
                    break;
                case ICmoExplorerView.ModernTaskView:
                    view = View.Tile;
                    break;
                default:
                    switch (m_explorerViewType)
                    {
                        case ExplorerView.List:
                            view = View.List;
                            break;
                        case ExplorerView.Large:
                        case ExplorerView.LargeIcons:
                            view = View.LargeIcon;
                            break;
                        case ExplorerView.XPExplorerView:
                            view = View.Tile;
                            break;
                        default:
                            view = View.Details;
                            break;
                    }
                    break;
            }
            if (m_cmoExplorerViewType == ICmoExplorerView.Graphical)
            {
                int size = m_graphicalIconSize == ExplorerGraphicalViewIconSize.Small ? 16
                    : m_graphicalIconSize == ExplorerGraphicalViewIconSize.Large ? 32 : 24;
                if (m_largeImages.ImageSize.Width != size)
                {
                    m_largeImages.Images.Clear();
                    m_largeImages.ImageSize = new Size(size, size);
                    m_changedInUpdate = true;
                }
                m_list.BackgroundImage = m_graphicalBackgroundImagePath != null && File.Exists(m_graphicalBackgroundImagePath)
                    ? Image.FromFile(m_graphicalBackgroundImagePath) : null;
            }
            m_list.View = view;
            if (m_items.Count > 0) ShowItems();
        }

        #endregion

        #region Tasks and commands

        /// <summary>The objects of the selected entries.</summary>
        private CollectionOfICmo SelectedCmos()
        {
            CollectionOfICmo cmos = new CollectionOfICmo();
            foreach (ExplorerItem item in SelectedItems)
            {
                CmoExplorerItem cmoItem = item as CmoExplorerItem;
                if (cmoItem != null) cmos.Add(cmoItem.Cmo);
            }
            return cmos;
        }

        /// <summary>
        /// The tasks of the first selected object (its type's, as the console's tree offers on its node, when the object
        /// offers none) that suit the whole selection.
        /// </summary>
        private ArrayList SelectedTasks(CollectionOfICmo cmos)
        {
            ArrayList tasks = new ArrayList();
            if (cmos.Count == 0) return tasks;
            CollectionOfICmiTask offered = OfferedTasks(cmos[0]);
            if (offered == null) return tasks;
            bool hasNode = PathOf(cmos[0]) != null;
            foreach (ICmiTask task in offered)
            {
                // An object's views are shown on its node; one with none (e.g. a farm administrator, whose read-only
                // Properties stands beside the Properties that edit it) is offered what runs on it, and the searches the
                // console shows for it (e.g. a session's processes).
                if ((cmos.Count == 1 || task.MultiSelectAllowed) && (hasNode || !IsViewTask(task) || (task.SearchQuery != null && ShowTaskView != null))) tasks.Add(task);
            }
            return tasks;
        }

        /// <summary>The tasks an object offers: its own (for its state and the user's permissions), or its type's where it offers none.</summary>
        public static CollectionOfICmiTask OfferedTasks(ICmo cmo)
        {
            return (cmo.Tasks == null || cmo.Tasks.Count == 0) && cmo.CboType != null ? cmo.CboType.Tasks : cmo.Tasks;
        }

        /// <summary>A task that shows a view rather than runs: of a view type or category, or a search.</summary>
        public static bool IsViewTask(ICmiTask task)
        {
            return task.TaskType == TaskType.View || task.TaskType == TaskType.ViewTask || task.TaskType == TaskType.Custom
                || task.GetType().IsDefined(typeof(CmiViewTaskCategoryAttribute), true) || task.SearchQuery != null;
        }

        /// <summary>
        /// Runs the task on the objects as the console's tree runs it: a view is shown by the console on the objects' node,
        /// a property task opens its property dialog, a task of the second kind is given the objects' path and the
        /// framework, and the view of a task it hands on is shown on the objects' node (on the node the console shows,
        /// for objects that are not in its tree).
        /// </summary>
        private void RunTask(ICmiTask task, CollectionOfICmo cmos)
        {
            ICmiExtension extension = m_framework == null ? null : m_framework.GetExtensionInfoForCmo(cmos[0]);
            StringCollection path = PathOf(cmos[0]);
            if (path != null && IsViewTask(task))
            {
                m_framework.NavigateToPath(path, task);
                return;
            }
            if (task.SearchQuery != null && ShowTaskView != null)
            {
                ShowTaskView(task, extension, cmos);
                return;
            }
            IPropertyEditTask properties = task as IPropertyEditTask;
            if (properties != null)
            {
                PropertyDialog.Edit(properties, cmos, extension, m_framework, FindForm());
                return;
            }
            ICmiTask2 task2 = task as ICmiTask2;
            ICmiTask next = task2 != null && m_framework != null
                ? task2.Activate(this, extension, cmos, path, m_framework)
                : task.Activate(this, extension, cmos);
            if (next != null && m_framework != null)
            {
                if (path != null)
                {
                    m_framework.NavigateToPath(path, next);
                }
                else
                {
                    m_framework.ExecuteICmiTask(next);
                }
            }
        }

        /// <summary>The global object identifiers from the top of the discovered tree to the object's node; null when it has none.</summary>
        private StringCollection PathOf(ICmo cmo)
        {
            CollectionOfCmoTreeNode nodes = m_framework == null ? null : m_framework.GetCmoTreeNodesForObject(cmo);
            if (nodes == null || nodes.Count == 0) return null;
            StringCollection path = new StringCollection();
            for (CmoTreeNode node = nodes[0]; node != null; node = node.Parent)
            {
                path.Insert(0, node.Cmo.GlobalObjectIdentifier);
            }
            return path;
        }

        private void OnContextMenuOpening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip menu = (ContextMenuStrip)sender;
            menu.Items.Clear();
            CollectionOfICmo cmos = SelectedCmos();
            foreach (ICmiTask task in SelectedTasks(cmos))
            {
                // A task with a menu location ("Properties", or submenus joined by "|") is offered in that submenu.
                ToolStripItemCollection items = menu.Items;
                foreach (string location in (task.MenuLocationLocalisedName ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    ToolStripMenuItem submenu = null;
                    foreach (ToolStripItem item in items)
                    {
                        if (item.Tag == null && item.Text == location) submenu = item as ToolStripMenuItem;
                    }
                    if (submenu == null) items.Add(submenu = new ToolStripMenuItem(location));
                    items = submenu.DropDownItems;
                }
                ToolStripItem entry = items.Add(task.LocalisedName, task.SmallIcon);
                entry.ToolTipText = task.LocalisedDescription;
                entry.Tag = task;
                entry.Click += delegate(object s, EventArgs args) { RunTask((ICmiTask)((ToolStripItem)s).Tag, cmos); };
            }
            if (m_canBeRefreshed)
            {
                if (menu.Items.Count > 0) menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add("Refresh", null, delegate(object s, EventArgs args) { OnCMIRefresh(EventArgs.Empty); });
            }
            e.Cancel = menu.Items.Count == 0;
        }

        /// <summary>Opening an entry runs its object's default task, the first when none is marked.</summary>
        private void OnItemActivate(object sender, EventArgs e)
        {
            CollectionOfICmo cmos = SelectedCmos();
            ArrayList tasks = SelectedTasks(cmos);
            if (tasks.Count == 0) return;
            ICmiTask chosen = (ICmiTask)tasks[0];
            foreach (ICmiTask task in tasks)
            {
                if (task.TaskType == TaskType.CmiDefault)
                {
                    chosen = task;
                    break;
                }
            }
            RunTask(chosen, cmos);
        }

        private void OnListKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                OnRefreshCmoData(EventArgs.Empty);
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.C && m_canCopy && m_list.SelectedItems.Count > 0)
            {
                StringBuilder names = new StringBuilder();
                foreach (ExplorerItem item in SelectedItems)
                {
                    names.AppendLine(item.Text);
                }
                Clipboard.SetText(names.ToString());
                e.Handled = true;
            }
        }

        protected virtual void OnCMIRefresh(EventArgs e)
        {
            if (CMIRefresh != null) CMIRefresh(this, e);
        }

        protected virtual void OnRefreshCmoData(EventArgs e)
        {
            if (RefreshCmoData != null) RefreshCmoData(this, e);
        }

        #endregion
    }
}
