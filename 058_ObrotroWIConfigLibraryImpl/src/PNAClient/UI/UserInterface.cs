/*
 * Bundles five client interface settings objects passed to the constructor and exposes them
 * read-only. Four summary properties each OR together the Modifiable flags of one group of
 * settings, so each reports whether at least one setting in that group can be modified. Nothing is
 * cached, so every read reflects the current flags. A second small class keeps one ReconnectOption
 * value on top of UserSettable.
 */
namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.UI
{
	using Obrotro.WI.Configuration.PNAClient;
	using Obrotro.WI.Configuration.PNAClient.Authentication;
	using Obrotro.WI.Configuration.PNAClient.UI;

	public class UserInterface : IUserInterface 
	{
		private IRedirectableURL configSource;
		private ILogon logonMode;
		private IShortcutDisplay shortcutDisplay;
		private IRefreshPolicy refreshAppsPolicy;
		private IReconnect reconnectApps;

		/// <summary>
		/// No argument is checked for null. Every summary property dereferences these objects, so a
		/// null part makes the matching property throw NullReferenceException when it is read.
		/// </summary>
		public UserInterface
		(
			IRedirectableURL source, 
			ILogon logon,
			IShortcutDisplay shortcuts,
			IRefreshPolicy refresh,
			IReconnect reconnect
		)
		{
			this.configSource = source;
			this.logonMode = logon;
			this.shortcutDisplay = shortcuts;
			this.refreshAppsPolicy = refresh;
			this.reconnectApps = reconnect;
		}

		public IRedirectableURL ConfigSource { get { return this.configSource; } }
		public ILogon LogonMode { get { return this.logonMode; } }
		public IShortcutDisplay ShortcutDisplay { get { return this.shortcutDisplay; } }
		public IRefreshPolicy RefreshAppsPolicy { get { return this.refreshAppsPolicy; } }
		public IReconnect Reconnect { get { return this.reconnectApps; } }


		/// <summary>
		/// True when either the config source or the logon mode is modifiable. For example, flags
		/// false and true give true.
		/// </summary>
		public bool ServerSettings
		{
			get
			{
				bool urlMod = ConfigSource.Modifiable;
				bool modeMod = LogonMode.Modifiable;

				return (urlMod || modeMod);
			}
		}

		/// <summary>
		/// Covers five flags: the enabled and folder-name flags for both the start menu and the
		/// desktop, plus the tray's enabled flag. Any one of them being true makes the result true.
		/// </summary>
		public bool ShortcutDisplaySettings
		{
			get
			{
				Obrotro.WI.Configuration.PNAClient.UI.IStartMenu startMenu = ShortcutDisplay.MenuConfig;
				Obrotro.WI.Configuration.PNAClient.UI.IDesktop desktop = ShortcutDisplay.DesktopConfig;

				bool menuMod = startMenu.Enabled.Modifiable || startMenu.FolderName.Modifiable;
				bool deskMod = desktop.Enabled.Modifiable || desktop.FolderName.Modifiable;
				bool sysMod = ShortcutDisplay.SysTrayConfig.Enabled.Modifiable;

				return (menuMod || deskMod || sysMod);
			}
		}

		public bool RefreshSettings
		{
			get
			{
				bool enumMod = RefreshAppsPolicy.OnApplicationEnumeration.Modifiable;
				bool launchMod = RefreshAppsPolicy.OnApplicationLaunch.Modifiable;
	            bool pollMod = RefreshAppsPolicy.Poll.Modifiable;

				return (enumMod || launchMod || pollMod);
			}
		}

		public bool ReconnectSettings
		{
			get
			{
				bool btnMod = Reconnect.FromButton.Modifiable;
				bool logonMod = Reconnect.FromLogon.Modifiable;
				
				return (btnMod || logonMod);
			}
		}
	}


	public class UserSettableReconnectOption : UserSettable, IUserSettableReconnectOption
	{
		public UserSettableReconnectOption()
		{
		}

		/// <summary>
		/// Plain backing field with no validation; the setter stores whatever value it is given.
		/// </summary>
		private Obrotro.WI.Configuration.UI.ReconnectOption val;
		public Obrotro.WI.Configuration.UI.ReconnectOption Value { get { return val; } set { val = value; } }
	}
} // end namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.UI
