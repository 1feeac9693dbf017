// Stand-in for the Windows PowerShell 5.1 snap-in base classes (System.Management.Automation.PSSnapIn,
// PSSnapInInstaller), which PowerShellStandard.Library does not carry. Installing a
// snap-in (installutil) registers it where Add-PSSnapin looks: HKLM\SOFTWARE\Microsoft\PowerShell\1\PowerShellSnapIns\<Name>.
using System.Collections;
using System.Configuration.Install;
using Microsoft.Win32;

namespace System.Management.Automation
{
    public abstract class PSSnapInInstaller : Installer
    {
        internal const string SnapInsKey = @"SOFTWARE\Microsoft\PowerShell\1\PowerShellSnapIns\";

        public abstract string Name { get; }
        public abstract string Vendor { get; }
        public abstract string Description { get; }
        public virtual string VendorResource { get { return null; } }
        public virtual string DescriptionResource { get { return null; } }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            string assemblyPath = GetType().Assembly.Location;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SnapInsKey + Name))
            {
                key.SetValue("ApplicationBase", IO.Path.GetDirectoryName(assemblyPath));
                key.SetValue("AssemblyName", GetType().Assembly.FullName);
                key.SetValue("ModuleName", assemblyPath);
                key.SetValue("PowerShellVersion", "1.0");
                key.SetValue("Vendor", Vendor ?? string.Empty);
                key.SetValue("Description", Description ?? string.Empty);
                if (VendorResource != null)
                    key.SetValue("VendorIndirect", VendorResource);
                if (DescriptionResource != null)
                    key.SetValue("DescriptionIndirect", DescriptionResource);
                WriteFiles(key);
            }
        }

        internal virtual void WriteFiles(RegistryKey key)
        {
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            Registry.LocalMachine.DeleteSubKeyTree(SnapInsKey + Name, false);
        }
    }

    public abstract class PSSnapIn : PSSnapInInstaller
    {
        public virtual string[] Formats { get { return null; } }
        public virtual string[] Types { get { return null; } }

        internal override void WriteFiles(RegistryKey key)
        {
            if (Formats != null)
                key.SetValue("Formats", Formats, RegistryValueKind.MultiString);
            if (Types != null)
                key.SetValue("Types", Types, RegistryValueKind.MultiString);
        }
    }
}
