// Stand-in for the Windows PowerShell 5.1 runspace API that PowerShellStandard.Library does not
// carry: RunspaceConfiguration (snap-ins to load), PSSnapInException, Pipeline with its error
// and output readers, its input writer, cmdlet entries of a configuration, and Runspace.CreatePipeline. A configuration becomes an InitialSessionState, and a
// pipeline hands its commands to the PowerShell class on the runspace; at run time the engine stand-in
// (stubs/System.Management.Automation.Engine) runs them.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Management.Automation
{
    public class PSSnapInException : RuntimeException
    {
        public PSSnapInException() { }

        public PSSnapInException(string message) : base(message) { }

        public PSSnapInException(string message, Exception innerException) : base(message, innerException) { }
    }
}

namespace System.Management.Automation.Runspaces
{
    public class RunspaceConfiguration
    {
        private readonly List<string> snapIns = new List<string>();
        private readonly RunspaceConfigurationEntryCollection<CmdletConfigurationEntry> cmdlets = new RunspaceConfigurationEntryCollection<CmdletConfigurationEntry>();

        protected RunspaceConfiguration() { }

        public static RunspaceConfiguration Create()
        {
            return new RunspaceConfiguration();
        }

        /// <summary>Names of the snap-ins added so far, in order.</summary>
        public ReadOnlyCollection<string> SnapIns
        {
            get { return snapIns.AsReadOnly(); }
        }

        /// <summary>Cmdlets registered by class, added to the session beside the snap-ins.</summary>
        public RunspaceConfigurationEntryCollection<CmdletConfigurationEntry> Cmdlets
        {
            get { return cmdlets; }
        }

        /// <summary>Adds a snap-in by name; it loads when a runspace is made from this configuration.</summary>
        public string AddPSSnapIn(string name, out PSSnapInException warning)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            warning = null;
            if (!snapIns.Contains(name))
                snapIns.Add(name);
            return name;
        }

        /// <summary>RunspaceFactory.CreateRunspace takes the session state this configuration describes.</summary>
        public static implicit operator InitialSessionState(RunspaceConfiguration configuration)
        {
            InitialSessionState state;
            if (configuration.snapIns.Count == 0)
                state = InitialSessionState.CreateDefault();
            else
            {
                PSConsoleLoadException warning;
                state = InitialSessionState.Create(configuration.snapIns.ToArray(), out warning);
            }
            foreach (CmdletConfigurationEntry entry in configuration.cmdlets)
                state.Commands.Add(new SessionStateCmdletEntry(entry.Name, entry.ImplementingType, entry.HelpFileName));
            return state;
        }
    }

    public class RunspaceConfigurationEntryCollection<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        public void Append(T item)
        {
            items.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        Collections.IEnumerator Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class CmdletConfigurationEntry
    {
        public CmdletConfigurationEntry(string name, Type implementingType, string helpFileName)
        {
            Name = name;
            ImplementingType = implementingType;
            HelpFileName = helpFileName;
        }

        public string Name { get; private set; }
        public Type ImplementingType { get; private set; }
        public string HelpFileName { get; private set; }
    }

    /// <summary>Collects the objects fed into a pipeline before it is invoked.</summary>
    public class PipelineWriter
    {
        private readonly List<object> items = new List<object>();

        internal List<object> Items
        {
            get { return items; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>Writes one object; with enumerateCollection a collection is written item by item. Returns how many were written.</summary>
        public int Write(object obj, bool enumerateCollection)
        {
            Collections.IEnumerable collection = enumerateCollection ? LanguagePrimitives.GetEnumerable(obj) : null;
            if (collection == null)
            {
                items.Add(obj);
                return 1;
            }
            int count = 0;
            foreach (object item in collection)
            {
                items.Add(item);
                count++;
            }
            return count;
        }

        public int Write(object obj)
        {
            return Write(obj, false);
        }
    }

    public class PipelineReader<T>
    {
        private readonly Queue<T> items;

        public PipelineReader(IEnumerable<T> items)
        {
            this.items = new Queue<T>(items);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public Collection<T> ReadToEnd()
        {
            Collection<T> all = new Collection<T>();
            while (items.Count > 0)
                all.Add(items.Dequeue());
            return all;
        }
    }

    public class Pipeline : IDisposable
    {
        private readonly Runspace runspace;
        private readonly CommandCollection commands;
        private PipelineReader<object> error = new PipelineReader<object>(new object[0]);
        private PipelineReader<PSObject> output = new PipelineReader<PSObject>(new PSObject[0]);
        private readonly PipelineWriter input = new PipelineWriter();

        internal Pipeline(Runspace runspace)
        {
            this.runspace = runspace;
            // CommandCollection has no public constructor; an empty PSCommand hands one out.
            this.commands = new PSCommand().Commands;
        }

        public Runspace Runspace
        {
            get { return runspace; }
        }

        public CommandCollection Commands
        {
            get { return commands; }
        }

        /// <summary>Objects written here are piped into the first command when the pipeline is invoked.</summary>
        public PipelineWriter Input
        {
            get { return input; }
        }

        /// <summary>The error records of the last Invoke, each wrapped in a PSObject.</summary>
        public PipelineReader<object> Error
        {
            get { return error; }
        }

        /// <summary>The output objects of the last Invoke, the same ones that Invoke returned.</summary>
        public PipelineReader<PSObject> Output
        {
            get { return output; }
        }

        /// <summary>Runs the commands as one pipeline on the runspace and returns its output.</summary>
        public Collection<PSObject> Invoke()
        {
            using (PowerShell shell = PowerShell.Create())
            {
                shell.Runspace = runspace;
                foreach (Command command in commands)
                    shell.Commands.AddCommand(command);
                Collection<PSObject> result = input.Count > 0 ? shell.Invoke(input.Items) : shell.Invoke();
                List<object> errors = new List<object>();
                foreach (ErrorRecord record in shell.Streams.Error)
                    errors.Add(new PSObject(record));
                error = new PipelineReader<object>(errors);
                output = new PipelineReader<PSObject>(result);
                return result;
            }
        }

        public void Dispose()
        {
            commands.Clear();
        }
    }

    public static class RunspacePipelineExtensions
    {
        public static Pipeline CreatePipeline(this Runspace runspace)
        {
            if (runspace == null)
                throw new ArgumentNullException("runspace");
            return new Pipeline(runspace);
        }
    }
}
