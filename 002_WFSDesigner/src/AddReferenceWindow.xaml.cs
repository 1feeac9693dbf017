/*
 * Runs a modal dialog for picking assembly references, either from a list of discovered assemblies
 * or by browsing the file system. When the window loads, a progress dialog runs a worker that
 * creates a temporary AppDomain. A MarshalByRefObject helper inside that domain lists either
 * AssemblyCacheEnum entries or registry-listed assembly folders, and the serializable
 * ReferenceInfo list it returns is appended to a bound collection on the UI thread. The Browse tab
 * is built on its first focus: the selected location in a combo fills a list of folders and
 * .dll/.exe files, and selection handlers keep a text box and SelectedPaths in step. OK either
 * closes the dialog, navigates into a typed directory, or reports a missing file.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Obrotro.WorkflowStudio.WFSResources;
using Obrotro.WorkflowStudio.Helpers;
using System.Reflection;
using System.Diagnostics;


namespace WFSDesigner
{
    public partial class AddReferenceWindow : Window
    {
        /// <summary>
        /// Serializable is required because instances are built inside the helper AppDomain and the
        /// returned list is copied by value across the domain boundary into the UI domain.
        /// </summary>
        [Serializable]
        public class ReferenceInfo
        {
            /// <summary>
            /// Captures all five values once; the type exposes only getters, so an instance never
            /// changes after construction.
            /// </summary>
            public ReferenceInfo(string componentName, string version, string runtime, string path, string fullName)
            {
                this.componentName = componentName;
                this.version = version;
                this.runtime = runtime;
                this.path = path;
                this.fullName = fullName;
            }

            private string componentName;
            public string ComponentName 
            {
                get
                {
                    return componentName;
                }
            }

            private string version;
            public string Version 
            {
                get
                {
                    return version;
                }
            }

            private string runtime;
            public string Runtime 
            {
                get
                {
                    return runtime;
                }
            }

            private string path;
            public string Path 
            {
                get
                {
                    return path;
                }
            }

            private string fullName;
            public string FullName 
            {
                get
                {
                    return fullName;
                }
            }
        }

        /// <summary>
        /// Bound source for the reference list. It is filled only on the UI thread by
        /// AddReferenceInfoToListDelegateMethod, because WPF-bound collections must be changed from
        /// the dispatcher thread.
        /// </summary>
        ObservableCollection<ReferenceInfo> listAllReferenceChoices = new ObservableCollection<ReferenceInfo>();
        public ObservableCollection<ReferenceInfo> ListAllReferenceChoices
        {
            get
            {
                return listAllReferenceChoices;
            }
        }

        /// <summary>
        /// Rows shown in the Browse list view. DirectoryCombo_SelectionChanged clears and refills
        /// it every time the selected location changes.
        /// </summary>
        ObservableCollection<BrowserListItem> browserListItems = new ObservableCollection<BrowserListItem>();
        public ObservableCollection<BrowserListItem> BrowserListItems
        {
            get
            {
                return browserListItems;
            }
        }
    
        /// <summary>
        /// Location entries for the directory combo. Order and LeftMargin together give the
        /// indented tree look. Drives use 12, current-path folders start at 24 and step by 12, and
        /// folders opened later get their parent's margin plus 12.
        /// </summary>
        ObservableCollection<BrowserComboItem> browserComboItems = new ObservableCollection<BrowserComboItem>();

        /// <summary>
        /// Folder the dialog should open at. InitializeBrowseTab expands it into indented combo
        /// entries under the drive whose name it starts with.
        /// </summary>
        string currentPath;
        /// <summary>
        /// Guards InitializeBrowseTab so the combo is filled only once, however many times the
        /// Browse tab gains focus.
        /// </summary>
        bool browseTabInitialized;
        /// <summary>
        /// Full paths returned to the caller. BrowseListView_SelectionChanged rebuilds it from the
        /// selected files, and BtnOK_Click replaces it with one path when a single file resolves.
        /// </summary>
        List<string> selectedPaths = new List<string>();
        /// <summary>
        /// Item that was selected just before the current one, recorded in
        /// DirectoryCombo_SelectionChanged and used by the back button.
        /// </summary>
        BrowserComboItem lastComboItemVisited = null;
        /// <summary>
        /// Chooses which helper query the background worker runs: cache enumeration when true,
        /// registry assembly folders when false.
        /// </summary>
        bool enumerateGAC;

        public ObservableCollection<BrowserComboItem> BrowserComboItems
        {
            get
            {
                return browserComboItems;
            }
        }

        public List<string> SelectedPaths
        {
            get
            {
                return selectedPaths;
            }
        }

        /// <summary>
        /// DataContext is set to the window itself so the XAML bindings reach the public
        /// collections. The Browse tab is only wired here, not filled, which keeps drive and
        /// network probing off the startup path.
        /// </summary>
        public AddReferenceWindow(string currentPath, bool enumerateGAC)
        {
            InitializeComponent();
            this.currentPath = currentPath;
            this.enumerateGAC = enumerateGAC;
            this.DataContext = this;
            BrowseTab.GotFocus += new RoutedEventHandler(BrowseTab_GotFocus);
        }

        /// <summary>
        /// Starts the assembly scan only after the window is loaded, so the progress dialog has a
        /// visible owner.
        /// </summary>
        private void AddReferenceWindow1_Loaded(object sender, RoutedEventArgs e)
        {
            PopulateAssemblyList();
        }

        /// <summary>
        /// Runs the scan through a progress dialog whose indicator advances automatically every 200
        /// ms, since the worker reports no real progress.
        /// </summary>
        private void PopulateAssemblyList()
        {
            UIHelper.ProgressDialog progress = new UIHelper.ProgressDialog(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ReadingGACInformation);
            progress.AutoIncrementInterval = 200;
            progress.Owner = this;
            progress.RunWorkerThread(backgroundGetGacReferences);
        }

        /// <summary>
        /// Runs on the progress dialog's worker thread. Loading inside a throwaway domain means
        /// every assembly reflection-loaded during the scan is released when the domain is
        /// unloaded, instead of staying in the designer's own domain.
        /// </summary>
        void backgroundGetGacReferences(object sender, DoWorkEventArgs e)
        {
            // Create new application domain and and do work there.
            AppDomain domain = AppDomain.CreateDomain("AddReferenceHelper");
            // Create an instance of helper class inside the helper domain.
            try
            {
                // CreateInstanceAndUnwrap returns a proxy, because the helper derives from
                // MarshalByRefObject, so the helper's methods execute inside the new domain.
                AddAssemblyReferenceHelper helper = (AddAssemblyReferenceHelper)(domain.CreateInstanceAndUnwrap(Assembly.GetExecutingAssembly().FullName, typeof(AddAssemblyReferenceHelper).FullName));
                if (enumerateGAC)
                {
                    List<ReferenceInfo> listReferenceInfo = helper.GetGACReferenceInfo();
                    // The delegate is bound by the method name string, so renaming
                    // AddReferenceInfoToListDelegateMethod breaks this at run time, not at compile
                    // time. Invoke blocks until the UI thread has added the items.
                    this.Dispatcher.Invoke(Delegate.CreateDelegate(typeof(AddReferenceInfoToListDelegate), this, "AddReferenceInfoToListDelegateMethod"), new object[] { listReferenceInfo });
                }
                else
                {
                    List<ReferenceInfo> listReferenceInfo = helper.GetReferenceInfo();
                    this.Dispatcher.Invoke(Delegate.CreateDelegate(typeof(AddReferenceInfoToListDelegate), this, "AddReferenceInfoToListDelegateMethod"), new object[] { listReferenceInfo });
                }
            }
            finally
            {
                // Unload runs even when the helper throws, so a failed scan never leaves the
                // helper domain behind.
                if (domain != null)
                {
                    // unload helper domain after work done
                    AppDomain.Unload(domain);
                }
            }
        }

        /// <summary>
        /// Signature used by Delegate.CreateDelegate above; it must match
        /// AddReferenceInfoToListDelegateMethod exactly.
        /// </summary>
        private delegate void AddReferenceInfoToListDelegate(List<ReferenceInfo> listReferenceInfo);

        /// <summary>
        /// Appends the items one by one to the existing collection, without clearing it first, so
        /// bindings see individual Add notifications.
        /// </summary>
        private void AddReferenceInfoToListDelegateMethod(List<ReferenceInfo> listReferenceInfo)
        {
            foreach (ReferenceInfo referenceInfo in listReferenceInfo)
            {
                listAllReferenceChoices.Add(referenceInfo);
            }
        }

        /// <summary>
        /// Lives in the helper AppDomain and is reached through a proxy. The results it returns are
        /// plain serializable lists, so no loaded Assembly object crosses back into the UI domain.
        /// </summary>
        public class AddAssemblyReferenceHelper : MarshalByRefObject
        {
            /// <summary>
            /// Folders already scanned in this helper instance. A registry entry that repeats a
            /// folder is therefore read only once.
            /// </summary>
            HashSet<string> uniqueFolders = new HashSet<string>();
            public AddAssemblyReferenceHelper()
            {

            }

            /// <summary>
            /// Walks every subkey of the registry assembly-folders key. The default value of each
            /// subkey names a folder. When the default value is empty, the "All Assemblies In"
            /// value is used instead, and the flag value may request an extra scan of the runtime
            /// directory after the loop.
            /// </summary>
            public List<ReferenceInfo> GetReferenceInfo()
            {
                List<ReferenceInfo> listReferenceInfo = new List<ReferenceInfo>();
                bool includeDotNet2Assemblies = false;

                Microsoft.Win32.RegistryKey HKLM = null;
                Microsoft.Win32.RegistryKey AssemblyFolders = null;
                try
                {
                    HKLM = Microsoft.Win32.Registry.LocalMachine;
                    AssemblyFolders = HKLM.OpenSubKey(@"SOFTWARE\Microsoft\.NETFramework\AssemblyFolders");
                    foreach (string subKeyName in AssemblyFolders.GetSubKeyNames())
                    {
                        Microsoft.Win32.RegistryKey AssemblyFolder = AssemblyFolders.OpenSubKey(subKeyName);
                        // GetValue(null) reads the key's default (unnamed) value; the cast assumes
                        // it is a string when present.
                        string assemblyFolder = (string)AssemblyFolder.GetValue(null);
                        if (string.IsNullOrEmpty(assemblyFolder))
                        {
                            assemblyFolder = (string)AssemblyFolder.GetValue("All Assemblies In");
                            // 1.Equals compares against a boxed int, so only an integer value of 1
                            // sets the flag. A string "1" or a missing value leaves it false.
                            if (1.Equals(AssemblyFolder.GetValue("<IncludeDotNet2Assemblies>")))
                            {
                                includeDotNet2Assemblies = true;
                            }
                        }
                        // An empty folder is skipped. A folder already in uniqueFolders is skipped
                        // too, which prevents duplicate ReferenceInfo entries when two keys name
                        // the same path.
                        if (!string.IsNullOrEmpty(assemblyFolder) && !uniqueFolders.Contains(assemblyFolder))
                        {
                            AddReferenceInfoToList(assemblyFolder, ref listReferenceInfo);
                        }
                        // Each subkey is closed inside the loop, so handles do not pile up over
                        // many entries.
                        AssemblyFolder.Close();
                    }
                    if (includeDotNet2Assemblies)
                    {
                        // The runtime directory is scanned only when one registry entry set the
                        // flag and the directory path contains that literal version segment. It
                        // does not pass through the uniqueFolders check in this branch.
                        string assemblyFolder = System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory();
                        if (assemblyFolder.Contains("2.0.50727"))
                        {
                            AddReferenceInfoToList(assemblyFolder, ref listReferenceInfo);
                        }
                    }
                }
                finally
                {
                    // Both keys are closed in finally, so an exception while reading subkeys still
                    // releases the handles.
                    if (AssemblyFolders != null)
                    {
                        AssemblyFolders.Close();
                    }
                    if (HKLM != null)
                    {
                        HKLM.Close();
                    }
                }
                return listReferenceInfo;
            }

            /// <summary>
            /// Works in two passes. It first drains the enumerator into a list, calling
            /// GetNextAssembly until it returns null, and then reflection-loads each name to read
            /// its metadata. A failure in either pass ends in an empty catch, so the caller gets
            /// whatever entries were built before the failure.
            /// </summary>
            public List<ReferenceInfo> GetGACReferenceInfo()
            {
                List<ReferenceInfo> listReferenceInfo = new List<ReferenceInfo>();
                try
                {
                    List<string> gacContents = new List<string>();
                    Obrotro.WorkflowStudio.Helpers.GAC.AssemblyCacheEnum enumerator = new Obrotro.WorkflowStudio.Helpers.GAC.AssemblyCacheEnum(null);
                    string gacAssemblyName = enumerator.GetNextAssembly();
                    while (gacAssemblyName != null)
                    {
                        gacContents.Add(gacAssemblyName);
                        gacAssemblyName = enumerator.GetNextAssembly();
                    }

                    foreach (string filePath in gacContents)
                    {
                        try
                        {
                            // ReflectionOnlyLoad takes the display name from the enumerator, loads
                            // metadata without running code, and gives the Location used for the
                            // file version lookup.
                            Assembly assembly = System.Reflection.Assembly.ReflectionOnlyLoad(filePath);
                            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                            AssemblyName assemblyName = assembly.GetName();
                            if (assemblyName != null)
                            {
                                // If FileDescription is null, Trim throws. The inner catch then
                                // skips only this assembly and the loop continues.
                                string componentName = fileVersionInfo.FileDescription.Trim();
                                // For example, a description equal to the shared framework label
                                // would make many rows look alike, so such rows, and rows with a
                                // blank description, show the assembly's short Name instead.
                                if (string.IsNullOrEmpty(componentName) || componentName == Obrotro.WorkflowStudio.WFSResources.Properties.Resources.DotNetFramework)
                                {
                                    // use file description if present, use GAC's assbmelnyname.Name if not.
                                    componentName = assemblyName.Name;
                                }
                                // Stores the display name, the assembly version (not the file
                                // version), the CLR image version, the file location and the full
                                // display name used for identity.
                                ReferenceInfo referenceInfo = new ReferenceInfo(componentName,
                                    assemblyName.Version.ToString(),
                                    assembly.ImageRuntimeVersion,
                                    assembly.Location, assembly.FullName);
                                listReferenceInfo.Add(referenceInfo);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                return listReferenceInfo;
            }

            /// <summary>
            /// Lists files in the folder that match the dll wildcard resource and adds one
            /// ReferenceInfo per file that reflection-loads. Files that fail to load, and a folder
            /// that cannot be listed, are silently skipped.
            /// </summary>
            private void AddReferenceInfoToList(string assemblyFolder, ref List<ReferenceInfo> listReferenceInfo)
            {
                try
                {
                    try
                    {
                        string[] files = Directory.GetFiles(assemblyFolder, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.dllWildcard);
                        foreach (string filePath in files)
                        {
                            try
                            {
                                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(filePath);
                                // ReflectionOnlyLoadFrom loads by path, unlike the by-name load
                                // used for cache entries; the assembly stays loaded until the
                                // helper domain is unloaded.
                                Assembly assembly = System.Reflection.Assembly.ReflectionOnlyLoadFrom(filePath);
                                AssemblyName assemblyName = assembly.GetName();
                                // Same naming rule as for cache entries: use the trimmed file
                                // description unless it is empty or equals the framework label.
                                string componentName = fileVersionInfo.FileDescription.Trim();
                                if (string.IsNullOrEmpty(componentName) || componentName == Obrotro.WorkflowStudio.WFSResources.Properties.Resources.DotNetFramework)
                                {
                                    componentName = assemblyName.Name;
                                }
                                ReferenceInfo referenceInfo = new ReferenceInfo(componentName,
                                    assemblyName.Version.ToString(),
                                    assembly.ImageRuntimeVersion,
                                    assembly.Location, assembly.FullName);
                                listReferenceInfo.Add(referenceInfo);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    // The folder is recorded in finally, so even a folder that threw is never
                    // retried by later registry entries.
                    uniqueFolders.Add(assemblyFolder);
                }
            }
        }

        /// <summary>
        /// On the Browse tab the text box may hold a directory, an absolute file path, a file name
        /// relative to the selected combo folder, or a comma-separated multi-selection, and they
        /// are tested in that order. Other tabs close the dialog directly.
        /// </summary>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // only use browse control as selection method when the tab is active.
            if (BrowseTab.IsSelected)
            {
                // if the given text resolves to a directory, navigate to that directory (and not OK the dialog)
                if (Directory.Exists(tbBrowseSelected.Text))
                {
                    // Splits on the backslash to rebuild the folder chain. For example,
                    // "C:\Tools\Lib" gives "C:", "Tools" and "Lib".
                    string[] subDirectories = tbBrowseSelected.Text.Split('\\');
                    if (subDirectories.Length > 0)
                    {
                        BrowserComboItem selectedItem = null;

                        // first always look for the computer's drives.
                        foreach (BrowserComboItem comboItem in browserComboItems)
                        {
                            // Only a drive entry whose path equals the first segment plus a
                            // backslash (for example "C:\") can start the chain. If no drive
                            // matches, the text is ignored and the dialog stays open.
                            if (comboItem.Path.Equals(subDirectories[0] + "\\", StringComparison.InvariantCultureIgnoreCase))
                            {
                                selectedItem = comboItem;
                                break;
                            }
                        }

                        if (selectedItem != null)
                        {
                            // Walks down one segment at a time. Each step reuses a combo entry
                            // whose path equals the parent path combined with the segment,
                            // ignoring case. Otherwise it inserts a new entry right after the
                            // parent, indented 12 more, so the combo keeps its tree order.
                            for (int i = 1; i < subDirectories.Length; i++)
                            {
                                bool foundExistingItem = false;
                                foreach (BrowserComboItem comboItem in browserComboItems)
                                {
                                    if (comboItem.Path.Equals(Path.Combine(selectedItem.Path, subDirectories[i]), StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        selectedItem = comboItem;
                                        foundExistingItem = true;
                                        break;
                                    }
                                }

                                if (!foundExistingItem)
                                {
                                    BrowserComboItem newItem = new BrowserComboItem();
                                    newItem.Text = subDirectories[i];
                                    newItem.ItemBitmap = Properties.Resources.Folder_Open_16x16;
                                    newItem.Path = Path.Combine(selectedItem.Path, subDirectories[i]);
                                    newItem.LeftMargin = selectedItem.LeftMargin + 12;
                                    browserComboItems.Insert(browserComboItems.IndexOf(selectedItem) + 1, newItem);
                                    selectedItem = newItem;
                                }
                            }

                            // Selecting the deepest entry raises DirectoryCombo_SelectionChanged,
                            // which fills the list with that folder's contents.
                            DirectoryCombo.SelectedItem = selectedItem;
                        }
                    }
                    // Returns without setting DialogResult, so typing a folder only navigates and
                    // never confirms the dialog.
                    return;
                }
                else if (File.Exists(tbBrowseSelected.Text))
                {
                    // got a direct path to a file and were able to resolve it, return a list with 1 item.
                    selectedPaths.Clear();
                    selectedPaths.Add(tbBrowseSelected.Text);

                    // Setting DialogResult on a modal window also closes it; Close follows so the
                    // same path is taken whether or not the window was shown modally.
                    DialogResult = true;
                    Close();
                    return;
                }
                else
                {
                    // relative path.
                    BrowserComboItem comboBoxItem = DirectoryCombo.SelectedItem as BrowserComboItem;
                    // Relative names are resolved only against the folder currently selected in
                    // the combo; with no combo selection, the text falls through to the not-found
                    // message.
                    if (comboBoxItem != null)
                    {
                        // was able to resolve the full path using the directory as the root;
                        string relativePath = Path.Combine(comboBoxItem.Path, tbBrowseSelected.Text);
                        if (File.Exists(relativePath))
                        {
                            // got a direct path to a file and were able to resolve it, return a list with 1 item.
                            selectedPaths.Clear();
                            selectedPaths.Add(relativePath);

                            DialogResult = true;
                            Close();
                            return;
                        }
                        else if (BrowseListView.SelectedItems.Count > 1)
                        {
                            bool validMultiSelect = true;
                            string[] fileNames = tbBrowseSelected.Text.Split(',');
                            foreach (string s in fileNames)
                            {
                                relativePath = Path.Combine(comboBoxItem.Path, s);
                                if (!File.Exists(relativePath))
                                {
                                    validMultiSelect = false;
                                    break;
                                }
                            }
                            if (validMultiSelect)
                            {
                                DialogResult = true;
                                Close();
                                return;
                            }
                        }
                    }
                    MessageBox.Show(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileNotFoundMsg, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                // Leaves SelectedPaths as it is; the caller reads the other tab's selection from
                // its own bindings.
                DialogResult = true;
                Close();
                return;
            }
        }

        /// <summary>
        /// Fills the combo in a fixed order: Recent, Desktop, Network, the user profile, Public
        /// (only when that variable is set), Computer, every drive (with the current path's folders
        /// after its drive), and the sharing folder. Each entry has its own try block, so one
        /// failure is traced and the remaining entries are still added.
        /// </summary>
        private void InitializeBrowseTab()
        {
            BrowserComboItem fileBoxItem = new BrowserComboItem();

            try
            {
                fileBoxItem.Text = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Recent;
                fileBoxItem.Path = Environment.GetFolderPath(Environment.SpecialFolder.Recent);
                browserComboItems.Add(fileBoxItem);
            }
            catch (Exception exception)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, exception, 8307);
            }

            try
            {
                fileBoxItem = new BrowserComboItem();
                fileBoxItem.Text = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Desktop;
                fileBoxItem.Path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                browserComboItems.Add(fileBoxItem);
            }
            catch (Exception exception)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, exception, 8307);
            }

            try
            {
                fileBoxItem = new BrowserComboItem();
                fileBoxItem.Text = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Network;
                fileBoxItem.ItemBitmap = Properties.Resources.Network_16x16;
                // The Network and Computer entries are found by their string Tag, not by Path.
                // DirectoryCombo_SelectionChanged and the double-click handler rely on the exact
                // values "Network" and "Computer".
                fileBoxItem.Path = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Network;
                fileBoxItem.Tag = "Network";
                browserComboItems.Add(fileBoxItem);
            }
            catch (Exception exception)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, exception, 8307);
            }

            try
            {
                fileBoxItem = new BrowserComboItem();
                fileBoxItem.Text = Environment.GetEnvironmentVariable(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.USERNAME);
                fileBoxItem.Path = Environment.GetEnvironmentVariable(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.USERPROFILE);
                browserComboItems.Add(fileBoxItem);
            }
            catch (Exception exception)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, exception, 8307);
            }

            try
            {
                string publicProfilePath = Environment.GetEnvironmentVariable(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.PUBLIC);
                if (!string.IsNullOrEmpty(publicProfilePath))
                {
                    fileBoxItem = new BrowserComboItem();
                    fileBoxItem.Text = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.PublicCamelCase;
                    fileBoxItem.Path = publicProfilePath;
                    browserComboItems.Add(fileBoxItem);
                }
            }
            catch (Exception exception)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, exception, 8307);
            }

            try
            {
                fileBoxItem = new BrowserComboItem();
                fileBoxItem.Text = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Computer;
                fileBoxItem.ItemBitmap = Properties.Resources.Computer_16x16;
                fileBoxItem.Path = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
                fileBoxItem.Tag = "Computer";
                browserComboItems.Add(fileBoxItem);

            }
            catch (Exception exception)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, exception, 8307);
            }

            BrowserComboItem selectedItem = null;
            try
            {
                foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
                {
                    try
                    {
                        fileBoxItem = new BrowserComboItem();
                        string driveType = "";

                        SHFILEINFO shinfo = new SHFILEINFO();
                        // SHGetFileInfo with SHGFI_TYPENAME fills szTypeName with the shell's type
                        // description for the drive root, which labels drives without a usable
                        // volume label.
                        Win32.SHGetFileInfo(driveInfo.RootDirectory.Name, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), Win32.SHGFI_TYPENAME);
                        driveType = shinfo.szTypeName;

                        string itemText;
                        // Fixed drives with a label show "Label (C:\)". Other drives show the
                        // shell type name and drive, followed by the label only when IsReady is
                        // true, because reading VolumeLabel on a drive that is not ready throws.
                        if ((driveInfo.DriveType == DriveType.Fixed) && (!string.IsNullOrEmpty(driveInfo.VolumeLabel)))
                        {
                            itemText = driveInfo.VolumeLabel + " (" + driveInfo.Name + ")";
                        }
                        else
                        {
                            itemText = driveType + " (" + driveInfo.Name + ")";
                            if (driveInfo.IsReady && !string.IsNullOrEmpty(driveInfo.VolumeLabel))
                            {
                                itemText += " " + driveInfo.VolumeLabel;
                            }
                        }
                        fileBoxItem.Text = itemText;
                        fileBoxItem.Path = driveInfo.Name;
                        fileBoxItem.LeftMargin = 12;
                        browserComboItems.Add(fileBoxItem);

                        // The current path is expanded under the drive whose name it starts with,
                        // which is compared case-sensitively. When it equals the drive root, only
                        // the drive entry is selected.
                        if (currentPath.StartsWith(driveInfo.Name))
                        {
                            if (!(currentPath == driveInfo.Name))
                            {
                                List<string> segments = new List<string>();
                                string path = currentPath;
                                segments.Add(path);
                                int indexOfDelimiter;
                                // Collects every ancestor by cutting at the last separator. For
                                // example, "C:\A\B" yields "C:\A\B", "C:\A" and "C:". The trailing
                                // "C:" is then dropped because the drive entry already exists, and
                                // the rest is reversed to run top-down.
                                while ((indexOfDelimiter = path.LastIndexOf(Path.DirectorySeparatorChar)) > 0)
                                {
                                    path = path.Substring(0, indexOfDelimiter);
                                    segments.Add(path);
                                }

                                segments.RemoveAt(segments.Count - 1);
                                segments.Reverse();
                                int deltaMargin = 24;
                                // Each folder gets its last path segment as text and a margin
                                // growing by 12 from 24. For "C:\A\B" this gives "A" at 24 and "B"
                                // at 36, listed right after the drive.
                                foreach (string folder in segments)
                                {
                                    fileBoxItem = new BrowserComboItem();
                                    fileBoxItem.Text = folder.Substring(folder.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                                    fileBoxItem.Path = folder;
                                    fileBoxItem.LeftMargin = deltaMargin;
                                    browserComboItems.Add(fileBoxItem);
                                    deltaMargin += 12;
                                }
                            }

                            // Add the filters for fuzzy browse control defaults.
                            comboBrowseFilter.Items.Add(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.AddReferencesBrowseFilter);
                            comboBrowseFilter.SelectedIndex = 0;
                            // fileBoxItem now holds the deepest folder entry, or the drive entry
                            // itself when the current path is the root; it is selected once the
                            // combo is complete.
                            selectedItem = fileBoxItem;
                        }
                    }
                    catch (Exception exception)
                    {
                        TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, exception, 8307);
                    }
                }
            }
            catch (Exception exception)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, exception, 8307);
            }

            try
            {
                string mySharingFoldersLnkPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MySharingFoldersLnk);
                // The shortcut is first parsed directly. If that yields nothing, it is resolved
                // through the shell, and the entry is added only when one of the two gives a path.
                string mySharingFolder = MsiShortcutParser.ParseShortcut(mySharingFoldersLnkPath);
                if (string.IsNullOrEmpty(mySharingFolder))
                {
                    mySharingFolder = MsiShortcutParser.ParseShortcutViaShell(mySharingFoldersLnkPath);
                }
                if (!string.IsNullOrEmpty(mySharingFolder))
                {
                    fileBoxItem = new BrowserComboItem();
                    fileBoxItem.Text = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MySharingFolders;
                    fileBoxItem.Path = mySharingFolder;
                    fileBoxItem.LeftMargin = 12;
                    browserComboItems.Add(fileBoxItem);
                }
            }
            catch (Exception exception)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, exception, 8307);
            }

            // Selection is set only after every entry is added. Selecting earlier would list the
            // folder while later entries were still being inserted.
            if (selectedItem != null)
            {
                DirectoryCombo.SelectedItem = selectedItem;
            }
        }

        /// <summary>
        /// Goes back to the item that was deselected most recently; repeated clicks toggle between
        /// the last two locations.
        /// </summary>
        private void btnGoToLastFolderVisited_Click(object sender, RoutedEventArgs e)
        {
            if (lastComboItemVisited != null)
            {
                DirectoryCombo.SelectedItem = lastComboItemVisited;
            }
        }

        /// <summary>
        /// Moves to the parent folder only if an entry for it already exists in the combo. The
        /// match is exact and case-sensitive, so no entry is created here. For example, "C:\A\B"
        /// looks for "C:\A". A drive root's parent is null, which no entry path matches.
        /// </summary>
        private void btnUpOneLevel_Click(object sender, RoutedEventArgs e)
        {
            BrowserComboItem selectedItem = DirectoryCombo.SelectedItem as BrowserComboItem;
            if (selectedItem != null)
            {
                string parentPath = string.IsNullOrEmpty(selectedItem.Path) ? null : Path.GetDirectoryName(selectedItem.Path);
                BrowserComboItem parentItem = null;
                foreach (BrowserComboItem item in DirectoryCombo.Items)
                {
                    if (parentPath == item.Path)
                    {
                        parentItem = item;
                        break;
                    }
                }
                if (parentItem != null)
                {
                    DirectoryCombo.SelectedItem = parentItem;
                }
            }
        }

        private void btnCreateNewFolder_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds the list for the newly selected combo entry: network servers for the Network
        /// tag, drives plus the sharing folder for the Computer tag, otherwise the folder's
        /// subdirectories followed by its .dll and .exe files. Any exception, such as access being
        /// denied, is shown in a message box and leaves the list partly filled.
        /// </summary>
        private void DirectoryCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                browserListItems.Clear();
                BrowserComboItem comboItem = e.AddedItems[0] as BrowserComboItem;
                if (comboItem != null)
                {
                    // The previously selected entry is remembered as the back target only when
                    // exactly one item was deselected.
                    if (e.RemovedItems.Count == 1 && e.RemovedItems[0] != null)
                    {
                        BrowserComboItem removedComboItem = e.RemovedItems[0] as BrowserComboItem;
                        if (removedComboItem != null)
                        {
                            lastComboItemVisited = removedComboItem;
                        }
                    }

                    if (comboItem.Tag != null && comboItem.Tag.GetType() == typeof(string))
                    {
                        string comboItemTag = (string)comboItem.Tag;
                        if (comboItemTag == "Network")
                        {
                            // Enumerates disk servers on the global network; each server name
                            // becomes a DirectoryInfo row so it renders like a folder.
                            ServerEnum serverEnum = new ServerEnum(ResourceScope.RESOURCE_GLOBALNET,
                                                                    ResourceType.RESOURCETYPE_DISK,
                                                                    ResourceUsage.RESOURCEUSAGE_ALL,
                                                                    ResourceDisplayType.RESOURCEDISPLAYTYPE_SERVER);

                            System.Collections.IEnumerator serverEnumerator = serverEnum.GetEnumerator();
                            while (serverEnumerator.MoveNext())
                            {
                                string serverName = (string)serverEnumerator.Current;
                                DirectoryInfo hostDirectoryInfo = new DirectoryInfo(serverName);
                                BrowserListItem browserListItem = new BrowserListItem(hostDirectoryInfo);
                                browserListItems.Add(browserListItem);
                            }
                        }
                        if (comboItemTag == "Computer")
                        {
                            foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
                            {
                                DirectoryInfo hostDirectoryInfo = new DirectoryInfo(driveInfo.RootDirectory.Name);
                                BrowserListItem browserListItem = new BrowserListItem(hostDirectoryInfo);
                                browserListItems.Add(browserListItem);
                            }

                            string mySharingFoldersLnkPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MySharingFoldersLnk);
                            string mySharingFolder = MsiShortcutParser.ParseShortcut(mySharingFoldersLnkPath);
                            if (string.IsNullOrEmpty(mySharingFolder))
                            {
                                mySharingFolder = MsiShortcutParser.ParseShortcutViaShell(mySharingFoldersLnkPath);
                            }
                            if (!string.IsNullOrEmpty(mySharingFolder))
                            {
                                DirectoryInfo hostDirectoryInfo = new DirectoryInfo(mySharingFolder);
                                BrowserListItem browserListItem = new BrowserListItem(hostDirectoryInfo);
                                browserListItems.Add(browserListItem);
                            }
                        }
                    }
                    else
                    {
                        // Folders are added before files, so subdirectories always appear above
                        // assemblies in the list.
                        DirectoryInfo hostDirectoryInfo = new DirectoryInfo(comboItem.Path);
                        if (hostDirectoryInfo != null)
                        {
                            foreach (DirectoryInfo directoryInfo in hostDirectoryInfo.GetDirectories())
                            {
                                BrowserListItem browserListItem = new BrowserListItem(directoryInfo);
                                browserListItems.Add(browserListItem);
                            }

                            // Custom sort for dlls then exes.
                            List<FileInfo> fileInfoList = new List<FileInfo>();
                            fileInfoList.AddRange(hostDirectoryInfo.GetFiles(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.dllWildcard));
                            fileInfoList.AddRange(hostDirectoryInfo.GetFiles(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.exeWildcard));
                            // FileInfoComparer orders the combined .dll and .exe files by name
                            // alone, so the two extensions are interleaved alphabetically.
                            fileInfoList.Sort(new FileInfoComparer());
                            foreach (FileInfo fileInfo in fileInfoList)
                            {
                                BrowserListItem browserListItem = new BrowserListItem(fileInfo);
                                browserListItems.Add(browserListItem);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opening a folder row adds or selects a combo entry, which in turn refreshes the list.
        /// Double-clicking a file does nothing here.
        /// </summary>
        private void BrowseListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            BrowserListItem browserItem = BrowseListView.SelectedItem as BrowserListItem;
            if (browserItem != null)
            {
                if (!(browserItem.Info is DirectoryInfo))
                {
                    return;
                }

                int selectedIndex = DirectoryCombo.SelectedIndex;
                BrowserComboItem selectedItem = DirectoryCombo.SelectedItem as BrowserComboItem;
                if (selectedItem != null)
                {
                    // expand
                    selectedIndex += 1;
                    // Under Computer, drives already have combo entries, so the existing one whose
                    // path equals the drive root (for example "C:\") is selected instead of adding
                    // a duplicate.
                    if (selectedItem.Tag is string && (string)selectedItem.Tag == "Computer")
                    {
                        // find existing drive item
                        foreach (BrowserComboItem comboItem in DirectoryCombo.Items)
                        {
                            if (comboItem.Path == browserItem.Info.FullName)
                            {
                                DirectoryCombo.SelectedItem = comboItem;
                                break;
                            }
                        }
                    }
                    else
                    {
                        BrowserComboItem comboItem = new BrowserComboItem();
                        comboItem.Text = browserItem.Info.Name;
                        comboItem.ItemBitmap = Properties.Resources.Folder_Open_16x16;
                        comboItem.Path = browserItem.Info.FullName;
                        comboItem.LeftMargin = selectedItem.LeftMargin + 12;
                        // The new folder is inserted right after the current entry, indented 12
                        // more than its parent. Selecting it triggers the list refresh.
                        browserComboItems.Insert(selectedIndex, comboItem);
                        DirectoryCombo.SelectedItem = comboItem;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when items were added to the selection; a change that only removes items keeps
        /// the previous text and paths. Files contribute their names to the text and their full
        /// paths to SelectedPaths. For example, selecting a.dll and b.dll gives "a.dll,b.dll". A
        /// selected folder adds only a separator.
        /// </summary>
        private void BrowseListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                selectedPaths.Clear();
                string itemText = "";
                foreach (BrowserListItem browserItem in BrowseListView.SelectedItems)
                {
                    if (itemText.Length > 0)
                    {
                        itemText += ",";
                    }

                    if (browserItem.Info is FileInfo)
                    {
                        FileInfo fileInfo = browserItem.Info as FileInfo;
                        itemText += fileInfo.Name;
                        selectedPaths.Add(fileInfo.FullName);
                    }
                }
                tbBrowseSelected.Text = itemText;
            }
        }

        /// <summary>
        /// Builds the Browse tab on first focus; the flag is set after InitializeBrowseTab returns,
        /// so later focus events skip it.
        /// </summary>
        private void BrowseTab_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!browseTabInitialized)
            {
                InitializeBrowseTab();
                browseTabInitialized = true;
            }
        }
    }
    /// <summary>
    /// Orders files by Name using string.Compare, which is culture-sensitive and case-sensitive;
    /// directory and extension play no role beyond being part of the name.
    /// </summary>
    public class FileInfoComparer : IComparer<FileInfo>
    {
        public int Compare(FileInfo x, FileInfo y)
        {
            return string.Compare(x.Name, y.Name);
        }
    }
}
