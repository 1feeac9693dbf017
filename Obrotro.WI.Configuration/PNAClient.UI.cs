/*
 * Declares the contract for client user interface settings. IUserInterface gathers the config
 * source, logon mode, shortcut display, refresh and reconnect objects, each get-only, plus four
 * read-only flags. Shortcut display splits into desktop, start menu and system tray objects whose
 * values are user-settable wrappers, so each one carries Modifiable and ForceDefault next to its
 * value. Reconnect uses the same wrapper pattern around ReconnectOption.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.AccountSelfService;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.Configuration.PNAClient.UI
{
    public interface IDesktop
    {
        Obrotro.WI.Configuration.PNAClient.IUserSettableBoolean Enabled { get; }
        Obrotro.WI.Configuration.PNAClient.IUserSettableString FolderName { get; }
        Obrotro.WI.Configuration.PNAClient.IRedirectableURL FolderIconLocation { get; }
    }

    public interface IDesktopIntegration
    {
        DesktopIntegrationOptions StartMenu { get; set; }
        DesktopIntegrationOptions Desktop { get; set; }
    }

    public interface IReconnect
    {
        IUserSettableReconnectOption FromLogon { get; }
        IUserSettableReconnectOption FromButton { get; }
    }

    public interface IShortcutDisplay
    {
        IDesktop DesktopConfig { get; }
        IStartMenu MenuConfig { get; }
        ISystemTray SysTrayConfig { get; }
    }

    public interface IShortcutRemoval
    {
        bool OnLogoff { get; set; }
        bool OnExit { get; set; }
        bool DeleteUserShortcuts { get; set; }
        int FolderDepth { get; set; }
    }

    public interface IStartMenu
    {
        Obrotro.WI.Configuration.PNAClient.IUserSettableBoolean Enabled { get; }
        Obrotro.WI.Configuration.PNAClient.IUserSettableString FolderName { get; }
        bool InProgramsMenu { get; set; }
    }

    public interface ISystemTray
    {
        Obrotro.WI.Configuration.PNAClient.IUserSettableBoolean Enabled { get; }
    }

    public interface IUserInterface
    {
        IRedirectableURL ConfigSource { get; }
        ILogon LogonMode { get; }
        IShortcutDisplay ShortcutDisplay { get; }
        IRefreshPolicy RefreshAppsPolicy { get; }
        IReconnect Reconnect { get; }
        bool ServerSettings { get; }
        bool ShortcutDisplaySettings { get; }
        bool RefreshSettings { get; }
        bool ReconnectSettings { get; }
    }

    /// <summary>
    /// ReconnectOption comes from Obrotro.WI.Configuration.UI and is shared with
    /// IWorkspaceControlConfiguration, so both accept the same aliases.
    /// </summary>
    public interface IUserSettableReconnectOption : IUserSettable
    {
        Obrotro.WI.Configuration.UI.ReconnectOption Value { get; set; }
    }

    public enum DesktopIntegrationOptions
    {
        Add,
        Ignore,
        Replace,
        OnDemand,
        Published,
        Personal,
        Both,
        ApplicationStartMenu,
        AdminStartMenu,
        /// <summary>
        /// These names share values with Add (0), Ignore (1) and Replace (2). The members above
        /// them are all distinct and run from 0 to 8.
        /// </summary>
        AddShortcut = Add,
        DoNothing = Ignore,
        ReplaceShortcut = Replace
    }
}
