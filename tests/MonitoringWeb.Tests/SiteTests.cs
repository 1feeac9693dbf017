using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using Obrotro.ObtaNo.Web;
using Obrotro.ObtaNo.Web.Security;
using Xunit;

namespace MonitoringWeb.Tests
{
    public class SiteTests
    {
        static string Site()
        {
            string site = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(site, "079_ObrotroObtaNoWeb")))
                site = Path.GetDirectoryName(site.TrimEnd('/'));
            return Path.Combine(site, "079_ObrotroObtaNoWeb");
        }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// An edgeSettings section of the site's web.config, built by the handler that its configSections name.
        /// </summary>
        static object ReadSection(string name)
        {
            XmlDocument config = new XmlDocument();
            config.Load(Path.Combine(Site(), "web.config"));
            string type = config.SelectSingleNode("configuration/configSections/sectionGroup[@name='edgeSettings']/section[@name='" + name + "']/@type").Value;
            IConfigurationSectionHandler handler = (IConfigurationSectionHandler)Activator.CreateInstance(Type.GetType(type, true));
            return handler.Create(null, null, config.SelectSingleNode("configuration/edgeSettings/" + name));
        }

        [Fact]
        public void WebConfigSections_LoadTheirTypesAndPagesAsTheSiteReadsThem()
        {
            // The monitor loads its handlers' "Class,Assembly" names itself when built.
            Assert.True(((QSMonitor)ReadSection("queryStringMonitor")).Enabled);

            // Served at /, each ignore entry is the path of a page the site holds, and the login page is let through
            // without a login (else its redirect would loop).
            IDictionary auth = (IDictionary)ReadSection("authentication");
            IList ignore = (IList)auth["ignore"];
            foreach (string path in ignore)
                Assert.True(File.Exists(Site() + path), path);
            Assert.True(ignore.Contains("/" + auth["loginPage"]));

            // The provider types are kept before the providers are read from the database, which is not here.
            try { AuthManager.Initialize(auth); } catch (SystemException) { }
            foreach (string providerType in AuthManager.ProviderTypes.Keys)
                Assert.NotNull(AuthManager.ProviderFactory.CreateAuthProvider(providerType));
        }

        /// <summary>
        /// Starts the site as its README does (lighttpd with 079's lighttpd.conf, fastcgi-mono-server4 behind it)
        /// on a free port of 127.0.0.1, with the server's registry key and no database, and fetches its start page.
        /// </summary>
        [Fact]
        public void StartPageReportsTheFirstDatabaseCallsErrorWhole()
        {
            string site = Site();
            int port = FreePort();
            string registry = Path.Combine(Path.GetTempPath(), "obtano-registry-" + port);
            string key = Path.Combine(registry, "LocalMachine/software/obrotro/system monitoring/server/obtano/4.0");
            Directory.CreateDirectory(Path.Combine(key, "config"));
            File.WriteAllText(Path.Combine(key, "config/values.xml"), "<values></values>");
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"ZTECH_CONNECTION\" type=\"string\">Data Source=127.0.0.1," + FreePort() + ";User ID=sa;Password=x</value></values>");

            ProcessStartInfo psi = new ProcessStartInfo("lighttpd", "-D -f lighttpd.conf");
            psi.WorkingDirectory = site;
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            psi.EnvironmentVariables["PORT"] = port.ToString();
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            Process server = Process.Start(psi);
            server.ErrorDataReceived += delegate { };
            server.BeginErrorReadLine();
            try
            {
                string body = null;
                int status = 0;
                for (int i = 0; i < 60 && body == null && !server.HasExited; i++)
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/default.aspx");
                    request.Timeout = 15000;
                    HttpWebResponse response = null;
                    try { response = (HttpWebResponse)request.GetResponse(); }
                    catch (WebException e) { response = e.Response as HttpWebResponse; }
                    if (response == null) { Thread.Sleep(250); continue; }
                    using (response)
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        status = (int)response.StatusCode;
                        body = reader.ReadToEnd();
                    }
                }

                // Global.asax keeps the settings' first database call's error whole as InitError,
                // and web.config's module stops the request with it.
                Assert.Equal(500, status);
                Assert.Contains("System.Data.SqlClient.SqlException", body);
                Assert.Contains("ASP.global_asax.Application_Start", body);
                Assert.Contains("Obrotro.ObtaNo.Web.Security.CoreAuthModule.Init", body);
            }
            finally
            {
                // SIGTERM lets lighttpd stop the Mono backend it started.
                if (!server.HasExited)
                    Process.Start("kill", "-TERM " + server.Id).WaitForExit();
                server.WaitForExit(10000);
                Directory.Delete(registry, true);
            }
        }
    }
}
