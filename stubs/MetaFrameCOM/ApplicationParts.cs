// Stands in for further members of the farm's COM automation library (MetaFrameCOM) that the farm
// extension calls on applications: saving with options, binding and unbinding servers in one call, the
// connection type, the icon, the alternate packages of a streamed application, and the connection file
// of a published application. Like the rest of this stand-in they read and change the application's
// record in this process's farm store.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace MetaFrameCOM
{
    public partial class MetaFrameApplicationClass
    {
        /// <summary>Saves the application; the library's save options change nothing here.</summary>
        public void SaveData2(int flags)
        {
            SaveData2();
        }

        public MFAccountConnectionType ConnectionType { get { return Get<MFAccountConnectionType>(); } set { Set(value); } }

        public IMetaFrameIcon IconObject { get { return Get<IMetaFrameIcon>(); } set { Set(value); } }

        /// <summary>
        /// Binds the application to each server given: a server UID, or for a published
        /// application "UID|command line|working directory", with the UID written as four, four
        /// and eight hexadecimal digits ("0001-0002-00000003").
        /// </summary>
        public void AddServersByVariant(ref object servers)
        {
            var ids = List<long>("ServerIds");
            foreach (object server in (IEnumerable)servers)
            {
                string[] parts = (server as string ?? string.Empty).Split('|');
                long serverId = (server is string) ? ParseUid(parts[0]) : Convert.ToInt64(server, CultureInfo.InvariantCulture);
                Find<MetaFrameServerClass>(s => s.Id == serverId, "Server " + serverId);
                lock (Data)
                {
                    if (!ids.Contains(serverId))
                        ids.Add(serverId);
                    if (parts.Length == 3)
                    {
                        Data["CommandLine:" + serverId] = parts[1];
                        Data["WorkDir:" + serverId] = parts[2];
                    }
                }
            }
            Save();
        }

        /// <summary>Unbinds the application from each server UID given.</summary>
        public void RemoveServersByVariant(ref object servers)
        {
            var ids = List<long>("ServerIds");
            lock (Data)
            foreach (object server in (IEnumerable)servers)
            {
                long serverId = Convert.ToInt64(server, CultureInfo.InvariantCulture);
                ids.Remove(serverId);
                Data.Remove("CommandLine:" + serverId);
                Data.Remove("WorkDir:" + serverId);
            }
            Save();
        }

        private static long ParseUid(string text)
        {
            string[] words = text.Split('-');
            if (words.Length != 3)
                throw new System.Runtime.InteropServices.COMException("Not a server UID: " + text, FarmStore.E_FAIL);
            return (long)((ulong.Parse(words[0], NumberStyles.HexNumber) << 48) | (ulong.Parse(words[1], NumberStyles.HexNumber) << 32) | ulong.Parse(words[2], NumberStyles.HexNumber));
        }
    }

    public partial class MetaFrameContentClass
    {
        public IMetaFrameIcon IconObject { get { return Get<IMetaFrameIcon>(); } set { Set(value); } }
    }

    public partial class MetaFrameStreamedAppClass
    {
        /// <summary>Null clears the alternate packages.</summary>
        public IMetaFrameAppPackages AlternatePackages
        {
            get { return MFList<IMetaFrameAppPackage>.Of<MetaFrameAppPackagesClass>(List<IMetaFrameAppPackage>("AlternatePackages")); }
            set
            {
                var packages = List<IMetaFrameAppPackage>("AlternatePackages");
                packages.Clear();
                if (value != null)
                    packages.AddRange(value.Cast<IMetaFrameAppPackage>());
            }
        }
    }

    public partial class MetaFrameAppPackagesClass
    {
        public void AddAppPackage(object package)
        {
            Add(package);
        }
    }

    public partial class MetaFrameWinAppClass
    {
        /// <summary>
        /// Writes a connection file that opens this published application: its browser name, the
        /// window size (an absolute size, or a scale in percent of the screen), the colour depth,
        /// encryption and sound, and, when asked, the XML service to find the application through.
        /// </summary>
        public void ExportICAFile(string fileName, int windowHeight, int windowWidth, int windowScale, int colorDepth,
            MFWinEncryptionLevel encryption, MFWinSoundType sound, int absoluteSize, int seamless, int useXmlService,
            string xmlServerName, int xmlServerPort)
        {
            string browserName = (string)(Data.ContainsKey("BrowserName") ? Data["BrowserName"] : null) ?? string.Empty;
            StringBuilder ica = new StringBuilder();
            ica.AppendLine("[WFClient]");
            ica.AppendLine("Version=2");
            if (useXmlService != 0)
            {
                ica.AppendLine("HttpBrowserAddress=" + xmlServerName + ":" + xmlServerPort.ToString(CultureInfo.InvariantCulture));
                ica.AppendLine("TcpBrowserAddress=" + xmlServerName);
            }
            ica.AppendLine();
            ica.AppendLine("[ApplicationServers]");
            ica.AppendLine(browserName + "=");
            ica.AppendLine();
            ica.AppendLine("[" + browserName + "]");
            ica.AppendLine("InitialProgram=#" + browserName);
            if (absoluteSize != 0)
            {
                ica.AppendLine("DesiredHRES=" + windowWidth.ToString(CultureInfo.InvariantCulture));
                ica.AppendLine("DesiredVRES=" + windowHeight.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                ica.AppendLine("ScreenPercent=" + windowScale.ToString(CultureInfo.InvariantCulture));
            }
            ica.AppendLine("DesiredColor=" + colorDepth.ToString(CultureInfo.InvariantCulture));
            ica.AppendLine("Encryption=" + encryption);
            ica.AppendLine("ClientAudio=" + (sound == MFWinSoundType.MFWinSoundType_Disabled ? "Off" : "On"));
            ica.AppendLine("TWIMode=" + (seamless != 0 ? "On" : "Off"));
            File.WriteAllText(fileName, ica.ToString());
        }
    }
}
