// The shell's part for the snap-ins' cmdlets, which Windows PowerShell runs and Mono cannot:
//   mono CmdletShell.exe <snap-in.dll>... [script]
// loads the snap-in assemblies, then reads one command a line from the script file or standard input:
//   Verb-Noun -Name value -Alias:value positional 'quoted value' a,b,c -Switch -Credential user,password | Verb-Noun ...
//   $name = Verb-Noun ...      $name = 'value'      $name      $name.Member
// Each line's commands go to the engine (stubs/System.Management.Automation.Engine) as one pipeline on the
// shell's runspace, whose binder binds the parameters by name, alias, unique prefix and position and
// passes output objects through "|" to the parameter that takes pipeline input. Session variables live
// in the runspace from line to line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;

namespace CmdletShell
{
    public static class Program
    {
        /// <summary>
        /// Each argument ending in ".dll" (in any letter case) is loaded as a snap-in, in the given
        /// order. Any other argument becomes the script, so with several the last one is read, and
        /// with none, standard input is read. The exit code is 1 once any line reported an error,
        /// and 0 otherwise.
        /// </summary>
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
            // Lines are read until ReadLine returns null at the end of input. RunLine catches each
            // line's failure, so a bad line does not stop the ones after it.
            while ((line = script.ReadLine()) != null)
                shell.RunLine(line);
            return shell.HadErrors ? 1 : 0;
        }
    }

    /// <summary>
    /// Holds what must outlive a single line: the session state that snap-ins are imported into,
    /// their folders for assembly resolution, the output writer, and the runspace, which is opened
    /// lazily.
    /// </summary>
    public class Shell
    {
        /// <summary>
        /// The runspace is built from this state when it is first used, so snap-ins must be
        /// imported before the first line runs, as Main does.
        /// </summary>
        private readonly InitialSessionState state = InitialSessionState.CreateDefault();
        /// <summary>
        /// Holds the folders of the loaded snap-ins, which the resolver searches in load order.
        /// </summary>
        private readonly List<string> folders = new List<string>();
        private readonly TextWriter output;
        private Runspace runspace;

        public Shell(TextWriter output)
        {
            this.output = output;
            // A snap-in's own references lie beside it.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                // Only the simple name is used, so a request for "Foo.Bar, Version=…,
                // Culture=neutral" looks for "Foo.Bar.dll" in each folder. The first file that
                // exists is loaded, and null lets the load failure go on.
                string file = new AssemblyName(e.Name).Name + ".dll";
                string path = folders.Select(folder => Path.Combine(folder, file)).FirstOrDefault(File.Exists);
                return path == null ? null : Assembly.LoadFrom(path);
            };
        }

        /// <summary>
        /// This is set by PrintError and by the general catch in RunLine, and is never cleared, so
        /// one failing line makes the whole run exit with 1.
        /// </summary>
        public bool HadErrors { get; private set; }

        /// <summary>Adds the cmdlets of a snap-in assembly to the session, by their [Cmdlet] verb and noun.</summary>
        public void LoadSnapIn(string path)
        {
            // GetFullPath makes a relative argument such as lib/a.dll yield an absolute folder,
            // resolved against the current directory.
            folders.Add(Path.GetDirectoryName(Path.GetFullPath(path)));
            state.ImportPSModule(new[] { path });
        }

        /// <summary>The session: a runspace of the engine, opened at the first line with the snap-ins' cmdlets.</summary>
        private Runspace Session
        {
            get
            {
                if (runspace == null)
                {
                    runspace = RunspaceFactory.CreateRunspace(state);
                    runspace.Open();
                }
                return runspace;
            }
        }

        public void RunLine(string line)
        {
            // Blank lines and lines starting with "#" are skipped without being echoed.
            if (line.Trim().Length == 0 || line.Trim().StartsWith("#"))
                return;
            output.WriteLine("PS> " + line.Trim());
            try
            {
                List<Token> tokens = Token.Split(line);
                // An assignment needs spaces around "=". "$s = Get-Thing" splits into Variable
                // "s", Word "=", and Word "Get-Thing", but "$s=Get-Thing" is a single Variable
                // token with text "s=Get-Thing".
                if (tokens.Count > 1 && tokens[0].Kind == TokenKind.Variable && tokens[1].Kind == TokenKind.Word && tokens[1].Text == "=")
                {
                    List<object> values = Evaluate(tokens.Skip(2).ToList(), true);
                    // A single result is stored as itself, and any other count is stored as
                    // object[]. For example, "$x = 'a','b'" stores {"a","b"}, while a pipeline
                    // that writes nothing stores an empty array.
                    Session.SessionStateProxy.SetVariable(tokens[0].Text, values.Count == 1 ? values[0] : values.ToArray());
                }
                else
                {
                    foreach (object value in Evaluate(tokens, false))
                        Print(value);
                }
            }
            catch (CmdletInvocationException e)
            {
                // Errors thrown by a cmdlet arrive wrapped, and their ErrorRecord is printed the
                // same way as records from the error stream. PrintError also sets HadErrors.
                PrintError(e.ErrorRecord);
            }
            catch (Exception e)
            {
                // Other failures land here, such as the FormatException for an unclosed quote or a
                // reflection failure in Variable.
                HadErrors = true;
                output.WriteLine("ERROR: " + e.Message);
            }
        }

        /// <summary>A pipeline's output (printed as it comes unless captured), or a value: a string, a variable, or an array of them.</summary>
        private List<object> Evaluate(List<Token> tokens, bool capture)
        {
            // Only a bare word starts a pipeline. A first token that is quoted, a variable or a
            // comma makes the line a value, so "'text'" prints text and "$p" prints the variable.
            // An empty token list yields a null value.
            if (tokens.Count > 0 && tokens[0].Kind == TokenKind.Word)
                return RunPipeline(tokens, capture);
            return new List<object> { Value(tokens) };
        }

        /// <summary>Hands the line's commands to the engine as one pipeline, printing its streams as they are written.</summary>
        private List<object> RunPipeline(List<Token> tokens, bool capture)
        {
            // A new PowerShell object is created per line, but it always uses the shared Session
            // runspace, so variables set on one line are seen by the next.
            using (PowerShell shell = PowerShell.Create())
            {
                shell.Runspace = Session;
                foreach (List<Token> stage in SplitAtPipes(tokens))
                    shell.Commands.AddCommand(ParseCommand(stage));
                // The test looks only at the parameter name, in any stage and in any letter case.
                // Progress records are printed only when it is true.
                bool verbose = shell.Commands.Commands.Any(c => c.Parameters.Any(p => "Verbose".Equals(p.Name, StringComparison.OrdinalIgnoreCase)));
                PSDataStreams streams = shell.Streams;
                // These handlers fire as each record is added, so warnings, errors and verbose
                // text appear in the order they were written, interleaved with output.
                streams.Error.DataAdded += (s, e) => PrintError(streams.Error[e.Index]);
                streams.Warning.DataAdded += (s, e) => PrintMessage("WARNING", streams.Warning[e.Index].Message);
                streams.Verbose.DataAdded += (s, e) => PrintMessage("VERBOSE", streams.Verbose[e.Index].Message);
                streams.Progress.DataAdded += (s, e) =>
                {
                    if (verbose)
                        PrintMessage("PROGRESS", streams.Progress[e.Index].Activity + ": " + streams.Progress[e.Index].StatusDescription);
                };
                List<object> results = new List<object>();
                PSDataCollection<PSObject> pipelineOutput = new PSDataCollection<PSObject>();
                // Output is handled as each item is added, rather than after Invoke returns, so
                // uncaptured items are printed while the pipeline is still running.
                pipelineOutput.DataAdded += (s, e) =>
                {
                    PSObject item = pipelineOutput[e.Index];
                    // A PSObject that carries members is kept whole so that Print can list those
                    // members. Otherwise, the wrapped base object stands in for it.
                    object value = item.Members.Any() ? item : item.BaseObject;
                    if (capture)
                        results.Add(value);
                    else
                        Print(value);
                };
                // There is no input for the first command. The call blocks until the pipeline
                // ends, and results stays empty unless capture is true.
                shell.Invoke(null, pipelineOutput);
                return results;
            }
        }

        /// <summary>A command and its arguments as the engine takes them: "-Name" alone (the engine's binder pairs it with the
        /// value after it unless it is a switch), "-Name:value", and values without a name.</summary>
        private Command ParseCommand(List<Token> tokens)
        {
            // An empty stage, such as the one after a trailing "|", gives a command with an empty
            // name.
            Command command = new Command(tokens.Count == 0 ? "" : tokens[0].Text);
            for (int i = 1; i < tokens.Count; i++)
            {
                Token token = tokens[i];
                // A token is a positional value if it is not a bare word, does not start with "-",
                // is "-" alone, or has a digit after the "-". That lets negative numbers like "-5"
                // stay values instead of names.
                if (token.Kind != TokenKind.Word || !token.Text.StartsWith("-") || token.Text.Length < 2 || char.IsDigit(token.Text[1]))
                {
                    // TakeValue moves i onto the last token of a comma list, and the loop's i++
                    // then steps past it.
                    command.Parameters.Add(new CommandParameter(null, Value(TakeValue(tokens, ref i))));
                    continue;
                }
                string name = token.Text.Substring(1);
                int colon = name.IndexOf(':');
                // The value is attached only when something follows the colon. "-Alias:x" gives
                // Alias="x" and "-Count:$n" gives the variable's value, while "-Name:" drops the
                // colon and becomes a bare name.
                if (colon >= 0 && colon < name.Length - 1)
                {
                    string attached = name.Substring(colon + 1);
                    command.Parameters.Add(name.Substring(0, colon), attached.StartsWith("$") ? Variable(attached.Substring(1)) : attached);
                }
                else
                    command.Parameters.Add(colon >= 0 ? name.Substring(0, colon) : name);
            }
            return command;
        }

        /// <summary>The tokens of one argument: a value and the values that commas join to it.</summary>
        private static List<Token> TakeValue(List<Token> tokens, ref int i)
        {
            List<Token> value = new List<Token> { tokens[i] };
            // For tokens "a , b , c" with i=1, this loop takes two tokens twice and leaves i at 5.
            // A trailing comma with nothing after it is not taken here.
            while (i + 2 < tokens.Count && tokens[i + 1].Kind == TokenKind.Comma)
            {
                value.Add(tokens[i + 1]);
                value.Add(tokens[i + 2]);
                i += 2;
            }
            return value;
        }

        internal object Variable(string name)
        {
            // These three names are matched in any letter case and never reach the session, so
            // session variables with those names cannot be read.
            switch (name.ToLowerInvariant())
            {
                case "true": return true;
                case "false": return false;
                case "null": return null;
                default:
                    // $name.Member.Member reads a member of the variable's value, as PowerShell's member access does.
                    string[] path = name.Split('.');
                    object value = Session.SessionStateProxy.GetVariable(path[0]);
                    foreach (string member in path.Skip(1))
                    {
                        object target = value is PSObject ? ((PSObject)value).BaseObject : value;
                        // Each step looks up a public instance field or property, ignoring case,
                        // on the unwrapped value, and takes the first match. A missing member or a
                        // null target gives null, and every later step then stays null.
                        MemberInfo info = target == null ? null : target.GetType().GetMember(member, MemberTypes.Field | MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).FirstOrDefault();
                        value = info is FieldInfo ? ((FieldInfo)info).GetValue(target) : info is PropertyInfo ? ((PropertyInfo)info).GetValue(target, null) : null;
                    }
                    return value;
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
            // Any comma makes the result an array, even with only one item: "a," gives {"a"}.
            // Without a comma, the result is the single item, or null for no tokens.
            return tokens.Any(t => t.Kind == TokenKind.Comma) ? items.ToArray() : items.FirstOrDefault();
        }

        private static List<List<Token>> SplitAtPipes(List<Token> tokens)
        {
            // The list starts with one empty stage, so there is always at least one stage. Each
            // pipe opens a new one.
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
            // Enumerables are printed item by item, recursively, so nested arrays are flattened.
            // Strings and dictionaries are excluded and printed as single values.
            if (value is IEnumerable && !(value is string) && !(value is IDictionary))
            {
                foreach (object item in (IEnumerable)value)
                    Print(item);
                return;
            }
            PSObject wrapped = value as PSObject;
            List<KeyValuePair<string, object>> properties = new List<KeyValuePair<string, object>>();
            object baseObject = wrapped != null ? wrapped.BaseObject : value;
            // The members a PSObject carries take precedence. Otherwise reflection lists the
            // members of any type that is not a simple value, and simple values fall through to
            // the single-line form below.
            if (wrapped != null && wrapped.Members.Any())
                properties.AddRange(wrapped.Members.Select(m => new KeyValuePair<string, object>(m.Name, m.Value)));
            else if (!(baseObject is string || baseObject.GetType().IsPrimitive || baseObject.GetType().IsEnum || baseObject is DateTime || baseObject is Guid))
            {
                foreach (MemberInfo member in baseObject.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
                {
                    PropertyInfo property = member as PropertyInfo;
                    FieldInfo field = member as FieldInfo;
                    // GetMembers also returns methods, events and constructors, and these fail
                    // both tests and are skipped, as are indexers and write-only properties.
                    // Fields are always kept.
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
                // Simple values end here and print as a single line: 42 prints "42".
                output.WriteLine(Convert.ToString(baseObject, CultureInfo.InvariantCulture));
                return;
            }
            // Keys are padded to the longest key. With "Id" and "Name" the width is 4, so the line
            // reads "Id   : 7".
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
            // The record's own ToString gives the message line, and the category and ID lines
            // follow it.
            output.WriteLine("ERROR: " + record);
            output.WriteLine("    + CategoryInfo          : " + record.CategoryInfo.Category);
            output.WriteLine("    + FullyQualifiedErrorId : " + record.FullyQualifiedErrorId);
        }

        internal void PrintMessage(string kind, string text)
        {
            output.WriteLine(kind + ": " + text);
        }
    }

    public enum TokenKind { Word, Quoted, Variable, Comma, Pipe }

    public class Token
    {
        public TokenKind Kind;
        /// <summary>
        /// For variables this holds the name without "$", and for quoted strings it holds the
        /// content without the quotes.
        /// </summary>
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
                        // A quote character ends the string unless the same character follows it.
                        // In 'it''s', the doubled quote is skipped once and one ' is appended,
                        // which gives it's.
                        if (line[i] == c && (i + 1 >= line.Length || line[i + 1] != c))
                            break;
                        if (line[i] == c)
                            i++;
                        text.Append(line[i]);
                    }
                    // Reaching the end of the line without the closing break means the quote was
                    // never closed.
                    if (i >= line.Length)
                        throw new FormatException("The string is missing its closing quote: " + line);
                    i++;
                    tokens.Add(new Token { Kind = TokenKind.Quoted, Text = text.ToString() });
                }
                else
                {
                    int start = i;
                    // A word runs until whitespace, a comma or a pipe. Quote characters inside a
                    // word are kept as ordinary characters.
                    while (i < line.Length && !char.IsWhiteSpace(line[i]) && line[i] != ',' && line[i] != '|')
                        i++;
                    string word = line.Substring(start, i - start);
                    // A lone "$" stays a Word, while "$x" becomes the Variable "x".
                    bool variable = word.Length > 1 && word[0] == '$';
                    tokens.Add(new Token { Kind = variable ? TokenKind.Variable : TokenKind.Word, Text = variable ? word.Substring(1) : word });
                }
            }
            return tokens;
        }
    }
}
