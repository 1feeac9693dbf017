// Stand-in for the Windows PowerShell engine (System.Management.Automation): runspaces and the API that
// runs commands in them. A runspace holds the cmdlets of its session (registered by class, or by a
// snap-in's registered name: HKLM\SOFTWARE\Microsoft\PowerShell\1\PowerShellSnapIns\<Name>, as
// PSSnapInInstaller writes it) and the session's variables; PowerShell.Invoke runs a pipeline of
// Command objects on it, binding each one's parameters (CommandProcessor.cs). There is no script
// language: script text is no command, and fails as a command that is not found.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace System.Management.Automation.Runspaces
{
    public class Runspace : IDisposable
    {
        private readonly Dictionary<string, Type> cmdlets = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private readonly SessionState sessionState = new SessionState();
        private readonly SessionStateProxy proxy;
        private readonly InitialSessionState initialSessionState;
        private bool opened;

        internal Runspace(InitialSessionState initialSessionState)
        {
            this.initialSessionState = initialSessionState;
            proxy = new SessionStateProxy(sessionState);
        }

        public SessionStateProxy SessionStateProxy { get { return proxy; } }

        internal SessionState SessionState { get { return sessionState; } }

        /// <summary>Registers the session's commands; a runspace runs commands only once it is open.</summary>
        public void Open()
        {
            if (opened)
                throw new InvalidOperationException("The runspace is already open.");
            AddCmdlets(initialSessionState.Commands.OfType<SessionStateCmdletEntry>());
            opened = true;
        }

        public void Close()
        {
            // Here Open can run again after Close and registers the session's cmdlets anew; a
            // PowerShell runspace that is closed cannot be opened again.
            opened = false;
        }

        public void Dispose()
        {
            Close();
        }

        internal Type FindCmdlet(string name)
        {
            if (!opened)
                throw new InvalidOperationException("The runspace is not open.");
            Type type;
            return cmdlets.TryGetValue(name, out type) ? type : null;
        }

        internal void AddCmdlets(IEnumerable<SessionStateCmdletEntry> entries)
        {
            foreach (SessionStateCmdletEntry entry in entries)
                cmdlets[entry.Name] = entry.ImplementingType;
        }
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace()
        {
            return new Runspace(InitialSessionState.CreateDefault());
        }

        public static Runspace CreateRunspace(InitialSessionState initialSessionState)
        {
            if (initialSessionState == null)
                throw new ArgumentNullException("initialSessionState");
            return new Runspace(initialSessionState);
        }
    }

    public class InitialSessionState
    {
        private const string SnapInsKey = @"SOFTWARE\Microsoft\PowerShell\1\PowerShellSnapIns\";
        private readonly InitialSessionStateEntryCollection<SessionStateCommandEntry> commands = new InitialSessionStateEntryCollection<SessionStateCommandEntry>();

        protected InitialSessionState() { }

        public InitialSessionStateEntryCollection<SessionStateCommandEntry> Commands { get { return commands; } }

        /// <summary>The engine's own commands (Add-PSSnapin) and the built-in cmdlets it holds (BuiltInCmdlets.cs).</summary>
        public static InitialSessionState CreateDefault()
        {
            // The default session here holds only these three cmdlets; the default session of
            // PowerShell holds its whole built-in set of commands.
            InitialSessionState state = new InitialSessionState();
            state.Commands.Add(new SessionStateCmdletEntry("Add-PSSnapin", typeof(AddPSSnapinCommand), null));
            state.Commands.Add(new SessionStateCmdletEntry("Sort-Object", typeof(SortObjectCommand), null));
            state.Commands.Add(new SessionStateCmdletEntry("Get-Process", typeof(GetProcessCommand), null));
            return state;
        }

        /// <summary>The default session with the cmdlets of the named snap-ins; those that are not installed are named in the warning.</summary>
        public static InitialSessionState Create(string[] snapInNameCollection, out PSConsoleLoadException warning)
        {
            InitialSessionState state = CreateDefault();
            List<string> missing = new List<string>();
            foreach (string name in snapInNameCollection ?? new string[0])
            {
                try
                {
                    foreach (SessionStateCmdletEntry entry in LoadSnapIn(name))
                        state.Commands.Add(entry);
                }
                catch (PSArgumentException e)
                {
                    missing.Add(e.Message);
                }
            }
            warning = missing.Count == 0 ? null : new PSConsoleLoadException(string.Join(" ", missing));
            return state;
        }

        /// <summary>Adds the cmdlets of binary modules: each name is the path of an assembly.</summary>
        public void ImportPSModule(string[] name)
        {
            // Each name is taken as a file path and its assembly is loaded at once; PowerShell's
            // ImportPSModule records the modules, by name or path, and imports them when the
            // runspace opens.
            foreach (string path in name)
                foreach (SessionStateCmdletEntry entry in CmdletsOf(Assembly.LoadFrom(IO.Path.GetFullPath(path))))
                    Commands.Add(entry);
        }

        /// <summary>The cmdlets of a snap-in installed under that name: every cmdlet class of its assembly.</summary>
        internal static List<SessionStateCmdletEntry> LoadSnapIn(string name)
        {
            string module = null, assemblyName = null;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SnapInsKey + name))
            {
                if (key != null)
                {
                    module = key.GetValue("ModuleName") as string;
                    assemblyName = key.GetValue("AssemblyName") as string;
                }
            }
            if (module == null && assemblyName == null)
                throw new PSArgumentException("The Windows PowerShell snap-in '" + name + "' is not installed on this computer.");
            Assembly assembly = module != null && IO.File.Exists(module) ? Assembly.LoadFrom(module) : Assembly.Load(assemblyName);
            return CmdletsOf(assembly);
        }

        internal static List<SessionStateCmdletEntry> CmdletsOf(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            List<SessionStateCmdletEntry> entries = new List<SessionStateCmdletEntry>();
            foreach (Type type in types)
            {
                CmdletAttribute attribute = (CmdletAttribute)Attribute.GetCustomAttribute(type, typeof(CmdletAttribute), false);
                if (attribute != null && !type.IsAbstract && typeof(Cmdlet).IsAssignableFrom(type))
                    entries.Add(new SessionStateCmdletEntry(attribute.VerbName + "-" + attribute.NounName, type, null));
            }
            return entries;
        }
    }

    public sealed class InitialSessionStateEntryCollection<T> : IEnumerable<T> where T : InitialSessionStateEntry
    {
        private readonly List<T> items = new List<T>();

        public void Add(T item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            items.Add(item);
        }

        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public abstract class InitialSessionStateEntry
    {
        protected InitialSessionStateEntry(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public abstract class SessionStateCommandEntry : InitialSessionStateEntry
    {
        protected SessionStateCommandEntry(string name) : base(name) { }
    }

    public sealed class SessionStateCmdletEntry : SessionStateCommandEntry
    {
        public SessionStateCmdletEntry(string name, Type implementingType, string helpFileName) : base(name)
        {
            // helpFileName is ignored here; PowerShell keeps it as the entry's HelpFileName.
            ImplementingType = implementingType;
        }

        public Type ImplementingType { get; private set; }
    }

    public class PSConsoleLoadException : Exception
    {
        public PSConsoleLoadException(string message) : base(message) { }
    }

    /// <summary>The session's variables, as a host reads and sets them between pipelines.</summary>
    public class SessionStateProxy
    {
        private readonly SessionState state;

        internal SessionStateProxy(SessionState state)
        {
            this.state = state;
        }

        public object GetVariable(string name)
        {
            return state.PSVariable.GetValue(name);
        }

        public void SetVariable(string name, object value)
        {
            state.PSVariable.Set(name, value);
        }
    }

    public sealed class Command
    {
        private readonly CommandParameterCollection parameters = new CommandParameterCollection();

        public Command(string command) : this(command, false) { }

        public Command(string command, bool isScript)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            CommandText = command;
            IsScript = isScript;
        }

        public string CommandText { get; private set; }
        public bool IsScript { get; private set; }
        public CommandParameterCollection Parameters { get { return parameters; } }

        public override string ToString() { return CommandText; }
    }

    /// <summary>A parameter by name with its value; a name alone (a switch, or a name whose value is the next
    /// argument, as a shell parses "-Name value"); or, with no name, a positional argument.</summary>
    public sealed class CommandParameter
    {
        public CommandParameter(string name) : this(name, null)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            NameOnly = true;
        }

        public CommandParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
        internal bool NameOnly { get; private set; }
    }

    public sealed class CommandParameterCollection : Collection<CommandParameter>
    {
        public void Add(string name) { Add(new CommandParameter(name)); }

        public void Add(string name, object value) { Add(new CommandParameter(name, value)); }
    }

    public sealed class CommandCollection : Collection<Command>
    {
        internal CommandCollection() { }
    }
}

namespace System.Management.Automation
{
    using System.Management.Automation.Runspaces;

    public sealed class PSCommand
    {
        private readonly CommandCollection commands = new CommandCollection();

        public CommandCollection Commands { get { return commands; } }

        public PSCommand AddCommand(Command command)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            commands.Add(command);
            return this;
        }
    }

    /// <summary>A pipeline of commands to run on the runspace its caller gives it.</summary>
    public sealed class PowerShell : IDisposable
    {
        private readonly PSDataStreams streams = new PSDataStreams();
        private readonly PSCommand commands = new PSCommand();

        private PowerShell() { }

        public static PowerShell Create() { return new PowerShell(); }

        public Runspace Runspace { get; set; }

        public PSCommand Commands { get { return commands; } }

        public PSDataStreams Streams { get { return streams; } }

        public Collection<PSObject> Invoke() { return Invoke(null); }

        public Collection<PSObject> Invoke(IEnumerable input)
        {
            Collection<PSObject> output = new Collection<PSObject>();
            Invoke(input, output);
            return output;
        }

        /// <summary>Runs the commands, adding each object of the last one to output as it is written; a terminating
        /// error (a command that is not found, a parameter that does not bind, a cmdlet that stops) is thrown.</summary>
        public void Invoke(IEnumerable input, IList<PSObject> output)
        {
            if (output == null)
                throw new ArgumentNullException("output");
            if (commands.Commands.Count == 0)
                throw new InvalidOperationException("No commands are specified.");
            // Runspace is passed on as it stands, null included; PowerShell gives an instance that
            // has no runspace a default runspace of its own.
            new CommandProcessor(Runspace, streams).Run(commands.Commands, input, item => output.Add(new PSObject(item)));
        }

        /// <summary>Nothing to release: the runspace is the caller's.</summary>
        public void Dispose() { }
    }

    /// <summary>The streams beside a pipeline's output.</summary>
    public sealed class PSDataStreams
    {
        /// <summary>
        /// Only these four streams exist here; PowerShell's PSDataStreams also has a Debug stream.
        /// </summary>
        private readonly PSDataCollection<ErrorRecord> error = new PSDataCollection<ErrorRecord>();
        private readonly PSDataCollection<WarningRecord> warning = new PSDataCollection<WarningRecord>();
        private readonly PSDataCollection<VerboseRecord> verbose = new PSDataCollection<VerboseRecord>();
        private readonly PSDataCollection<ProgressRecord> progress = new PSDataCollection<ProgressRecord>();

        internal PSDataStreams() { }

        public PSDataCollection<ErrorRecord> Error { get { return error; } }
        public PSDataCollection<WarningRecord> Warning { get { return warning; } }
        public PSDataCollection<VerboseRecord> Verbose { get { return verbose; } }
        public PSDataCollection<ProgressRecord> Progress { get { return progress; } }
    }

    /// <summary>A collection that tells as each item is added.</summary>
    public class PSDataCollection<T> : Collection<T>
    {
        public event EventHandler<DataAddedEventArgs> DataAdded;

        public new IEnumerator<T> GetEnumerator() { return base.GetEnumerator(); }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            EventHandler<DataAddedEventArgs> added = DataAdded;
            if (added != null)
                added(this, new DataAddedEventArgs(index));
        }
    }

    public sealed class DataAddedEventArgs : EventArgs
    {
        internal DataAddedEventArgs(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }

    public abstract class InformationalRecord
    {
        protected InformationalRecord(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public class WarningRecord : InformationalRecord
    {
        public WarningRecord(string message) : base(message) { }
    }

    public class VerboseRecord : InformationalRecord
    {
        public VerboseRecord(string message) : base(message) { }
    }

    public static class LanguagePrimitives
    {
        /// <summary>What the pipeline enumerates: a collection (not a string or a dictionary), else null.</summary>
        public static IEnumerable GetEnumerable(object obj)
        {
            PSObject wrapped = obj as PSObject;
            if (wrapped != null)
                obj = wrapped.BaseObject;
            IEnumerable items = obj as IEnumerable;
            return items == null || obj is string || obj is IDictionary ? null : items;
        }
    }

    /// <summary>Add-PSSnapin: adds the cmdlets of installed snap-ins to the session that runs it.</summary>
    [Cmdlet("Add", "PSSnapin")]
    internal sealed class AddPSSnapinCommand : PSCmdlet
    {
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
        public string[] Name { get; set; }

        internal Runspace Runspace { get; set; }

        protected override void ProcessRecord()
        {
            foreach (string name in Name)
            {
                try
                {
                    Runspace.AddCmdlets(InitialSessionState.LoadSnapIn(name));
                }
                catch (PSArgumentException e)
                {
                    WriteError(new ErrorRecord(e, "AddPSSnapInRead,Microsoft.PowerShell.Commands.AddPSSnapinCommand", ErrorCategory.InvalidArgument, name));
                }
            }
        }
    }
}
