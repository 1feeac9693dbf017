// Stand-in for the application streaming profiler SDK (ObrotroRADESDK, the radesdkpia COM interop),
// whose isolation sandbox runs installers and discovers what they install; that engine is not to be
// had here. A package keeps its targets, linked profiles and build location in memory; a target keeps
// its languages, operating systems and the installers started in it; SaveAs writes the profile as a
// plain text file, <directory>\<name>\<name>.profile.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace ObrotroRADESDK
{
    public interface IRADETargetOS
    {
        int OS { get; set; }
        void SetServicePackLevel(int major, int minor, int build);
    }

    public interface IRADETargetOSCollection : IEnumerable
    {
        void Add(IRADETargetOS targetOS);
    }

    public interface IRADETarget
    {
        string Languages { get; set; }
        IRADETargetOSCollection SupportedOS { get; }
        void Create(string buildLocation);
        void StartInstaller(string installerPath, string commandLine, object workingDirectory, int launchMode);
        object EnumSandboxProcesses();
        void KillSandboxProcesses(object processIds);
        void RunDiscovery();
    }

    public interface IRADETargetCollection : IEnumerable
    {
        void Add(IRADETarget target);
    }

    public interface IRADEPackage2
    {
        string TgtBuildLocation { get; }
        IRADETargetCollection Targets { get; }
        string LinkedProfilesLocation { get; set; }
        void Create(string directory);
        void AddLinkedProfile(string name);
        void SaveAs(string directory, string name, int compatibility);
    }

    public class CRADETargetOSClass : IRADETargetOS
    {
        public int OS { get; set; }
        public string ServicePackLevel { get; private set; }

        public CRADETargetOSClass()
        {
            ServicePackLevel = "0.0.0";
        }

        public void SetServicePackLevel(int major, int minor, int build)
        {
            ServicePackLevel = major + "." + minor + "." + build;
        }
    }

    public class RADETargetOSCollection : IRADETargetOSCollection
    {
        private readonly List<IRADETargetOS> items = new List<IRADETargetOS>();

        public void Add(IRADETargetOS targetOS)
        {
            if (targetOS == null) throw new ArgumentNullException("targetOS");
            items.Add(targetOS);
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class CRADETargetClass : IRADETarget
    {
        private readonly RADETargetOSCollection supportedOS = new RADETargetOSCollection();
        private readonly List<string> installers = new List<string>();

        public string BuildLocation { get; private set; }
        public bool Discovered { get; private set; }
        public string Languages { get; set; }
        public IRADETargetOSCollection SupportedOS { get { return supportedOS; } }
        public IList<string> Installers { get { return installers.AsReadOnly(); } }

        public void Create(string buildLocation)
        {
            if (string.IsNullOrEmpty(buildLocation)) throw new ArgumentException("A build location is required.", "buildLocation");
            BuildLocation = buildLocation;
        }

        // The sandbox is not here: the installer is checked and recorded, and leaves no process behind.
        public void StartInstaller(string installerPath, string commandLine, object workingDirectory, int launchMode)
        {
            if (BuildLocation == null) throw new InvalidOperationException("The target has not been created.");
            if (!File.Exists(installerPath)) throw new FileNotFoundException("Installer not found.", installerPath);
            installers.Add(string.IsNullOrEmpty(commandLine) ? installerPath : installerPath + " " + commandLine);
        }

        // No sandbox runs here, so no process is ever left running in it.
        public object EnumSandboxProcesses()
        {
            return new int[0];
        }

        public void KillSandboxProcesses(object processIds)
        {
            foreach (int pid in (int[])processIds) System.Diagnostics.Process.GetProcessById(pid).Kill();
        }

        public void RunDiscovery()
        {
            if (installers.Count == 0) throw new InvalidOperationException("No installer has run in the target.");
            Discovered = true;
        }
    }

    public class RADETargetCollection : IRADETargetCollection
    {
        private readonly List<IRADETarget> items = new List<IRADETarget>();

        public void Add(IRADETarget target)
        {
            if (target == null) throw new ArgumentNullException("target");
            items.Add(target);
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class CRADEPackageClass : IRADEPackage2
    {
        private readonly RADETargetCollection targets = new RADETargetCollection();
        private readonly List<string> linkedProfiles = new List<string>();

        public string TgtBuildLocation { get; private set; }
        public IRADETargetCollection Targets { get { return targets; } }
        public string LinkedProfilesLocation { get; set; }

        public void Create(string directory)
        {
            if (string.IsNullOrEmpty(directory)) throw new ArgumentException("A profile directory is required.", "directory");
            TgtBuildLocation = Path.Combine(directory, "Build");
        }

        public void AddLinkedProfile(string name)
        {
            if (string.IsNullOrEmpty(LinkedProfilesLocation)) throw new InvalidOperationException("No linked profiles location is set.");
            linkedProfiles.Add(name);
        }

        public void SaveAs(string directory, string name, int compatibility)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("A profile name is required.", "name");
            string folder = Path.Combine(directory, name);
            Directory.CreateDirectory(folder);
            using (StreamWriter w = new StreamWriter(Path.Combine(folder, name + ".profile")))
            {
                w.WriteLine("Profile=" + name);
                w.WriteLine("Compatibility=" + compatibility);
                foreach (string linked in linkedProfiles)
                    w.WriteLine("LinkedProfile=" + Path.Combine(LinkedProfilesLocation, linked));
                foreach (CRADETargetClass target in targets)
                {
                    if (!target.Discovered) throw new InvalidOperationException("A target has not been through discovery.");
                    w.WriteLine("Target.Languages=" + target.Languages);
                    foreach (IRADETargetOS os in target.SupportedOS)
                        w.WriteLine("Target.OS=" + os.OS);
                    foreach (string installer in target.Installers)
                        w.WriteLine("Target.Installer=" + installer);
                }
            }
        }
    }
}
