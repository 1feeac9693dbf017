/*
 * Defines access to shortcut files by paths relative to one root folder. The implementation works
 * on the start menu's Programs folder through the Windows scripting shell object, reached by late
 * binding. Each operation joins the relative path to the root. Create makes any missing
 * subfolders, sets target, arguments and description, then saves. FindAll returns every .lnk file
 * below the root as a path relative to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Dazzle.Install
{
    /// <summary>
    /// Shortcuts (.lnk) relative to one folder: paths such as "Office\Editor.lnk".
    /// </summary>
    public interface IShortcutProvider
    {
        /// <summary>
        /// The folder the paths are relative to.
        /// </summary>
        string Root { get; }
        /// <summary>
        /// linkPath names the .lnk file itself, including any subfolders, relative to Root.
        /// </summary>
        void Create(string linkPath, string target, string arguments, string description);
        string GetTarget(string linkPath);
        void Delete(string linkPath);
        IEnumerable<string> FindAll();
    }

    /// <summary>
    /// The shortcuts of the start menu's Programs folder, the user's or (allUsers) the machine's,
    /// made and read through the Windows shell's WScript.Shell object.
    /// </summary>
    public class LiveShortcutProvider : IShortcutProvider
    {
        private readonly string root;

        public LiveShortcutProvider(bool allUsers)
        {
            // allUsers picks the Programs folder shared by all users; false picks the current
            // user's.
            root = Environment.GetFolderPath(allUsers ? Environment.SpecialFolder.CommonPrograms : Environment.SpecialFolder.Programs);
        }

        public string Root
        {
            get { return root; }
        }

        private static object Shell()
        {
            // The shell object is looked up by ProgID on every call, so each operation gets a
            // fresh instance. If the ProgID isn't registered, the error becomes
            // PlatformNotSupportedException.
            Type shellType = Type.GetTypeFromProgID("WScript.Shell");
            if (shellType == null)
                throw new PlatformNotSupportedException("Shortcuts need the Windows shell (WScript.Shell)");
            return Activator.CreateInstance(shellType);
        }

        private static object Call(object o, string name, BindingFlags kind, params object[] args)
        {
            // Reflection call in which kind says whether name is a method to invoke or a property
            // to set or get.
            return o.GetType().InvokeMember(name, kind, null, o, args);
        }

        public void Create(string linkPath, string target, string arguments, string description)
        {
            string file = Path.Combine(root, linkPath);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // CreateShortcut only gives an object for the path. The file is written when Save
            // runs, after the three properties are set.
            object link = Call(Shell(), "CreateShortcut", BindingFlags.InvokeMethod, file);
            Call(link, "TargetPath", BindingFlags.SetProperty, target);
            // Null arguments and description are sent to the shell as empty strings.
            Call(link, "Arguments", BindingFlags.SetProperty, arguments ?? "");
            Call(link, "Description", BindingFlags.SetProperty, description ?? "");
            Call(link, "Save", BindingFlags.InvokeMethod);
        }

        public string GetTarget(string linkPath)
        {
            string file = Path.Combine(root, linkPath);
            if (!File.Exists(file))
                return null;
            // For an existing file, CreateShortcut loads the saved shortcut, so TargetPath returns
            // its stored target. A missing file gives null without calling the shell.
            object link = Call(Shell(), "CreateShortcut", BindingFlags.InvokeMethod, file);
            return (string)Call(link, "TargetPath", BindingFlags.GetProperty);
        }

        public void Delete(string linkPath)
        {
            string file = Path.Combine(root, linkPath);
            // Deleting a shortcut that doesn't exist does nothing, and subfolders left empty are
            // not removed.
            if (File.Exists(file))
                File.Delete(file);
        }

        public IEnumerable<string> FindAll()
        {
            if (!Directory.Exists(root))
                return new string[0];
            // Strips the root and any leading separator: root "C:\P" and file
            // "C:\P\Office\Editor.lnk" give "Office\Editor.lnk". The file list is read when
            // FindAll is called.
            return Directory.GetFiles(root, "*.lnk", SearchOption.AllDirectories).Select(f => f.Substring(root.Length).TrimStart('\\', '/'));
        }
    }
}
