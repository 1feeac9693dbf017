using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace SmallPrograms.Tests
{
    public class XenAppPrepTests
    {
        static XenAppPrepTests()
        {
            // Mono keeps HKEY_LOCAL_MACHINE in files under this folder; a fresh one per test run.
            string registry = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry");
            if (Directory.Exists(registry)) { Directory.Delete(registry, true); }
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }

        // The XenApp release as the installer records it, in the view that this process reads.
        private static void Install(string productVersion)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(IntPtr.Size == 8 ? @"SOFTWARE\Wow6432Node\Obrotro\Install" : @"SOFTWARE\Obrotro\Install"))
            {
                key.SetValue("ProductVersion", productVersion);
            }
        }

        // The console's checks that stop a run before anything on the server is changed.
        [Theory]
        [InlineData("3.0", "", -2)]       // older than XenApp 4.0
        [InlineData("5.5", "", -3)]       // a release this tool does not know
        [InlineData("5.0", "/bad", -1)]   // an unknown argument
        public void ConsoleStopsBeforeChangingAnything(string productVersion, string argument, int exitCode)
        {
            Assert.True(Type.GetType("Mono.Runtime") != null, "runs under Mono only: it writes HKEY_LOCAL_MACHINE");
            Install(productVersion);
            string[] args = argument.Length == 0 ? new string[0] : new[] { argument };

            Assert.Equal(exitCode, (int)Assembly.Load("Obrotro.XenAppPrep.Console").EntryPoint.Invoke(null, new object[] { args }));
        }
    }
}
