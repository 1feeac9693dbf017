/*
 * A user control whose AddItem appends UI elements to its GroupItems panel, which shows them in
 * the order they were added.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WFSManagementUI {
    public partial class TaskGroup : UserControl {
        public TaskGroup () {
            InitializeComponent();
        }

        #region Public Methods

        public void AddItem ( UIElement element ) {
            GroupItems.Children.Add(element);
        }

        #endregion

    }
}
