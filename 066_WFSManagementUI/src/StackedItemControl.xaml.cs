/*
 * User control that exposes its inner TaskControl1 as Items and raises Closed when the close image
 * gets a left mouse press. The handler is copied to a local before the null check and the call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace WFSManagementUI
{
    public partial class StackedItemControl : UserControl
    {

        public event EventHandler Closed;

        public StackedItemControl()
        {
            InitializeComponent();
        }

        public TaskControl Items
        {
            get
            {
                return this.TaskControl1;
            }
        
        }

        private void CloseImageBackground_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            EventHandler handler = this.Closed;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }
    }
}
