/*
 * A WinForms page that lets the user edit one ObjectSelection-typed property of a report type,
 * shown as a two-column list of selected objects with icons. The host sets EditableObject and then
 * EditableProperty before the page loads. OnLoad, or OnActivate if Load has not run yet, reads the
 * property value and attaches to its ValueChanged event. It then rebuilds the list through the
 * framework's RefreshSelection, using the Context of the nearest enclosing Wizard.EditorPage. Add
 * and Remove change only the list. UpdateProperty, run on activation and on Validated, turns the
 * list back into proxies and writes the selection into the property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using CUT = Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using CCL = Obrotro.CMI.CmiLib.Types;
using CI = Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentreExtension.UI
{
    [ DefaultUI("Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSelection,RCInterfaceV1") ]
    [Obrotro.CMI.ReportCentre.Interface.CustomUI.Form()]
    public class ObjectSelectionPage :
        ObjectSelectionBase,
        Obrotro.CMI.ReportCentre.Interface.CustomUI.ICustomUI,
        Obrotro.CMI.ReportCentre.Interface.ICategoryDescriptor
    {
        /// <summary>
        /// Ensures the selection is read and the ValueChanged handler attached only once, whether
        /// loading is reached through the Load event or through OnActivate.
        /// </summary>
        private bool m_loaded = false;
        /// <summary>
        /// Maps each icon Image object to its index in u_imageList. It is shared by every
        /// ListItemAdapter, so the same Image instance returned again reuses its slot instead of
        /// adding a new one.
        /// </summary>
        private Hashtable m_imageHash = new Hashtable();

        private System.Windows.Forms.Label u_Label;
        private System.Windows.Forms.Button u_Change;
        private System.Windows.Forms.Button u_Remove;
        private System.Windows.Forms.ColumnHeader u_nameColumnHeader;
        private System.Windows.Forms.ColumnHeader u_locationColumnHeader;
        private System.Windows.Forms.ListView u_Selection;
        private System.Windows.Forms.ImageList u_imageList;
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.ContextMenu u_ContextMenu;
        private System.Windows.Forms.MenuItem u_AddMenuItem;
        private System.Windows.Forms.MenuItem u_RemoveMenuItem;

        // the listview item for the table item
        private class ListItemAdapter : ListViewItem
        {
            /// <summary>
            /// The framework object the row stands for; UpdateProperty reads it back when
            /// rebuilding the stored selection.
            /// </summary>
            private CI.ISelectedObject m_SelectedObject;

            public CI.ISelectedObject SelectedObject
            {
                get { return m_SelectedObject; }
            }

            /// <summary>
            /// The base call creates two empty subitems with no image (index -1); column 0 gets the
            /// Name and column 1 the FullName. Only the middle-size icon is used, because the list
            /// shows icons from its small image list. If the framework returns a null middle icon,
            /// the row keeps no image.
            /// </summary>
            public ListItemAdapter(
                    CI.ISelectedObject selectedObject,
                    ImageList list,
                    Hashtable listHash,
                    Obrotro.CMI.ReportCentreExtension.UI.Wizard.Context ctx
                ) : base(new string[2]{"", ""}, -1)
            {
                m_SelectedObject = selectedObject;
                SubItems[0].Text = selectedObject.Name;
                SubItems[1].Text = selectedObject.FullName;
                Image middleIcon, largeIcon;
                ctx.Extension.Framework.GetCmoIcons(selectedObject.Cmos, out middleIcon, out largeIcon);
                
                if (null != middleIcon)
                {
                    if (listHash.ContainsKey(middleIcon))
                    {
                        ImageIndex = (int)listHash[middleIcon];
                    }
                    else
                    {
                        list.Images.Add(middleIcon);
                        // A new icon goes at the end of the image list and its index is recorded,
                        // e.g. the first icon added to an empty list gives Count 1, so index 0 is
                        // both stored and set on the row.
                        listHash[middleIcon] = ImageIndex = list.Images.Count - 1;
                    }
                }
            }
        }

        public ObjectSelectionPage()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != components) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout values come from the resource file. Both the Change button and the Add menu item
        /// lead to AddSelection, and both the Remove button and the Remove menu item lead to
        /// RemoveSelection; selection changes in the list update the buttons, and Load and
        /// Validated drive loading and write-back.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ObjectSelectionPage));
            this.u_Label = new System.Windows.Forms.Label();
            this.u_Change = new System.Windows.Forms.Button();
            this.u_Remove = new System.Windows.Forms.Button();
            this.u_Selection = new System.Windows.Forms.ListView();
            this.u_nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.u_locationColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.u_imageList = new System.Windows.Forms.ImageList(this.components);
            this.u_ContextMenu = new System.Windows.Forms.ContextMenu();
            this.u_AddMenuItem = new System.Windows.Forms.MenuItem();
            this.u_RemoveMenuItem = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // u_Label
            // 
            this.u_Label.AccessibleDescription = resources.GetString("u_Label.AccessibleDescription");
            this.u_Label.AccessibleName = resources.GetString("u_Label.AccessibleName");
            this.u_Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Label.Anchor")));
            this.u_Label.AutoSize = ((bool)(resources.GetObject("u_Label.AutoSize")));
            this.u_Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Label.Dock")));
            this.u_Label.Enabled = ((bool)(resources.GetObject("u_Label.Enabled")));
            this.u_Label.Font = ((System.Drawing.Font)(resources.GetObject("u_Label.Font")));
            this.u_Label.Image = ((System.Drawing.Image)(resources.GetObject("u_Label.Image")));
            this.u_Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Label.ImageAlign")));
            this.u_Label.ImageIndex = ((int)(resources.GetObject("u_Label.ImageIndex")));
            this.u_Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Label.ImeMode")));
            this.u_Label.Location = ((System.Drawing.Point)(resources.GetObject("u_Label.Location")));
            this.u_Label.Name = "u_Label";
            this.u_Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Label.RightToLeft")));
            this.u_Label.Size = ((System.Drawing.Size)(resources.GetObject("u_Label.Size")));
            this.u_Label.TabIndex = ((int)(resources.GetObject("u_Label.TabIndex")));
            this.u_Label.Text = resources.GetString("u_Label.Text");
            this.u_Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Label.TextAlign")));
            this.u_Label.Visible = ((bool)(resources.GetObject("u_Label.Visible")));
            // 
            // u_Change
            // 
            this.u_Change.AccessibleDescription = resources.GetString("u_Change.AccessibleDescription");
            this.u_Change.AccessibleName = resources.GetString("u_Change.AccessibleName");
            this.u_Change.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Change.Anchor")));
            this.u_Change.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Change.BackgroundImage")));
            this.u_Change.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Change.Dock")));
            this.u_Change.Enabled = ((bool)(resources.GetObject("u_Change.Enabled")));
            this.u_Change.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_Change.FlatStyle")));
            this.u_Change.Font = ((System.Drawing.Font)(resources.GetObject("u_Change.Font")));
            this.u_Change.Image = ((System.Drawing.Image)(resources.GetObject("u_Change.Image")));
            this.u_Change.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Change.ImageAlign")));
            this.u_Change.ImageIndex = ((int)(resources.GetObject("u_Change.ImageIndex")));
            this.u_Change.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Change.ImeMode")));
            this.u_Change.Location = ((System.Drawing.Point)(resources.GetObject("u_Change.Location")));
            this.u_Change.Name = "u_Change";
            this.u_Change.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Change.RightToLeft")));
            this.u_Change.Size = ((System.Drawing.Size)(resources.GetObject("u_Change.Size")));
            this.u_Change.TabIndex = ((int)(resources.GetObject("u_Change.TabIndex")));
            this.u_Change.Text = resources.GetString("u_Change.Text");
            this.u_Change.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Change.TextAlign")));
            this.u_Change.Visible = ((bool)(resources.GetObject("u_Change.Visible")));
            this.u_Change.Click += new System.EventHandler(this.OnAdd);
            // 
            // u_Remove
            // 
            this.u_Remove.AccessibleDescription = resources.GetString("u_Remove.AccessibleDescription");
            this.u_Remove.AccessibleName = resources.GetString("u_Remove.AccessibleName");
            this.u_Remove.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Remove.Anchor")));
            this.u_Remove.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Remove.BackgroundImage")));
            this.u_Remove.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Remove.Dock")));
            this.u_Remove.Enabled = ((bool)(resources.GetObject("u_Remove.Enabled")));
            this.u_Remove.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_Remove.FlatStyle")));
            this.u_Remove.Font = ((System.Drawing.Font)(resources.GetObject("u_Remove.Font")));
            this.u_Remove.Image = ((System.Drawing.Image)(resources.GetObject("u_Remove.Image")));
            this.u_Remove.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Remove.ImageAlign")));
            this.u_Remove.ImageIndex = ((int)(resources.GetObject("u_Remove.ImageIndex")));
            this.u_Remove.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Remove.ImeMode")));
            this.u_Remove.Location = ((System.Drawing.Point)(resources.GetObject("u_Remove.Location")));
            this.u_Remove.Name = "u_Remove";
            this.u_Remove.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Remove.RightToLeft")));
            this.u_Remove.Size = ((System.Drawing.Size)(resources.GetObject("u_Remove.Size")));
            this.u_Remove.TabIndex = ((int)(resources.GetObject("u_Remove.TabIndex")));
            this.u_Remove.Text = resources.GetString("u_Remove.Text");
            this.u_Remove.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Remove.TextAlign")));
            this.u_Remove.Visible = ((bool)(resources.GetObject("u_Remove.Visible")));
            this.u_Remove.Click += new System.EventHandler(this.OnRemove);
            // 
            // u_Selection
            // 
            this.u_Selection.AccessibleDescription = resources.GetString("u_Selection.AccessibleDescription");
            this.u_Selection.AccessibleName = resources.GetString("u_Selection.AccessibleName");
            this.u_Selection.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("u_Selection.Alignment")));
            this.u_Selection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Selection.Anchor")));
            this.u_Selection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Selection.BackgroundImage")));
            this.u_Selection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                    this.u_nameColumnHeader,
                    this.u_locationColumnHeader});
            this.u_Selection.ContextMenu = this.u_ContextMenu;
            this.u_Selection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Selection.Dock")));
            this.u_Selection.Enabled = ((bool)(resources.GetObject("u_Selection.Enabled")));
            this.u_Selection.Font = ((System.Drawing.Font)(resources.GetObject("u_Selection.Font")));
            this.u_Selection.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.u_Selection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Selection.ImeMode")));
            this.u_Selection.LabelWrap = ((bool)(resources.GetObject("u_Selection.LabelWrap")));
            this.u_Selection.Location = ((System.Drawing.Point)(resources.GetObject("u_Selection.Location")));
            this.u_Selection.Name = "u_Selection";
            this.u_Selection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Selection.RightToLeft")));
            this.u_Selection.Size = ((System.Drawing.Size)(resources.GetObject("u_Selection.Size")));
            this.u_Selection.SmallImageList = this.u_imageList;
            this.u_Selection.TabIndex = ((int)(resources.GetObject("u_Selection.TabIndex")));
            this.u_Selection.Text = resources.GetString("u_Selection.Text");
            this.u_Selection.View = System.Windows.Forms.View.Details;
            this.u_Selection.Visible = ((bool)(resources.GetObject("u_Selection.Visible")));
            this.u_Selection.SelectedIndexChanged += new System.EventHandler(this.OnSelectionChanged);
            // 
            // u_nameColumnHeader
            // 
            this.u_nameColumnHeader.Text = resources.GetString("u_nameColumnHeader.Text");
            this.u_nameColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_nameColumnHeader.TextAlign")));
            this.u_nameColumnHeader.Width = ((int)(resources.GetObject("u_nameColumnHeader.Width")));
            // 
            // u_locationColumnHeader
            // 
            this.u_locationColumnHeader.Text = resources.GetString("u_locationColumnHeader.Text");
            this.u_locationColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_locationColumnHeader.TextAlign")));
            this.u_locationColumnHeader.Width = ((int)(resources.GetObject("u_locationColumnHeader.Width")));
            // 
            // u_imageList
            // 
            this.u_imageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("u_imageList.ImageSize")));
            this.u_imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // u_ContextMenu
            // 
            this.u_ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                    this.u_AddMenuItem,
                    this.u_RemoveMenuItem});
            this.u_ContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ContextMenu.RightToLeft")));
            // 
            // u_AddMenuItem
            // 
            this.u_AddMenuItem.Enabled = ((bool)(resources.GetObject("u_AddMenuItem.Enabled")));
            this.u_AddMenuItem.Index = 0;
            this.u_AddMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("u_AddMenuItem.Shortcut")));
            this.u_AddMenuItem.ShowShortcut = ((bool)(resources.GetObject("u_AddMenuItem.ShowShortcut")));
            this.u_AddMenuItem.Text = resources.GetString("u_AddMenuItem.Text");
            this.u_AddMenuItem.Visible = ((bool)(resources.GetObject("u_AddMenuItem.Visible")));
            this.u_AddMenuItem.Click += new System.EventHandler(this.MenuAdd);
            // 
            // u_RemoveMenuItem
            // 
            this.u_RemoveMenuItem.Enabled = ((bool)(resources.GetObject("u_RemoveMenuItem.Enabled")));
            this.u_RemoveMenuItem.Index = 1;
            this.u_RemoveMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("u_RemoveMenuItem.Shortcut")));
            this.u_RemoveMenuItem.ShowShortcut = ((bool)(resources.GetObject("u_RemoveMenuItem.ShowShortcut")));
            this.u_RemoveMenuItem.Text = resources.GetString("u_RemoveMenuItem.Text");
            this.u_RemoveMenuItem.Visible = ((bool)(resources.GetObject("u_RemoveMenuItem.Visible")));
            this.u_RemoveMenuItem.Click += new System.EventHandler(this.MenuRemove);
            // 
            // ObjectSelectionPage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_Selection);
            this.Controls.Add(this.u_Remove);
            this.Controls.Add(this.u_Change);
            this.Controls.Add(this.u_Label);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ObjectSelectionPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Load += new System.EventHandler(this.OnLoad);
            this.Validated += new System.EventHandler(this.OnValidated);
            this.ResumeLayout(false);
        }
        #region ReportCentre.Interface.CustomUI.ICustomUI implementation
        public String Description { get { return m_Description; } }
        
        /// <summary>
        /// Loads on first activation if the Load event has not fired yet, then writes the current
        /// list straight back into the property.
        /// </summary>
        public void OnActivate()
        {
            if ( ! m_loaded ) OnLoad(this, new EventArgs());
            UpdateProperty();
        }

        /// <summary>
        /// Must be set before loading, or OnLoad throws InvalidOperationException.
        /// </summary>
        public ReportCentre.Interface.IReportType EditableObject
        { set { m_Object = value; } }

        public PropertyInfo EditableProperty
        {
            set
            {
                // Only ObjectSelection properties are accepted; any other type throws before
                // m_Property is changed.
                if (value.PropertyType != typeof(CUT.ObjectSelector.ObjectSelection))
                    throw new ArgumentException();
                m_Property = value;
                SetNameAndDescription();
                InitProxies();
            }
        }

        /// <summary>
        /// Looks up the parent chain for the nearest Wizard.EditorPage and uses its Context; when
        /// the page has no such ancestor, the list is left as it is.
        /// </summary>
        private void InitSelection()
        {
            for (Control parent = Parent; parent != null; parent = parent.Parent)
                if (parent is Wizard.EditorPage)
                {
                    InitSelection((parent as Wizard.EditorPage).Context);
                    break;
                }
        }

        /// <summary>
        /// Rebuilds the list from the stored selection: each stored entry becomes a framework
        /// SelectedObject carrying type name, names and full ID. RefreshSelection then turns these
        /// into the objects actually shown, filtered by m_SelectionCMOTypeNames. This relies on the
        /// framework implementing ICmiFramework3.
        /// </summary>
        private void InitSelection(Obrotro.CMI.ReportCentreExtension.UI.Wizard.Context ctx)
        {
            u_Selection.Items.Clear();
            m_RcExtension = ctx.Extension;
            Collection<CI.ISelectedObject> selection = new Collection<CI.ISelectedObject>();
            foreach (CUT.ObjectSelector.SelectedObject selObj in m_Selection.Selection)
            {
                CI.ISelectedObject selected = new CCL.SelectedObject(
                    selObj.TypeName, null, selObj.Name, selObj.LocalisedName, selObj.FullID, null);
                if (null != selected)
                    selection.Add(selected);
            }
            CI.ICmiFramework3 framework3 = m_RcExtension.Framework as CI.ICmiFramework3;
            Collection<CI.ISelectedObject> refreshedSelection
                = framework3.RefreshSelection(selection, m_SelectionCMOTypeNames);
            foreach (CI.ISelectedObject selected in refreshedSelection)
            {
                u_Selection.Items.Add(new ListItemAdapter(selected, u_imageList, m_imageHash, ctx));
            }
            UpdateButtons();
        }

        public event ReportCentre.Interface.CustomUI.NavigationHandler AllowNavigation
        {
            add { m_Navigate += value; }
            remove { m_Navigate -= value; }
        }

        /// <summary>
        /// Get our own category descriptor
        /// </summary>
        public ICategoryDescriptor Category
        { get { return this; } }

        /// <summary>
        /// Uses the first ArgumentOrdinalAttribute on the property, including inherited ones;
        /// without one it returns int.MinValue, which orders before every real ordinal.
        /// </summary>
        public int Order
        {
            get
            {
                object [] ordAttributes = m_Property.GetCustomAttributes(
                    typeof(ArgumentOrdinalAttribute), true);
                if (ordAttributes.Length > 0)
                    return (ordAttributes[0] as ArgumentOrdinalAttribute).Ordinal;
                else
                    return int.MinValue;
            }
        }

        /// <summary>
        /// Delegates to a new instance of the property's category type, built with its
        /// parameterless constructor. The result is null when the property has no category or that
        /// type is not an ICategoryDescriptor.
        /// </summary>
        public ValidationError Validate(ReportCentre.Interface.IReportType toValidate)
        {
            Type categoryType = ArgumentCategoryAttribute.GetCategoryType(m_Property);
            if (categoryType != null)
            {
                ConstructorInfo ci = categoryType.GetConstructor(Type.EmptyTypes);
                ICategoryDescriptor cat = ci.Invoke(null) as ICategoryDescriptor;
                if (cat != null)
                    return cat.Validate(toValidate);
            }
            return null;
        }
        #endregion

        #region Event Handlers
        private void OnLoad(object sender, System.EventArgs e)
        {
            if (m_loaded) return;

            if (m_Property == null || m_Object == null)
                throw new InvalidOperationException();

            // The as cast yields null both when the property is null and when it holds another
            // type; either case then gets a fresh empty selection.
            m_Selection = m_Property.GetValue(m_Object, null) as CUT.ObjectSelector.ObjectSelection;

            // if m_Object has no valid selector objects
            if (null == m_Selection) m_Selection = new CUT.ObjectSelector.ObjectSelection();
            // here m_Selection is not null because we tried to create at least once

            m_Selection.ValueChanged += new CUT.ObjectSelector.ValueChangedHandler(SelectionChanged);

            // get actual selection
            InitSelection();
            // Set only after InitSelection returns, so if anything above throws, the next
            // activation tries the whole load again.
            m_loaded = true;
        }

        private void OnValidated(object sender, System.EventArgs args)
        {
            UpdateProperty();
        }
        #endregion

        #region Change handling
        /// <summary>
        /// Differs from MenuAdd only in moving focus to the button first.
        /// </summary>
        private void OnAdd(object sender, System.EventArgs e)
        { u_Change.Focus(); AddSelection(); }

        private void MenuAdd(object sender, System.EventArgs args)
        { AddSelection(); }

        private void AddSelection()
        {
            for (Control parent = Parent; parent != null; parent = parent.Parent)
                if (parent is Wizard.EditorPage)
                {
                    AddSelection((parent as Wizard.EditorPage).Context);
                    break;
                }
        }

        /// <summary>
        /// A non-null scope is passed as a SelectedObject with only GoidPath set from the scope's
        /// FullID; otherwise the scope is null. When SelectDiscoveredCmos returns false the list is
        /// left unchanged.
        /// </summary>
        private void AddSelection(Obrotro.CMI.ReportCentreExtension.UI.Wizard.Context ctx)
        {
            m_RcExtension = ctx.Extension;
            CI.ICmiFramework3 framework3 = m_RcExtension.Framework as CI.ICmiFramework3;
            CUT.ObjectSelector.SelectedObject selScope = m_Selection.Scope;
            Collection<string> siteTypes = m_SelectionCMOTypeNames;
            Collection<CI.ISelectedObject> selection
                = new Collection<CI.ISelectedObject>();
            CI.ISelectedObject framework2SelScope = null;
            if (selScope != null)
            {
                framework2SelScope = new CCL.SelectedObject();
                framework2SelScope.GoidPath = selScope.FullID;
            }
            bool blResult = framework3.SelectDiscoveredCmos(
                ctx.FrameworkContext, framework2SelScope, siteTypes, selection);
            if (!blResult) return;

            foreach (CI.ISelectedObject selected in selection)
            {
                //Check whether or not the entry is already displayed
                bool toAdd = true;

                // Duplicates are matched on FullName against rows already in the list, including
                // rows added earlier in this loop. So if the dialog returns A, B and A again, the
                // second A finds the first one and is skipped.
                foreach (ListItemAdapter alreadyDisplayedItem in u_Selection.Items)
                {
                    if (alreadyDisplayedItem.SelectedObject.FullName == selected.FullName)
                    {
                        toAdd = false;
                        break;
                    }
                }

                if (toAdd == true)
                {
                    u_Selection.Items.Add(new ListItemAdapter(selected, u_imageList, m_imageHash, ctx));
                }
            }

            UpdateButtons();
        }

        /// <summary>
        /// The page's Name and Description come from the property's category type when it has one,
        /// while the label always shows the property's own localised name.
        /// </summary>
        private void SetNameAndDescription()
        {
            Type categoryType = ArgumentCategoryAttribute.GetCategoryType(m_Property);
            if (categoryType != null)
            {
                Name = DescriptionAttribute.GetLocalisedName(categoryType);
                m_Description = DescriptionAttribute.GetLocalisedDescription(categoryType);
            }
            u_Label.Text = DescriptionAttribute.GetLocalisedName(m_Property);
        }

        private void OnSelectionChanged(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        private void MenuRemove(object sender, System.EventArgs args)
        {
            RemoveSelection();
        }

        private void OnRemove(object sender, System.EventArgs e)
        {
            u_Remove.Focus();
            RemoveSelection();
        }

        private void RemoveSelection()
        {
            // Selected items are copied first because removing from Items while enumerating
            // SelectedItems would change the collection being walked.
            ArrayList toRemove = new ArrayList(u_Selection.SelectedItems.Count);

            foreach (ListItemAdapter item in u_Selection.SelectedItems)
                toRemove.Add(item);
            
            foreach (ListItemAdapter item in toRemove)
                u_Selection.Items.Remove(item);

            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // The Remove button and Remove menu item follow whether any row is selected. A column
            // width of -1 makes WinForms size the column to its longest item, and this is done
            // only when the list has rows.
            u_RemoveMenuItem.Visible = u_Remove.Enabled = u_Selection.SelectedItems.Count > 0;
            if (u_Selection.Items.Count > 0)
            {
                // adjust the column widths
                u_Selection.Columns[0].Width = -1;
                u_Selection.Columns[1].Width = -1;
            }
        }

        /// <summary>
        /// Any change raised by the selection object rebuilds the whole list from its stored
        /// entries.
        /// </summary>
        private void SelectionChanged(object sender, CUT.ObjectSelector.ChangeTypeArgs args)
        { InitSelection(); }
        #endregion

        #region Update Member
        /// <summary>
        /// Each row becomes a proxy through CreateProxy with m_SelectionProxies. The proxies
        /// replace m_Selection.Selection before FilterSelection is given the framework objects, and
        /// only after both steps is the selection written back into the edited property.
        /// </summary>
        private void UpdateProperty()
        {
            Collection<CI.ISelectedObject> selectedObjects = new Collection<CI.ISelectedObject>();
            foreach (ListItemAdapter item in u_Selection.Items)
            {
                selectedObjects.Add(item.SelectedObject);
            }
            // now we build a selection object consisting of selection proxies
            // containing full names, type names and such...
            List<CUT.ObjectSelector.SelectedObject> selection = new List<CUT.ObjectSelector.SelectedObject>(u_Selection.SelectedIndices.Count);
            foreach (ListItemAdapter item in u_Selection.Items)
            {
                selection.Add(CreateProxy(item.SelectedObject, m_SelectionProxies));
            }

            // now set it as the new selection
            m_Selection.Selection = selection.ToArray();
            FilterSelection(selectedObjects);

            // and publish ourselves...
            m_Property.SetValue(m_Object, m_Selection, null);
        }
        #endregion
    }
}
