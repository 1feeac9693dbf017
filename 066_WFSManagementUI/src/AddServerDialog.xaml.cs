/*
 * Collects a server name from the user and checks it before closing the dialog with a positive
 * result. On OK, the typed name is stored and compared, ignoring case, against the servers in the
 * store passed to the constructor. It is then pinged and connected to through a runtime helper. A
 * duplicate is reported and stops the dialog from closing. A failed validation asks the user
 * whether to add the server anyway. The shared lastErrorMessage field carries text from the ping
 * and connect steps to the message shown. While checks run, a progress panel is shown and both
 * buttons are disabled.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using UIHelper;
using System.Net.NetworkInformation;
using Obrotro.WorkflowStudio.Common;
using System.Windows.Threading;
using WFSManagementUI.Properties;
using Obrotro.WorkflowStudio.Helpers;
using System.Globalization;
using System.Diagnostics;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for AddServerDialog.xaml
    /// </summary>
    public partial class AddServerDialog : Window
    {
        /// <summary>
        /// Holds the name captured on OK; it stays empty until then and is exposed through Server
        /// for the caller once the dialog closes.
        /// </summary>
        string server = "";
        /// <summary>
        /// Written by PingHost and IsValidRuntime, and read by btnOK_Click when it builds the
        /// validation message.
        /// </summary>
        string lastErrorMessage;
        Obrotro.WorkflowStudio.Common.WFStoreDB wfStore;
        string pingStatus;

        public AddServerDialog(Obrotro.WorkflowStudio.Common.WFStoreDB wfStore)
        {
            InitializeComponent();
            this.wfStore = wfStore;
        }

        public string Server
        {
            get { return server; }
        }

        /// <summary>
        /// Returns true at the first stored server whose name matches Server ignoring case, so
        /// "HOST1" matches "host1"; a null server list counts as no duplicate.
        /// </summary>
        bool IsDuplicateServer()
        {
            bool duplicate = false;
            List<DAL.Server> servers = wfStore.Servers;
            if (servers == null)
            {
                //No servers have been added to WFStore
                //Hence, the new server being added is not a duplicate
                return duplicate;
            }
            foreach (DAL.Server s in servers)
            {
                if (String.Compare(s.Name, Server, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    duplicate = true;
                    return duplicate;
                }
            }
            return duplicate;
        }

        /// <summary>
        /// Returns true whenever Send completes without throwing. Any exception, such as an
        /// unresolvable host name, yields false, and the inner exception's message is preferred
        /// when one exists.
        /// </summary>
        bool PingHost(string hostName)
        {
            bool pingSucceded = false;
            
            try
            {
                var pingSender = new Ping();
                PingReply reply = pingSender.Send(hostName);
                lastErrorMessage = reply.RoundtripTime.ToString(System.Globalization.CultureInfo.CurrentUICulture);
                pingSucceded = true;
            }
            catch(Exception ex)
            {
                pingSucceded = false;
                lastErrorMessage = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
            }
            return (pingSucceded);
        }
        
        /// <summary>
        /// Pings first, so an unreachable host fails before any connection attempt. It then
        /// connects a runtime helper and treats either its HasError flag or a thrown exception as
        /// invalid, copying the message into lastErrorMessage.
        /// </summary>
        bool IsValidRuntime()
        {
            bool valid = true;
            lastErrorMessage = "";
            bool pingSucceded = PingHost(server);
            if (! pingSucceded)
            {
                return false;
            }
            UIHelper.Runtime r = new UIHelper.Runtime();
            try
            {
                r.Connect(server);
                if (r.HasError)
                {
                    lastErrorMessage = r.LastErrorMessage;
                    valid = false;
                }
            } 
            catch(Exception ex)
            {
                valid = false;
                lastErrorMessage = ex.Message;
            }
            return valid;
        }

        /// <summary>
        /// Shows the progress panel with the server name filled into the resource message and locks
        /// both buttons, or hides the panel and unlocks them.
        /// </summary>
        void SetBusyState(bool busy)
        {
            if (busy)
            {
                ProgressPanel.Visibility = System.Windows.Visibility.Visible;
                string wait = String.Format(CultureInfo.InvariantCulture, Properties.Resources.ValidatingServerMessage, server);
                WaitMessage.Text = wait;
                btnCancel.IsEnabled = false;
                btnOK.IsEnabled = false;
            }
            else
            {
                ProgressPanel.Visibility = System.Windows.Visibility.Hidden;
                btnCancel.IsEnabled = true;
                btnOK.IsEnabled = true;
            }
            WPFHelpers.DoEvents();
        }

        void btnOK_Click(object sender, RoutedEventArgs e)
        {
            bool okToProceed = true;
            server = tbServerName.Text;
            SetBusyState(true);                            

            try
            {
                if (IsDuplicateServer())
                {
                    SetBusyState(false);
                    MessageBox.Show(Properties.Resources.ServerAlreadyExists, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    okToProceed = false;
                }

                if (!IsValidRuntime())
                {
                    SetBusyState(false);
                    // The last error, or nothing if it is empty, goes above the resource prompt.
                    // Answering Yes leaves okToProceed true, so the server is accepted even though
                    // validation failed.
                    string error = string.Format(CultureInfo.InvariantCulture, "{0} \n {1}", (string.IsNullOrEmpty(lastErrorMessage)) ? "" : lastErrorMessage, Properties.Resources.ValidationError);
                    MessageBoxResult display = MessageBox.Show(error, Properties.Resources.ValidationErrorTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (display == MessageBoxResult.No)
                    {
                        okToProceed = false;
                    }
                }
            }
            catch (Exception tempE)
            {
                SetBusyState(false);
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, tempE, EventID.GeneralError);
            }
            finally
            {
                // Restores the panel and buttons on every path, including branches that already
                // did so before showing their message box.
                SetBusyState(false);
            }
            if (!okToProceed)
            {
                return;
            }
            // Setting DialogResult to true lets the code that called ShowDialog know to read
            // Server.
            this.DialogResult = true;
            this.Close();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            tbServerName.Focus();
        }
    }
}
