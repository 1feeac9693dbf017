// Stand-in for the Windows PowerShell engine (System.Management.Automation), which Mono does not have:
// the cmdlet base classes, the command runtime they write to, the attributes the engine binds parameters by,
// and the session variables. The engine's pipeline (CommandProcessor.cs) binds each cmdlet, hands it its
// ICommandRuntime and its runspace's SessionState and runs BeginProcessing/ProcessRecord/EndProcessing.
using System.Collections.Generic;
using System.Reflection;

[assembly: AssemblyVersion("3.0.0.0")]

namespace System.Management.Automation
{
    /// <summary>Where a cmdlet's output, errors and messages go; the host implements it.</summary>
    public interface ICommandRuntime
    {
        void WriteObject(object sendToPipeline);
        void WriteObject(object sendToPipeline, bool enumerateCollection);
        void WriteError(ErrorRecord errorRecord);
        void WriteVerbose(string text);
        void WriteWarning(string text);
        void WriteProgress(ProgressRecord progressRecord);
        bool ShouldProcess(string target);
        void ThrowTerminatingError(ErrorRecord errorRecord);
    }

    public abstract class Cmdlet
    {
        public ICommandRuntime CommandRuntime { get; set; }

        protected virtual void BeginProcessing() { }

        protected virtual void ProcessRecord() { }

        protected virtual void EndProcessing() { }

        protected virtual void StopProcessing() { }

        private ICommandRuntime Runtime
        {
            get
            {
                if (CommandRuntime == null)
                    throw new InvalidOperationException("The cmdlet runs outside a command runtime.");
                return CommandRuntime;
            }
        }

        public void WriteObject(object sendToPipeline) { Runtime.WriteObject(sendToPipeline); }

        public void WriteObject(object sendToPipeline, bool enumerateCollection) { Runtime.WriteObject(sendToPipeline, enumerateCollection); }

        public void WriteError(ErrorRecord errorRecord)
        {
            if (errorRecord == null)
                throw new ArgumentNullException("errorRecord");
            Runtime.WriteError(errorRecord);
        }

        public void WriteVerbose(string text) { Runtime.WriteVerbose(text); }

        public void WriteWarning(string text) { Runtime.WriteWarning(text); }

        public void WriteProgress(ProgressRecord progressRecord)
        {
            if (progressRecord == null)
                throw new ArgumentNullException("progressRecord");
            Runtime.WriteProgress(progressRecord);
        }

        /// <summary>
        /// With no command runtime this throws InvalidOperationException, while PowerShell's
        /// Cmdlet.ShouldProcess then returns true.
        /// </summary>
        public bool ShouldProcess(string target) { return Runtime.ShouldProcess(target); }

        public void ThrowTerminatingError(ErrorRecord errorRecord)
        {
            if (errorRecord == null)
                throw new ArgumentNullException("errorRecord");
            Runtime.ThrowTerminatingError(errorRecord);
        }
    }

    public abstract class PSCmdlet : Cmdlet
    {
        /// <summary>The session's variables; the engine hands every command of a runspace the same one.</summary>
        public SessionState SessionState { get; internal set; }
    }

    public sealed class SessionState
    {
        private readonly PSVariableIntrinsics variables = new PSVariableIntrinsics();

        public PSVariableIntrinsics PSVariable { get { return variables; } }
    }

    /// <summary>Session variables by name, without regard to case, as PowerShell names them.</summary>
    public sealed class PSVariableIntrinsics
    {
        private readonly Dictionary<string, PSVariable> variables = new Dictionary<string, PSVariable>(StringComparer.OrdinalIgnoreCase);

        internal PSVariableIntrinsics() { }

        /// <summary>The variable, or null when none has that name.</summary>
        public PSVariable Get(string name)
        {
            PSVariable variable;
            return variables.TryGetValue(name, out variable) ? variable : null;
        }

        public object GetValue(string name)
        {
            PSVariable variable = Get(name);
            return variable == null ? null : variable.Value;
        }

        public void Set(string name, object value)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            // Set always stores a new PSVariable in one flat table, so a PSVariable taken earlier
            // by Get keeps its old value, and a name such as global:x is just another key.
            // PowerShell updates the existing variable, honours its read-only and constant
            // options, and resolves scope prefixes.
            variables[name] = new PSVariable(name, value);
        }
    }

    public class PSVariable
    {
        public PSVariable(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public virtual object Value { get; set; }
    }

    public enum ConfirmImpact { None, Low, Medium, High }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CmdletAttribute : Attribute
    {
        public CmdletAttribute(string verbName, string nounName)
        {
            VerbName = verbName;
            NounName = nounName;
        }

        public string VerbName { get; private set; }
        public string NounName { get; private set; }
        public bool SupportsShouldProcess { get; set; }
        /// <summary>
        /// Left unset, ConfirmImpact stays None here, whereas PowerShell's CmdletAttribute defaults
        /// it to Medium.
        /// </summary>
        public ConfirmImpact ConfirmImpact { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public sealed class ParameterAttribute : Attribute
    {
        public const int PositionNotSet = int.MinValue;

        public ParameterAttribute()
        {
            Position = PositionNotSet;
        }

        public bool Mandatory { get; set; }
        public int Position { get; set; }
        public bool ValueFromPipeline { get; set; }
        public bool ValueFromPipelineByPropertyName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class AliasAttribute : Attribute
    {
        public AliasAttribute(params string[] aliasNames)
        {
            AliasNames = aliasNames;
        }

        public IList<string> AliasNames { get; private set; }
    }

    /// <summary>The argument may be neither null, nor an empty string, nor an empty collection.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ValidateNotNullOrEmptyAttribute : Attribute
    {
        public void Validate(object arguments)
        {
            if (arguments == null)
                throw new ArgumentException("The argument is null.");
            string text = arguments as string;
            // Only an empty collection fails here. PowerShell's attribute also rejects a
            // collection holding a null or empty-string element, and throws
            // ValidationMetadataException rather than ArgumentException.
            if (text != null ? text.Length == 0 : arguments is Collections.ICollection && ((Collections.ICollection)arguments).Count == 0)
                throw new ArgumentException("The argument is empty.");
        }
    }
}
