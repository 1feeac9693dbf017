/*
 * Shows a form listing local services whose names begin with a fixed prefix, with status and logon
 * account read through the advapi32 service APIs, and lets the user queue selected ones for
 * removal. Loading runs in the constructor: each matching service becomes a row whose Tag holds a
 * number parsed from the end of its binary path. Uninstall adds one ServiceInstaller per selected
 * row to the caller-supplied Installers collection and drops the row; nothing is removed from the
 * system here. Quit records whether every row is gone and builds InstanceList from the remaining
 * rows before disposing the form, so callers read the results afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Windows.Forms;

namespace Obrotro.WorkflowStudio.Services.WindowsService
{

    public class ServiceUninstallUI : Form
    {
        private const int SC_MANAGER_ALL_ACCESS = 983103;
        /// <summary>
        /// Connect and enumerate are OR'd together as 1 | 4 = 5 when opening the manager in
        /// GetServiceInfo.
        /// </summary>
        private const int SC_MANAGER_CONNECT = 1;
        private const int SC_MANAGER_ENUMERATE_SERVICE = 4;
        /// <summary>
        /// The only right requested on a service, enough for QueryServiceConfig.
        /// </summary>
        private const int SERVICE_QUERY_CONFIG = 1;

        private IContainer? components = null;
        private Label label1;
        private ListView lstInstances;
        private Button btnUninstall;
        private Button btnExit;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;

        /// <summary>
        /// Set true only by Quit when no rows remain; read through AllInstancesUninstalled.
        /// </summary>
        private bool bAllUninstalled;

        private bool bDoInstall;

        /// <summary>
        /// Must be assigned by the caller before Uninstall is clicked, since the click handler adds
        /// to it directly.
        /// </summary>
        public InstallerCollection Installers;

        /// <summary>
        /// Stays null until Quit fills it from the rows still listed.
        /// </summary>
        public List<InstanceInfo>? InstanceList;

        private string installerPath = "";


        /// <summary>
        /// Field order and sequential layout follow the native configuration record, so
        /// PtrToStructure can copy it out of an unmanaged buffer; string fields arrive as
        /// wide-character pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class QUERY_SERVICE_CONFIG
        {
            [MarshalAs(UnmanagedType.U4)]
            public uint dwServiceType;
            [MarshalAs(UnmanagedType.U4)]
            public uint dwStartType;
            [MarshalAs(UnmanagedType.U4)]
            public uint dwErrorControl;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string? lpBinaryPathName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string? lpLoadOrderGroup;
            [MarshalAs(UnmanagedType.U4)]
            public uint dwTagID;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string? lpDependencies;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string? lpServiceStartName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string? lpDisplayName;
        }


        /// <summary>
        /// Fills the given buffer and, when it is too small, returns false and reports the needed
        /// size through pcbBytesNeeded.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool QueryServiceConfig(nint hService, nint intPtrQueryConfig, uint cbBufSize, out uint pcbBytesNeeded);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern nint OpenSCManager(string? lpMachineName, string? lpDatabaseName, uint dwDesiredAccess);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern nint OpenService(nint hSCManager, string lpServiceName, uint dwDesiredAccess);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CloseServiceHandle(nint hValue);

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            lstInstances = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            btnUninstall = new Button();
            btnExit = new Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(13, 13);
            label1.Name = "label1";
            label1.Size = new Size(220, 13);
            label1.TabIndex = 0;
            label1.Text = "Select workflow runtime instances to uninstall";
            // 
            // lstInstances
            // 
            lstInstances.Columns.AddRange([
            columnHeader1,
            columnHeader2,
            columnHeader3]);
            lstInstances.Location = new Point(16, 42);
            lstInstances.Name = "lstInstances";
            lstInstances.Size = new Size(414, 153);
            lstInstances.TabIndex = 1;
            lstInstances.UseCompatibleStateImageBehavior = false;
            lstInstances.View = View.Details;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Service Name";
            columnHeader1.Width = 273;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Status";
            columnHeader2.Width = 90;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "Service Account";
            columnHeader3.Width = 136;
            // 
            // btnUninstall
            // 
            btnUninstall.Location = new Point(16, 201);
            btnUninstall.Name = "btnUninstall";
            btnUninstall.Size = new Size(75, 23);
            btnUninstall.TabIndex = 2;
            btnUninstall.Text = "&Uninstall";
            btnUninstall.UseVisualStyleBackColor = true;
            btnUninstall.Click += new EventHandler(btnUninstall_Click);
            // 
            // btnExit
            // 
            btnExit.Location = new Point(355, 201);
            btnExit.Name = "btnExit";
            btnExit.Size = new Size(75, 23);
            btnExit.TabIndex = 3;
            btnExit.Text = "&Quit";
            btnExit.UseVisualStyleBackColor = true;
            btnExit.Click += new EventHandler(btnExit_Click);
            // 
            // ServiceUninstallUI
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(492, 264);
            Controls.Add(btnExit);
            Controls.Add(btnUninstall);
            Controls.Add(lstInstances);
            Controls.Add(label1);
            Name = "ServiceUninstallUI";
            Text = "ServiceUninstallUI";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        public void SetInstaller(string path)
        {
            installerPath = path;
        }

        public bool AllInstancesUninstalled()
        {
            return bAllUninstalled;
        }

        public bool DoInstall()
        {
            return bDoInstall;
        }

        public ServiceUninstallUI(string installerPath)
        {
            SetInstaller(installerPath);
            // The list control must exist before LoadInstancesFromServices adds rows to it.
            InitializeComponent();
            LoadInstancesFromServices();
        }

        private void btnUninstall_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstInstances.SelectedItems)
            {
                // Each selected row gets its own installer keyed by the row text, which is the
                // service name.
                ServiceInstaller serviceInstaller = new ServiceInstaller();
                serviceInstaller.ServiceName = item.Text;
                Installers.Add(serviceInstaller);
                lstInstances.Items.Remove(item);
            }
        }

        /// <summary>
        /// Opens the service manager, then the named service, reads its configuration into
        /// unmanaged memory, and returns the logon account and the number after the last space of
        /// the binary path.
        /// </summary>
        private void GetServiceInfo(ServiceController svc, out string username, out int id)
        {
            // Open connection to the SCManager
            nint scHandle = OpenSCManager(null, null, SC_MANAGER_CONNECT | SC_MANAGER_ENUMERATE_SERVICE);
            if (scHandle == IntPtr.Zero)
            {
                throw new InvalidOperationException(Resources.ERR_SCManager_Open_Failed);
            }

            // Open the Service
            nint serviceHandle = OpenService(scHandle, svc.ServiceName, SERVICE_QUERY_CONFIG);
            if (serviceHandle == IntPtr.Zero)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.ERR_SERVICE_OPEN_FAILED, svc.ServiceName));
            }

            uint dwBytesNeeded = 0;
            // Allocate memory for fetching the service configuration
            nint configPtr = Marshal.AllocHGlobal(4096);
            // Now get the actual service configuration
            bool success = QueryServiceConfig(serviceHandle, configPtr, 4096, out dwBytesNeeded);
            if (!success)
            {
                // The first error code is kept so the exception reports it even if the retry
                // changes the last error.
                int lastWin32Error = Marshal.GetLastWin32Error();
                if (dwBytesNeeded > 4096)
                {
                    Marshal.FreeHGlobal(configPtr);
                    configPtr = Marshal.AllocHGlobal((int)dwBytesNeeded);
                    success = QueryServiceConfig(serviceHandle, configPtr, dwBytesNeeded, out dwBytesNeeded);
                }
                if (!success)
                {
                    throw new Win32Exception(lastWin32Error);
                }
            }

            QUERY_SERVICE_CONFIG qscConfig = new QUERY_SERVICE_CONFIG();
            // The buffer is freed only after copying, because the string fields point into it.
            Marshal.PtrToStructure(configPtr, qscConfig);
            Marshal.FreeHGlobal(configPtr);

            //  User Name in service's login credentials
            username = qscConfig.lpServiceStartName;

            // Handle ".\" returned by QueryServiceConfig
            if (username.StartsWith(".\\", StringComparison.OrdinalIgnoreCase))
            {
                username = Environment.MachineName + username.Substring(1);
            }
            string runtimePath = qscConfig.lpBinaryPathName;
            // For a path ending "svc.exe a b 3" the text after the last space is " 3", which
            // int.Parse accepts with its leading space, giving 3.
            int lastSpace = runtimePath.LastIndexOf(' ');
            // -2 remains when parsing fails, including when there is no space and Substring(-1)
            // throws.
            id = -2;
            try
            {
                id = int.Parse(runtimePath.Substring(lastSpace), CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                Helpers.TraceHelper.TraceException(Helpers.SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 14201);
                // This is not a valid id!
            }

            // Closing failures are only traced, not rethrown.
            try
            {
                CloseServiceHandle(serviceHandle);
                CloseServiceHandle(scHandle);
            }
            catch (Exception ex)
            {
                Helpers.TraceHelper.TraceException(Helpers.SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, ex, 14201);
                // No real handling required, we can live with this here
            }
        }

        private void LoadInstancesFromServices()
        {
            // Every local service is scanned; only names starting with the prefix, compared
            // case-insensitively, become rows.
            ServiceController[] services = ServiceController.GetServices();

            foreach (ServiceController service in services)
            {
                this.bAllUninstalled = false;
                if (service.ServiceName.StartsWith(EnglishOnly.SERVICE_NAME_PREFIX, StringComparison.OrdinalIgnoreCase))
                {
                    ListViewItem item = lstInstances.Items.Add(service.ServiceName);
                    item.Name = service.ServiceName;
                    item.SubItems.Add(service.Status.ToString());
                    // Columns are name, status and account; the Tag id is later cast back to int
                    // by BuildInstanceList and GetNextRuntimeIndex.
                    GetServiceInfo(service, out string username, out int id);
                    item.SubItems.Add(username);
                    item.Tag = id;
                }
            }
        }

        private ListViewItem? GetItemFromList(string strName)
        {
            // Find matches on item Name, set to the service name during loading, and returns the
            // first hit or null when none.
            ListViewItem[] items = lstInstances.Items.Find(strName, false);
            if (items == null)
            {
                return null;
            }
            if (items.Length == 0)
            {
                return null;
            }
            return items[0];
        }

        /// <summary>
        /// Copies each remaining row into an InstanceInfo; SubItems[2] is the account column,
        /// because index 0 is the row text and 1 the status.
        /// </summary>
        public List<InstanceInfo> BuildInstanceList()
        {
            int count = lstInstances.Items.Count;
            List<InstanceInfo> list = new List<InstanceInfo>();

            for (int i = 0; i < count; i++)
            {
                InstanceInfo instInfo = new InstanceInfo();

                instInfo.instance = (int)lstInstances.Items[i].Tag;
                instInfo.serviceName = lstInstances.Items[i].Text;
                instInfo.accountName = lstInstances.Items[i].SubItems[2].Text;
                list.Add(instInfo);
            }

            return list;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // With rows left, the flag keeps the false value set while loading.
            if (lstInstances.Items.Count == 0)
            {
                this.bAllUninstalled = true;
            }
            // The list is built before Dispose, while the rows can still be read.
            InstanceList = BuildInstanceList();
            this.Dispose();
        }

        /// <summary>
        /// Returns the largest Tag plus one: tags 0, 3 and -2 give 4, and an empty list or only -2
        /// gives 1, since last starts at 0.
        /// </summary>
        private int GetNextRuntimeIndex()
        {
            if (lstInstances.Items == null)
            {
                // Don't muck with this during load
                return 0;
            }
            int last = 0;
            foreach (ListViewItem item in lstInstances.Items)
            {
                int id = (int)item.Tag;
                if (id >= last)
                {
                    last = id;
                }
            }

            return last + 1;
        }

        private void btnAddNew_Click(object sender, EventArgs e)
        {
            int index = lstInstances.Items.Count;
        }
    }
}
