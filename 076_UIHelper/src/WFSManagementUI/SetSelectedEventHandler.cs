/*
 * Generic handler delegate taking an ItemsControl container and SetSelectedInfo<T>.
 */
using System.Windows.Controls;

namespace WFSManagementUI
{
    public delegate void SetSelectedEventHandler<T>(ItemsControl container, SetSelectedInfo<T> info);
}
