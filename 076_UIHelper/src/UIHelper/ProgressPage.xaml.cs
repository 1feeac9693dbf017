/*
 * A user control that shows a progress message in its Message label. The message can be set
 * through the plain ProgressMessage property, which writes the label directly. It can also be set
 * through the registered dependency property, whose change callback copies the new value into the
 * same label. Bindings and styles use the dependency property path, because the CLR wrapper does
 * not call SetValue.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace UIHelper
{
    public partial class ProgressPage : UserControl
    {
        public ProgressPage()
        {
            InitializeComponent();
        }

        public string ProgressMessage
        {
            get
            {
                return (string)Message.Content;
            }
            set
            {
                Message.Content = value;
            }
        }

        public static readonly DependencyProperty ProgressMessageProperty =
            DependencyProperty.Register("ProgressMessage", typeof(string), typeof(ProgressPage), new FrameworkPropertyMetadata(ChangeProgressMessage));

        /// <summary>
        /// Runs on every change of the dependency property and forwards the new string to the
        /// instance.
        /// </summary>
        private static void ChangeProgressMessage(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            (source as ProgressPage).UpdateProgressMessage((string)e.NewValue);
        }

        private void UpdateProgressMessage(string newText)
        {
            Message.Content = newText;
        }
    }
}
