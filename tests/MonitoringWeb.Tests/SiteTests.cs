using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace MonitoringWeb.Tests
{
    /// <summary>
    /// Starts the site as its README does (lighttpd with 079's lighttpd.conf, fastcgi-mono-server4 behind it)
    /// on a free port of 127.0.0.1 and fetches its start page.
    /// </summary>
    public class SiteTests
    {
        [Fact]
        public void StartPageStopsAtTheApplicationsInitError()
        {
            string site = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(site, "079_ObrotroObtaNoWeb")))
                site = Path.GetDirectoryName(site.TrimEnd('/'));
            site = Path.Combine(site, "079_ObrotroObtaNoWeb");

            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            ProcessStartInfo psi = new ProcessStartInfo("lighttpd", "-D -f lighttpd.conf");
            psi.WorkingDirectory = site;
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            psi.EnvironmentVariables["PORT"] = port.ToString();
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

                // No installation settings here: Global.asax keeps the configuration error as InitError,
                // and web.config's module stops the request with it before it reaches the database.
                Assert.Equal(500, status);
                Assert.Contains("System.SystemException", body);
                Assert.Contains(new Obrotro.ObtaNo.Configuration.EsConfigurationException().Message, body);
                Assert.Contains("Obrotro.ObtaNo.Web.Security.CoreAuthModule.Init", body);
            }
            finally
            {
                // SIGTERM lets lighttpd stop the Mono backend it started.
                if (!server.HasExited)
                    Process.Start("kill", "-TERM " + server.Id).WaitForExit();
                server.WaitForExit(10000);
            }
        }
    }
}
