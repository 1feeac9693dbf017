// Stand-in for the Windows PowerShell engine (System.Management.Automation): how a pipeline runs. Each
// command is found among the runspace's cmdlets, its parameters are bound (by name, alias, unique prefix and
// position, with the type conversions they need, and from pipeline input), and the cmdlet runs
// BeginProcessing/ProcessRecord/EndProcessing, writing to the command runtime that the engine hands it.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Security;

namespace System.Management.Automation
{
    internal sealed class CommandProcessor
    {
        private readonly Runspace runspace;
        private readonly PSDataStreams streams;

        internal CommandProcessor(Runspace runspace, PSDataStreams streams)
        {
            this.runspace = runspace;
            this.streams = streams;
        }

        /// <summary>Runs the commands as one pipeline: each command takes all the output of the one before it.</summary>
        internal void Run(IList<Command> commands, IEnumerable input, Action<object> output)
        {
            List<Type> types = new List<Type>();
            foreach (Command command in commands)
            {
                // A script command always ends in CommandNotFoundException here, while PowerShell
                // runs scripts.
                Type type = command.IsScript ? null : runspace.FindCmdlet(command.CommandText);
                if (type == null)
                    throw new CommandNotFoundException("The term '" + command.CommandText + "' is not recognized as the name of a cmdlet of the loaded snap-ins.");
                types.Add(type);
            }
            List<object> items = input == null ? null : input.Cast<object>().ToList();
            // Each command runs BeginProcessing, every ProcessRecord and EndProcessing, with its
            // output gathered in a list, before the next command starts. PowerShell calls every
            // command's BeginProcessing first and passes each object on as soon as it is written.
            for (int i = 0; i < commands.Count; i++)
            {
                List<object> results = new List<object>();
                RunCommand(commands[i], types[i], items, i == commands.Count - 1 ? output : results.Add);
                items = results;
            }
        }

        private void RunCommand(Command command, Type type, List<object> input, Action<object> sink)
        {
            Cmdlet cmdlet = (Cmdlet)Activator.CreateInstance(type, true);
            CommandRuntime runtime = new CommandRuntime(streams, command.CommandText, sink);
            ParameterBinder binder = new ParameterBinder(cmdlet, runtime);
            binder.BindArguments(command.Parameters);
            cmdlet.CommandRuntime = runtime;
            if (cmdlet is PSCmdlet)
                ((PSCmdlet)cmdlet).SessionState = runspace.SessionState;
            if (cmdlet is AddPSSnapinCommand)
                ((AddPSSnapinCommand)cmdlet).Runspace = runspace;
            try
            {
                Call(cmdlet, "BeginProcessing");
                if (input == null)
                {
                    binder.CheckMandatory();
                    Call(cmdlet, "ProcessRecord");
                }
                else
                {
                    foreach (object item in input)
                    {
                        binder.BindPipelineInput(item);
                        binder.CheckMandatory();
                        Call(cmdlet, "ProcessRecord");
                    }
                }
                Call(cmdlet, "EndProcessing");
            }
            catch (CmdletInvocationException)
            {
                throw;
            }
            catch (Exception e)
            {
                // An exception out of the cmdlet ends the pipeline, as PowerShell reports it.
                throw new CmdletInvocationException(new ErrorRecord(e, e.GetType().Name + "," + type.FullName, ErrorCategory.NotSpecified, null));
            }
        }

        private static void Call(Cmdlet cmdlet, string method)
        {
            try
            {
                typeof(Cmdlet).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cmdlet, null);
            }
            catch (TargetInvocationException e)
            {
                Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    /// <summary>The command runtime that the engine hands each cmdlet: output to the next command, the rest to the streams.</summary>
    internal sealed class CommandRuntime : ICommandRuntime
    {
        private readonly PSDataStreams streams;
        private readonly string command;
        private readonly Action<object> sink;

        internal CommandRuntime(PSDataStreams streams, string command, Action<object> sink)
        {
            this.streams = streams;
            this.command = command;
            this.sink = sink;
        }

        internal bool Verbose { get; set; }
        internal bool WhatIf { get; set; }

        public void WriteObject(object sendToPipeline)
        {
            sink(sendToPipeline);
        }

        /// <summary>A collection is written item by item; a string or a dictionary is one object.</summary>
        public void WriteObject(object sendToPipeline, bool enumerateCollection)
        {
            IEnumerable items = sendToPipeline as IEnumerable;
            if (!enumerateCollection || items == null || sendToPipeline is string || sendToPipeline is IDictionary)
                sink(sendToPipeline);
            else
                foreach (object item in items)
                    sink(item);
        }

        public void WriteError(ErrorRecord errorRecord)
        {
            streams.Error.Add(errorRecord);
        }

        public void WriteVerbose(string text)
        {
            // Only -Verbose turns this on; PowerShell also follows $VerbosePreference.
            if (Verbose)
                streams.Verbose.Add(new VerboseRecord(text));
        }

        public void WriteWarning(string text)
        {
            streams.Warning.Add(new WarningRecord(text));
        }

        public void WriteProgress(ProgressRecord progressRecord)
        {
            streams.Progress.Add(progressRecord);
        }

        /// <summary>With -WhatIf, tells what would be done (on the verbose stream) and does not do it.</summary>
        public bool ShouldProcess(string target)
        {
            // PowerShell writes the What if line to the host, not the verbose stream. With
            // -Confirm, or a ConfirmImpact at or above $ConfirmPreference, it also asks the user,
            // which never happens here.
            if (WhatIf)
                streams.Verbose.Add(new VerboseRecord("What if: Performing the operation \"" + command + "\" on target \"" + target + "\"."));
            return !WhatIf;
        }

        public void ThrowTerminatingError(ErrorRecord errorRecord)
        {
            throw new CmdletInvocationException(errorRecord);
        }
    }

    /// <summary>Binds a cmdlet's parameters from a command's parameters and from pipeline input.</summary>
    internal sealed class ParameterBinder
    {
        private class Parameter
        {
            public PropertyInfo Property;
            public ParameterAttribute Attribute;
            public string[] Names;
        }

        private readonly Cmdlet cmdlet;
        private readonly CommandRuntime runtime;
        private readonly List<Parameter> parameters = new List<Parameter>();
        private readonly HashSet<Parameter> bound = new HashSet<Parameter>();

        internal ParameterBinder(Cmdlet cmdlet, CommandRuntime runtime)
        {
            this.cmdlet = cmdlet;
            this.runtime = runtime;
            // Only public properties become parameters here, while PowerShell also binds public
            // fields marked with ParameterAttribute. Two ParameterAttributes on one property, as
            // parameter sets use, make GetCustomAttribute throw AmbiguousMatchException.
            foreach (PropertyInfo property in cmdlet.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterAttribute attribute = (ParameterAttribute)System.Attribute.GetCustomAttribute(property, typeof(ParameterAttribute));
                if (attribute == null)
                    continue;
                AliasAttribute alias = (AliasAttribute)System.Attribute.GetCustomAttribute(property, typeof(AliasAttribute));
                parameters.Add(new Parameter
                {
                    Property = property,
                    Attribute = attribute,
                    Names = new[] { property.Name }.Concat(alias == null ? new string[0] : alias.AliasNames).ToArray()
                });
            }
        }

        /// <summary>Named parameters first (a name alone takes the argument after it, unless it is a switch), then the
        /// arguments without a name by position. -Verbose and -WhatIf are the common parameters it knows.</summary>
        internal void BindArguments(IList<CommandParameter> arguments)
        {
            List<object> positional = new List<object>();
            for (int i = 0; i < arguments.Count; i++)
            {
                CommandParameter argument = arguments[i];
                if (argument.Name == null)
                {
                    positional.Add(argument.Value);
                    continue;
                }
                string name = argument.Name.TrimStart('-').TrimEnd(':');
                Parameter parameter = Find(name);
                object value = argument.Value;
                if (argument.NameOnly)
                {
                    if (parameter == null || parameter.Property.PropertyType == typeof(SwitchParameter))
                        value = true;
                    else if (i + 1 < arguments.Count && arguments[i + 1].Name == null)
                        value = arguments[++i].Value;
                    else
                        throw new ParameterBindingException("Missing an argument for parameter '" + name + "'.");
                }
                // Verbose and WhatIf must be spelled in full, and other common parameters such as
                // ErrorAction give the not-found error. PowerShell accepts every common parameter
                // by unique prefix, and offers WhatIf only on a cmdlet that supports
                // ShouldProcess.
                if (parameter != null)
                    Set(parameter, value);
                else if (name.Equals("Verbose", StringComparison.OrdinalIgnoreCase))
                    runtime.Verbose = System.Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else if (name.Equals("WhatIf", StringComparison.OrdinalIgnoreCase))
                    runtime.WhatIf = System.Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else
                    throw new ParameterBindingException("A parameter cannot be found that matches parameter name '" + name + "'.");
            }
            Queue<Parameter> byPosition = new Queue<Parameter>(parameters
                .Where(p => p.Attribute.Position != ParameterAttribute.PositionNotSet && !bound.Contains(p))
                .OrderBy(p => p.Attribute.Position));
            foreach (object value in positional)
            {
                if (byPosition.Count == 0)
                    throw new ParameterBindingException("A positional parameter cannot be found that accepts argument '" + value + "'.");
                Set(byPosition.Dequeue(), value);
            }
        }

        private Parameter Find(string name)
        {
            Parameter exact = parameters.FirstOrDefault(p => p.Names.Any(n => n.Equals(name, StringComparison.OrdinalIgnoreCase)));
            if (exact != null)
                return exact;
            List<Parameter> prefixed = parameters.Where(p => p.Names.Any(n => n.StartsWith(name, StringComparison.OrdinalIgnoreCase))).ToList();
            if (prefixed.Count > 1)
                throw new ParameterBindingException("Parameter cannot be processed because the parameter name '" + name + "' is ambiguous.");
            return prefixed.FirstOrDefault();
        }

        private void Set(Parameter parameter, object value)
        {
            object converted;
            try
            {
                converted = Convert(value, parameter.Property.PropertyType);
                ValidateNotNullOrEmptyAttribute validate = (ValidateNotNullOrEmptyAttribute)System.Attribute.GetCustomAttribute(
                    parameter.Property, typeof(ValidateNotNullOrEmptyAttribute));
                if (validate != null)
                    validate.Validate(converted);
            }
            catch (Exception e)
            {
                throw new ParameterBindingException("Cannot bind parameter '" + parameter.Property.Name + "'. " + (e.InnerException ?? e).Message, e);
            }
            parameter.Property.SetValue(cmdlet, converted, null);
            bound.Add(parameter);
        }

        /// <summary>An input object goes, as PowerShell binds it, to the parameter that takes it by value as it is, else to those
        /// that take its properties by name as they are, then to the same with type conversion.</summary>
        internal void BindPipelineInput(object item)
        {
            PSObject wrapped = item as PSObject;
            object baseObject = wrapped != null ? wrapped.BaseObject : item;
            foreach (bool convert in new[] { false, true })
            {
                foreach (Parameter parameter in parameters.Where(p => p.Attribute.ValueFromPipeline && !bound.Contains(p)))
                    if (TrySet(parameter, item, convert))
                        return;
                bool any = false;
                foreach (Parameter parameter in parameters.Where(p => p.Attribute.ValueFromPipelineByPropertyName && !bound.Contains(p)))
                {
                    foreach (string name in parameter.Names)
                    {
                        PSMemberInfo note = wrapped == null ? null : wrapped.Members[name];
                        MemberInfo member = baseObject.GetType().GetMember(name, MemberTypes.Property | MemberTypes.Field,
                            BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).FirstOrDefault();
                        if (note == null && member == null)
                            continue;
                        object value = note != null ? note.Value
                            : member is FieldInfo ? ((FieldInfo)member).GetValue(baseObject) : ((PropertyInfo)member).GetValue(baseObject, null);
                        any |= TrySet(parameter, value, convert);
                        break;
                    }
                }
                if (any)
                    return;
            }
        }

        private bool TrySet(Parameter parameter, object value, bool convert)
        {
            Type type = parameter.Property.PropertyType;
            if (!convert && !(type.IsInstanceOfType(value) || type == typeof(PSObject) || (type.IsArray && type.GetElementType().IsInstanceOfType(value))))
                return false;
            try
            {
                // Pipeline-bound values are neither added to bound nor reset, and they skip
                // ValidateNotNullOrEmpty. So a value one item does not supply keeps the previous
                // item's value, whereas PowerShell restores defaults before each item.
                parameter.Property.SetValue(cmdlet, Convert(value, type), null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal void CheckMandatory()
        {
            foreach (Parameter parameter in parameters.Where(p => p.Attribute.Mandatory && !bound.Contains(p)))
            {
                object value = parameter.Property.GetValue(cmdlet, null);
                // A mandatory parameter passes when its property already holds a value the cmdlet
                // set itself; PowerShell requires it to be bound.
                if (value == null || (value is string && ((string)value).Length == 0))
                    throw new ParameterBindingException("Missing an argument for the mandatory parameter '" + parameter.Property.Name + "'.");
            }
        }

        /// <summary>The conversions that the parameters need from a shell's strings and from pipeline objects.</summary>
        private static object Convert(object value, Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
                return value == null ? null : Convert(value, underlying);
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            // Here a string shaped as @{...} becomes a hashtable. In PowerShell the parser builds
            // hashtable literals, and a bound string stays a string.
            if (value is string && ((string)value).StartsWith("@{") && ((string)value).EndsWith("}") && type != typeof(string))
                value = HashtableOf((string)value);
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(PSObject))
                return new PSObject(value);
            if (value is PSObject)
                return Convert(((PSObject)value).BaseObject, type);
            if (type == typeof(SwitchParameter))
                return new SwitchParameter((bool)Convert(value, typeof(bool)));
            IEnumerable enumerable = LanguagePrimitives.GetEnumerable(value);
            object[] items = enumerable == null ? null : enumerable.Cast<object>().ToArray();
            // PowerShell has no conversion from a two-item user,password list to PSCredential.
            if (type == typeof(PSCredential))
            {
                // A user and a password: user,password.
                if (items == null || items.Length != 2)
                    throw new InvalidCastException("A credential is given as user,password.");
                SecureString password = new SecureString();
                foreach (char c in items[1].ToString())
                    password.AppendChar(c);
                return new PSCredential(items[0].ToString(), password);
            }
            if (type.IsArray)
            {
                items = items ?? new[] { value };
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(Convert(items[i], type.GetElementType()), i);
                return array;
            }
            if (items != null && items.Length == 1)
                return Convert(items[0], type);
            if (value is IDictionary && type.GetConstructor(Type.EmptyTypes) != null)
            {
                // As PowerShell casts a hashtable: a new object whose public properties and fields take its values.
                object made = Activator.CreateInstance(type);
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    MemberInfo member = type.GetMember(entry.Key.ToString(), MemberTypes.Property | MemberTypes.Field,
                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).FirstOrDefault();
                    if (member == null)
                        throw new InvalidCastException("The property '" + entry.Key + "' was not found for type " + type.FullName + ".");
                    if (member is FieldInfo)
                        ((FieldInfo)member).SetValue(made, Convert(entry.Value, ((FieldInfo)member).FieldType));
                    else
                        ((PropertyInfo)member).SetValue(made, Convert(entry.Value, ((PropertyInfo)member).PropertyType), null);
                }
                return made;
            }
            if (type.IsEnum)
                return Enum.Parse(type, value.ToString(), true);
            if (type == typeof(string))
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            // PowerShell rejects a string for a Boolean parameter, taking only Boolean values and
            // numbers, so "false" binds here but fails there.
            if (type == typeof(bool) && value is string)
                return bool.Parse((string)value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (converter.CanConvertFrom(value.GetType()))
                return converter.ConvertFrom(null, CultureInfo.InvariantCulture, value);
            throw new InvalidCastException("Cannot convert \"" + value + "\" to type " + type.FullName + ".");
        }

        /// <summary>A hashtable literal, @{Name=value;...}: a quoted value is a string, an unquoted one a number where it reads as one.</summary>
        private static Hashtable HashtableOf(string text)
        {
            Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in text.Substring(2, text.Length - 3).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                if (equals < 1)
                    throw new FormatException("A hashtable entry is written name=value: '" + pair + "'.");
                string item = pair.Substring(equals + 1).Trim();
                int number;
                table[pair.Substring(0, equals).Trim()] = item.Length > 1 && (item[0] == '\'' || item[0] == '"') && item[item.Length - 1] == item[0]
                    ? item.Substring(1, item.Length - 2)
                    : int.TryParse(item, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? (object)number : item;
            }
            return table;
        }
    }
}
