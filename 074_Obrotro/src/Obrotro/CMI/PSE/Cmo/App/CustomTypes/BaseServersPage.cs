/*
 * Provides the shared behaviour of an application's server-list property page: a subclass supplies
 * the list view, count label, row factory, add-button focus and UI controller, and this class
 * keeps the list rows and AppDataModel.ServerBindings in step. Add, remove and import each build a
 * new read-only collection of bindings, assign it to the model and mark the page dirty, while
 * editing changes the selected bindings in place. Initialize must run after the subclass has
 * created its controls and before the page is activated, because PopulateServerListView refreshes
 * the UI controller that Initialize creates. On sync, PostSyncValidate asks for confirmation when
 * no servers remain, and re-verifies the application's users only when the bindings have changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.Dialog;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages;
using Obrotro.CMI.PSE.Cmo.AppFolder.Task;
using Obrotro.CMI.PSE.Cmo.App.Task;
using Obrotro.CMI.PSE.CommonUI.Controls;
using Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
using Obrotro.MfcomClient;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    public class BaseServersPage : ValidatingPageBase
    {
        /// <summary>
        /// Null until Initialize runs; PopulateServerListView and the selection handler both call
        /// Refresh on it.
        /// </summary>
        private UIController uiController;

        /// <summary>
        /// Sub-item indexes into each row; column 0 holds the server name, whose text FindBinding
        /// matches against binding names.
        /// </summary>
        protected const int ServerNameColumn = 0;
        protected const int ServerDNColumn = 1;
        protected const int CommandLineColumn = 2;

        /// <summary>
        /// Import task that reads server bindings from an XML file with the export task's
        /// serializer, keeps only the bindings PrepServerBinding accepts, and on Apply writes them
        /// into the model and marks the owning page dirty.
        /// </summary>
        private class ImportServers : XmlImportTask
        {
            private AppDataModel model;
            private ValidatingPageBase page;

            public ImportServers(AppDataModel model, ValidatingPageBase page)
                : base(PSESubsystem.ApplicationsCmoDisplayName, "", "", "")
            {
                this.model = model;
                this.page = page;
            }

            /// <summary>
            /// Nothing is created here; ImportFromFile prepares the shared serializer before it
            /// launches the task.
            /// </summary>
            protected override void CreateSerializers(ICmo cmo){}

            protected override System.Collections.Generic.IEnumerable<System.Xml.Serialization.XmlSerializer> GetSerializers(ICmo cmo)
            {
                return new System.Xml.Serialization.XmlSerializer [] {ExportAppServerSettingsTask.Instance.Serializer};
            }

            /// <summary>
            /// Returns null when the data is not a Collection&lt;AppServerBinding&gt;, leaving
            /// errorHandler null. Otherwise each binding is prepared against the farm with one
            /// shared ComMgr; for example, three bindings with one failing yield a two-item result
            /// and a handler holding the one rejected server name.
            /// </summary>
            protected override System.Collections.IList Validate(ICmo cmo, object data, out ValidationErrorUIHandler errorHandler)
            {
                errorHandler = null;
                Collection<AppServerBinding> serverBindings = data as Collection<AppServerBinding>;
                if (serverBindings == null)
                    return null;

                List<string> rejected = new List<string>(serverBindings.Count);
                List<AppServerBinding> validated = new List<AppServerBinding>(serverBindings.Count);

                using (ComMgr comMgr = new ComMgr())
                {
                    foreach (AppServerBinding serverBinding in serverBindings)
                    {
                        if (XmlImportAppsTask.PrepServerBinding(model.Farm, true, model, serverBinding, comMgr))
                        {
                            validated.Add(serverBinding);
                        }
                        else
                        {
                            rejected.Add(serverBinding.ServerName);
                        }
                    }
                }

                // The handler captures the rejected names; calling it passes them to
                // WarnIfNotEmpty with the not-imported warning text.
                errorHandler = delegate()
                {
                    return XmlImportAppsTask.WarnIfNotEmpty(model.Farm.Extension, new ReadOnlyCollection<string>(rejected), "$WarningServersNotImported");
                };

                return new ReadOnlyCollection<AppServerBinding>(validated);
            }

            protected override void Apply(ICmo cmo, System.Collections.IList items)
            {
                // The cast uses as, so a list of any other type sets ServerBindings to null.
                this.model.ServerBindings = items as ReadOnlyCollection<AppServerBinding>;
                this.page.IsDirty = true;
            }

            protected override string ImportableTypeFilter(ICmo cmo)
            {
                return ExportAppServerSettingsTask.Instance.FileDialogFilter;
            }

        }

        public BaseServersPage(string id) : base(id) { }

        public BaseServersPage() { }

        /// <summary>
        /// Each virtual member from here to FocusAddButton throws NotImplementedException, so a
        /// subclass must override all of them before Initialize or activation runs.
        /// </summary>
        protected virtual UIController CreateUIController()
        {
            throw new NotImplementedException("You must implement this in your subclass");
        }
        
        protected virtual ListView ServerListView
        {
            get { throw new NotImplementedException("You must implement this in your subclass"); }
        }
        protected virtual TLabel CountLbl
        {
            get { throw new NotImplementedException("You must implement this in your subclass"); }
        }

        protected virtual ListViewItem CreateListViewItem(string serverName, string relativeLocation, string appLocation)
        {
            throw new NotImplementedException("You must implement this in your subclass");
        }
        
        protected virtual void FocusAddButton()
        {
            throw new NotImplementedException("You must implement this in your subclass");
        }

        /// <summary>
        /// Rebuilds the rows from the model every time the page is shown, before the base
        /// activation runs.
        /// </summary>
        public override void PageActivate(EditorNavigation navigation)
        {
            PopulateServerListView();
            base.PageActivate(navigation);
        }

        /// <summary>
        /// Fails when no servers are bound and the user does not confirm, or when some users are
        /// invalid and the user declines to go on; otherwise defers to the base check.
        /// </summary>
        protected override bool PostSyncValidate()
        {
            if(this.AppDataModel.ServerBindings.Count == 0 &&
                !ServiceManager.Services.Message.ShowConfirm(this, PSESubsystem.ApplicationsCmoDisplayName, "$WarningNoServersText", "$WarningNoServersTitle", CtxButton.Ok))
            {
                return false;
            }

            // When the bindings are unchanged, user verification is skipped entirely.
            if(this.AppDataModel.ServerBindingsDirtyState == DirtyableState.NotDirty)
                return base.PostSyncValidate();

            // Verification works on a copy of the user list, and the copy replaces Users only when
            // verification passes or the user accepts the question.
            CollectionOfIIdentity removedUsersCol = new CollectionOfIIdentity(AppDataModel.Users);
            try
            {
                if (!this.AppDataModel.VerifyUsers(null, removedUsersCol))
                {
                    if (!this.AppDataModel.ShowUserVerifyQuestion(this, ServiceManager.Services.ResString.Get(
                        PSESubsystem.ApplicationsCmoDisplayName, "$Error_SomeUsersInvalid_Server_QuestionText", this.AppDataModel.AppName)))
                    {
                        return false;
                    }
                }

                this.AppDataModel.Users = removedUsersCol;
            }
            catch (COMException e)
            {
                ServiceManager.Services.Exception.DumpException(e);
                ServiceManager.Services.Message.ShowWarning(this, PSESubsystem.ApplicationsCmoDisplayName, "$WarningCouldntVerifyUsersText", "$WarningCouldntVerifyUsersTitle");
            }

            return base.PostSyncValidate();
        }

        public override string DynamicParentId
        {
            get
            {
                // No app type or one app type places this page under the basic category; two or
                // more place it under the server access category.
                if (AppDataModel.AppTypes.Count < 2)
                    return BasicCategoryPage.Id;
                
                return BasicServerAccessCategoryPage.Id;
            }
        }

        /// <summary>
        /// Attaches column sorting, builds the controller from the subclass and hooks selection
        /// changes; it reads ServerListView, so the subclass's controls must already exist.
        /// </summary>
        protected void Initialize()
        {
            ListViewColumnSorter.Attach(ServerListView);
            
            uiController = CreateUIController();
            uiController.InitializeController();
            this.ServerListView.SelectedIndexChanged += new EventHandler(this.ServerListView_SelectedIndexChanged);
        }

        /// <summary>
        /// Does nothing unless the dialog returns OK; then each selected server gets a new binding
        /// appended to a copy of the current list and a matching row.
        /// </summary>
        protected void AddServers()
        {
            ServerMultiSelectDialog serverDialog = new ServerMultiSelectDialog();
            InitServerSelector(serverDialog, this.AppDataModel);
            if (serverDialog.ShowDialog(this) == DialogResult.OK)
            {
                List<AppServerBinding> selectedServers = new List<AppServerBinding>(this.AppDataModel.ServerBindings);
                using (ListViewUpdateHelper helper = ListViewUpdateHelper.CreateInstance(ServerListView))
                {
                    foreach (ServerCmo serverCmo in serverDialog.SelectedServers)
                    {
                        // New bindings get false as their last argument, and their rows show the
                        // localized default text in the command-line position.
                        selectedServers.Add(new AppServerBinding(this.AppDataModel.Farm, this.AppDataModel.AppUid, serverCmo.UID, false));
                        this.ServerListView.Items.Add(CreateListViewItem(serverCmo.Name, 
                                                                         serverCmo.ParentFolder.LocalizedFolderDN,
                                                                         ServiceManager.Services.ResString.GetGlobal("$Default")));
                    }
                }
                this.AppDataModel.ServerBindings = new ReadOnlyCollection<AppServerBinding>(selectedServers);

                this.UpdateCountLbl();
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// Configures the server browser: edition filters from the app's types and requirements,
        /// the farm's root server folder as the only root, a filter on servers, and the
        /// already-bound servers to skip.
        /// </summary>
        static private void InitServerSelector(ServerMultiSelectDialog form, AppDataModel model)
        {
            // Content applications limit the browser to EnterpriseOnly; any other type set allows
            // EnterpriseOrIsa.
            EnterpriseFilterType entFilter = model.AppTypes.Contains(Obrotro.CpsSdk.Common.AppProtocolTypes.Content) ? EnterpriseFilterType.EnterpriseOnly : EnterpriseFilterType.EnterpriseOrIsa;
            FilterSelectMode filterMode = model.AppRequiresEnterpriseEdition ? FilterSelectMode.RequiresEnterprise : FilterSelectMode.RequiresPlatinum;
            form.Selector.Initialize(model.Framework, entFilter, filterMode);

            CollectionOfCmoTreeNode rootNodes = new CollectionOfCmoTreeNode();
            rootNodes.Add(model.Farm.RootServerFolder.Node);
            form.Selector.RootNodes = rootNodes;

            // No need to unregister this filter because the form is about to go away
            form.Selector.AddFilter(delegate(Obrotro.CMI.CmiInterface.CmoTreeNode target)
            {
                ServerCmo serverCmo = target.Cmo as ServerCmo;

                // Non-server nodes always return false; a server node returns true only when the
                // model cannot publish on it.
                return serverCmo == null ? false : !model.CanPublishOn(serverCmo);
            });

            // Servers that are already bound are skipped in the dialog; bindings whose ServerCmo
            // is null are ignored here.
            foreach (AppServerBinding binding in model.ServerBindings)
            {
                ServerCmo serverCmo = binding.ServerCmo;
                if (serverCmo != null)
                    form.ServersToSkip.Add(serverCmo);
            }
        }

        /// <summary>
        /// Removes each selected row and its binding, matched by server name, from a copy of the
        /// bindings, then stores the copy as a new read-only collection.
        /// </summary>
        protected void RemoveSelectedServers()
        {
            List<AppServerBinding> newList = new List<AppServerBinding>(this.AppDataModel.ServerBindings);
            using (ListViewUpdateHelper helper = ListViewUpdateHelper.CreateInstance(ServerListView))
            {
                foreach (ListViewItem item in this.ServerListView.SelectedItems)
                {
                    AppServerBinding binding = FindBinding(item);
                    newList.Remove(binding);
                    ServerListView.Items.Remove(item);
                }
            }
            this.AppDataModel.ServerBindings = new ReadOnlyCollection<AppServerBinding>(newList);
            
            this.UpdateCountLbl();
            this.IsDirty = true;
        }

        /// <summary>
        /// Does nothing when no row is selected; on OK every selected binding receives the dialog's
        /// command line and working directory.
        /// </summary>
        protected void EditSelectedServers()
        {
            ListView.SelectedListViewItemCollection itemList = this.ServerListView.SelectedItems;
            if (itemList.Count == 0)
                return;

            string commandLine = "", workDir = "";

            // If they single select, then display the current shared CmdLine
            if (itemList.Count == 1)
            {
                AppServerBinding binding = FindBinding(itemList[0]);
                commandLine = binding.CommandLine;
                workDir = binding.WorkingDirectory;
            }

            // The dialog receives the first selected row's server name even when several rows are
            // selected.
            EditServerLocationForm form = new EditServerLocationForm(this.AppDataModel.Farm, itemList[0].SubItems[ServerNameColumn].Text);
            form.CommandLine = commandLine;
            form.WorkingDirectory = workDir;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                ServerListView.BeginUpdate();
                // An empty command line is stored empty on the bindings but shown in the row as
                // the localized default text.
                string newCommandLine = string.IsNullOrEmpty(form.CommandLine) ? ServiceManager.Services.ResString.GetGlobal("$Default") : form.CommandLine;
                foreach (ListViewItem item in itemList)
                {
                    AppServerBinding binding = FindBinding(item);
                    binding.CommandLine = form.CommandLine;
                    binding.WorkingDirectory = form.WorkingDirectory;

                    item.SubItems[CommandLineColumn].Text = newCommandLine;
                }
                this.IsDirty = true;
                ServerListView.EndUpdate();
            }
        }

        /// <summary>
        /// Linear search by server name against the row's text; returns the first match, or null
        /// when no binding has that name.
        /// </summary>
        protected AppServerBinding FindBinding(ListViewItem lvi)
        {
            foreach (AppServerBinding binding in this.AppDataModel.ServerBindings)
            {
                if (binding.ServerName == lvi.Text)
                {
                    return binding;
                }
            }
            return null;
        }

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if DataModel is not an AppDataModel.
        /// </summary>
        protected AppDataModel AppDataModel { get { return (AppDataModel)DataModel; } }

        /// <summary>
        /// True when the app is isolated and any farm server reports a ServerInfo version of at
        /// least 5.0, or when it is ADF and any server's OS version is at least 6.0; for example,
        /// an isolated app on a farm whose servers report only 4.5 yields false unless the ADF
        /// check matches.
        /// </summary>
        protected bool ShowIncompatibleServersWarning
        {
            get
            {
                if (AppDataModel.IsIsolated)
                {
                    Version requireEnterpriseOrPlatinum = new Version(5, 0);
                    foreach (Obrotro.CpsSdk.Server server in AppDataModel.Farm.ServerInventory)
                    {
                        if (requireEnterpriseOrPlatinum <= new Version(server.ServerInfo.Version))
                            return true;
                    }
                }

                if (AppDataModel.IsAdf)
                {
                    Version requireXaos = new Version(6, 0);
                    foreach (Obrotro.CpsSdk.Server server in AppDataModel.Farm.ServerInventory)
                    {
                        if (requireXaos <= new Version(server.OperatingSystem.VersionMajor, server.OperatingSystem.VersionMinor))
                            return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Clears and rebuilds every row from the model, then updates the count label and refreshes
        /// the controller.
        /// </summary>
        private void PopulateServerListView()
        {
            using (ListViewUpdateHelper helper = ListViewUpdateHelper.CreateInstance(ServerListView))
            {
                this.ServerListView.Items.Clear();

                foreach (AppServerBinding binding in this.AppDataModel.ServerBindings)
                {
                    ServerCmo serverCmo = binding.ServerCmo;
                    // Bindings without a resolvable server are left out, so the row count can be
                    // lower than ServerBindings.Count.
                    if (serverCmo == null)
                    {
                        continue;
                    }

                    string serverName = serverCmo.Name;
                    string relativeLocation = serverCmo.ParentFolder.LocalizedFolderDN;
                    string commandLine = string.IsNullOrEmpty(binding.CommandLine) ? ServiceManager.Services.ResString.GetGlobal("$Default") : binding.CommandLine;

                    this.ServerListView.Items.Add(CreateListViewItem(serverName, relativeLocation, commandLine));
                }
            }

            // Moves focus to the add button when the list that had focus is now empty.
            if (this.ServerListView.Items.Count == 0 && this.ServerListView.Focused)
                FocusAddButton();

            UpdateCountLbl();
            uiController.Refresh();
        }
        
        /// <summary>
        /// Picks the count text from the row and selection counts: 1 row with 1 selected gives the
        /// single-selected text, 1 row with none gives the single text, 3 rows with 2 selected
        /// gives "$ItemCountSelected" formatted with 3 and 2, and 0 rows gives "$ItemCount" with 0.
        /// </summary>
        private void UpdateCountLbl()
        {
            int selectedCount = ServerListView.SelectedItems.Count;
            int itemCount = ServerListView.Items.Count;

            if (itemCount == 1)
            {
                if (selectedCount == 1)
                    CountLbl.UText = ServiceManager.Services.ResString.GetGlobal("$ItemCountSingleSelected");
                else
                    CountLbl.UText = ServiceManager.Services.ResString.GetGlobal("$ItemCountSingle");
            }
            else
            {
                if (selectedCount == 0)
                    CountLbl.UText = ServiceManager.Services.ResString.GetGlobal("$ItemCount", itemCount);
                else
                    CountLbl.UText = ServiceManager.Services.ResString.GetGlobal("$ItemCountSelected", itemCount, selectedCount);
            }
        }
        
        /// <summary>
        /// Keeps the controller state and the count label in step with the selection.
        /// </summary>
        private void ServerListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            uiController.Refresh();
            this.UpdateCountLbl();
        }

        protected void ImportFromFile()
        {
            AppDataModel model = (AppDataModel)DataModel;
            // GetSerializers reads the shared Instance.Serializer, so it is created before the
            // task is launched.
            ExportAppServerSettingsTask.Instance.CreateSerializer();
            ImportServers task = new ImportServers(model, this);
            task.LaunchFileDialog(model.Farm);
            // The rows are rebuilt whether or not the import changed the bindings.
            PopulateServerListView();
        }

        /// <summary>
        /// The add button is the first control to receive focus on this page.
        /// </summary>
        protected override void FocusFirst()
        {
            this.FocusAddButton();
        }
    }
}
