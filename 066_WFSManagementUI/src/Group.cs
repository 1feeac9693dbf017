/*
 * Describes one group for the UI as a DependencyObject. Its display name, two image path strings,
 * a clipped flag and a navigation control are registered dependency properties, so bindings see
 * changes to them, while the numeric ID is an ordinary property. Each wrapper only forwards to
 * GetValue or SetValue, and as a DependencyObject it can only be read or written on the thread
 * that created it.
 */
using System.Windows;
using System.Windows.Controls;

namespace WFSManagementUI
{
    public class Group : DependencyObject
    {
        #region Depandency Properties

        public static readonly DependencyProperty IsClippedProperty =
            DependencyProperty.Register("IsClipped", typeof(bool), typeof(Group));


        public bool IsClipped
        {
            get { return (bool)GetValue(IsClippedProperty); }
            set { SetValue(IsClippedProperty, value); }
        }

        public static readonly DependencyProperty DisplayNameProperty =
             DependencyProperty.Register("DisplayName", typeof(string), typeof(Group));

        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        public static readonly DependencyProperty Image16Property =
            DependencyProperty.Register("Image16", typeof(string), typeof(Group));

        public string Image16
        {
            get { return (string)GetValue(Image16Property); }
            set { SetValue(Image16Property, value); }
        }

        public static readonly DependencyProperty Image32Property =
            DependencyProperty.Register("Image32", typeof(string), typeof(Group));

        public string Image32
        {
            get { return (string)GetValue(Image32Property); }
            set { SetValue(Image32Property, value); }
        }

        public static readonly DependencyProperty NavigationControlProperty =
            DependencyProperty.Register("NavigationControl", typeof(UserControl), typeof(Group));

        public UserControl NavigationControl
        {
            get { return (UserControl)GetValue(NavigationControlProperty); }
            set { SetValue(NavigationControlProperty, value); }
        }

        public static readonly DependencyProperty ResultViewControlProperty =
          DependencyProperty.Register("ResultViewControl", typeof(UserControl), typeof(Group));

        #endregion

        #region Properties

        /// <summary>
        /// Plain auto-property, not a dependency property, so setting it raises no change
        /// notification and bindings do not see later updates.
        /// </summary>
        public int GroupID { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves every dependency property at its registered default, so IsClipped is false, since
        /// none of the registrations supply metadata.
        /// </summary>
        public Group()
        {
        }

        /// <summary>
        /// The parameter order is image32 before image16. Unlike the parameterless constructor,
        /// this one starts the group clipped.
        /// </summary>
        public Group(int groupId, string displayName, string image32, string image16)
        {
            GroupID = groupId;
            DisplayName = displayName;
            Image32 = image32;
            Image16 = image16;
            IsClipped = true;
        }

        #endregion
    }
}
