/*
 * Shows an error message with detail text and turns a navigation request into a RefreshLinkClicked
 * event. The ErrorMessage value reaches the Message element in one of two ways: through the
 * registered dependency property's change callback, or directly through the CLR property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UIHelper;

namespace UIHelper
{
	/// <summary>
	/// User Control for displaying an error message
	/// </summary>
    public partial class ErrorControl : UserControl
    {
        /// <summary>
        /// Values set through this property, for example by a binding, are pushed into Message by
        /// ChangeErrorMessage.
        /// </summary>
        public static readonly DependencyProperty ErrorMessageProperty =
        DependencyProperty.Register("ErrorMessage", typeof(string), typeof(ErrorControl),
        new FrameworkPropertyMetadata(new PropertyChangedCallback(ChangeErrorMessage)));

        public event EventHandler RefreshLinkClicked;


        public ErrorControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only raises RefreshLinkClicked; with no subscribers nothing happens.
        /// </summary>
        private void HandleRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            if (RefreshLinkClicked != null)
            {
                RefreshLinkClicked(this, new EventArgs());
            }
        }

        /// <summary>
        /// Reads and writes Message.Content directly, not the registered property's stored value.
        /// </summary>
        public string ErrorMessage
        {
            get { return (string)Message.Content; }
            set
            {
                Message.Content = value;
            }
        }

        public string ErrorDetailMessage
        {
            get { return DetailMessage.Text; }
            set
            {
                DetailMessage.Text = value;
            }
        }

        private static void ChangeErrorMessage(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            (source as ErrorControl).UpdateErrorMessage((string)e.NewValue);
        }
        private void UpdateErrorMessage(string newText)
        {
            Message.Content = newText;
        }
    }
}
