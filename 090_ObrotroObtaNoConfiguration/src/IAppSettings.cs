namespace Obrotro.ObtaNo.Configuration
{
    /// <summary>
    /// The server's settings: the registry values of the installation and the database's
    /// configuration rows, looked up by name.
    /// </summary>
    public interface IAppSettings
    {
        string ConnectionString { get; }
        string CommonFilesInstallPath { get; }
        string DataPath { get; }
        string LoaderPath { get; }
        string LogPath { get; }
        string TempPath { get; }
        string AgentLocation { get; }
        string AppLocation { get; }
        string RootLocation { get; }
        string RsProxyLocation { get; }

        /// <summary>
        /// The named setting, or null when it was never loaded.
        /// </summary>
        string this[string settingName] { get; }
    }
}
