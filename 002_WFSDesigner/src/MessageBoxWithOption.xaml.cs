/*
 * A dialog window that shows a caption, a message and an image, with an OK button that closes it
 * with a positive result. The constructor sets the window as its own DataContext, so bindings
 * resolve against Caption, Message and ImageSource. The three-argument constructor fills these
 * values when the window is built.
 */
using System.Windows;
using System.Windows.Media;
using WFSDesigner.Properties;

namespace WFSDesigner
{
    /// <summary>
    /// Message Box from WF framework which contains "Show it next time" check box 
    /// </summary>
    public partial class MessageBoxWithOption : Window
    {
        string caption;
        string message;
        ImageSource imageSource;

        public MessageBoxWithOption()
        {
            InitializeComponent();
            // Bindings resolve against this window's own properties, not against a separate model.
            this.DataContext = this;
        }

        public MessageBoxWithOption(string caption, string message, MessageBoxImage messageBoxImage)
        {
            InitializeComponent();
            this.DataContext = this;

            this.caption = caption;
            this.message = message;

            // Asterisk and every other MessageBoxImage value load the same information image.
            switch (messageBoxImage)
            {
                case MessageBoxImage.Asterisk:
                    {
                        imageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/WFSResources;component\\images/Information_32x32.png"));
                        break;
                    }
                default:
                    {
                        imageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/WFSResources;component\\images/Information_32x32.png"));
                        break;
                    }
            }
        }

        #region Properties

        public string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        public ImageSource ImageSource
        {
            get
            {
                return imageSource;
            }
            set
            {
                imageSource = value;
            }
        }

        #endregion Properties


        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult needs a window opened with ShowDialog, and it gives the caller
            // true.
            DialogResult = true;
            Close();
        }
    }
}
