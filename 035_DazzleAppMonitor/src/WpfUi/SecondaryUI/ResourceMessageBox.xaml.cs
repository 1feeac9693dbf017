/*
 * Shows a confirmation window that lists resources and offers confirm and cancel buttons, plus an
 * optional checkbox. Static factories build a ResourceMessageBoxData with localized texts, a
 * system icon and a copy of the resource list. They hand it to the private constructor, which sets
 * the window title from it and binds it to MainPanel. Clicking either button first raises the
 * matching public event and then sets DialogResult. Callers can then read CheckBoxChecked and the
 * dialog result.
 */
namespace Dazzle.AppMonitor.WpfUi.SecondaryUI
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Interop;
    using Dazzle.Model;
    using Dazzle.AppMonitor.WpfUi.SecondaryUI.ResourceMessageBoxRes;

    /// <summary>
    /// Interaction logic for ResourceMessageBox.xaml
    /// </summary>
    public partial class ResourceMessageBox : Window
    {
        /// <summary>
        /// Raised from Confirm_Click before DialogResult is set, with this window rather than the
        /// button as sender.
        /// </summary>
        public event RoutedEventHandler ConfirmClick;
        public event RoutedEventHandler CancelClick;

        /// <summary>
        /// Reports null rather than false when the checkbox is hidden, so callers can tell "not
        /// offered" from "left unchecked". Otherwise it passes IsChecked through, and that value is
        /// itself a nullable bool.
        /// </summary>
        public bool? CheckBoxChecked
        {
            get
            {
                if (CheckBox.Visibility != Visibility.Visible)
                {
                    return null;
                }
                return CheckBox.IsChecked;
            }
        }

        /// <summary>
        /// Builds the window around a new, empty ResourceMessageBoxData, so every text starts null
        /// and the resource list starts empty.
        /// </summary>
        public ResourceMessageBox()
            : this(new ResourceMessageBoxData())
        {
        }

        /// <summary>
        /// InitializeComponent must run before Title and MainPanel are touched. A null data object
        /// throws ArgumentNullException only after the XAML has loaded.
        /// </summary>
        private ResourceMessageBox(ResourceMessageBoxData data)
        {
            InitializeComponent();
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            MessageData = data;
            Title = MessageData.WindowTitle;
            MainPanel.DataContext = MessageData;
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            if (ConfirmClick != null)
            {
                ConfirmClick(this, e);
            }
            // Setting DialogResult on a window shown with ShowDialog closes it, which is why the
            // event is raised first, while the window is still open.
            this.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (CancelClick != null)
            {
                CancelClick(this, e);
            }
            this.DialogResult = false;
        }

        private ResourceMessageBoxData MessageData
        {
            get;
            set;
        }

        /// <summary>
        /// The count of updated resources is the only argument to the title format; for three items
        /// the format receives 3. The list is copied into a new ObservableCollection, so later
        /// changes to the caller's list do not reach the window.
        /// </summary>
        public static ResourceMessageBox MakeUpdates(IList<IResource> updated)
        {
            int updatedCount = updated.Count;
            // Create data
            var data = new ResourceMessageBoxData
            {
                MessageTitle = string.Format(CultureInfo.CurrentCulture, Resource.UpdatesMessageTitle, updatedCount),
                Message = Resource.UpdatesMessage,
                ConfirmText = Resource.UpdatesConfirmText,
                ResourceListMessage = Resource.UpdatesResourceListMessage,
                Resources = new ObservableCollection<IResource>(updated),
                WindowTitle = CommonResource.MessageBoxTitle,
                CancelText = Resource.CancelButtonText,
            };
            // No checkbox for selecting updates.
            // Create box
            data.SetMessageIcon(SystemIcons.Information);
            var messageBox = new ResourceMessageBox(data);

            return messageBox;
        }

        public static ResourceMessageBox MakeRemoved(IList<IResource> removed, bool showCheckBox)
        {
            int removedCount = removed.Count;
            // Create data
            var data = new ResourceMessageBoxData
            {
                MessageTitle = string.Format(CultureInfo.CurrentCulture, Resource.RemovedMessageTitle, removedCount),
                Message = Resource.RemovedMessage,
                ConfirmText = Resource.RemovedConfirmText,
                ResourceListMessage = Resource.RemovedResourceListMessage,
                Resources = new ObservableCollection<IResource>(removed),
                WindowTitle = CommonResource.MessageBoxTitle,
                CancelText = Resource.CancelButtonText,
            };
            // CheckBoxText stays null when no checkbox is requested, which keeps ShowCheckBoxText
            // false.
            if (showCheckBox)
            {
                data.CheckBoxText = Resource.OpenDazzleCheckBoxText;
            }
            // Create box
            data.SetMessageIcon(SystemIcons.Warning);
            var messageBox = new ResourceMessageBox(data);

            return messageBox;
        }

        /// <summary>
        /// The store name goes into the title and the resource count into the message body. Count()
        /// enumerates the sequence once and the collection constructor enumerates it again, so a
        /// lazily built sequence runs twice.
        /// </summary>
        public static ResourceMessageBox MakeRemovedDueToRemovedProvider(IEnumerable<IResource> removed, string storeName)
        {
            int removedCount = removed.Count();
            // Create data
            var data = new ResourceMessageBoxData
            {
                MessageTitle = string.Format(CultureInfo.CurrentCulture, Resource.ProviderRemovedMessageTitle, storeName),
                Message = string.Format(CultureInfo.CurrentCulture, Resource.ProviderRemovedMessage, removedCount),
                ConfirmText = Resource.ProviderRemovedConfirmText,
                ResourceListMessage = Resource.ProviderRemovedResourceListMessage,
                Resources = new ObservableCollection<IResource>(removed),
                WindowTitle = CommonResource.MessageBoxTitle,
                CancelText = Resource.CancelButtonText,
            };
            data.SetMessageIcon(SystemIcons.Warning);
            var messageBox = new ResourceMessageBox(data);

            return messageBox;
        }

        /// <summary>
        /// Uses the same layout as the removed-provider box but with the disabled-provider texts.
        /// No checkbox text is set.
        /// </summary>
        public static ResourceMessageBox MakeRemovedDueToDisabledProvider(IEnumerable<IResource> removed, string storeName)
        {
            int removedCount = removed.Count();
            // Create data
            var data = new ResourceMessageBoxData
            {
                MessageTitle = string.Format(CultureInfo.CurrentCulture, Resource.ProviderDisabledMessageTitle, storeName),
                Message = string.Format(CultureInfo.CurrentCulture, Resource.ProviderDisabledMessage, removedCount),
                ConfirmText = Resource.ProviderDisabledConfirmText,
                ResourceListMessage = Resource.ProviderDisabledResourceListMessage,
                Resources = new ObservableCollection<IResource>(removed),
                WindowTitle = CommonResource.MessageBoxTitle,
                CancelText = Resource.CancelButtonText,
            };
            data.SetMessageIcon(SystemIcons.Warning);
            var messageBox = new ResourceMessageBox(data);

            return messageBox;
        }
    }
}
