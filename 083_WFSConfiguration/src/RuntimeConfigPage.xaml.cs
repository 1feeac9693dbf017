using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Obrotro.WorkflowStudio.Cmdlets;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace WFSConfiguration
{
    /// <summary>
    /// The runtime services of this machine. Runtimes added or removed here are kept in
    /// AddedRuntimes and RemovedRuntimes until the commit page applies them (WFSConfigTaskRuntimes).
    /// </summary>
    public partial class RuntimeConfigPage : Page
    {
        /// <summary>One runtime service: installed, or to be installed for the account.</summary>
        public class RuntimeInfo
        {
            public string ServiceName { get; set; }
            public string Account { get; set; }
            public string Password { get; set; }
            public bool IsDefaultRuntime { get; set; }
        }

        public static RoutedUICommand AddCommand = new RoutedUICommand("Add", "AddCommand", typeof(RuntimeConfigPage));
        public static RoutedUICommand RemoveCommand = new RoutedUICommand("Remove", "RemoveCommand", typeof(RuntimeConfigPage));

        private readonly ObservableCollection<RuntimeInfo> runtimes = new ObservableCollection<RuntimeInfo>();
        private readonly ObservableCollection<RuntimeInfo> addedRuntimes = new ObservableCollection<RuntimeInfo>();
        private readonly ObservableCollection<RuntimeInfo> removedRuntimes = new ObservableCollection<RuntimeInfo>();
        private bool isLoaded;

        public RuntimeConfigPage()
        {
            this.InitializeComponent();
            this.DataContext = this;
        }

        public PageWrapper PageWrapper { get; set; }

        /// <summary>The runtimes as they will be once the changes are applied.</summary>
        public ObservableCollection<RuntimeInfo> Runtimes
        {
            get { return runtimes; }
        }

        public ObservableCollection<RuntimeInfo> AddedRuntimes
        {
            get { return addedRuntimes; }
        }

        public ObservableCollection<RuntimeInfo> RemovedRuntimes
        {
            get { return removedRuntimes; }
        }

        /// <summary>Reads the installed runtimes again and drops the changes not applied.</summary>
        public void Refresh()
        {
            runtimes.Clear();
            addedRuntimes.Clear();
            removedRuntimes.Clear();
            foreach (GALRETIAWorkflowRuntime runtime in GetWorkflowRuntimeCommand.GetInstalledRuntimes())
            {
                RuntimeInfo info = new RuntimeInfo();
                info.ServiceName = runtime.ServiceName;
                info.Account = runtime.ServiceUsername;
                info.IsDefaultRuntime = EnglishOnly.WFS_HOSTSERVICE_NAME_PREFIX.Equals(runtime.ServiceName, StringComparison.OrdinalIgnoreCase);
                runtimes.Add(info);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (!this.isLoaded)
            {
                this.Refresh();
                this.NavigationService.Navigated += new NavigatedEventHandler(NavigationService_Navigated);
                this.isLoaded = true;
                this.PageWrapper.HasBeenNavigatedTo = true;
            }
        }

        /// <summary>Keeps the page list's selection on this page after back or forward navigation.</summary>
        private void NavigationService_Navigated(object sender, NavigationEventArgs e)
        {
            if (e.Content is RuntimeConfigPage)
            {
                Window1 window = Application.Current.MainWindow as Window1;
                ListBox listbox = window == null ? null : window.Template.FindName("lbPages", window) as ListBox;
                if (listbox != null && listbox.SelectedItem != this.PageWrapper)
                    listbox.SelectedItem = this.PageWrapper;
            }
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = tbAccount != null && tbAccount.Text.Trim().Length > 0;
        }

        /// <summary>
        /// A new runtime for the account. An account other than LocalSystem needs its password,
        /// which is checked by logging on; an account that already has a runtime is refused.
        /// </summary>
        private void AddCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            string account = tbAccount.Text.Trim();
            foreach (RuntimeInfo existing in runtimes)
            {
                if (account.Equals(existing.Account, StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show(Properties.Resources.ERR_RUNTIME_ALREADY_EXISTS, Properties.Resources.ERR_GENERIC_MSG_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            if (!account.Equals(Properties.Resources.LOCALSYSTEM_ACCOUNT, StringComparison.OrdinalIgnoreCase))
            {
                int pos = account.IndexOf('\\');
                string domain = pos < 0 ? Environment.MachineName : account.Substring(0, pos);
                string user = account.Substring(pos + 1);
                if (SSPIHelper.LogonUser(user, domain, tbPassword.Password) == null)
                {
                    MessageBox.Show(Properties.Resources.RuntimeAccountLoginFailureMsg, Properties.Resources.ERR_GENERIC_MSG_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            RuntimeInfo info = new RuntimeInfo();
            info.ServiceName = account;
            info.Account = account;
            info.Password = tbPassword.Password;
            runtimes.Add(info);
            addedRuntimes.Add(info);
            tbAccount.Text = string.Empty;
            tbPassword.Password = string.Empty;
            ((Window1)Application.Current.MainWindow).IsDirty = true;
        }

        private void RemoveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = lbRuntimes != null && lbRuntimes.SelectedItem != null;
        }

        /// <summary>A runtime added here and not applied yet is just dropped; an installed one is marked for removal.</summary>
        private void RemoveCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RuntimeInfo info = (RuntimeInfo)lbRuntimes.SelectedItem;
            runtimes.Remove(info);
            if (!addedRuntimes.Remove(info))
                removedRuntimes.Add(info);
            ((Window1)Application.Current.MainWindow).IsDirty = true;
        }
    }
}
