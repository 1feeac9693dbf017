using System.Drawing;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Dazzle.AppMonitor.WpfUi.SecondaryUI
{
    using System.Collections.ObjectModel;
    using Dazzle.Model;

    /// <summary>
    /// The data needed in the <see cref="ResourceMessageBox"/>.
    /// </summary>
    public class ResourceMessageBoxData : ObservableBase
    {
        /// <summary>
        /// The title of the window.
        /// </summary>
        private string _windowTitle;

        public string WindowTitle
        {
            get
            {
                return _windowTitle;
            }
            set
            {
                SetProperty(ref _windowTitle, value, "WindowTitle");
            }
        }

        /// <summary>
        /// The title of the message.
        /// </summary>
        private string _messageTitle;

        public string MessageTitle
        {
            get
            {
                return _messageTitle;
            }
            set
            {
                SetProperty(ref _messageTitle, value, "MessageTitle");
            }
        }

        /// <summary>
        /// The message text.
        /// </summary>
        private string _message;

        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                SetProperty(ref _message, value, "Message");
            }
        }

        /// <summary>
        /// The message icon.
        /// </summary>
        private BitmapSource _icon;

        /// <summary>
        /// This property has no setter. It can only change through SetMessageIcon, and it stays
        /// null until then, so the Image shows nothing.
        /// </summary>
        public BitmapSource MessageIcon
        {
            // Readonly for databinding
            get
            {
                return _icon;
            }
        }

        /// <summary>
        /// Create <see cref="BitmapSource"/> from
        /// <see cref="System.Drawing.Icon"/>.
        /// </summary>
        /// <param name="icon">
        /// The icon.
        /// </param>
        public void SetMessageIcon(Icon icon)
        {
            // Converts the GDI icon handle into a WPF bitmap. Int32Rect.Empty takes the whole
            // icon. A null icon throws here.
            _icon = Imaging.CreateBitmapSourceFromHIcon(
                icon.Handle,
                System.Windows.Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            // There is no old value to compare through a setter, so the change is always
            // announced.
            NotifyPropertyChanged_NoCheck("MessageIcon");
        }

        /// <summary>
        /// The message placed above the list of resources.
        /// </summary>
        private string _resourceListMessage;

        public string ResourceListMessage
        {
            get
            {
                return _resourceListMessage;
            }
            set
            {
                SetProperty(ref _resourceListMessage, value, "ResourceListMessage");
            }
        }

        /// <summary>
        /// The text of the button that confirms the action.
        /// </summary>
        private string _confirmText;

        public string ConfirmText
        {
            get
            {
                return _confirmText;
            }
            set
            {
                SetProperty(ref _confirmText, value, "ConfirmText");
            }
        }

        /// <summary>
        /// The text of the button that cancels the action.
        /// </summary>
        private string _cancelText;

        public string CancelText
        {
            get
            {
                return _cancelText;
            }
            set
            {
                SetProperty(ref _cancelText, value, "CancelText");
            }
        }

        private string _checkBoxText;

        public string CheckBoxText
        {
            get
            {
                return _checkBoxText;
            }
            set
            {
                SetProperty(ref _checkBoxText, value, "CheckBoxText");
                // ShowCheckBoxText is derived from CheckBoxText and has no setter of its own.
                // Without this notification the checkbox Visibility binding would keep its old
                // value.
                NotifyPropertyChanged_NoCheck("ShowCheckBoxText");
            }
        }

        /// <summary>
        /// True only for non-null, non-empty text. Through BooleanToVisibilityConverter, false
        /// collapses the checkbox.
        /// </summary>
        public bool ShowCheckBoxText
        {
            get
            {
                // The same value as checkbox visibility.
                return !string.IsNullOrEmpty(CheckBoxText);
            }
        }

        private ObservableCollection<IResource> _resources = new ObservableCollection<IResource>();
        public ObservableCollection<IResource> Resources
        {
            get
            {
                return _resources;
            }
            set
            {
                // Compared by reference. Assigning the same instance raises nothing, and changes
                // inside the collection are reported by the collection itself.
                if (_resources != value)
                {
                    _resources = value;
                    NotifyPropertyChanged("Resources");
                }
            }
        }
    }
}
