/*
 * Observable list of Group items, so bound WPF controls update as groups change.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

using DAL;
using UIHelper;
using Obrotro.WorkflowStudio.Helpers;

namespace WFSManagementUI
{
    public class GroupCollection : ObservableCollection<Group>
    {
        public GroupCollection()
            : base()
        {
        }
    }
}
