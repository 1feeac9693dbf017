/*
 * Dialog that collects a store name, description and configuration URL, binding its fields to its
 * own properties and checking them when OK is clicked. The checks run in a fixed order: name
 * present, name length, name unique among the stores passed in, URL present, https when the policy
 * requires secure stores, then a provider check. The first failure shows a message box and leaves
 * the dialog open. Only a Valid result trims the fields, converts the URL and sets DialogResult to
 * true, which closes the dialog so the caller can read the properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Dazzle.Model;
using Dazzle.ResourceProvider;

namespace Dazzle.AppMonitor.WpfUi.EditFarms
{
   public partial class EditStore : INotifyPropertyChanged
   {
      /// <summary>
      /// Existing stores, used only for the duplicate-name check; the parameterless constructor
      /// leaves this empty, so any name passes that check.
      /// </summary>
      private readonly IEnumerable<ConfigUiStore> stores;

      public EditStore ()
      {
         this.InitializeComponent();

         // Binding against the window itself lets the PropertyChanged calls below refresh the
         // bound controls.
         this.DataContext = this;

         this.stores = new List<ConfigUiStore>();
      }

      public EditStore(Window parent, string name, IEnumerable<ConfigUiStore> stores)
         : this ()
      {
         this.Owner = parent;

          // Going through the setter to invoke the PropertyChanged callbacks
         this.StoreName = name;

         this.stores = stores;
      }

      private void OK_Click (object sender, RoutedEventArgs e)
      {
         if (String.IsNullOrWhiteSpace(this.StoreName)) {
            MessageBox.Show(this, AMResource.EnterStoreName, CommonResource.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return;
         }

         // Length is measured before trimming, so leading or trailing spaces count toward the 255
         // limit.
         if (this.StoreName.Length > 255) {
            MessageBox.Show(this, AMResource.InvalidStoreName, CommonResource.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return;
         }

         // Compared case-insensitively but untrimmed, so "Main" matches an existing "main" while
         // "Main " does not.
         if (this.stores.Any(store => store.StoreName.Equals(this.StoreName, StringComparison.OrdinalIgnoreCase))) {
            MessageBox.Show(this, AMResource.InvalidStoreNameDuplicate, CommonResource.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return;
         }

         if (String.IsNullOrWhiteSpace(this.ConfigUrl)) {
            MessageBox.Show(this, AMResource.EnterStoreURL, CommonResource.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return;
         }

         if (Config.AllowAddStore == AllowAddStore.AnySecureStore) {
            try {
               var uri = new Uri(ConfigUrl);
               if (uri.Scheme.ToLower() != "https") {
                  MessageBox.Show(this, AMResource.InsecureStoreURL, CommonResource.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                  return;
               }
            } catch (Exception) {
               MessageBox.Show(this, AMResource.InvalidStoreURL, CommonResource.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
               return;
            }
         }
         
         // The provider check runs on the UI thread and returns its status directly, so the wait
         // cursor stays up until it finishes.
         Cursor = Cursors.Wait;
         var validateStatus = ResourceUtils.ValidateURLForProvider (this.ConfigUrl);
         Cursor = Cursors.Arrow;

         // Any status other than Valid leaves DialogResult unset, and statuses not named here fall
         // back to the generic invalid-URL message.
         switch (validateStatus) {
            case ValidateURLStatus.Valid:
               this.ConfigUrl = ResourceUtils.ConvertURLForProvider(this.ConfigUrl.Trim());
               this.StoreName = this.StoreName.Trim();
               this.StoreDescription = this.StoreDescription.Trim();
               this.DialogResult = true;
               break;
            case ValidateURLStatus.BadSecurity:
               MessageBox.Show(this, AMResource.InvalidStoreCertificate, CommonResource.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
               break;
            case ValidateURLStatus.Unavailable:
               MessageBox.Show(this, AMResource.CannotContactStoreURL, CommonResource.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
               break;
            default:
               MessageBox.Show(this, AMResource.InvalidStoreURL, CommonResource.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
               break;
         }
      }

      #region Events

      public event PropertyChangedEventHandler PropertyChanged;
      private void OnPropertyChanged(string propertyName)
      {
         if (this.PropertyChanged != null)
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }

      #endregion

      #region Data Binding

      private string name = "";
      public string StoreName
      {
         get
         {
            return this.name;
         }
         set
         {
            this.name = value;
            OnPropertyChanged ("StoreName");
         }
      }

      private string description = "";
      public string StoreDescription
      {
         get
         {
            return this.description;
         }
         set
         {
            this.description = value;
            OnPropertyChanged ("StoreDescription");
         }
      }

      private string url = "";
      public string ConfigUrl
      {
         get
         {
            return this.url;
         }
         set
         {
            this.url = value;
            OnPropertyChanged ("ConfigUrl");
            // ShowInsecureWarning is computed from the URL, so each URL change must also announce
            // it.
            OnPropertyChanged ("ShowInsecureWarning");
         }
      }

      public bool ShowInsecureWarning
      {
         get
         {
            return ConfigUrl.TrimStart().StartsWith ("http:", StringComparison.OrdinalIgnoreCase);
         }
      }

      #endregion

      #region Control Events

      private void Window_Loaded(object sender, RoutedEventArgs e)
      {
         // Selecting all lets typing replace a name passed to the constructor.
         StoreNameTextBox.Focus();
         StoreNameTextBox.SelectAll();
      }

      #endregion
   }
}
