// Stand-in for the load-balancing appliance's configuration (part 075's cmdlets configure it through urn:NSConfig).
// Keeps in memory what each call sends, so that one call changes what the next one reads back: entities are
// added, set, unset, enabled, disabled, bound, unbound, read and removed by the verb that starts the operation's
// name (addserver, setservice_monthreshold, bindlbvserver_service, getserver, ...). savensconfig keeps a copy of the
// running configuration, reboot returns to it. Calls other than login need the session cookie that login hands out.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NSConfigAppliance
{
    public sealed class Value
    {
        public Value(string text, string type) { Text = text; Type = type; Items = new List<Value>(); }
        public string Text;
        public string Type;
        public readonly List<Value> Items;
        public bool IsList { get { return Text == null; } }
        public Value Copy()
        {
            Value v = new Value(Text, Type);
            foreach (Value i in Items) v.Items.Add(i.Copy());
            return v;
        }
    }

    public sealed class Param
    {
        public Param(string name, Value value) { Name = name; Value = value; }
        public readonly string Name;
        public readonly Value Value;
    }

    public sealed class Entity
    {
        public Entity(string key) { Key = key; }
        public readonly string Key;
        public readonly List<KeyValuePair<string, Value>> Attributes = new List<KeyValuePair<string, Value>>();

        public Value Get(string name)
        {
            foreach (KeyValuePair<string, Value> a in Attributes) if (a.Key == name) return a.Value;
            return null;
        }

        public void Set(string name, Value value)
        {
            Remove(name);
            Attributes.Add(new KeyValuePair<string, Value>(name, value));
        }

        public void Remove(string name) { Attributes.RemoveAll(a => a.Key == name); }

        public Entity Copy()
        {
            Entity e = new Entity(Key);
            foreach (KeyValuePair<string, Value> a in Attributes) e.Set(a.Key, a.Value.Copy());
            return e;
        }
    }

    public sealed class Reply
    {
        public Reply(uint rc, string message) { Rc = rc; Message = message; }
        public readonly uint Rc;
        public readonly string Message;
        public List<Entity> List;
        public string ItemType;
        public string NewSession;
    }

    public sealed class Appliance
    {
        private static readonly string[] Verbs = { "unbind", "unset", "disable", "enable", "bind", "stat", "add", "get", "set", "rm" };

        private readonly string username;
        private readonly string password;
        private readonly HashSet<string> sessions = new HashSet<string>();
        private Dictionary<string, List<Entity>> running = new Dictionary<string, List<Entity>>();
        private Dictionary<string, List<Entity>> saved;

        public Appliance(string username, string password)
        {
            this.username = username;
            this.password = password;
            Singleton(running, "nshostname").Set("hostname", new Value(Environment.MachineName, "xsd:string"));
            // The version is this fixed text, not the release that a real appliance reports.
            Singleton(running, "nsversion").Set("version", new Value("NSConfigAppliance stand-in", "xsd:string"));
            foreach (string type in new[] { "nsconfig", "nsfeature", "nsmode" }) Singleton(running, type);
            saved = Copy(running);
        }

        public Reply Call(string operation, List<Param> args, string session)
        {
            lock (sessions)
            {
                if (operation == "login")
                {
                    if (Text(args, "username") != username || Text(args, "password") != password)
                        return new Reply(1, "Invalid username or password");
                    string cookie = "sessionid=" + Guid.NewGuid().ToString("N");
                    sessions.Add(cookie);
                    return new Reply(0, "Done") { NewSession = cookie };
                }
                if (session == null || !sessions.Contains(session))
                    return new Reply(1, "Not logged in");
                switch (operation)
                {
                    case "logout":
                        sessions.Remove(session);
                        return Done();
                    case "savensconfig":
                        saved = Copy(running);
                        return Done();
                    case "reboot":
                        running = Copy(saved);
                        sessions.Clear();
                        return Done();
                }
                string verb = Verbs.FirstOrDefault(v => operation.StartsWith(v, StringComparison.Ordinal));
                if (verb == null || operation.Length == verb.Length)
                    return new Reply(1, "Operation not supported: " + operation);
                string rest = operation.Substring(verb.Length);
                int bar = rest.IndexOf('_');
                string type = bar < 0 ? rest : rest.Substring(0, bar);
                string attribute = bar < 0 ? null : rest.Substring(bar + 1);
                return Apply(verb, type, attribute, args);
            }
        }

        private Reply Apply(string verb, string type, string attribute, List<Param> args)
        {
            Param key = KeyOf(args);
            List<Entity> all;
            if (!running.TryGetValue(type, out all)) running[type] = all = new List<Entity>();
            if (key == null && verb != "get" && verb != "stat")
                return Singleton(verb, type, attribute, args, Singleton(running, type));
            if (key == null)
                return new Reply(0, "Done") { List = all.ToList(), ItemType = verb == "get" ? type : type + "stats" };

            Entity entity = all.FirstOrDefault(e => e.Key == key.Value.Text);
            List<Param> rest = args.Where(p => p != key).ToList();
            if (verb == "get" || verb == "stat")
            {
                if (key.Value.Text.Length > 0 && entity == null) return NoSuch(key);
                List<Entity> list = key.Value.Text.Length > 0 ? new List<Entity> { entity } : all.ToList();
                if (verb == "get") return new Reply(0, "Done") { List = list, ItemType = type };
                // Stat replies carry only each entity's key, with none of the counters a real
                // appliance reports.
                List<Entity> stats = list.Select(e => { Entity s = new Entity(e.Key); s.Set(key.Name, new Value(e.Key, "xsd:string")); return s; }).ToList();
                return new Reply(0, "Done") { List = stats, ItemType = type + "stats" };
            }
            if (verb == "add")
            {
                if (entity != null) return new Reply(1, "Resource already exists [" + key.Name + ", " + key.Value.Text + "]");
                entity = new Entity(key.Value.Text);
                foreach (Param p in args) entity.Set(p.Name, p.Value);
                all.Add(entity);
                return Done();
            }
            if (entity == null) return NoSuch(key);
            switch (verb)
            {
                case "rm":
                    all.Remove(entity);
                    break;
                case "set":
                    foreach (Param p in rest) entity.Set(p.Name, p.Value);
                    break;
                case "unset":
                    entity.Remove(attribute);
                    break;
                case "enable":
                case "disable":
                    entity.Set("state", new Value(verb == "enable" ? "ENABLED" : "DISABLED", "ns:enabledisabledEnum"));
                    break;
                case "bind":
                    foreach (Param p in rest)
                    {
                        Value list = entity.Get(p.Name);
                        if (list == null || !list.IsList) entity.Set(p.Name, list = new Value(null, p.Value.Type));
                        list.Items.Add(p.Value);
                    }
                    break;
                case "unbind":
                    Param bound = rest.FirstOrDefault();
                    Value values = bound == null ? null : entity.Get(bound.Name);
                    int index = values == null || !values.IsList ? -1 : values.Items.FindIndex(v => v.Text == bound.Value.Text);
                    if (index < 0) return new Reply(1, "No such binding [" + (bound == null ? attribute : bound.Name) + "]");
                    int count = values.Items.Count;
                    foreach (KeyValuePair<string, Value> a in entity.Attributes)
                        if (a.Value.IsList && a.Value.Items.Count == count) a.Value.Items.RemoveAt(index);
                    break;
            }
            return Done();
        }

        /// <summary>Settings of the appliance itself (nsconfig, nsfeature, nsmode, ...), which have no name.</summary>
        private static Reply Singleton(string verb, string type, string attribute, List<Param> args, Entity entity)
        {
            switch (verb)
            {
                case "set":
                    foreach (Param p in args) entity.Set(p.Name, p.Value);
                    return Done();
                case "unset":
                    entity.Remove(attribute);
                    return Done();
                case "enable":
                case "disable":
                    // enablensfeature(feature), enablensmode(mode): the named values are switched on or off.
                    foreach (Param p in args)
                    {
                        Value list = entity.Get(p.Name);
                        if (list == null) entity.Set(p.Name, list = new Value(null, p.Value.Type));
                        list.Items.RemoveAll(v => v.Text == p.Value.Text);
                        if (verb == "enable") list.Items.Add(p.Value);
                    }
                    return Done();
            }
            return new Reply(1, "Operation not supported: " + verb + type + (attribute == null ? "" : "_" + attribute));
        }

        /// <summary>The parameter that names the entity: monitorname where a monitor is meant, else a leading name, address or id.</summary>
        private static Param KeyOf(List<Param> args)
        {
            Param monitor = args.FirstOrDefault(p => p.Name == "monitorname");
            if (monitor != null) return monitor;
            Param first = args.FirstOrDefault();
            if (first == null || first.Value.IsList) return null;
            string n = first.Name;
            return n.EndsWith("name") || n == "ipaddress" || n == "id" || n == "ipfrom" || n == "network" ? first : null;
        }

        private static Entity Singleton(Dictionary<string, List<Entity>> config, string type)
        {
            List<Entity> all;
            if (!config.TryGetValue(type, out all)) config[type] = all = new List<Entity>();
            if (all.Count == 0) all.Add(new Entity(""));
            return all[0];
        }

        private static Dictionary<string, List<Entity>> Copy(Dictionary<string, List<Entity>> config)
        {
            return config.ToDictionary(c => c.Key, c => c.Value.Select(e => e.Copy()).ToList());
        }

        private static string Text(List<Param> args, string name)
        {
            Param p = args.FirstOrDefault(a => a.Name == name);
            return p == null ? null : p.Value.Text;
        }

        private static Reply Done() { return new Reply(0, "Done"); }

        private static Reply NoSuch(Param key) { return new Reply(1, "No such resource [" + key.Name + ", " + key.Value.Text + "]"); }
    }
}
