/*
 * Starts an ICA client session to a given server. LaunchIcaClient writes a temporary .ica file
 * describing the connection: address, display, encryption and port. LaunchLocalIcaClient then
 * derives the client executable from the locally recorded command line and starts it through
 * LaunchExternalProcess with the quoted file path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using EncryptionLevel = Obrotro.CMI.PSE.Cmo.App.CustomTypes.EncryptionLevel;
using System.Globalization;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Utils
{
    public static class IcaClientLauncher
    {
        /// <summary>
        /// Shadow sessions turn off four client channel settings and skip display size and colour.
        /// initialProgramLine is written as given, so it must already be a complete line of the
        /// file. The file is written even when no client is found, and the launch result is
        /// discarded.
        /// </summary>
        public static void LaunchIcaClient(Server cpsServer, bool isShadow, string initialProgramLine, int width, int height, ColorDepths colordepth, EncryptionLevel encryption)
        {
            if (cpsServer == null)
            {
                throw new System.ArgumentNullException("cpsServer");
            }

            // Use the resolved IP if there is exactly one, falling back on name
            string serverIpOrName = cpsServer.Name;
            try
            {
                // Zero or several addresses keep the name; e.g. a server with two resolved
                // addresses is still reached by name.
                if (cpsServer.IPAddresses.Count == 1)
                {
                    serverIpOrName = cpsServer.IPAddresses[0];
                }
            }
            // This catch exists because Direct Farm API with DNS failure throws an 
            // exception on cpsServer.IPAddresses call.  
            // This is VERY slow query and sometimes even times out.
            catch (Exception ex)
            {
                Services.Exception.DumpException(ex);
                Services.Tracer.Main.Error("Exception from CpsSdk.Server.IPAddresses for " + serverIpOrName);
            }

            // Step 1. Write out ica file as ansi

            // Create initial ICA file without UTF8 encoding

            string strFilename = Path.GetTempFileName();
            // GetTempFileName creates an empty .tmp file; it is deleted here and its name is
            // reused with the .ica extension.
            FileInfo Fl = new FileInfo(strFilename);
            Fl.Delete();
            StringBuilder Temp = new StringBuilder(strFilename);
            Temp.Replace(".tmp", ".ica");
            strFilename = Temp.ToString();
            // The header is written as ASCII so the file starts with no byte-order mark; it
            // declares that the rest of the file is UTF-8.
            StreamWriter headerWriter = new StreamWriter(strFilename, false, Encoding.ASCII);
            headerWriter.WriteLine("[Encoding]");
            headerWriter.WriteLine("InputEncoding=UTF8");
            headerWriter.Close();

            // Using temp file (of 0 bytes) as the ica file
            StreamWriter sw = new StreamWriter(strFilename, true, Encoding.UTF8);
            sw.WriteLine("[WFClient]");
            sw.WriteLine("Version=2");
            sw.WriteLine("RemoveICAFile=yes");
            if (isShadow)
            {
                sw.WriteLine("VSLAllowed=Off");
                sw.WriteLine("CDMAllowed=Off");
                sw.WriteLine("CPMAllowed=Off");
                sw.WriteLine("COMAllowed=Off");
            }
            sw.WriteLine("[ApplicationServers]");
            // The server is listed under [ApplicationServers] and then gets its own section, named
            // by the same address or name, holding its connection settings.
            sw.WriteLine(serverIpOrName + "=");
            sw.WriteLine();
            sw.WriteLine("[" + serverIpOrName + "]");
            sw.WriteLine("Address=" + serverIpOrName);
            sw.WriteLine("TransportDriver=TCP/IP");
            sw.WriteLine("WinStationDriver=ICA 3.0");

            if (initialProgramLine != null)
            {
                sw.WriteLine(initialProgramLine);
            }

            if (!isShadow)
            {
                sw.WriteLine("DesiredHRES=" + width);
                sw.WriteLine("DesiredVRES=" + height);
                // Each listed ColorDepths value writes the DesiredColor code shown; any other
                // value writes no DesiredColor line.
                switch (colordepth)
                {
                    case ColorDepths.BitsPerPixel16:
                        sw.WriteLine("DesiredColor=1");
                        break;
                    case ColorDepths.BitsPerPixel256:
                        sw.WriteLine("DesiredColor=2");
                        break;
                    case ColorDepths.BitsPerPixel24:
                        sw.WriteLine("DesiredColor=4");
                        break;
                    case ColorDepths.BitsPerPixel32:
                        sw.WriteLine("DesiredColor=8");
                        break;
                }
            }

            // Likewise each listed encryption level writes one EncryptionLevelSession value, and
            // an unlisted level writes none.
            switch(encryption)
            {
                case EncryptionLevel.Encryption_Logon:
                    sw.WriteLine("EncryptionLevelSession=EncRC5-0");
                    break;
                case EncryptionLevel.Encryption_40Bit:
                    sw.WriteLine("EncryptionLevelSession=EncRC5-40");
                    break;
                case EncryptionLevel.Encryption_56Bit:
                    sw.WriteLine("EncryptionLevelSession=EncRC5-56");
                    break;
                case EncryptionLevel.Encryption_128Bit:
                    sw.WriteLine("EncryptionLevelSession=EncRC5-128");
                    break;
            }
            sw.WriteLine("ICAPortNumber=" + cpsServer.Cps.IcaPortNumber);
            
            sw.Close();

            // Step 3. launch ica client with the appropriate file name argument
            // Surround the file name with quotes.
            LaunchLocalIcaClient("\"" + strFilename + "\"");
        }

        /// <summary>
        /// IcaClientPath must hold a command line with a quoted "%1" placeholder; it is lower-cased
        /// and cut just before that placeholder. E.g. c:\client\run.exe "%1" becomes
        /// c:\client\run.exe plus a trailing space. An empty path returns false without starting
        /// anything.
        /// </summary>
        private static bool LaunchLocalIcaClient(string icaFileName)
        {
            string client = LocalServerInfo.Instance.IcaClientPath;

            // client must be installed
            if (String.IsNullOrEmpty(client))
            {
                return false;
            }
            client = client.ToLower(CultureInfo.CurrentCulture);
            
            // Get rid of the %1 because we are going to tack on a filename
            string filteredClientPath = client.Substring(0, client.IndexOf("\"%1\""));
            return LaunchExternalProcess(filteredClientPath, icaFileName, null);
        }

        /// <summary>
        /// UseShellExecute is off, so fileName must name an executable directly; a null argument
        /// leaves that StartInfo setting at its default. Returns what Process.Start reports, true
        /// when a new process was started, and does not wait for it.
        /// </summary>
        public static bool LaunchExternalProcess(string fileName, string args, string workingDir)
        {
            Process p = new Process();

            p.EnableRaisingEvents = false;
            p.StartInfo.UseShellExecute = false;
            if (fileName != null)
            {
                p.StartInfo.FileName = fileName;
            }
            if (args != null)
            {
                p.StartInfo.Arguments = args;
            }
            if (workingDir != null)
            {
                p.StartInfo.WorkingDirectory = workingDir;
            }

            return p.Start();
        }
    }
}
