/*
 * Supplies icons to the icon browser from files reached through the farm's file system. The
 * constructor wraps the farm in an ImaFileSystem, creates the picker UI, and reloads icons
 * whenever the UI reports a new server or file; the first load runs at once. Each reload disposes
 * the current IconList and asks the file system for icons at the UI's path. On failure it falls
 * back to an empty list with an error message, and in either case it then raises
 * IconSourceIconsChanged. The provider owns both the UI and the current list and disposes them
 * together.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.CompilerServices;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Utils;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IconBrowser
{
    /// <summary>
    /// an IIconProvider that pipes a user interface to display the source
    /// (using an IFileSystemSelectorUI), the path and the icons from the user
    /// interface to the IconBrowser
    /// </summary>
    public class ImaIconProvider : IIconProvider, IDisposable
    {
        /// <summary>
        /// a possibly invisible UI that will be added to the IconBrowser
        /// </summary>
        private ImaIconProviderUI ui;

        /// <summary>
        /// a list of icons from the UI
        /// </summary>
        private IconList iconList;

        /// <summary>
        /// a file system abstraction
        /// </summary>
        private IFileSystem fileSystem;

        /// <summary>
        /// the farm for which we display resources
        /// </summary>
        private FarmCmo farm;

        /// <summary>
        /// servers may be empty but must not be null, because its Count is read below.
        /// </summary>
        public ImaIconProvider(FarmCmo farmCmo, ReadOnlyCollection<string> servers, string file)
        {
            farm = farmCmo;
            fileSystem = new ImaFileSystem(farmCmo);

            iconList = new IconList();
            ui = new ImaIconProviderUI();
            // With no servers given, the farm's COM server name becomes the only entry: an empty
            // list plus a set name yields a one-item list, and if the name is also empty the UI
            // receives the empty list.
            if (servers.Count == 0 && !(string.IsNullOrEmpty(farmCmo.ComServerName)))
            {
                servers = new ReadOnlyCollection<string>(new string[] { farmCmo.ComServerName });
            }
            ui.Initialize(fileSystem, servers, file);
            // Server and file changes share one handler, since either one is answered by rereading
            // icons from ui.Path.
            ui.ServerChanged += new EventHandler(ui_FileChanged);
            ui.FileChanged += new EventHandler(ui_FileChanged);

            // Loads the initial list; no outside handler can be attached yet, so the change event
            // raised here reaches no one.
            ui_FileChanged(null, null);
        }

        private void ui_FileChanged(object sender, EventArgs e)
        {
            try
            {
                // The old list is disposed before it is replaced, so callers should not keep an
                // IconList taken from IconSourceIcons across a change.
                iconList.Dispose();
                iconList = fileSystem.GetIcons(ui.Path);
            }
            catch (Exception exception)
            {
                // On failure the provider keeps a fresh empty list, so IconSourceIcons is not left
                // pointing at the list disposed above.
                iconList = new IconList();
                string message = ServiceManager.Services.ResString.Get(PSESubsystem.PSEInternal, "$FailedReadIconsText", ui.Path);
                string title = ServiceManager.Services.ResString.Get(PSESubsystem.PSEInternal, "$FailedReadIconsTitle");
                // The error is parented to the UI only when it is hosted in a parent control;
                // otherwise the farm's extension is used as the owner.
                if (ui.Parent != null)
                {
                    ServiceManager.Services.Exception.DisplayExceptionError(
                        ui, exception, message, title);
                }
                else
                {
                    ServiceManager.Services.Exception.DisplayExceptionError(farm.Extension, exception, message, title);
                }
            }
            // Raised after success and failure alike, so listeners refresh either way, possibly to
            // an empty list.
            OnIconSourceIconsChanged(EventArgs.Empty);
        }

        #region IIconProvider Members
        public string IconSourceNameToken
        {
            get { return "ImaIconProviderName"; }
        }

        public System.Windows.Forms.UserControl IconSourceUI
        {
            get { return ui; }
        }

        public IconList IconSourceIcons
        {
            get { return iconList; }
        }

        public event EventHandler IconSourceIconsChanged;

        protected void OnIconSourceIconsChanged(EventArgs e)
        {
            if (IconSourceIconsChanged != null)
            {
                IconSourceIconsChanged(this, e);
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Only an explicit Dispose releases the UI and the list; the finalizer passes false, so it
        /// touches no managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ui != null)
                {
                    ui.Dispose();
                }
                if (iconList != null)
                {
                    iconList.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ImaIconProvider()
        {
            Dispose(false);
        }
        #endregion
    }
}
