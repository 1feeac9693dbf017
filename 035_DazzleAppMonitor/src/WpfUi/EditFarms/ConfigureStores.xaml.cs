/*
 * Runs the window where the user lists, adds, removes, enables and disables stores, binding its
 * list to ConfigUiStore wrappers built from the given providers. Edits stay in memory until OK. OK
 * checks that at least one store is enabled, asks before disabling or removing a store that has
 * subscribed resources, unsubscribes those resources through Controller, and then raises SaveData
 * for a listener to store the result. Cancel only closes, so SaveData is not raised. Clearing
 * stored passwords is handed to whoever handles PasswordsCleared.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Dazzle.DB;
using Dazzle.Model;
using Dazzle.AppMonitor.Control;
using System.Collections.ObjectModel;
using System.Linq;

namespace Dazzle.AppMonitor.WpfUi.EditFarms
{
    /// <summary>
    /// Interaction logic for ConfigureStores.xaml
    /// </summary>
    public partial class ConfigureStores : Window, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Starts with no stores and with password clearing turned off.
        /// </summary>
        public ConfigureStores()
            : this(new List<IProvider>(), false)
        { }
    
        readonly ObservableCollection<ConfigUiStore> _AllStores = new ObservableCollection<ConfigUiStore>();
        /// <summary>
        /// Holds stores the user agreed to remove even though they have subscribed resources. Their
        /// resources are unsubscribed only when OK passes its earlier checks. Stores with no
        /// subscriptions never enter this list.
        /// </summary>
        readonly List<ConfigUiStore> removedStoresWithSubscribedAppsToBeRemoved = new List<ConfigUiStore>();
        readonly string defaultNewStoreName = ConfigureStoresRes.Resource.NewStore;

        public ConfigureStores(IEnumerable<IProvider> data, bool canDeleteCreds)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Setting the window as its own DataContext lets bindings in the window resolve
            // against properties such as AllStores and CanDeletePasswords.
            this.DataContext = this;
            InitializeComponent();
            this.LoadData(data);
            // Adding and removing are allowed unless the configuration says never.
            this.AllowAddRemoveStores = Config.AllowAddStore != AllowAddStore.Never;
            this.CanDeletePasswords = canDeleteCreds;
        }

        private bool _CanDeletePasswords = false;
        public bool CanDeletePasswords
        {
            get
            {
                return _CanDeletePasswords;
            }
            set
            {
                // Raises the event only when the value actually changes.
                if (_CanDeletePasswords != value)
                {
                    _CanDeletePasswords = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CanDeletePasswords"));
                    }
                }
            }
        }

        /// <summary>
        /// Registered as a dependency property with a default of false, so bindings track it
        /// without a PropertyChanged call.
        /// </summary>
        public static readonly DependencyProperty AllowAddRemoveStoresProperty =
          DependencyProperty.Register("AllowAddRemoveStores", typeof(bool), typeof(ConfigureStores), new UIPropertyMetadata(false));

        public bool AllowAddRemoveStores
        {
            get { return (bool)GetValue(AllowAddRemoveStoresProperty); }
            set { SetValue(AllowAddRemoveStoresProperty, value); }
        }

        void LoadData(IEnumerable<IProvider> data)
        {
            foreach (IProvider f in data)
            {
                // Each provider becomes one ConfigUiStore, kept in the order given.
                this._AllStores.Add(new ConfigUiStore(f));
            }
        }
        public ObservableCollection<ConfigUiStore> AllStores
        {
            get
            {
                return this._AllStores;
            }
        }

        public event RoutedEventHandler PasswordsCleared;
        public event RoutedEventHandler SaveData;

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Validation runs first, so a failed check returns before any resource is
            // unsubscribed. A declined disable prompt also returns here, leaving the window open
            // with that store's enabled values reverted.
            if (!CheckUserHasAtLeastOneEnabledStore())
                return;

            if(DealWithDisabledStores())
                return;

            DealWithRemovedStores();

            if (this.SaveData != null)
            {
                this.SaveData(this, e);
            }
            else
            {
                // With no listener the error is only logged, and the window still closes without
                // anything being saved.
                Tracer.UI.Error("No one is listening for the save data event");
            }
            this.Close();
        }

        private bool CheckUserHasAtLeastOneEnabledStore()
        {
            // An empty list, or one where every store is disabled, shows a warning and keeps the
            // window open.
            if (this.AllStores.Count == 0)
            {
                System.Windows.MessageBox.Show(
                    ConfigureStoresRes.Resource.AtLeastOneStoreRequried,
                    CommonResource.MessageBoxTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

                return false;
            }

            if (!this.AllStores.Any(s => s.Enabled))
            {
                System.Windows.MessageBox.Show(
                    ConfigureStoresRes.Resource.AtLeastOneStoreEnabled,
                    CommonResource.MessageBoxTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

                return false;
            }
            return true;
        }

        private void DealWithRemovedStores()
        {
            using (Tracer.Misc.Block("DealWithRemovedStores"))
            {
                foreach (var removedStore in this.removedStoresWithSubscribedAppsToBeRemoved)
                {
                    var apps = GetSubscribedResources(removedStore);
                    foreach (var a in apps)
                    {
                        Controller.Unsubscribe(a);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the user declines a prompt, which tells OK_Click to stay open. It
        /// checks only stores whose provider was enabled and that are now disabled; new stores have
        /// no provider and are skipped. Accepting a prompt unsubscribes the listed resources at
        /// once, before saving.
        /// </summary>
        private bool DealWithDisabledStores()
        {
            using (Tracer.UI.Block("DealWithDisabledStores"))
            {
                foreach (var store in this.AllStores)
                {
                    if (!store.Enabled && store.SourceProvider != null && store.SourceProvider.Enabled)
                    {
                        var subs = GetSubscribedResources(store);

                        if (subs.Count() != 0)
                        {
                            var dlg = SecondaryUI.ResourceMessageBox.MakeRemovedDueToDisabledProvider(subs, store.StoreName);
                            dlg.ShowDialog();

                            if (dlg.DialogResult == true)
                            {//continue despite locking users out of some applications
                                foreach (var a in subs)
                                {
                                    Controller.Unsubscribe(a);
                                }
                            }
                            else
                            {//revert to previous values that won't lock people out.
                                //ensures diabiling from being saved.
                                store.EnabledByAdmin = store.SourceProvider.EnabledByAdmin;
                                // Restoring both values from the provider also re-applies the
                                // override collapsing in ConfigUiStore.
                                store.EnabledUserOverride = store.SourceProvider.EnabledUserOverride;

                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            var editStore = new EditStore(this, GetUniqueNewStoreName(), this.AllStores);
            editStore.ShowDialog();
            if (editStore.DialogResult == false)
                return;

            // The new store has no SourceProvider, so it starts enabled through the admin default
            // and has no resources to check on removal or disable.
            var newStore = new ConfigUiStore(editStore.StoreName) { ConfigUrl = editStore.ConfigUrl, Description = editStore.StoreDescription };
            AddStore(newStore);
        }

        private void AddStore(ConfigUiStore store)
        {
            this.AllStores.Add(store);
            this.StoreList.SelectedItem = store;
            this.StoreList.ScrollIntoView(store);
        }

        /// <summary>
        /// Tries the default name, then appends 1, 2 and so on until a name is free. For example,
        /// if the default name and the default plus 1 are both taken, the result is the default
        /// plus 2.
        /// </summary>
        private string GetUniqueNewStoreName()
        {
            if (!this.IsStoreNamePresent(defaultNewStoreName))
            {
                return defaultNewStoreName;
            }

            for (int i = 1; i < int.MaxValue; i++)
            {
                string name = defaultNewStoreName + i;
                if (!this.IsStoreNamePresent(name))
                {
                    return name;
                }
            }
            return "";
        }

        private bool IsStoreNamePresent(IEquatable<string> storeName)
        {
            // This uses string's own Equals, which is an ordinal, case-sensitive comparison, so
            // names that differ only in case count as different.
            return this.AllStores.Any(f => storeName.Equals(f.StoreName));
        }

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            ConfigUiStore selectedStore = this.CurrentStore;
            // Does nothing when no store is selected.
            if (selectedStore == null)
            {
                return;
            }
            if (ConfirmRemoveStore(selectedStore))
            {
                this.RemoveStore(selectedStore);
            }
        }

        /// <summary>
        /// Returns whether to remove the store. With no subscribed resources, a plain yes/no prompt
        /// decides. Otherwise a dialog lists the resources, and accepting it queues the store so
        /// those resources are unsubscribed on OK.
        /// </summary>
        private bool ConfirmRemoveStore(ConfigUiStore store)
        {
            var subscribedApps = GetSubscribedResources(store);
            if (subscribedApps.Count() == 0)
            {
                var dlg = MessageBox.Show(
                     string.Format(ConfigureStoresRes.Resource.ConfirmRemoveStore, store.StoreName),
                     CommonResource.MessageBoxTitle,
                     MessageBoxButton.YesNo,
                     MessageBoxImage.Warning);

                return dlg == MessageBoxResult.Yes;
            }
            else
            {
                var dlg = SecondaryUI.ResourceMessageBox.MakeRemovedDueToRemovedProvider(subscribedApps, store.StoreName);
                dlg.ShowDialog();

                if (dlg.DialogResult == true)
                {
                    this.removedStoresWithSubscribedAppsToBeRemoved.Add(store);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        void RemoveStore(ConfigUiStore store)
        {
            // The selection moves before the removal: it goes to the previous item, or falls back
            // to index 0 when the removed store was first.
            SelectPreviousItem();
            this.AllStores.Remove(store);
        }

        void SelectPreviousItem()
        {
            int selectedIndex = this.StoreList.SelectedIndex;
            int previousIndex = selectedIndex - 1;
            if (previousIndex >= 0)
                this.StoreList.SelectedIndex = previousIndex;
            else
                this.SelectFirstItem();
            }

        private void StoreList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Remove is enabled only when a store is selected and that store was not configured by
            // the administrator.
            RemoveButton.IsEnabled = StoreList.SelectedIndex >= 0 && !IsCurrentStoreConfiguredByAdministrator;
        }

        private bool IsCurrentStoreConfiguredByAdministrator
        {
            get
            {
                var current = CurrentStore;
                if (current == null)
                    return false;
                // A store without a provider was added in this window and never counts as
                // admin-configured, so it can be removed.
                return current.SourceProvider != null && current.SourceProvider.ConfiguredByAdministator;
            }
        }

        private void ClearPasswordButton_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show(this, AMResource.ConfirmDeleteStoredPasswords,
                CommonResource.MessageBoxTitle,
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning);

            if (result != MessageBoxResult.Yes)
                return;

            if (this.PasswordsCleared != null)
            {
                this.PasswordsCleared(this, e);
            }
            else
            {
                Tracer.UI.Error("No one list listening for the clear password event");
            }

            // This is set after the event is raised, whether or not anyone listened, so
            // CanDeletePasswords reads false from then on.
            CanDeletePasswords = false;
        }

        /// <summary>
        /// Returns the controller's resources that are subscribed and whose provider has the same
        /// ID; a store with no provider yields an empty list. The query is lazy, so each Count or
        /// foreach over it reads the current state again.
        /// </summary>
        private static IEnumerable<IResource> GetSubscribedResources(ConfigUiStore store)
        {
            IProvider provider = store.SourceProvider;
            if (provider == null)
            {
                return new List<IResource>();
            }

            return Controller.State.Resources.Where(
                resource => SubscriptionStateUtils.IsSubscribed(resource.State) &&
                resource.Provider != null &&
                resource.Provider.ID == provider.ID);
        }

        private ConfigUiStore CurrentStore
        {
            get
            {
                // Null when nothing is selected or the selected item is not a ConfigUiStore.
                return this.StoreList.SelectedItem as ConfigUiStore;
            }
        }

        void SelectFirstItem()
        {
            // Leaves the selection untouched when the list is empty.
            if (this.AllStores.Count > 0)
            {
                this.StoreList.SelectedIndex = 0;
            }
        }
    }
}
