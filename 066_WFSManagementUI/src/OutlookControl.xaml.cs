/*
 * Hosts a list of navigation groups in a WPF panel, showing the selected group's NavigationControl
 * in GroupContentGrid under a title label. Selecting a group in GroupListBox swaps the content,
 * raises GroupDeactivated and then SelectedGroupChanged. AddGroup uses reflection to subscribe to
 * each group control's SelectedItemChanged event, so item selections inside any group are raised
 * again from this control. Layout handlers measure the group item containers to cap the group
 * row's height and to mark groups as clipped. Key and mouse preview handlers use those clipped
 * flags to stop the splitter from being moved upward once every group is fully visible.
 * IsCollapsed holds the expand/collapse state, and the title template's named parts are shown or
 * hidden to match it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WFSManagementUI
{
    public partial class OutlookControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Registered without metadata, so changing the value runs no callback; SetExpandMode and
        /// SetCollapsedMode update the visuals themselves.
        /// </summary>
        private static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register("IsCollapsed", typeof(bool), typeof(OutlookControl));
        /// <summary>
        /// Position relative to this control, taken when the left button goes down and compared in
        /// GroupSplitter_PreviewMouseMove to tell an upward drag.
        /// </summary>
        private Point leftMoustButtonDownPos;
        /// <summary>
        /// Stays null until SelectGroup or a selection change in GroupListBox assigns it.
        /// </summary>
        private Group selectedGroup = null;

        public OutlookControl()
        {
            this.InitializeComponent();
            this.IsCollapsed = false;
            // PreviewKeyDown lets this control swallow the Up key before the splitter acts on it;
            // LayoutUpdated runs after every layout pass.
            this.GroupSplitter.PreviewKeyUp += new KeyEventHandler(GroupSplitter_PreviewKeyUp);
            this.GroupSplitter.PreviewKeyDown += new KeyEventHandler(GroupSplitter_PreviewKeyDown);
            this.GroupSplitter.LayoutUpdated += new EventHandler(GroupSplitter_LayoutUpdated);
        }

        // Limits the height of the overflow row to the combined height of the group items.
        private void GroupSplitter_LayoutUpdated(object sender, EventArgs e)
        {
            double groupListBoxHeight = 0;

            // If any group's container has not been generated yet, the method returns without
            // touching the row, so the cap applies only once every container exists.
            if (this.GroupListBox.Items.Count > 0)
            {
                foreach (Group group in this.GroupListBox.Items)
                {
                    UIElement item = (UIElement)(this.GroupListBox.ItemContainerGenerator.ContainerFromItem(group));
                    if (null == item)
                    {
                        return;
                    }
                    groupListBoxHeight += item.DesiredSize.Height;
                }
            }

            // Only shrinks, never grows: with three 30-pixel groups the sum is 90, so an actual
            // height of 120 becomes a fixed 90. Once the row equals the sum, the condition is
            // false and later layout passes leave it alone. With no groups, the sum is 0 and the
            // row collapses to 0.
            if (this.LayoutRoot.RowDefinitions[2].ActualHeight > groupListBoxHeight)
            {
                this.LayoutRoot.RowDefinitions[2].Height = new GridLength(groupListBoxHeight);
            }
        }

        public GroupCollection Groups
        {
            get 
            {
                // Looked up again on each call; FindResource throws if no resource with the key
                // "Groups" is reachable.
                GroupCollection groups = (GroupCollection)this.FindResource("Groups");
                return groups;   
            }
        }

        public bool IsCollapsed
        {
            get
            {
                return (bool)GetValue(IsCollapsedProperty);
            }
            set
            {
                SetValue(IsCollapsedProperty, value);
            }
        }

        public Group SelectedGroup
        {
            get { return selectedGroup; }
        }

        /// <summary>
        /// The events keep explicit backing delegates so this class can test them for null and
        /// invoke them directly.
        /// </summary>
        private EventHandler collapse;
        public event EventHandler Collapse
        {
            add { this.collapse += value; }
            remove { this.collapse -= value; }
        }

        private EventHandler expand;
        public event EventHandler Expand
        {
            add { this.expand += value; }
            remove { this.expand -= value; }
        }

        private SelectionChangedEventHandler _selectedGroupChanged;
        public event SelectionChangedEventHandler SelectedGroupChanged
        {
            add { this._selectedGroupChanged += value; }
            remove { this._selectedGroupChanged -= value; }
        }

        private SelectionChangedEventHandler _groupDeactivated;
        public event SelectionChangedEventHandler GroupDeactivated
        {
            add { this._groupDeactivated += value; }
            remove { this._groupDeactivated -= value; }
        }

        private SelectedItemChanged selectedItemChanged;
        public event SelectedItemChanged SelectedItemChanged
        {
            add { this.selectedItemChanged += value; }
            remove { this.selectedItemChanged -= value; }
        }
    
        #region Methods
        /// <summary>
        /// The group is added only if its NavigationControl's type has a public event named
        /// SelectedItemChanged; otherwise the call does nothing. A null NavigationControl throws
        /// here, and adding the same group twice subscribes twice.
        /// </summary>
        public void AddGroup(Group group)
        {
            //Read the group view control for the event named "SelectedItemChanged" 

            System.Type type = group.NavigationControl.GetType();

            System.Reflection.EventInfo objSelectEvent = type.GetEvent("SelectedItemChanged");

             if (null != objSelectEvent)
             {
                 Groups.Add(group);

                 // The target method is found by its name string, so renaming
                 // OnSelectedItemChanged makes this fail at run time rather than compile time.
                 Delegate objDelegate = Delegate.CreateDelegate(typeof(SelectedItemChanged), this, "OnSelectedItemChanged");

                 // AddEventHandler throws if the event's handler type does not accept a
                 // SelectedItemChanged delegate.
                 objSelectEvent.AddEventHandler(group.NavigationControl, objDelegate);
              }
        }

        public void SelectGroup(int index)
        {
            // Indexes outside the list are ignored; with three groups, index 3 changes nothing.
            // Setting SelectedIndex also raises GroupListBox_SelectionChanged.
            if (index >= 0 && index < this.GroupListBox.Items.Count)
            {
                this.GroupListBox.SelectedIndex = index;
                selectedGroup = (Group)this.GroupListBox.Items[index];
            }
        }

        private void OnSelectedItemChanged(object sender, RoutedEventArgs e)
        {
            // The sender from the inner navigation control is passed on unchanged, so subscribers
            // see that control as the sender, not this one.
            if (null != selectedItemChanged)
            {
                selectedItemChanged(sender, e);
            }
        }

        /// <summary>
        /// Its signature matches the MemberFilter delegate taken by Type.FindMembers; members match
        /// on exact, case-sensitive name equality, and a null objSearch throws.
        /// </summary>
        public static bool NameSearchCriteria(System.Reflection.MemberInfo objMemberInfo, Object objSearch)
        {
            if (objMemberInfo.Name.ToString() == objSearch.ToString()) return true;
            return false;
        }


        #endregion 



        #region EventHandlers
        private void GridSplitter_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            //Setting the drag incriment to the height of the last item if the item count is greater then 0 (through this in the expander layout updated event we can make sure
            //that the control stops where we want it to at collapssed, and full sizes.
            if (this.GroupListBox.Items.Count > 0)
            {
                // The splitter then moves in steps the size of the last group item, for example 32
                // pixels at a time, so it stops at whole item boundaries. If that container is not
                // generated, the previous increment stays.
                UIElement item = (UIElement)(this.GroupListBox.ItemContainerGenerator.ContainerFromIndex(this.GroupListBox.Items.Count - 1));
                if (null != item)
                {
                    this.GroupSplitter.DragIncrement = item.RenderSize.Height;
                }
            }
        }

        private void GridSplitter_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            double groupListBoxHeight = 0;

            if (this.GroupListBox.Items.Count > 0)
            {
                foreach (Group group in this.GroupListBox.Items)
                {
                    UIElement item = (UIElement)(this.GroupListBox.ItemContainerGenerator.ContainerFromItem(group));
                    groupListBoxHeight += item.DesiredSize.Height;
                }
            }
        }

        void GroupSplitter_PreviewKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Handles the Event when a key is pressed on the Grid Splitter
        /// </summary>
        void GroupSplitter_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Up grows the group area. Marking the key handled when no group is clipped stops the
            // splitter from receiving it, while Down still passes through. IsClipped comes from
            // GroupListBox_LayoutUpdated.
            if (e.Key == System.Windows.Input.Key.Up)
            {
                bool clipped = false;
                foreach (Group group in this.GroupListBox.Items)
                {
                    if (group.IsClipped)
                    {
                        clipped = true;
                        break;
                    }
                }
                if (!clipped)
                {
                    e.Handled = true;
                }
            }
        }

        private void GroupSplitter_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // check if the group item are clipped or not i.e check if the 
            //Groupsplitter dragging direction is up and the mouse is pressed
            // if the Mouse movement is in upward direction and LeftMouse button is pressed 
            if (e.GetPosition(this).Y < leftMoustButtonDownPos.Y && e.LeftButton == MouseButtonState.Pressed)
            {
                bool clipped = false;
                foreach (Group group in this.GroupListBox.Items)
                {
                    if (group.IsClipped)
                    {
                        clipped = true;
                        break;
                    }
                }
                if (!clipped)
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Handles the Event when the Left Mouse button is Pressed
        /// </summary>
        private void GroupSplitter_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Capture and Save the Left Mouse Button position
            leftMoustButtonDownPos = e.GetPosition(this);
        }


        private void GroupListBox_LayoutUpdated(object sender, EventArgs e)
        {
           foreach (Group group in this.GroupListBox.Items)
            {
                if (null != group)
                {
                    UIElement item = (UIElement)(this.GroupListBox.ItemContainerGenerator.ContainerFromItem(group));

                    if (null != item)
                    {
                        // GetOffset gives the container's position relative to its visual parent;
                        // the tests below compare it with the list box's desired size.
                        Vector offset = VisualTreeHelper.GetOffset(item);

                        // A group counts as clipped if it starts outside the list or runs past its
                        // edge. For example, with a desired height of 100, an item at Y=80 with
                        // height 30 reaches 110 and is clipped. Groups without a generated
                        // container keep their previous flag.
                        if (offset.X >= this.GroupListBox.DesiredSize.Width || offset.Y >= this.GroupListBox.DesiredSize.Height || offset.X + item.DesiredSize.Width > this.GroupListBox.DesiredSize.Width || offset.Y + item.DesiredSize.Height > this.GroupListBox.DesiredSize.Height)
                        {
                            group.IsClipped = true;
                        }
                        else
                        {
                            group.IsClipped = false;
                        }
                    }
                }
            }
        }

        public void SetExpandMode(bool sendUpdate)
        {
            // IsCollapsed is set even when the template has not been applied, in which case every
            // FindName lookup returns null and its step is skipped.
            this.IsCollapsed = false;
            TextBlock tb = (TextBlock)this.TitleGroupLabel.Template.FindName("TitleText", this.TitleGroupLabel);
            if (tb != null)
            {
                tb.Visibility = Visibility.Visible;
            }

            Border b = (Border)this.TitleGroupLabel.Template.FindName("ExpandedImageBackground", this.TitleGroupLabel);

            if ( b != null )
            {
                b.Visibility = Visibility.Collapsed;
            }

            Border b2 = (Border)this.TitleGroupLabel.Template.FindName("CollapsedImageBackground", this.TitleGroupLabel);

            if (b2 != null)
            {
                b2.Visibility = Visibility.Visible;
            }

            // Passing false updates the state and visuals without notifying subscribers.
            if (sendUpdate && expand != null)
            {
                expand(this, new EventArgs());
            }
        }

        /// <summary>
        /// Mirrors SetExpandMode: hides the title text, shows ExpandedImageBackground, hides
        /// CollapsedImageBackground, and may raise Collapse.
        /// </summary>
        public void SetCollapsedMode(bool sendUpdate)
        {
            this.IsCollapsed = true;
            TextBlock tb = (TextBlock)this.TitleGroupLabel.Template.FindName("TitleText", this.TitleGroupLabel);
            if (tb != null)
            {
                tb.Visibility = Visibility.Collapsed;
            }

            Border b = (Border)this.TitleGroupLabel.Template.FindName("ExpandedImageBackground", this.TitleGroupLabel);

            if (b != null)
            {
                b.Visibility = Visibility.Visible;
            }

            Border b2 = (Border)this.TitleGroupLabel.Template.FindName("CollapsedImageBackground", this.TitleGroupLabel);

            if (b2 != null)
            {
                b2.Visibility = Visibility.Collapsed;
            }

            if (sendUpdate && collapse != null)
            {
                collapse(this, new EventArgs());
            }     
        }
        #endregion 

        #region Helper Methods
        public void ToggleExpandCollapseState(bool sendUpdate)
        {
            // Chooses the opposite of the current IsCollapsed value.
            if (this.IsCollapsed)
            {
                this.SetExpandMode(sendUpdate);
            }
            else
            {
                this.SetCollapsedMode(sendUpdate);
            }
        }
        #endregion 

        private void ExpandedImageBackground_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only one of the two image borders is visible at a time, so clicking the visible one
            // flips the state and raises Expand or Collapse.
            this.ToggleExpandCollapseState(true);
        }

        private void CollapsedImageBackground_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ToggleExpandCollapseState(true);
        }

        private void GroupListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nothing happens here unless SelectedGroupChanged has a subscriber: the title,
            // content and SelectedGroup are updated only inside this check.
            if (null != _selectedGroupChanged)
            {
                if (null != _groupDeactivated)
                {
                    _groupDeactivated(this, e);
                }
                // GroupDeactivated has already been raised, so a selection cleared to nothing
                // deactivates the old group without activating another.
                if (e.AddedItems.Count == 0)
                {
                    return;
                }
                Group group = (Group)e.AddedItems[0];
                this.TitleGroupLabel.Content = group.DisplayName;
                // Clearing first keeps exactly one navigation control in the grid, and it frees a
                // control re-added later, because a WPF element cannot be a child of two panels.
                this.GroupContentGrid.Children.Clear();
                if (null != group.NavigationControl)
                {
                    this.GroupContentGrid.Children.Add(group.NavigationControl);
                }
                selectedGroup = group;

                // Raised last so handlers already see the new title, content and SelectedGroup.
                _selectedGroupChanged(this, e);
            }
        }
    }
}
