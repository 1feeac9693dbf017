// Stand-in for the Windows authorization store coclass (AzAuthorizationStoreClass): a store opened by an
// msxml:// URL is read from and written to the XML file that the URL names (on Initialize and Submit);
// any other URL names a store kept in this process's memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Microsoft.Interop.Security.AzRoles
{
    internal static class AzError
    {
        internal const int NotFound = unchecked((int)0x80070490);      // ERROR_NOT_FOUND
        internal const int AlreadyExists = unchecked((int)0x800700B7); // ERROR_ALREADY_EXISTS
        internal const int AccessDenied = 5;                            // ERROR_ACCESS_DENIED

        internal static COMException Missing(string what) { return new COMException("Element not found: " + what, NotFound); }
        internal static COMException Exists(string what) { return new COMException("Cannot create a file when that file already exists: " + what, AlreadyExists); }

        internal static T Find<T>(IEnumerable<T> items, Func<T, string> name, string wanted) where T : class
        {
            return items.FirstOrDefault(i => string.Equals(name(i), wanted, StringComparison.OrdinalIgnoreCase));
        }

        internal static void AddName(List<string> list, string name)
        {
            if (list.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
                throw Exists(name);
            list.Add(name);
        }

        internal static void RemoveName(List<string> list, string name)
        {
            if (list.RemoveAll(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) == 0)
                throw Missing(name);
        }
    }

    internal class StoreModel
    {
        internal readonly List<AzApplication> Applications = new List<AzApplication>();
        internal readonly List<string> PolicyAdministrators = new List<string>();
        internal readonly List<string> PolicyReaders = new List<string>();
        internal readonly List<string> DelegatedPolicyUsers = new List<string>();
    }

    public class AzAuthorizationStoreClass : AzAuthorizationStore
    {
        private static readonly Dictionary<string, StoreModel> memoryStores = new Dictionary<string, StoreModel>(StringComparer.OrdinalIgnoreCase);

        private StoreModel model;
        private string url;
        private string filePath;

        internal bool IsXmlStore { get { return filePath != null; } }

        public void Initialize(int lFlags, string bstrPolicyURL, object varReserved)
        {
            if (string.IsNullOrEmpty(bstrPolicyURL))
                throw new ArgumentException("A policy URL is required.", "bstrPolicyURL");
            // Only the create flag is read here; the manage-store-only and batch-update flags are
            // accepted and ignored, whereas the Windows store acts on them.
            bool create = (lFlags & (int)AZ_AZSTORE_FLAGS.AZ_AZSTORE_FLAG_CREATE) != 0;
            url = bstrPolicyURL;
            filePath = null;
            if (url.StartsWith("msxml:", StringComparison.OrdinalIgnoreCase))
            {
                // "msxml://C:\x.xml", "msxml:///tmp/x.xml" or "msxml:/tmp/x.xml|msxml:/tmp/y.xml": the first file.
                filePath = url.Substring("msxml:".Length).Split('|')[0];
                if (filePath.StartsWith("//", StringComparison.Ordinal))
                    filePath = filePath.Substring(2);
                if (create && File.Exists(filePath))
                    throw AzError.Exists(filePath);
                if (!create && !File.Exists(filePath))
                    throw new FileNotFoundException("The authorization store does not exist.", filePath);
                model = create ? new StoreModel() : Load(filePath);
                return;
            }
            lock (memoryStores)
            {
                bool exists = memoryStores.TryGetValue(url, out model);
                if (create && exists)
                    throw AzError.Exists(url);
                if (!create && !exists)
                    throw new FileNotFoundException("The authorization store does not exist.", url);
                if (create)
                {
                    model = new StoreModel();
                    memoryStores[url] = model;
                }
            }
        }

        private StoreModel Model
        {
            get
            {
                if (model == null)
                    throw new InvalidOperationException("The authorization store is not initialized.");
                return model;
            }
        }

        public void Submit(int lFlags, object varReserved)
        {
            // An in-memory store has no file, so Submit returns at once; its changes reach every
            // holder of the same URL as soon as they are made, while the Windows store keeps them
            // until Submit.
            if (filePath == null)
                return;
            string folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            Save(Model, filePath);
        }

        public void Delete(object varReserved)
        {
            if (filePath != null)
                File.Delete(filePath);
            else
                lock (memoryStores) { memoryStores.Remove(url); }
            model = null;
        }

        public IAzApplication OpenApplication(string bstrApplicationName, object varReserved)
        {
            AzApplication app = AzError.Find(Model.Applications, a => a.Name, bstrApplicationName);
            if (app == null)
                throw AzError.Missing(bstrApplicationName);
            return app;
        }

        public IAzApplication CreateApplication(string bstrApplicationName, object varReserved)
        {
            if (AzError.Find(Model.Applications, a => a.Name, bstrApplicationName) != null)
                throw AzError.Exists(bstrApplicationName);
            AzApplication app = new AzApplication(this) { Name = bstrApplicationName };
            Model.Applications.Add(app);
            return app;
        }

        public object PolicyAdministrators { get { return Model.PolicyAdministrators.ToArray<object>(); } }
        public object PolicyReaders { get { return Model.PolicyReaders.ToArray<object>(); } }
        public object DelegatedPolicyUsers { get { return Model.DelegatedPolicyUsers.ToArray<object>(); } }
        public void AddPolicyAdministratorName(string bstrAdmin, object varReserved) { AzError.AddName(Model.PolicyAdministrators, bstrAdmin); }
        public void DeletePolicyAdministratorName(string bstrAdmin, object varReserved) { AzError.RemoveName(Model.PolicyAdministrators, bstrAdmin); }
        public void AddPolicyReaderName(string bstrReader, object varReserved) { AzError.AddName(Model.PolicyReaders, bstrReader); }
        public void DeletePolicyReaderName(string bstrReader, object varReserved) { AzError.RemoveName(Model.PolicyReaders, bstrReader); }
        public void AddDelegatedPolicyUserName(string bstrDelegatedPolicyUser, object varReserved) { AzError.AddName(Model.DelegatedPolicyUsers, bstrDelegatedPolicyUser); }
        public void DeleteDelegatedPolicyUserName(string bstrDelegatedPolicyUser, object varReserved) { AzError.RemoveName(Model.DelegatedPolicyUsers, bstrDelegatedPolicyUser); }

        #region XML file
        private static IEnumerable<XElement> Names(string element, IEnumerable<string> names)
        {
            return names.Select(n => new XElement(element, n));
        }

        private static List<string> ReadNames(XElement parent, string element)
        {
            return parent.Elements(element).Select(e => e.Value).ToList();
        }

        private static XElement SaveRole(AzRole r)
        {
            return new XElement("AzRole", new XAttribute("Name", r.Name), new XAttribute("Description", r.Description ?? ""),
                Names("OperationLink", r.OperationNames), Names("TaskLink", r.TaskNames), Names("Member", r.MemberNames));
        }

        private static void Save(StoreModel m, string path)
        {
            // Objects are linked to each other by name, not by the GUIDs that a store file written
            // by Windows uses, so such a file does not load here.
            XElement root = new XElement("AzAdminManager",
                Names("PolicyAdministrator", m.PolicyAdministrators), Names("PolicyReader", m.PolicyReaders), Names("DelegatedPolicyUser", m.DelegatedPolicyUsers),
                m.Applications.Select(a => new XElement("AzApplication",
                    new XAttribute("Name", a.Name), new XAttribute("Description", a.Description ?? ""), new XAttribute("Version", a.Version ?? ""),
                    a.OperationList.Select(o => new XElement("AzOperation", new XAttribute("Name", o.Name), new XAttribute("Description", o.Description ?? ""), new XAttribute("OperationID", o.OperationID))),
                    a.TaskList.Select(t => new XElement("AzTask", new XAttribute("Name", t.Name), new XAttribute("Description", t.Description ?? ""), new XAttribute("RoleDefinition", t.IsRoleDefinition),
                        Names("OperationLink", t.OperationNames), Names("TaskLink", t.TaskNames))),
                    a.RoleList.Select(SaveRole),
                    a.ScopeList.Select(s => new XElement("AzScope", new XAttribute("Name", s.Name),
                        Names("PolicyAdministrator", s.Administrators), Names("PolicyReader", s.Readers), s.RoleList.Select(SaveRole))))));
            new XDocument(root).Save(path);
        }

        private AzRole LoadRole(XElement e)
        {
            AzRole r = new AzRole(this) { Name = (string)e.Attribute("Name"), Description = (string)e.Attribute("Description") };
            r.OperationNames.AddRange(ReadNames(e, "OperationLink"));
            r.TaskNames.AddRange(ReadNames(e, "TaskLink"));
            r.MemberNames.AddRange(ReadNames(e, "Member"));
            return r;
        }

        private StoreModel Load(string path)
        {
            XElement root = XDocument.Load(path).Root;
            StoreModel m = new StoreModel();
            m.PolicyAdministrators.AddRange(ReadNames(root, "PolicyAdministrator"));
            m.PolicyReaders.AddRange(ReadNames(root, "PolicyReader"));
            m.DelegatedPolicyUsers.AddRange(ReadNames(root, "DelegatedPolicyUser"));
            foreach (XElement ae in root.Elements("AzApplication"))
            {
                AzApplication a = new AzApplication(this) { Name = (string)ae.Attribute("Name"), Description = (string)ae.Attribute("Description"), Version = (string)ae.Attribute("Version") };
                foreach (XElement oe in ae.Elements("AzOperation"))
                    a.OperationList.Add(new AzOperation(this) { Name = (string)oe.Attribute("Name"), Description = (string)oe.Attribute("Description"), OperationID = (int)oe.Attribute("OperationID") });
                foreach (XElement te in ae.Elements("AzTask"))
                {
                    AzTask t = new AzTask(this) { Name = (string)te.Attribute("Name"), Description = (string)te.Attribute("Description"), IsRoleDefinition = (int)te.Attribute("RoleDefinition") };
                    t.OperationNames.AddRange(ReadNames(te, "OperationLink"));
                    t.TaskNames.AddRange(ReadNames(te, "TaskLink"));
                    a.TaskList.Add(t);
                }
                a.RoleList.AddRange(ae.Elements("AzRole").Select(LoadRole));
                foreach (XElement se in ae.Elements("AzScope"))
                {
                    AzScope s = new AzScope(this, a) { Name = (string)se.Attribute("Name") };
                    s.Administrators.AddRange(ReadNames(se, "PolicyAdministrator"));
                    s.Readers.AddRange(ReadNames(se, "PolicyReader"));
                    s.RoleList.AddRange(se.Elements("AzRole").Select(LoadRole));
                    a.ScopeList.Add(s);
                }
                m.Applications.Add(a);
            }
            return m;
        }
        #endregion
    }
}
