using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Workflow.ComponentModel;
using System.Reflection;
using Obrotro.WorkflowStudio.CustomActivities.Editors.Properties;
using Obrotro.WorkflowStudio.Common;
using System.Runtime.InteropServices;
using ActiveDs;
using System.DirectoryServices;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;
using Microsoft.Win32;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// Dropdown list editor for workflow parameters and member variables to target non-bindable properties. 
    /// This was mostly copied from the well known Bind Dropdown in the property browser.  
    /// </summary>
    /// <remarks> This is a custom DropDownEditor as described by http://msdn2.microsoft.com/en-us/library/ms366768(VS.80).aspx. </remarks>
    public class BindingDropDownListEditor : UITypeEditor
	{
		// cache the Root Activity display name just for this file
		public static string RootActivityGroupHeader = Resources.DROPDOWN_CAT_GLOBALPROPS;

        ///<summary>Stores all the information concerning display information of the bind dropdown list.</summary>
        public class MemberDisplayInfo
        {
            /// <summary>
            /// Describes one bindable member: its activity, its property name, the optional display
            /// text, and the Input or Output attribute that picks its icon.
            /// </summary>
            private string activityName;
            private string memberName;
            private Attribute memberAttribute;
            private string displayNameText;

            public MemberDisplayInfo(string activityName, string memberName, string displayNameText)
            {
                this.activityName = activityName;
                this.memberName = memberName;
                this.memberAttribute = null;
                this.displayNameText = displayNameText;
            }

            /// <summary>
            /// This is the activity name and member name joined by PERIOD_CHAR. For activity
            /// "send1" and member "Count" it is "send1", then PERIOD_CHAR, then "Count".
            /// </summary>
            public string MemberString
            {
                get
                {
                    return this.activityName + EnglishOnly.PERIOD_CHAR + this.memberName;
                }
            }

            public string ActivityName
            {
                get { return this.activityName; }
                set { this.activityName = value; }
            }

            public string MemberName
            {
                get { return this.memberName; }
                set { this.memberName = value; }
            }

            public Attribute MemberAttribute
            {
                get { return this.memberAttribute; }
                set { this.memberAttribute = value; }
            }

            public string DisplayNameText
            {
                get { return this.displayNameText; }
            }
        }


        /// <summary>Stores ListViewMessage flags</summary>
        public enum ListViewMessages
        {
            /// <summary>
            /// LVM_FIRST is 0x1000, so LVM_SCROLL works out to 4116 and LVM_GETITEMRECT to 4110.
            /// </summary>
            LVM_FIRST = 4096,
            LVM_GETITEMRECT = LVM_FIRST + 14,
            LVM_SCROLL = LVM_FIRST + 20,
            LVM_GETGROUPRECT = LVM_FIRST + 98
        }

        [DllImport("User32.dll")]
        static extern bool SendMessage(HandleRef hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        private const int LVIR_BOUNDS = 0;  //Entire listview bounds minus scrollbar
        private const int LVGGR_HEADER = 1;


        private const int WM_VSCROLL = 0x0115;

        // store our indices of interest - the image indices match the order of the imagelist
        private int indexColMemberString;
        /// <summary>
        /// These indices must match the order of the images added in the constructor: Input, then
        /// Output, then DeleteBind. indexInputImage relies on the int default of 0.
        /// </summary>
        private int indexOutputImage = 1;
        private int indexInputImage;
        private int indexClearBindingImage = 2;

        /// <summary>
        /// One ListView and one ImageList serve every EditValue call on this editor instance. For
        /// that reason EditValue clears both items and groups before it fills the list.
        /// </summary>
        private ListView listView = new ListView();
        private ImageList smallImageList = new ImageList();
        private IWindowsFormsEditorService wfedSvc = null;

        private Activity instance;

        /// <summary>
        /// These are set in EditValue and read by listView_VisibleChanged once the dropdown is on
        /// screen.
        /// </summary>
        private int indexToEnsureVisible;
        private ListViewGroup groupToShow;

        public BindingDropDownListEditor() : base()
        {
            #region create and configure the listview

            // create a single column for our listview (we still need columns even though the view is set to details so our glyphs will show)
            ColumnHeader membertextCol = new ColumnHeader();
            // autoresize will be handled when the list is populated and we figure out which string is the longest
            // add the column
            this.listView.Columns.Add(membertextCol);

            // configure the listview
            // hide the header
            listView.HeaderStyle = ColumnHeaderStyle.None;
            // disable multiselect, we only are interested in a single item
            listView.MultiSelect = false;
            listView.FullRowSelect = true;
            // show the items in detail mode to show the glyphs
            listView.View = View.Details;
            // disable the border
            listView.BorderStyle = BorderStyle.None;
            // enable scrolling of items
            listView.Scrollable = true;

            // A single click on any row closes the dropdown. EditValue then reads the selection as
            // the result.
            listView.Click += new EventHandler(listView_Click);
            #endregion

            listView.ShowGroups = true;

            #region create the imagelist
            // populate the imagelist
            this.smallImageList.Images.Add(Resources.Input); // indexInputImage = 0
            this.smallImageList.Images.Add(Resources.Output); // indexOutputImage = 1
            this.smallImageList.Images.Add(Resources.DeleteBind); // indexClearBindingImage = 2
            #endregion

        }


        /// <summary>
        /// Function to get default editor style
        /// This is an example of defining a specialized appearance and behavior for the property editor, 
        /// by overriding the GetEditStyle method so that it returns UITypeEditorEditStyle.DropDown. 
        /// This causes a drop-down button to appear when the property editor receives focus.
        /// </summary>
        /// <remarks>
        /// Method copied from http://msdn2.microsoft.com/en-us/library/ms366768(VS.80).aspx
        /// Member copied from static Microsoft WinFx code from System.Workflow.ComponentModel.Design.PropertyGridToolStripMenuService.BindPropertyEditor
        /// </remarks>
        /// <param name="context">ITypeDescriptor context</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // This makes the grid show a dropdown arrow instead of opening a dialog.
            return UITypeEditorEditStyle.DropDown;
        }


        /// <summary>
        /// Function to show selected property value
        /// This proves the dropdown editor and populates accordingly.
        /// </summary>
        /// <remarks>
        /// This method displays the list box component whenever the user clicks the dropdown button supplied by the 
        /// PropertyGrid for objects of this type.
        /// Method copied from http://msdn2.microsoft.com/en-us/library/ms366768(VS.80).aspx
        /// Member copied from static Microsoft WinFx code from System.Workflow.ComponentModel.Design.PropertyGridToolStripMenuService.BindPropertyEditor
        /// </remarks>
        /// <param name="context">ITypeDescriptor context</param>
        /// <param name="provider">Object for looking up services</param>
        /// <param name="value">The object value to edit</param>
        /// <returns>The object value after being edited</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            // This tracks the widest header or item text measured so far, and it drives the column
            // width set further down.
            float maxTextWidth = 0.0F;

            // Reading Handle forces the list's window to be created so it can be measured against.
            Graphics g = Graphics.FromHwnd(this.listView.Handle);

            // important to address #116541 Fault on parameter banning workflows from activation
            // whether or not to show the "overall" group header in the list or not
            bool showOverallGroupHeader = false;

            // clear previously max text width computed
            listView.Items.Clear();
            // Groups are cleared as well because the control is reused. Stale groups would
            // otherwise keep items from the previous call.
            listView.Groups.Clear();

            // overlay the imagelist on the control
            listView.SmallImageList = this.smallImageList;


            //now gather some information about the property
            PropertyDescriptor propertyDesc = context.PropertyDescriptor;

            // tease our our current instance and domain login 
            PropertyGridObjectWrapper pgWrapper = (PropertyGridObjectWrapper)context.Instance;
            // context.Instance must be a PropertyGridObjectWrapper around an Activity; any other
            // instance makes the cast throw.
            instance = (Activity)pgWrapper.SelectedObject;

            // declare our list of MemberDisplayInfo's
            List<MemberDisplayInfo> membersDisplayInfo = new List<MemberDisplayInfo>();



            // get a reference to the host and the root activity
            IDesignerHost host = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
            // The designer's root component must be a CompositeActivity.
            CompositeActivity rootActivity = (CompositeActivity)host.RootComponent;

            // recursively build group list
            List<Activity> activityList = new List<Activity>();
            Dictionary<string, ListViewGroup> listGroupDictionary = new Dictionary<string, ListViewGroup>();


            // start by pushing the root composite activity on a stack
            Stack<Activity> nextActivitiesStack2Search = new Stack<Activity>();
            // This is an iterative depth-first walk. Children are pushed in order and popped in
            // reverse, so activityList is not in design order; the groups are sorted later anyway.
            nextActivitiesStack2Search.Push(rootActivity);
            // stack allows us to NOT perform a recursive method which is more performance expensive

            while (nextActivitiesStack2Search.Count > 0)
            {
                Activity activity = nextActivitiesStack2Search.Pop();
                // A rejected activity is not added, and its children are never pushed, so
                // excluding a composite hides its whole subtree.
                if (CanShowActivity(activity))
                {
                    activityList.Add(activity);

                    if (activity is CompositeActivity)
                    {
                        foreach (Activity subActivity in ((CompositeActivity)activity).Activities)
                        {
                            // exclude fluff faults
                            if (activity is FaultHandlerActivity || activity is FaultHandlersActivity)
                            {
                                continue;
                            }

                            nextActivitiesStack2Search.Push(subActivity);
                        }
                    }
                }
            }

            // create a group for each activity
            List<ListViewGroup> groupList = new List<ListViewGroup>();
            foreach (Activity activity in activityList)
            {
                string groupHeader = "";
                // The root gets the RootActivityGroupHeader text. The group comparer uses that
                // exact text to keep the root group first.
                if (activity == rootActivity)
                {
                    // change the root activity name to something friendly - added because of CTX123181
                    groupHeader = RootActivityGroupHeader;
                }
                else
                {
                    groupHeader = activity.Name;
                }

                ListViewGroup currGroup = new ListViewGroup(groupHeader, HorizontalAlignment.Left);
                groupList.Add(currGroup);
                // Groups are keyed by activity name, including the root, whose header text differs
                // from its name. Item lookups later go through ActivityName.
                listGroupDictionary[activity.Name] = currGroup;

                if (g != null)
                {
                    SizeF sz = g.MeasureString(currGroup.Header, listView.Font);
                    if (sz.Width > maxTextWidth)
                        maxTextWidth = sz.Width;
                }
            }

            // sort the groups alphabetically with the root activity group at the top
            groupList.Sort(new BindingDropDownListViewGroupComparer());

            // get the current value of the edited property
            object currentValue = propertyDesc.GetValue(this.instance);

            // if the property is already bound, put a general group at the top for clearing the binding
            if (currentValue != null && currentValue is ActivityBind)
            {
                // The general group is inserted at index 0 after the sort, so it sits above even
                // the root group. It shares the dictionary with activity names under the
                // DROPDOWN_CAT_GENERAL resource text.
                ListViewGroup generalGroup = new ListViewGroup(Resources.DROPDOWN_CAT_GENERAL, HorizontalAlignment.Left);
                groupList.Insert(0, generalGroup);

                listGroupDictionary[Resources.DROPDOWN_CAT_GENERAL] = generalGroup;

                if (g != null)
                {
                    SizeF sz = g.MeasureString(generalGroup.Header, listView.Font);
                    if (sz.Width > maxTextWidth)
                        maxTextWidth = sz.Width;
                }
            }

            // Every group is added up front, and groups that end up with no items are removed
            // inside the loop below.
            listView.Groups.AddRange(groupList.ToArray());

            // create a list of all of our acceptable types
            List<Type> bindableTypeList = new List<Type>();
            // check if the property is a bind type override
            foreach (Attribute att in propertyDesc.Attributes)
            {
                // Acceptable types come from one source only, in this priority: BindTypesAttribute
                // on the edited property, then a BindTypesOverrideAttribute entry for this
                // property name on the activity class, then the property's own type.
                if (att is BindTypesAttribute)
                {
                    bindableTypeList.AddRange(((BindTypesAttribute)att).Types);
                    break;
                }
            }
            // check if the property belongs to an overridden bind type collection
            if (bindableTypeList.Count == 0)
            {
                foreach (Attribute att in this.instance.GetType().GetCustomAttributes(true))
                {
                    if (att is BindTypesOverrideAttribute && (((BindTypesOverrideAttribute)att).PropTypes.ContainsKey(propertyDesc.Name)))
                    {
                        Collection<Type> overrideTypeList = ((BindTypesOverrideAttribute)att).PropTypes[propertyDesc.Name];
                        // An override entry that holds null does not end the search, so a later
                        // override attribute can still supply the types.
                        if (overrideTypeList != null)
                        {
                            bindableTypeList.AddRange(overrideTypeList);
                            break;
                        }
                    }
                }
            }
            // default to the property attribute type
            if (bindableTypeList.Count == 0)
            {
                bindableTypeList.Add(propertyDesc.PropertyType);
            }

            List<ListViewItem> listItems = new List<ListViewItem>();
            // iterate our list of accessible activities
            foreach (Activity activity in activityList)
            {
                bool groupWasPopulated = false;
                // prepare a list of PropertyInfo - this can vary for each activity
                List<PropertyInfo> piList = new List<PropertyInfo>();


                // use the TypeProvider not reflection for "this" activity (rootActivity), this will put things in alphabetical order
                if (rootActivity == activity as CompositeActivity)
                {
                    // The root's properties come from the type provider, so members declared in
                    // the workflow being designed are listed. Without a provider or a resolved
                    // type, the root offers nothing and its group is removed.
                    ITypeProvider typeProvider = provider.GetService(typeof(ITypeProvider)) as ITypeProvider;
                    if (typeProvider != null)
                    {
                        string rootActivityClassName = host.RootComponentClassName;
                        // get the types from the compiled dll
                        // to correct bug 117985 - Intermittent crashes and memory issues
                        Type rootParentType = typeProvider.GetType(rootActivityClassName);
                        if (rootParentType != null)
                        {
                            // GetProperties() with no flags returns public instance and static
                            // properties alike.
                            piList.AddRange(rootParentType.GetProperties());
                        }
                    }
                }
                // use reflection for everything else
                else
                {
                    // get instance properties
                    PropertyInfo[] properties = activity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

                    // can't bind to an output parameter if this is the source
                    if (activity == instance)
                    {
                        // On the edited activity itself, properties marked Output are left out of
                        // the candidates.
                        foreach (PropertyInfo pi in properties)
                        {
                            bool isOutputParameter = false;
                            foreach (Attribute att in pi.GetCustomAttributes(true))
                            {
                                if (att is OutputAttribute)
                                {
                                    isOutputParameter = true;
                                    break;
                                }
                            }
                            if (!isOutputParameter)
                            {
                                piList.Add(pi);
                            }
                        }
                    }
                    else
                    {
                        piList.AddRange(properties);
                    }
                }

                foreach (PropertyInfo pi in piList)
                {
                    // filter off certain properties
                    if (pi.Name == EnglishOnly.Activity_ExcludedProp_Name || pi.Name == EnglishOnly.Activity_ExcludedProp_Description
                        || pi.Name == EnglishOnly.Activity_ExcludedProp_QualName)
                    {
                        // These names are never offered for binding.
                        continue;
                    }

                    // create our list of types we want to bind to
                    List<Type> propertyTypes = new List<Type>();
                    bool isBrowsable = true;
                    // Only an explicit Browsable(false) hides a property. A missing descriptor
                    // counts as browsable.
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(activity)[pi.Name];
                    if (pd != null)
                    {
                        foreach (Attribute att in pd.Attributes)
                        {
                            if (att is BrowsableAttribute)
                            {
                                isBrowsable = ((BrowsableAttribute)att).Browsable;
                                break;
                            }
                        }
                    }
                    if (isBrowsable)
                    {
                        // check if the property is a bind type override
                        foreach (Attribute att in pi.GetCustomAttributes(true))
                        {
                            if (att is BindTypesAttribute)
                            {
                                propertyTypes.AddRange(((BindTypesAttribute)att).Types);
                                break;
                            }
                        }
                        // check if the property belongs to an overridden bind type collection
                        if (propertyTypes.Count == 0)
                        {
                            foreach (Attribute att in activity.GetType().GetCustomAttributes(true))
                            {
                                if (att is BindTypesOverrideAttribute && (((BindTypesOverrideAttribute)att).PropTypes.ContainsKey(pi.Name)))
                                {
                                    Collection<Type> overrideTypeList = ((BindTypesOverrideAttribute)att).PropTypes[pi.Name];
                                    if (overrideTypeList != null)
                                    {
                                        propertyTypes.AddRange(overrideTypeList);
                                        break;
                                    }
                                }
                            }
                        }
                        // default to the property attribute type
                        if (propertyTypes.Count == 0)
                        {
                            propertyTypes.Add(pi.PropertyType);
                        }

                        // check if the property type matches any of the bindable types
                        bool haveValidPropType = false;
                        foreach (Type type in bindableTypeList)
                        {
                            foreach (Type propertyType in propertyTypes)
                            {
                                // Types match when they are equal or either one derives from the
                                // other. A bindable type of Object therefore matches every
                                // class-typed property. IsSubclassOf is false for interfaces, so
                                // interface relations never match here.
                                if (propertyType == type || propertyType.IsSubclassOf(type) || type.IsSubclassOf(propertyType))
                                {
                                    haveValidPropType = true;
                                    break;
                                }
                            }
                            if (haveValidPropType)
                            {
                                break;
                            }
                        }
                        if (haveValidPropType)
                        {

                            // skip the edited property itself so it cannot be bound to itself
                            if (activity != instance || pi.Name != propertyDesc.Name)
                            {


                                // use the display name attribute text if there is one
                                string displayNameText = "";
                                foreach (Attribute att in pi.GetCustomAttributes(true))
                                {
                                    // This is an exact type test, so attributes derived from
                                    // DisplayNameAttribute are ignored.
                                    if (att.GetType() == typeof(System.ComponentModel.DisplayNameAttribute))
                                    {
                                        DisplayNameAttribute displayName = (DisplayNameAttribute)att;
                                        displayNameText = displayName.DisplayName;
                                        break;
                                    }

                                }
                                // remember whether the property has an Input or Output attribute
                                MemberDisplayInfo mdi = new MemberDisplayInfo(activity.Name, pi.Name, displayNameText);
                                foreach (Attribute att in pi.GetCustomAttributes(true))
                                {
                                    // The first Input or Output attribute found decides the icon.
                                    // Finding one also keeps the image list attached at the end.
                                    if (att is InputAttribute || att is OutputAttribute)
                                    {
                                        mdi.MemberAttribute = att;
                                        // we have something to show, enable the imagelist when we're done
                                        showOverallGroupHeader = true;
                                        break;
                                    }
                                }
                                // process member display info
                                ListViewItem lvi = null;

                                // fall back to the member name when there is no display name
                                if (string.IsNullOrEmpty(mdi.DisplayNameText))
                                {
                                    // The visible text is the display name if there is one,
                                    // otherwise the property name. The sort and the width
                                    // measurement below follow the same rule.
                                    lvi = new ListViewItem(mdi.MemberName);
                                    listItems.Add(lvi);
                                }
                                else
                                {
                                    lvi = new ListViewItem(mdi.DisplayNameText);
                                    listItems.Add(lvi);
                                }

                                // save the tag so we can assemble the binding later
                                lvi.Tag = mdi;

                                // keep track of the populated group
                                groupWasPopulated = true;

                                // Items with neither attribute get no image index.
                                if (mdi.MemberAttribute != null)
                                {
                                    if (mdi.MemberAttribute is InputAttribute)
                                    {
                                        lvi.ImageIndex = indexInputImage;
                                    }
                                    else if (mdi.MemberAttribute is OutputAttribute)
                                    {
                                        lvi.ImageIndex = indexOutputImage;
                                    }
                                }
                            }
                        }
                    }
                }

                // Groups that gained no items are removed, so every group left in the list holds
                // at least one item. listView_VisibleChanged depends on that.
                if (!groupWasPopulated)
                {
                    // get the appropriate group to delete (eliminate) from the listview
                    ListViewGroup currGroup = listGroupDictionary[activity.Name];
                    listView.Groups.Remove(currGroup);
                }

            }

            // Sorting by activity name plus visible text keeps each group's items alphabetical.
            // The clear-binding item is added after this, so it never reaches the comparer.
            listItems.Sort(new BindingDropDownListViewItemComparer());

            foreach (ListViewItem lvi in listItems)
            {
                MemberDisplayInfo mdi = (MemberDisplayInfo)lvi.Tag;
                // Every tagged item's ActivityName has a dictionary entry, because items are only
                // created for activities that got a group.
                ListViewGroup currGroup = listGroupDictionary[mdi.ActivityName];
                lvi.Group = currGroup;

                listView.Items.Add(lvi);

                // measure the string we're adding to the listviewitem
                if (g != null)
                {
                    SizeF sz;
                    // Modified to include DisplayText name (the item's text for when it will be displayed...)
                    if (string.IsNullOrEmpty(mdi.DisplayNameText))
                    {
                        sz = g.MeasureString(mdi.MemberName, lvi.Font);
                    }
                    else
                    {
                        sz = g.MeasureString(mdi.DisplayNameText, lvi.Font);
                    }
                    if (sz.Width > maxTextWidth)
                        maxTextWidth = sz.Width;
                }
            }

            // if the property is already bound, add the clear binding item to the general group
            if (currentValue != null && currentValue is ActivityBind)
            {
                // The indexer throws on a missing key. The key is always present here because it
                // was added under the same ActivityBind condition.
                ListViewGroup groupGeneral = listGroupDictionary[Resources.DROPDOWN_CAT_GENERAL];
                if (groupGeneral != null)
                {
                    // This item has no Tag. Choosing it makes EditValue return null, which clears
                    // the binding.
                    ListViewItem newItem = new ListViewItem(Resources.DROPDOWN_ITEM_CLEARBINDING);
                    newItem.Group = groupGeneral;
                    newItem.ImageIndex = indexClearBindingImage;
                    listView.Items.Add(newItem);
                    showOverallGroupHeader = true; // we have something to show, enable the imagelist when we're done

                    if (g != null)
                    {
                        SizeF sz = g.MeasureString(Resources.DROPDOWN_ITEM_CLEARBINDING, newItem.Font);
                        if (sz.Width > maxTextWidth)
                            maxTextWidth = sz.Width;
                    }
                }
            }

            // if we didn't add any items with icons then disable the imagelist
            if (!showOverallGroupHeader)
                listView.SmallImageList = null;


            // set maxitems to resize the list
            int maxItems = 10;

            // When this is true the list scrolls, and the client width later adds room for the
            // vertical scrollbar.
            bool updatedSize = false;
            // NOTE better resizing solution wouldn't just pick 10 items, 
            //      it would also check the size, if it keeps jumping to 10 resize the list,
            //      it should use some other attribute (like form height) to set the target height.
            //      This implementation does provide the file list to 'grow' and 'shrink' (or disappear when empty)
            //      as new items are found but there are 2 distinct size states - not many to a smoother transition
			if (listView.Items.Count > maxItems)
			{
				// resize the list and then the column width
				if (listView.ShowGroups)
				{
					// With groups, Items order can differ from the order shown on screen, so
					// groups are walked in display order to find the tenth visible item. The
					// zero-based counter reaches maxItems - 1, which is 9.
					int itemIndex = 0;
					bool foundVisibleIndex = false;
					int groupCount = 0;

					foreach (ListViewGroup lvg in listView.Groups)
					{
						foreach (ListViewItem item in lvg.Items)
						{
							if (groupCount == maxItems - 1)
							{
								itemIndex = item.Index;
								foundVisibleIndex = true;
								break;
							}
							groupCount++;
						}
						if (foundVisibleIndex)
							break;
					}

					// The height runs to the bottom of that tenth item plus 20 pixels of padding.
					listView.Height = listView.Items[itemIndex].Bounds.Bottom + 20;
                }
				else
				{
					// Without groups, Items order is display order, and index 9 is the tenth item,
					// matching maxItems - 1.
					listView.Height = listView.Items[9].Bounds.Bottom + 20;
				}
                // Only lists longer than maxItems set this and keep their scrollbar.
                updatedSize = true;
                listView.Scrollable = true;
            }
			else
			{
				// hide the vertical scrollbar
				listView.Scrollable = false;
				// set the listview height to the max bottom value of the last item
				if (listView.Items.Count > 0)
				{
					// With groups, the last displayed item is found by walking groups in display
					// order, as above.
					if (listView.ShowGroups)
					{
						int itemIndex = 0;
						bool foundVisibility = false;
						int groupCount = 0;

						foreach (ListViewGroup lvg in listView.Groups)
						{
							foreach (ListViewItem item in lvg.Items)
							{
								if (groupCount == listView.Items.Count - 1)
								{
									itemIndex = item.Index;
									foundVisibility = true;
									break;
								}
								groupCount++;
							}
							if (foundVisibility)
								break;
						}
            			listView.Height = listView.Items[itemIndex].Bounds.Bottom + 20;
					}
					else
					{
            			listView.Height = listView.Items[listView.Items.Count - 1].Bounds.Bottom + 20;
					}
				}
				else
				{
            		// An empty list keeps only a 20 pixel strip.
            		listView.Height = 20;
				}
            }

            // The width is the widest text plus 20, then 20 more with groups shown and 16 more
            // when icons are shown. A widest text of 150.4 gives 170, then 190, then 206.
            // indexColMemberString is 0, the only column.
            listView.Columns[this.indexColMemberString].Width = (int)maxTextWidth + 20;
			if (listView.ShowGroups)
            {
                listView.Columns[this.indexColMemberString].Width += 20;
            }
            if (showOverallGroupHeader)
            {
                listView.Columns[this.indexColMemberString].Width += 16;
            }

            // fit the client width to the items, plus the scrollbar if the size changed
            if (listView.Items.Count > 0)
            {
                // calculate the column width
                Size borderTwice = listView.ClientSize;
                // The item bounds follow the column width just set, so the client width fits the
                // column.
                borderTwice.Width = listView.Items[0].Bounds.Width;
                if (updatedSize)
                {
                    borderTwice.Width += SystemInformation.VerticalScrollBarWidth;
                }
                listView.ClientSize = borderTwice;
            }

            string groupHeader2Show = "";

            if (listView.ShowGroups && listView.Items.Count > 0)
            {
                // The list is scrolled to the group of the previous sibling. For a first child, it
                // scrolls to the parent's group, or to the root header when the parent is the
                // root. An activity with no parent gets an empty target.
                if (this.instance.Parent == null)
                {
                    groupHeader2Show = "";
                }
                else
                {
                    int parentIndex = this.instance.Parent.Activities.IndexOf(this.instance);
                    if (parentIndex == 0)
                    {
                        // prefer showing scrolling to the Root workflow activity
                        // change the root activity name to something friendly - added because of CTX123181
                        if (this.instance.Parent.Parent == null)
                        {
                            groupHeader2Show = RootActivityGroupHeader;
                        }
                        else
                        {
                            groupHeader2Show = this.instance.Parent.Name;
                        }
                    }
                    else
                    {
                        groupHeader2Show = this.instance.Parent.Activities[parentIndex - 1].Name;
                    }

                }


                foreach (ListViewGroup lvGroup in listView.Groups)
                {
                    // There is no break, so if several groups share the header the last one wins.
                    // The target is the first item of that group.
                    if (lvGroup.Header == groupHeader2Show)
                    {
                        indexToEnsureVisible = lvGroup.Items[0].Index;
                        groupToShow = lvGroup;
                    }
                }

            }

            // allow for the "ensurevisible" method to be called ONLY if the item to show in the Group is all there
            listView.VisibleChanged -= new EventHandler(listView_VisibleChanged);
            listView.VisibleChanged += new EventHandler(listView_VisibleChanged);

            // request a reference to the dialog host
            wfedSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service nothing is shown and the value comes back unchanged.
            if (wfedSvc != null)
            {
                // show the listview in the dialog box
                wfedSvc.DropDownControl(listView);

                // when this call is finished, we've got a result
                if ((listView.SelectedItems.Count == 1) && (listView.SelectedItems[0] != null))
                {
                    // Only the clear-binding item lacks a Tag.
                    if (listView.SelectedItems[0].Tag == null)
                    {
                        return null;
                    }

                    MemberDisplayInfo mdi = (MemberDisplayInfo)(listView.SelectedItems[0].Tag);
                    // The binding path is the property name on the named activity.
                    ActivityBind binding = new ActivityBind(mdi.ActivityName, mdi.MemberName);

                    return binding;
                }
            }
            // Closing the dropdown without a selection keeps the current value.
            return value;
        }

        /// <summary>
        /// Causes the list to position to edge of the first element present
        /// </summary>
        /// <remarks>
        /// Background detail: if the first element in a long list is at the start of a group then it will always be UNSELECTED. 
        /// The reason for this is that the group header will cause EnsureVisible to scroll down slightly by the height of the group header. 
        /// This will also work for the element before the first element requested since that is the group header.  
        /// But it will fail for the 3rd group header and beyond.  To fully explain this 
        /// A[IndexOutOfRangeToEnsureVisible] -> B[IndexToEnsureVisible] -> C[AddItemToEnd] -> EnsureVisible(C)
        /// Undesirable included scroll.  Instead we should scroll to B without the assumption that the groupheader would be visible.
        ///  EnsureVisible should be called AFTER the control is visible.  
        ///  It would be nice if we can paint the control without displaying then assert to allow the painting routines to take their time
        /// </remarks>
        private void listView_VisibleChanged(object sender, EventArgs e)
        {
            // The stored index may be left over from an earlier list, so it is checked against the
            // current item count.
            if (indexToEnsureVisible >= 0 && (listView.Items.Count > indexToEnsureVisible))
            {
                int groupIndex = listView.Groups.IndexOf(groupToShow);

                // no scrolling needed for the first group
                if (groupIndex == 0) // first group
                {
                    // The first group is already at the top, so no scroll is needed.
                    return;
                }

                //this is the last group on the field.
                int numberOfGroups = listView.Groups.Count;
                // we need to grab the number of items in the last group
                ListViewGroup lastGroupOnList = listView.Groups[numberOfGroups - 1];
                int numberItemsInLastGroup = lastGroupOnList.Items.Count;
                // we have the item index for the last listing
                // ensure visible, this will put the scrollbar at the bottom, which should give that "space" we are looking for on the group seletion
                // last group B - item last one is selected
                listView.EnsureVisible((listView.Groups[numberOfGroups - 1].Items[numberItemsInLastGroup - 1]).Index);

                if (groupIndex > 0)
                {
                    // NOTE: Need to account for group header:
                    int prevGroupItemsCount = listView.Groups[groupIndex - 1].Items.Count;
                    // Every remaining group holds at least one item, so the previous group always
                    // has a last item.
                    int prevGroupLastItemIndex = listView.Groups[groupIndex - 1].Items[prevGroupItemsCount - 1].Index;

                    // measure the height of the offending item
                    Rectangle itemRect = listView.GetItemRect(prevGroupLastItemIndex);

                    // This brings the previous group's last item to the top edge.
                    listView.EnsureVisible(prevGroupLastItemIndex);

                    HandleRef lvHandle = new HandleRef(listView, listView.Handle);
                    // LVM_SCROLL in details view scrolls by pixels. Scrolling down one item height
                    // moves that item out of view, so the target group's header sits at the top.
                    SendMessage(lvHandle, (uint)ListViewMessages.LVM_SCROLL, IntPtr.Zero, (IntPtr)itemRect.Height);
                }
            }

        }


        /// <summary>
        /// function to close the drop down window
        /// </summary>
        /// <param name="sender">invoker</param>
        /// <param name="e">event</param>
        private void listView_Click(object sender, EventArgs e)
        {
            // wfedSvc is set in EditValue before the dropdown is shown.
            wfedSvc.CloseDropDown();
        }

        /// <summary>
        /// Function to check wether an activity should be exposed in binding dropdown list
        /// (Note: bug#119397 - don't expose FaultHandlersActivity and its derived class )
        /// </summary>
        /// <param name="activity">Activity to be checked</param>
        private bool CanShowActivity(Activity activity)
        {
            // default to true
            bool result = true;
            // should not be in binding dropdown list for some parameters.
            if (activity is FaultHandlersActivity)
            {
                // FaultHandlersActivity and its subclasses are excluded, and so is anything nested
                // inside them.
                result = false;
            }
            // subtype of FaultHandlersActivity are also not exposed
            if (activity.GetType().IsSubclassOf(typeof(FaultHandlersActivity)))
            {
                result = false;
            }

            // fix #120303 - don't allow for binding to disabled activity
            if (!activity.Enabled)
                result = false;

            // A disabled activity is excluded too, along with its whole subtree.
            return result;
        }
    }
    /// <summary>
    /// Sorts the list view items of the binding dropdown list
    /// </summary>
    class BindingDropDownListViewItemComparer : IComparer<ListViewItem>
    {
        /// <summary>Compares objects by their member string values</summary>
        /// <param name="x">object being compared</param>
        /// <param name="y">object being compared</param>
        /// <returns>returns an integer that represents the related comparisons of x and y</returns>
        public int Compare(ListViewItem x, ListViewItem y)
        {
            // use tags for dynamic string representation

            BindingDropDownListEditor.MemberDisplayInfo tagX = (BindingDropDownListEditor.MemberDisplayInfo)x.Tag;
            // Both items must carry MemberDisplayInfo tags. The untagged clear-binding item is
            // added after sorting, so it never arrives here.
            BindingDropDownListEditor.MemberDisplayInfo tagY = (BindingDropDownListEditor.MemberDisplayInfo)y.Tag;

            // modified to take the member name into account
            string valueX = "";
            if (string.IsNullOrEmpty(tagX.DisplayNameText))
            {
                valueX = tagX.MemberString;
            }
            else
            {
                // The key uses the display text when there is one, which matches what the user
                // sees.
                valueX = tagX.ActivityName + EnglishOnly.PERIOD_CHAR + tagX.DisplayNameText;
            }

            string valueY = "";
            if (string.IsNullOrEmpty(tagY.DisplayNameText))
            {
                valueY = tagY.MemberString;
            }
            else
            {
                valueY = tagY.ActivityName + EnglishOnly.PERIOD_CHAR + tagY.DisplayNameText;
            }

            // NOTE: CompareTo is culture-sensitive, for case sensitivity use String.CompareOrdinal
            int result = String.Compare(valueX, valueY, StringComparison.OrdinalIgnoreCase);
            // Ordinal ignore-case treats "Count" and "count" as equal. List.Sort is not stable, so
            // equal keys may come out in either order.
            return result;
        }
    }
    /// <summary>
    /// Sorts the list view groups of the binding dropdown list
    /// </summary>
    class BindingDropDownListViewGroupComparer : IComparer<ListViewGroup>
    {
        /// <summary>Compares objects by their member string values</summary>
        /// <param name="x">object being compared</param>
        /// <param name="y">object being compared</param>
        /// <returns>returns an integer that represents the related comparisons of x and y</returns>
        public int Compare(ListViewGroup x, ListViewGroup y)
        {
            // The root header always sorts first, and two root headers compare equal. Any other
            // group whose header has the same text would also sort first.
            if ((x.Header == BindingDropDownListEditor.RootActivityGroupHeader) 
                && (y.Header == BindingDropDownListEditor.RootActivityGroupHeader))
                return 0;
            if (x.Header == BindingDropDownListEditor.RootActivityGroupHeader)
                return -1; // return before String.Compare as we want the sort to return in ALPHABETICAL order with the Root Activity at top
            if (y.Header == BindingDropDownListEditor.RootActivityGroupHeader)
                return 1; // return before String.Compare as we want the sort to return in ALPHABETICAL order with the Root Activity at top

            return String.Compare(x.Header, y.Header, StringComparison.OrdinalIgnoreCase);
        }
    }
}
