// Stands in for the native application packager that NetRadePkg wraps (its CRadePackage and CRadePkgApp
// classes, icon and module handles). A package here is an XML file:
//   <Package><Application Name="..." Icon="file.ico"><FileType Name="..." Description="...">
//     <Extension>.txt</Extension><MimeType>text/plain</MimeType><Executable>app.exe</Executable>
//   </FileType></Application></Package>
// with icon files named relative to the package. Native objects are blocks of unmanaged memory that
// hold a handle to their managed data, so the wrapper's pointers work as they do over the real packager.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace NetRadePkg
{
    public struct HINSTANCE__ { public int unused; }
    public struct HICON__ { public int unused; }

    /// <summary>An icon group: a 4-byte length followed by the icon file's bytes.</summary>
    public struct _CTX_RADE_PKG_ICON_GROUP { public int size; }

    public struct CRadePackage { public IntPtr data; }
    public struct CRadePkgApp { public IntPtr data; }
    public struct CRadePkgFta { public IntPtr data; }

    public sealed class RadeFta
    {
        public string Name, Description;
        public string[] Extensions, MimeTypes, Executables;
    }

    public sealed class RadeApp
    {
        public string Name;
        public List<Icon> Icons = new List<Icon>();
        public List<IntPtr> Ftas = new List<IntPtr>();
    }

    public static unsafe class RadePackager
    {
        private static readonly HINSTANCE__* module = (HINSTANCE__*)Marshal.AllocHGlobal(sizeof(HINSTANCE__));

        private static IntPtr Wrap(object data)
        {
            IntPtr block = Marshal.AllocHGlobal(IntPtr.Size);
            *(IntPtr*)block = GCHandle.ToIntPtr(GCHandle.Alloc(data));
            return block;
        }

        private static T Unwrap<T>(IntPtr block) { return (T)GCHandle.FromIntPtr(*(IntPtr*)block).Target; }

        private static void Free(IntPtr block)
        {
            GCHandle.FromIntPtr(*(IntPtr*)block).Free();
            Marshal.FreeHGlobal(block);
        }

        public static HINSTANCE__* Module { get { return module; } }

        /// <summary>Opens a package file; null when the file is not a package.</summary>
        public static CRadePackage* Open(string path)
        {
            XDocument doc;
            try { doc = XDocument.Load(path); }
            catch (System.Xml.XmlException) { return null; }
            if (doc.Root == null || doc.Root.Name.LocalName != "Package")
                return null;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            var apps = new List<IntPtr>();
            foreach (XElement a in doc.Root.Elements("Application"))
            {
                var app = new RadeApp { Name = (string)a.Attribute("Name") };
                foreach (XAttribute icon in a.Attributes("Icon"))
                    app.Icons.Add(new Icon(Path.Combine(dir, icon.Value)));
                foreach (XElement f in a.Elements("FileType"))
                    app.Ftas.Add(Wrap(new RadeFta
                    {
                        Name = (string)f.Attribute("Name"),
                        Description = (string)f.Attribute("Description") ?? "",
                        Extensions = f.Elements("Extension").Select(e => e.Value).ToArray(),
                        MimeTypes = f.Elements("MimeType").Select(e => e.Value).ToArray(),
                        Executables = f.Elements("Executable").Select(e => e.Value).ToArray(),
                    }));
                apps.Add(Wrap(app));
            }
            return (CRadePackage*)Wrap(apps);
        }

        public static void Close(CRadePackage* package)
        {
            foreach (IntPtr app in Unwrap<List<IntPtr>>((IntPtr)package))
            {
                foreach (IntPtr fta in Unwrap<RadeApp>(app).Ftas)
                    Free(fta);
                Free(app);
            }
            Free((IntPtr)package);
        }

        /// <summary>The package's index-th application, or null past the last.</summary>
        public static CRadePkgApp* App(CRadePackage* package, int index)
        {
            var apps = Unwrap<List<IntPtr>>((IntPtr)package);
            return index < apps.Count ? (CRadePkgApp*)apps[index] : null;
        }

        public static string AppName(CRadePkgApp* app) { return Unwrap<RadeApp>((IntPtr)app).Name; }

        /// <summary>The application's index-th icon, or null past the last.</summary>
        public static HICON__* AppIcon(CRadePkgApp* app, int index)
        {
            var icons = Unwrap<RadeApp>((IntPtr)app).Icons;
            return index < icons.Count ? (HICON__*)icons[index].Handle : null;
        }

        /// <summary>The application's index-th file type, or null past the last.</summary>
        public static CRadePkgFta* AppFta(CRadePkgApp* app, int index)
        {
            var ftas = Unwrap<RadeApp>((IntPtr)app).Ftas;
            return index < ftas.Count ? (CRadePkgFta*)ftas[index] : null;
        }

        public static RadeFta Fta(CRadePkgFta* fta) { return Unwrap<RadeFta>((IntPtr)fta); }

        /// <summary>The icons a file holds: an icon file's own icon, otherwise the icon associated with the file.</summary>
        public static Icon[] FileIcons(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("File not found", path);
            if (path.EndsWith(".ico", StringComparison.OrdinalIgnoreCase))
                return new[] { new Icon(path) };
            Icon icon = Icon.ExtractAssociatedIcon(path);
            return icon == null ? new Icon[0] : new[] { icon };
        }
    }
}
