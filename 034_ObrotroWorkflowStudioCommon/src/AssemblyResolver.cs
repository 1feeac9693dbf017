/*
 * Keeps a map from each assembly's full name to a DLL file path, built by scanning the directories
 * listed in a machine-wide registry value. Refresh does the whole job under a lock. It disposes
 * the old file watchers, scans the directories recursively for DLLs, and reads each file's
 * assembly name. It then sets up new watchers and replaces the published map in one assignment.
 * Any DLL created, changed, deleted or renamed in a watched directory triggers a full Refresh
 * again. The map stays empty until Refresh is first called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Microsoft.Win32;
using System.Reflection;
using System.Diagnostics;

using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Common
{
    public class AssemblyResolver
    {
        static AssemblyResolver instance = null;

        /// <summary>
        /// Creates the single instance on first access; creating it does not scan anything.
        /// </summary>
        public static AssemblyResolver Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AssemblyResolver();
                }

                return instance;
            }
        }

        /// <summary>
        /// Key is AssemblyName.FullName and value is the file path. Only Refresh replaces it, with
        /// a newly built map.
        /// </summary>
        volatile Dictionary<string, string> asmDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Returns whichever map was last published; Refresh only swaps in a new map and never
        /// edits one it has already published.
        /// </summary>
        public Dictionary<string, string> AsmDictionary
        {
            get
            {
                return asmDictionary;
            }
        }

        /// <summary>
        /// Holds one watcher for each search directory whose watcher could be created; it is
        /// rebuilt on every Refresh.
        /// </summary>
        List<FileSystemWatcher> fsWatchers = new List<FileSystemWatcher>();

        /// <summary>
        /// Serializes Refresh calls, including the ones raised from watcher events on other
        /// threads.
        /// </summary>
        object obLock = new object();

        private AssemblyResolver()
        {
        }

        delegate void RefreshDelgate();

        public void Refresh()
        {
            lock (obLock)
            {
                // Filled locally and published only at the end, so readers never see a half-built
                // map. A failure partway through publishes whatever was collected before it.
                Dictionary<string, string> newDictionary = new Dictionary<string, string>();
                try
                {
                    List<string> asmSearchPath = new List<string>();

                    // Old watchers are stopped and disposed before the new map is built, so they
                    // raise no further events into a rebuild that has already started.
                    foreach (FileSystemWatcher fsw in fsWatchers)
                    {
                        fsw.EnableRaisingEvents = false;
                        fsw.Dispose();
                    }

                    fsWatchers.Clear();

                    RegistryKey hklm = null;
                    RegistryKey rk = null;

                    //Form the search path

                    hklm = Registry.LocalMachine;
                    // Watchers are cleared and the new map is empty at this point, so an empty or missing
                    // SearchPath value leaves the resolver empty.
                    rk = hklm.OpenSubKey("Software\\Obrotro\\Workflow Studio");
                    // A missing registry key makes rk null, and this call then throws into the
                    // outer catch, so the resolver ends up with an empty map. For example,
                    // "C:\a;;C:\b" splits into two directories because empty entries are removed.
                    string regValue = (string)rk.GetValue("SearchPath");

                    if (!string.IsNullOrEmpty(regValue))
                    {
                        asmSearchPath.AddRange(regValue.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries));

                        List<string> assemblies = new List<string>();
                        //Retrieve all the files in the search path
                        foreach (string dir in asmSearchPath)
                        {
                            try
                            {
                                // A missing or unreadable directory is traced and skipped, and the
                                // other directories are still scanned.
                                string[] filesInfolder = Directory.GetFiles(dir, "*.dll", SearchOption.AllDirectories);

                                foreach (string file in filesInfolder)
                                {
                                    // Overlapping entries such as C:\a and C:\a\sub return the
                                    // same path twice, and this check keeps only one copy.
                                    if (!assemblies.Contains(file))
                                    {
                                        assemblies.Add(file);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, (int)WFSCommonExceptionEventIDs.ERR_AsmResolverMethodEX);
                            }
                        }

                        foreach (string file in assemblies)
                        {
                            try
                            {
                                // This throws for DLLs that are not .NET assemblies. Add throws
                                // when a full name is already present, so the first file in scan
                                // order wins and the later one is only traced.
                                AssemblyName an = AssemblyName.GetAssemblyName(file);
                                newDictionary.Add(an.FullName, file);
                            }
                            catch (Exception ex)
                            {
                                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Information, ex, (int)WFSCommonExceptionEventIDs.ERR_AsmResolverMethodEX);
                            }
                        }

                        //Then, Setup FSW to track whats happening

                        foreach (string dir in asmSearchPath)
                        {
                            try
                            {
                                // Created even when scanning this directory failed; the
                                // constructor throws for a directory that does not exist.
                                FileSystemWatcher fsw = new FileSystemWatcher(dir, "*.dll");
                                fsw.IncludeSubdirectories = true;
                                fsw.NotifyFilter = NotifyFilters.DirectoryName | NotifyFilters.FileName | NotifyFilters.LastAccess | NotifyFilters.LastWrite;

                                fsw.Changed += new FileSystemEventHandler(fsWatcher_Changed);
                                fsw.Created += new FileSystemEventHandler(fsWatcher_Changed);
                                fsw.Deleted += new FileSystemEventHandler(fsWatcher_Changed);
                                fsw.Renamed += new RenamedEventHandler(fsWatcher_Changed);

                                fsw.EnableRaisingEvents = true;

                                fsWatchers.Add(fsw);
                            }
                            catch (Exception ex)
                            {
                                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, (int)WFSCommonExceptionEventIDs.ERR_AsmResolverMethodEX);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, (int)WFSCommonExceptionEventIDs.ERR_AsmResolverMethodEX);
                }

                // A single reference assignment to the volatile field makes the new map visible to
                // readers.
                asmDictionary = newDictionary;
            }
        }

        void fsWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Each file event reruns the whole scan and blocks until any Refresh already in
            // progress releases the lock.
            Refresh();
        }
    }
}
