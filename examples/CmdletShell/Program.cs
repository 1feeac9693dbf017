// The shell's part for the snap-ins' cmdlets, which Windows PowerShell runs and Mono cannot:
//   mono CmdletShell.exe <snap-in.dll>... [script]
// loads the snap-in assemblies, then reads one command a line from the script file or standard input:
//   Verb-Noun -Name value -Alias:value positional 'quoted value' a,b,c -Switch -Credential user,password | Verb-Noun ...
//   $name = Verb-Noun ...      $name = 'value'      $name
// Parameters bind by name, alias, unique prefix and position; output objects pass through "|" to the
// parameter that takes pipeline input (by value, else by property name). -Verbose and -WhatIf are the
// common parameters it knows. Session variables live from line to line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Security;

namespace CmdletShell
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Shell shell = new Shell(Console.Out);
            TextReader script = Console.In;
            foreach (string arg in args)
            {
                if (arg.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                    shell.LoadSnapIn(arg);
                else
                    script = File.OpenText(arg);
            }
            string line;
            while ((line = script.ReadLine()) != null)
                shell.RunLine(line);
            return shell.HadErrors ? 1 : 0;
        }
    }

    /// <summary>Thrown by ThrowTerminatingError: the pipeline stops with this record.</summary>
    public class TerminatingErrorException : Exception
    {
        public TerminatingErrorException(ErrorRecord record) : base(record.ToString(), record.Exception)
        {
            Record = record;
        }

        public ErrorRecord Record { get; private set; }
    }

    public class Shell
    {
        private readonly Dictionary<string, Type> cmdlets = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> folders = new List<string>();
        private readonly SessionState session = new SessionState();
        private readonly TextWriter output;

        public Shell(TextWriter output)
        {
            this.output = output;
            // A snap-in's own references lie beside it.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = new AssemblyName(e.Name).Name + ".dll";
                string path = folders.Select(folder => Path.Combine(folder, file)).FirstOrDefault(File.Exists);
                return path == null ? null : Assembly.LoadFrom(path);
            };
        }

        public bool HadErrors { get; private set; }

        public void LoadSnapIn(string path)
        {
            string full = Path.GetFullPath(path);
            folders.Add(Path.GetDirectoryName(full));
            Type[] types;
            try
            {
                types = Assembly.LoadFrom(full).GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            foreach (Type type in types)
            {
                CmdletAttribute attribute = (CmdletAttribute)Attribute.GetCustomAttribute(type, typeof(CmdletAttribute), false);
                if (attribute != null && !type.IsAbstract && typeof(Cmdlet).IsAssignableFrom(type))
                    cmdlets[attribute.VerbName + "-" + attribute.NounName] = type;
            }
        }

        public void RunLine(string line)
        {
            if (line.Trim().Length == 0 || line.Trim().StartsWith("#"))
                return;
            output.WriteLine("PS> " + line.Trim());
            try
            {
                List<Token> tokens = Token.Split(line);
                if (tokens.Count > 1 && tokens[0].Kind == TokenKind.Variable && tokens[1].Kind == TokenKind.Word && tokens[1].Text == "=")
                {
                    List<object> values = Evaluate(tokens.Skip(2).ToList(), true);
                    session.PSVariable.Set(tokens[0].Text, values.Count == 1 ? values[0] : values.ToArray());
                }
                else
                {
                    foreach (object value in Evaluate(tokens, false))
                        Print(value);
                }
            }
            catch (TerminatingErrorException e)
            {
                PrintError(e.Record);
            }
            catch (Exception e)
            {
                HadErrors = true;
                output.WriteLine("ERROR: " + e.Message);
            }
        }

        /// <summary>A pipeline's output (printed as it comes unless captured), or a value: a string, a variable, or an array of them.</summary>
        private List<object> Evaluate(List<Token> tokens, bool capture)
        {
            if (tokens.Count > 0 && tokens[0].Kind == TokenKind.Word)
                return RunPipeline(tokens, capture);
            return new List<object> { Value(tokens) };
        }

        private List<object> RunPipeline(List<Token> tokens, bool capture)
        {
            List<List<Token>> stages = SplitAtPipes(tokens);
            List<object> input = null;
            for (int i = 0; i < stages.Count; i++)
            {
                bool last = i == stages.Count - 1;
                List<object> results = new List<object>();
                Action<object> sink = last && !capture ? (Action<object>)Print : results.Add;
                RunCommand(stages[i], input, sink);
                input = results;
            }
            return input;
        }

        private void RunCommand(List<Token> tokens, List<object> input, Action<object> sink)
        {
            Type type;
            if (tokens.Count == 0 || !cmdlets.TryGetValue(tokens[0].Text, out type))
                throw new InvalidOperationException("The term '" + (tokens.Count == 0 ? "" : tokens[0].Text) + "' is not recognized as the name of a cmdlet of the loaded snap-ins.");
            Cmdlet cmdlet = (Cmdlet)Activator.CreateInstance(type);
            Runtime runtime = new Runtime(this, tokens[0].Text, sink);
            Binder binder = new Binder(cmdlet, runtime);
            binder.BindArguments(tokens.Skip(1).ToList(), this);
            cmdlet.CommandRuntime = runtime;
            if (cmdlet is PSCmdlet)
                ((PSCmdlet)cmdlet).SessionState = session;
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
            catch (TerminatingErrorException)
            {
                throw;
            }
            catch (Exception e)
            {
                // An exception out of the cmdlet ends the pipeline, as PowerShell reports it.
                throw new TerminatingErrorException(new ErrorRecord(e, e.GetType().Name + "," + type.FullName, ErrorCategory.NotSpecified, null));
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
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal object Variable(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "true": return true;
                case "false": return false;
                case "null": return null;
                default: return session.PSVariable.GetValue(name);
            }
        }

        /// <summary>One argument: a word, a quoted string or a variable, or several of them joined by commas (an array).</summary>
        internal object Value(List<Token> tokens)
        {
            List<object> items = new List<object>();
            foreach (Token token in tokens)
            {
                if (token.Kind == TokenKind.Comma)
                    continue;
                items.Add(token.Kind == TokenKind.Variable ? Variable(token.Text) : token.Text);
            }
            return tokens.Any(t => t.Kind == TokenKind.Comma) ? items.ToArray() : items.FirstOrDefault();
        }

        private static List<List<Token>> SplitAtPipes(List<Token> tokens)
        {
            List<List<Token>> stages = new List<List<Token>> { new List<Token>() };
            foreach (Token token in tokens)
            {
                if (token.Kind == TokenKind.Pipe)
                    stages.Add(new List<Token>());
                else
                    stages[stages.Count - 1].Add(token);
            }
            return stages;
        }

        internal void Print(object value)
        {
            if (value == null)
                return;
            if (value is IEnumerable && !(value is string) && !(value is IDictionary))
            {
                foreach (object item in (IEnumerable)value)
                    Print(item);
                return;
            }
            PSObject wrapped = value as PSObject;
            List<KeyValuePair<string, object>> properties = new List<KeyValuePair<string, object>>();
            object baseObject = wrapped != null ? wrapped.BaseObject : value;
            if (wrapped != null && wrapped.Members.Any())
                properties.AddRange(wrapped.Members.Select(m => new KeyValuePair<string, object>(m.Name, m.Value)));
            else if (!(baseObject is string || baseObject.GetType().IsPrimitive || baseObject.GetType().IsEnum || baseObject is DateTime || baseObject is Guid))
            {
                foreach (MemberInfo member in baseObject.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
                {
                    PropertyInfo property = member as PropertyInfo;
                    FieldInfo field = member as FieldInfo;
                    if (field == null && (property == null || property.GetIndexParameters().Length > 0 || !property.CanRead))
                        continue;
                    object memberValue;
                    try { memberValue = field != null ? field.GetValue(baseObject) : property.GetValue(baseObject, null); }
                    catch (Exception e) { memberValue = "(" + (e.InnerException ?? e).Message + ")"; }
                    properties.Add(new KeyValuePair<string, object>(member.Name, memberValue));
                }
            }
            // Members that hold nothing are left out, to keep wide objects short.
            properties.RemoveAll(p => p.Value == null);
            if (properties.Count == 0)
            {
                output.WriteLine(Convert.ToString(baseObject, CultureInfo.InvariantCulture));
                return;
            }
            int width = properties.Max(p => p.Key.Length);
            foreach (KeyValuePair<string, object> property in properties)
                output.WriteLine(property.Key.PadRight(width) + " : " + Text(property.Value));
            output.WriteLine();
        }

        private static string Text(object value)
        {
            IEnumerable items = value as IEnumerable;
            if (items != null && !(value is string))
                return "{" + string.Join(", ", items.Cast<object>().Select(Text)) + "}";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal void PrintError(ErrorRecord record)
        {
            HadErrors = true;
            output.WriteLine("ERROR: " + record);
            output.WriteLine("    + CategoryInfo          : " + record.CategoryInfo.Category);
            output.WriteLine("    + FullyQualifiedErrorId : " + record.FullyQualifiedErrorId);
        }

        internal void PrintMessage(string kind, string text)
        {
            output.WriteLine(kind + ": " + text);
        }
    }

    /// <summary>The command runtime that the shell hands each cmdlet.</summary>
    public class Runtime : ICommandRuntime
    {
        private readonly Shell shell;
        private readonly string command;
        private readonly Action<object> sink;

        public Runtime(Shell shell, string command, Action<object> sink)
        {
            this.shell = shell;
            this.command = command;
            this.sink = sink;
        }

        public bool Verbose { get; set; }
        public bool WhatIf { get; set; }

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
            shell.PrintError(errorRecord);
        }

        public void WriteVerbose(string text)
        {
            if (Verbose)
                shell.PrintMessage("VERBOSE", text);
        }

        public void WriteWarning(string text)
        {
            shell.PrintMessage("WARNING", text);
        }

        public void WriteProgress(ProgressRecord progressRecord)
        {
            if (Verbose)
                shell.PrintMessage("PROGRESS", progressRecord.Activity + ": " + progressRecord.StatusDescription);
        }

        public bool ShouldProcess(string target)
        {
            if (WhatIf)
                shell.PrintMessage("What if", "Performing the operation \"" + command + "\" on target \"" + target + "\".");
            return !WhatIf;
        }

        public void ThrowTerminatingError(ErrorRecord errorRecord)
        {
            throw new TerminatingErrorException(errorRecord);
        }
    }

    /// <summary>Binds a cmdlet's parameters from its arguments and from pipeline input.</summary>
    public class Binder
    {
        private class Parameter
        {
            public PropertyInfo Property;
            public ParameterAttribute Attribute;
            public string[] Names;
        }

        private readonly Cmdlet cmdlet;
        private readonly Runtime runtime;
        private readonly List<Parameter> parameters = new List<Parameter>();
        private readonly HashSet<Parameter> bound = new HashSet<Parameter>();

        public Binder(Cmdlet cmdlet, Runtime runtime)
        {
            this.cmdlet = cmdlet;
            this.runtime = runtime;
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

        public void BindArguments(List<Token> tokens, Shell shell)
        {
            List<object> positional = new List<object>();
            for (int i = 0; i < tokens.Count; i++)
            {
                Token token = tokens[i];
                if (token.Kind != TokenKind.Word || !token.Text.StartsWith("-") || token.Text.Length < 2 || char.IsDigit(token.Text[1]))
                {
                    positional.Add(shell.Value(TakeValue(tokens, ref i)));
                    continue;
                }
                string name = token.Text.Substring(1);
                string attached = null;
                int colon = name.IndexOf(':');
                if (colon >= 0)
                {
                    attached = name.Substring(colon + 1);
                    name = name.Substring(0, colon);
                }
                Parameter parameter = Find(name);
                bool isSwitch = parameter == null || parameter.Property.PropertyType == typeof(SwitchParameter);
                object value;
                if (attached != null && attached.Length > 0)
                    value = attached.StartsWith("$") ? shell.Variable(attached.Substring(1)) : attached;
                else if (isSwitch)
                    value = true;
                else if (i + 1 < tokens.Count)
                {
                    i++;
                    value = shell.Value(TakeValue(tokens, ref i));
                }
                else
                    throw new ArgumentException("Missing an argument for parameter '" + name + "'.");
                if (parameter != null)
                    Set(parameter, value);
                else if (name.Equals("Verbose", StringComparison.OrdinalIgnoreCase))
                    runtime.Verbose = System.Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else if (name.Equals("WhatIf", StringComparison.OrdinalIgnoreCase))
                    runtime.WhatIf = System.Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else
                    throw new ArgumentException("A parameter cannot be found that matches parameter name '" + name + "'.");
            }
            Queue<Parameter> byPosition = new Queue<Parameter>(parameters
                .Where(p => p.Attribute.Position != ParameterAttribute.PositionNotSet && !bound.Contains(p))
                .OrderBy(p => p.Attribute.Position));
            foreach (object value in positional)
            {
                if (byPosition.Count == 0)
                    throw new ArgumentException("A positional parameter cannot be found that accepts argument '" + value + "'.");
                Set(byPosition.Dequeue(), value);
            }
        }

        /// <summary>The tokens of one argument: a value and the values that commas join to it.</summary>
        private static List<Token> TakeValue(List<Token> tokens, ref int i)
        {
            List<Token> value = new List<Token> { tokens[i] };
            while (i + 2 < tokens.Count && tokens[i + 1].Kind == TokenKind.Comma)
            {
                value.Add(tokens[i + 1]);
                value.Add(tokens[i + 2]);
                i += 2;
            }
            return value;
        }

        private Parameter Find(string name)
        {
            Parameter exact = parameters.FirstOrDefault(p => p.Names.Any(n => n.Equals(name, StringComparison.OrdinalIgnoreCase)));
            if (exact != null)
                return exact;
            List<Parameter> prefixed = parameters.Where(p => p.Names.Any(n => n.StartsWith(name, StringComparison.OrdinalIgnoreCase))).ToList();
            if (prefixed.Count > 1)
                throw new ArgumentException("Parameter cannot be processed because the parameter name '" + name + "' is ambiguous.");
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
                throw new ArgumentException("Cannot bind parameter '" + parameter.Property.Name + "'. " + (e.InnerException ?? e).Message, e);
            }
            parameter.Property.SetValue(cmdlet, converted, null);
            bound.Add(parameter);
        }

        /// <summary>An input object goes, as PowerShell binds it, to the parameter that takes it by value as it is, else to those
        /// that take its properties by name as they are, then to the same with type conversion.</summary>
        public void BindPipelineInput(object item)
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
                parameter.Property.SetValue(cmdlet, Convert(value, type), null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void CheckMandatory()
        {
            foreach (Parameter parameter in parameters.Where(p => p.Attribute.Mandatory && !bound.Contains(p)))
            {
                object value = parameter.Property.GetValue(cmdlet, null);
                if (value == null || (value is string && ((string)value).Length == 0))
                    throw new ArgumentException("Missing an argument for the mandatory parameter '" + parameter.Property.Name + "'.");
            }
        }

        /// <summary>The conversions that the parameters need from the shell's strings and from pipeline objects.</summary>
        public static object Convert(object value, Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
                return value == null ? null : Convert(value, underlying);
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(PSObject))
                return new PSObject(value);
            if (value is PSObject)
                return Convert(((PSObject)value).BaseObject, type);
            if (type == typeof(SwitchParameter))
                return new SwitchParameter((bool)Convert(value, typeof(bool)));
            object[] items = value is string ? null : (value as IEnumerable)?.Cast<object>().ToArray();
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
            if (type.IsEnum)
                return Enum.Parse(type, value.ToString(), true);
            if (type == typeof(string))
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type == typeof(bool) && value is string)
                return bool.Parse((string)value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (converter.CanConvertFrom(value.GetType()))
                return converter.ConvertFrom(null, CultureInfo.InvariantCulture, value);
            throw new InvalidCastException("Cannot convert \"" + value + "\" to type " + type.FullName + ".");
        }
    }

    public enum TokenKind { Word, Quoted, Variable, Comma, Pipe }

    public class Token
    {
        public TokenKind Kind;
        public string Text;

        /// <summary>Splits a line into words, quoted strings ('' or "" doubles a quote), $variables, commas and pipes; # starts a comment.</summary>
        public static List<Token> Split(string line)
        {
            List<Token> tokens = new List<Token>();
            int i = 0;
            while (i < line.Length)
            {
                char c = line[i];
                if (char.IsWhiteSpace(c))
                    i++;
                else if (c == '#')
                    break;
                else if (c == ',' || c == '|')
                {
                    tokens.Add(new Token { Kind = c == ',' ? TokenKind.Comma : TokenKind.Pipe, Text = c.ToString() });
                    i++;
                }
                else if (c == '\'' || c == '"')
                {
                    System.Text.StringBuilder text = new System.Text.StringBuilder();
                    for (i++; i < line.Length; i++)
                    {
                        if (line[i] == c && (i + 1 >= line.Length || line[i + 1] != c))
                            break;
                        if (line[i] == c)
                            i++;
                        text.Append(line[i]);
                    }
                    if (i >= line.Length)
                        throw new FormatException("The string is missing its closing quote: " + line);
                    i++;
                    tokens.Add(new Token { Kind = TokenKind.Quoted, Text = text.ToString() });
                }
                else
                {
                    int start = i;
                    while (i < line.Length && !char.IsWhiteSpace(line[i]) && line[i] != ',' && line[i] != '|')
                        i++;
                    string word = line.Substring(start, i - start);
                    bool variable = word.Length > 1 && word[0] == '$';
                    tokens.Add(new Token { Kind = variable ? TokenKind.Variable : TokenKind.Word, Text = variable ? word.Substring(1) : word });
                }
            }
            return tokens;
        }
    }
}
