// Stand-in for the .NET languages add-on of Actipro SyntaxEditor (C# and VB languages, the
// project resolver with its source project content, the semantic parser service and the AST of
// classes, methods, properties and fields): source files are parsed, as they are loaded or as a
// parse of a document is requested, into class declarations with their members, and type names are
// resolved against the referenced assemblies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;

namespace ActiproSoftware.SyntaxEditor
{
    [Flags]
    public enum SemanticParseFlags
    {
        None = 0,
        StartParse = 1
    }

    /// <summary>A parse of a document's text into a project's source content, under the document's key.</summary>
    public class SemanticParserServiceRequest
    {
        /// <summary>
        /// In this stub priority, textRange and flags are ignored; the real request keeps them for
        /// the service to use.
        /// </summary>
        public SemanticParserServiceRequest(int priority, Document document, TextRange textRange, SemanticParseFlags flags, SyntaxLanguage language, object target)
        {
            Document = document;
            Language = language;
            Target = target as SourceProjectContent;
            ParseHashKey = string.IsNullOrEmpty(document.Filename) ? "Document" + document.GetHashCode() : Path.GetFullPath(document.Filename);
        }

        public Document Document { get; private set; }
        public SyntaxLanguage Language { get; private set; }
        public SourceProjectContent Target { get; private set; }
        public string ParseHashKey { get; private set; }
    }

    /// <summary>
    /// Parses run as they are requested while the service is started; requests made while it is
    /// stopped run when it starts again. Waiting only checks that the key was parsed.
    /// </summary>
    public static class SemanticParserService
    {
        private static readonly List<SemanticParserServiceRequest> pending = new List<SemanticParserServiceRequest>();
        private static bool stopped;

        public static bool WaitForParse(string parseHashKey)
        {
            return SourceProjectContent.IsParsed(parseHashKey);
        }

        /// <summary>
        /// The timeout is ignored here, and the call returns at once with whether the key was ever
        /// parsed; the real service blocks for up to the timeout while a pending parse finishes.
        /// </summary>
        public static bool WaitForParse(string parseHashKey, int timeout)
        {
            return WaitForParse(parseHashKey);
        }

        public static void Stop()
        {
            stopped = true;
        }

        public static void Start()
        {
            stopped = false;
            List<SemanticParserServiceRequest> requests = new List<SemanticParserServiceRequest>(pending);
            pending.Clear();
            foreach (SemanticParserServiceRequest request in requests)
                Parse(request);
        }

        /// <summary>
        /// In this stub a parse runs at once on the calling thread, while the real service hands
        /// requests to a background worker thread.
        /// </summary>
        public static void Parse(SemanticParserServiceRequest request)
        {
            if (stopped)
                pending.Add(request);
            else if (request.Target != null)
                request.Target.Load(request.Language, request.ParseHashKey, request.Document.Text);
        }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet
{
    /// <summary>A type found in parsed source.</summary>
    public interface IDomType
    {
        string Name { get; }
        string FullName { get; }
    }

    /// <summary>A .NET language: splits source into class declarations.</summary>
    public abstract class DotNetSyntaxLanguage : SyntaxLanguage
    {
        internal abstract List<ClassDeclaration> Parse(string text, DotNetProjectResolver resolver);
    }

    /// <summary>The referenced assemblies and the parsed source of a project.</summary>
    public class DotNetProjectResolver
    {
        private readonly List<Assembly> references = new List<Assembly>();
        private readonly SourceProjectContent sourceProjectContent;

        public DotNetProjectResolver()
        {
            sourceProjectContent = new SourceProjectContent(this);
        }

        public SourceProjectContent SourceProjectContent
        {
            get { return sourceProjectContent; }
        }

        public void AddExternalReferenceForMSCorLib()
        {
            AddExternalReference(typeof(object).Assembly);
        }

        public void AddExternalReference(Assembly assembly)
        {
            if (assembly != null && !references.Contains(assembly))
            {
                references.Add(assembly);
            }
        }

        /// <summary>A display name or an assembly file path.</summary>
        public void AddExternalReference(string assemblyNameOrPath)
        {
            AddExternalReference(File.Exists(assemblyNameOrPath) ? Assembly.LoadFrom(assemblyNameOrPath) : Assembly.Load(assemblyNameOrPath));
        }

        /// <summary>Drops the parsed source, which is read again on the next load.</summary>
        public void PruneCache()
        {
            sourceProjectContent.Clear();
        }

        /// <summary>
        /// The full name of a type named in source: a qualified name as written, else the first
        /// namespace in scope whose referenced assemblies hold it.
        /// </summary>
        internal string Resolve(string name, IEnumerable<string> namespaces)
        {
            if (name.IndexOf('.') >= 0)
            {
                return name;
            }
            foreach (string ns in namespaces)
            {
                foreach (Assembly assembly in references)
                {
                    if (assembly.GetType(ns + "." + name, false) != null)
                    {
                        return ns + "." + name;
                    }
                }
            }
            return name;
        }
    }

    /// <summary>Parsed source files, each under its key (the file's full path).</summary>
    public class SourceProjectContent
    {
        private static readonly List<string> parsedKeys = new List<string>();
        private readonly DotNetProjectResolver resolver;
        private readonly Dictionary<string, List<ClassDeclaration>> types = new Dictionary<string, List<ClassDeclaration>>();

        internal SourceProjectContent(DotNetProjectResolver resolver)
        {
            this.resolver = resolver;
        }

        /// <summary>Parses the file with the language and returns its key.</summary>
        public string LoadForFile(SyntaxLanguage language, string path)
        {
            return Load(language, Path.GetFullPath(path), File.ReadAllText(path));
        }

        internal string Load(SyntaxLanguage language, string key, string text)
        {
            types[key] = ((DotNetSyntaxLanguage)language).Parse(text, resolver);
            lock (parsedKeys)
            {
                parsedKeys.Add(key);
            }
            return key;
        }

        public ICollection GetSourceKeys()
        {
            return new List<string>(types.Keys);
        }

        /// <summary>
        /// In this stub includeNested is ignored; the parsers record every class they match, nested
        /// ones too, as separate entries under the key.
        /// </summary>
        public ICollection GetTypesForSourceKey(string key, bool includeNested)
        {
            List<ClassDeclaration> found;
            return types.TryGetValue(key, out found) ? new List<ClassDeclaration>(found) : new List<ClassDeclaration>();
        }

        internal void Clear()
        {
            types.Clear();
        }

        internal static bool IsParsed(string key)
        {
            lock (parsedKeys)
            {
                return parsedKeys.Contains(key);
            }
        }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast
{
    public class QualifiedIdentifier : AstNode
    {
        public QualifiedIdentifier(string text) { Text = text; }
        public string Text { get; private set; }
    }

    public class TypeReference : AstNode
    {
        public TypeReference(string name) { Name = name; }
        /// <summary>The resolved full name ("System.Void", "System.EventArgs").</summary>
        public string Name { get; private set; }
    }

    public class ParameterDeclaration : AstNode
    {
        public string Name { get; set; }
        public TypeReference ParameterType { get; set; }
    }

    /// <summary>The statements of a method body that is not empty.</summary>
    public class BlockStatement : AstNode
    {
    }

    public class MethodDeclaration : AstNode
    {
        private readonly List<AstNode> parameters = new List<AstNode>();
        public QualifiedIdentifier Name { get; set; }
        public TypeReference ReturnType { get; set; }
        public List<AstNode> Parameters { get { return parameters; } }
    }

    public class PropertyDeclaration : AstNode
    {
        private readonly List<AstNode> attributeSections = new List<AstNode>();
        public QualifiedIdentifier Name { get; set; }
        /// <summary>The [...] sections written before the declaration, outside its range.</summary>
        public List<AstNode> AttributeSections { get { return attributeSections; } }
    }

    public class VariableDeclarator : AstNode
    {
        public string DisplayText { get; set; }
    }

    public class FieldDeclaration : AstNode
    {
        private readonly List<AstNode> attributeSections = new List<AstNode>();
        private readonly List<AstNode> variables = new List<AstNode>();
        public List<AstNode> Variables { get { return variables; } }
        /// <summary>The [...] sections written before the declaration, outside its range.</summary>
        public List<AstNode> AttributeSections { get { return attributeSections; } }
    }

    public class ClassDeclaration : AstNode, IDomType
    {
        private readonly List<AstNode> members = new List<AstNode>();
        public string Name { get; set; }
        public string Namespace { get; set; }
        public string FullName { get { return string.IsNullOrEmpty(Namespace) ? Name : Namespace + "." + Name; } }
        public List<AstNode> Members { get { return members; } }
    }

    /// <summary>The declarations that both languages' parsers build.</summary>
    internal static class SourceParser
    {
        private static readonly Dictionary<string, string> keywords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "void", "System.Void" }, { "object", "System.Object" }, { "string", "System.String" }, { "bool", "System.Boolean" },
            { "boolean", "System.Boolean" }, { "int", "System.Int32" }, { "integer", "System.Int32" }, { "long", "System.Int64" },
            { "double", "System.Double" }, { "char", "System.Char" }, { "byte", "System.Byte" }, { "decimal", "System.Decimal" },
        };

        internal static TypeReference Type(string name, DotNetProjectResolver resolver, List<string> namespaces, int offset)
        {
            string full;
            if (!keywords.TryGetValue(name, out full))
            {
                full = resolver.Resolve(name, namespaces);
            }
            return new TypeReference(full) { StartOffset = offset, EndOffset = offset + name.Length };
        }

        internal static MethodDeclaration Method(string name, int nameOffset, TypeReference returnType, List<ParameterDeclaration> parameters, bool hasBody, int start, int end, int bodyStart, int bodyEnd)
        {
            MethodDeclaration method = new MethodDeclaration { StartOffset = start, EndOffset = end };
            method.Name = new QualifiedIdentifier(name) { StartOffset = nameOffset, EndOffset = nameOffset + name.Length };
            method.ReturnType = returnType;
            method.ChildNodes.Add(method.Name);
            method.ChildNodes.Add(returnType);
            foreach (ParameterDeclaration parameter in parameters)
            {
                method.Parameters.Add(parameter);
                method.ChildNodes.Add(parameter);
            }
            if (hasBody)
            {
                method.ChildNodes.Add(new BlockStatement { StartOffset = bodyStart, EndOffset = bodyEnd });
            }
            return method;
        }

        /// <summary>The offset just past the brace that closes the one at open.</summary>
        internal static int MatchBrace(string text, int open)
        {
            int depth = 0;
            for (int i = open; i < text.Length; i++)
            {
                if (text[i] == '{') depth++;
                else if (text[i] == '}' && --depth == 0) return i + 1;
            }
            return text.Length;
        }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.CSharp
{
    /// <summary>C#: namespaces, classes and their methods.</summary>
    public class CSharpSyntaxLanguage : DotNetSyntaxLanguage
    {
        private static readonly Regex usingRegex = new Regex(@"^\s*using\s+([\w.]+)\s*;", RegexOptions.Multiline);
        private static readonly Regex namespaceRegex = new Regex(@"\bnamespace\s+([\w.]+)\s*\{");
        private static readonly Regex classRegex = new Regex(@"\bclass\s+(\w+)[^{;]*\{");
        private static readonly Regex methodRegex = new Regex(@"(?:\b(?:public|private|protected|internal|static|virtual|override|new|sealed|abstract|extern)\s+)*([\w.]+(?:<[^>]*>)?(?:\[\])?)\s+(\w+)\s*\(([^)]*)\)\s*\{");
        private static readonly Regex parameterRegex = new Regex(@"^\s*(?:ref\s+|out\s+|params\s+)?([\w.]+(?:<[^>]*>)?(?:\[\])?)\s+(\w+)\s*$");
        private const string Skip = @"\G(?:\s+|//[^\n]*\n|/\*[\s\S]*?\*/)*";
        private static readonly Regex attributeRegex = new Regex(Skip + @"(\[[^\]]*\])");
        private static readonly Regex memberRegex = new Regex(Skip + @"((?:\b(?:public|private|protected|internal|static|readonly|virtual|override|new|const|volatile)\s+)*([\w.]+(?:<[^>]*>)?(?:\[\])?)\s+(\w+)\s*([{=;]))");
        private static readonly List<string> notTypes = new List<string> { "class", "struct", "interface", "enum", "namespace", "return", "using" };

        /// <summary>
        /// The real C# language builds a full syntax tree with statements and expressions; this
        /// stub only finds classes, their methods, properties and fields by regular expressions.
        /// </summary>
        internal override List<ClassDeclaration> Parse(string text, DotNetProjectResolver resolver)
        {
            List<string> namespaces = new List<string>();
            foreach (Match u in usingRegex.Matches(text)) namespaces.Add(u.Groups[1].Value);
            List<ClassDeclaration> classes = new List<ClassDeclaration>();
            foreach (Match c in classRegex.Matches(text))
            {
                int open = c.Index + c.Length - 1;
                ClassDeclaration declaration = new ClassDeclaration { Name = c.Groups[1].Value, StartOffset = c.Index, EndOffset = SourceParser.MatchBrace(text, open) };
                foreach (Match n in namespaceRegex.Matches(text))
                {
                    if (n.Index < c.Index && SourceParser.MatchBrace(text, n.Index + n.Length - 1) > c.Index) declaration.Namespace = n.Groups[1].Value;
                }
                List<string> scope = new List<string>(namespaces);
                if (declaration.Namespace != null) scope.Insert(0, declaration.Namespace);
                int at = open + 1;
                Match m = methodRegex.Match(text, at);
                while (m.Success && m.Index < declaration.EndOffset)
                {
                    int bodyOpen = m.Index + m.Length - 1;
                    int end = SourceParser.MatchBrace(text, bodyOpen);
                    if (m.Groups[1].Value != "new" && m.Groups[1].Value != "return")
                    {
                        List<ParameterDeclaration> parameters = new List<ParameterDeclaration>();
                        foreach (string p in m.Groups[3].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            Match pm = parameterRegex.Match(p);
                            if (pm.Success) parameters.Add(new ParameterDeclaration { Name = pm.Groups[2].Value, ParameterType = SourceParser.Type(pm.Groups[1].Value, resolver, scope, m.Groups[3].Index) });
                        }
                        bool hasBody = text.Substring(bodyOpen + 1, end - bodyOpen - 2).Trim().Length > 0;
                        declaration.Members.Add(SourceParser.Method(m.Groups[2].Value, m.Groups[2].Index, SourceParser.Type(m.Groups[1].Value, resolver, scope, m.Groups[1].Index),
                            parameters, hasBody, m.Index, end, bodyOpen, end));
                    }
                    m = methodRegex.Match(text, end);
                }
                AddPropertiesAndFields(text, open, declaration);
                classes.Add(declaration);
            }
            return classes;
        }

        /// <summary>The properties and fields declared at the class's own level (not in nested bodies).</summary>
        private static void AddPropertiesAndFields(string text, int open, ClassDeclaration declaration)
        {
            List<int> starts = new List<int> { open + 1 };
            int depth = 0;
            for (int i = open + 1; i < declaration.EndOffset - 1; i++)
            {
                if (text[i] == '{') depth++;
                else if (text[i] == '}' && --depth == 0) starts.Add(i + 1);
                else if (text[i] == ';' && depth == 0) starts.Add(i + 1);
            }
            foreach (int start in starts)
            {
                List<AstNode> attributes = new List<AstNode>();
                int at = start;
                Match a;
                while ((a = attributeRegex.Match(text, at)).Success)
                {
                    attributes.Add(new AstNode { StartOffset = a.Groups[1].Index, EndOffset = a.Groups[1].Index + a.Groups[1].Length });
                    at = a.Index + a.Length;
                }
                Match d = memberRegex.Match(text, at);
                if (!d.Success || d.Index >= declaration.EndOffset || notTypes.Contains(d.Groups[2].Value))
                    continue;
                int declarationStart = d.Groups[1].Index;
                Group name = d.Groups[3];
                if (d.Groups[4].Value == "{")
                {
                    PropertyDeclaration property = new PropertyDeclaration { StartOffset = declarationStart, EndOffset = SourceParser.MatchBrace(text, d.Groups[4].Index) };
                    property.Name = new QualifiedIdentifier(name.Value) { StartOffset = name.Index, EndOffset = name.Index + name.Length };
                    property.AttributeSections.AddRange(attributes);
                    declaration.Members.Add(property);
                }
                else
                {
                    FieldDeclaration field = new FieldDeclaration { StartOffset = declarationStart, EndOffset = text.IndexOf(';', d.Groups[4].Index) + 1 };
                    field.Variables.Add(new VariableDeclarator { DisplayText = name.Value, StartOffset = name.Index, EndOffset = name.Index + name.Length });
                    field.AttributeSections.AddRange(attributes);
                    declaration.Members.Add(field);
                }
            }
        }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.VB
{
    /// <summary>VB: namespaces, classes and their Sub and Function members.</summary>
    public class VBSyntaxLanguage : DotNetSyntaxLanguage
    {
        private static readonly RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Multiline;
        private static readonly Regex importsRegex = new Regex(@"^\s*Imports\s+([\w.]+)", options);
        private static readonly Regex namespaceRegex = new Regex(@"^\s*Namespace\s+([\w.]+)", options);
        private static readonly Regex classRegex = new Regex(@"^[ \t]*(?:(?:Public|Private|Friend|Partial)\s+)*Class\s+(\w+)(.*?)^[ \t]*End\s+Class", options | RegexOptions.Singleline);
        private static readonly Regex methodRegex = new Regex(@"^[ \t]*(?:(?:Public|Private|Protected|Friend|Shared|Overrides|Overridable)\s+)*(Sub|Function)\s+(\w+)\s*\(([^)]*)\)(?:\s+As\s+([\w.]+))?[^\n]*\n(.*?)^[ \t]*End\s+\1", options | RegexOptions.Singleline);
        private static readonly Regex parameterRegex = new Regex(@"^\s*(?:ByVal\s+|ByRef\s+)?(\w+)\s+As\s+([\w.]+)\s*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// The VB stub finds only classes and their Sub and Function members; properties and fields
        /// are never recorded, unlike in the real VB language's syntax tree.
        /// </summary>
        internal override List<ClassDeclaration> Parse(string text, DotNetProjectResolver resolver)
        {
            List<string> scope = new List<string>();
            Match ns = namespaceRegex.Match(text);
            if (ns.Success) scope.Add(ns.Groups[1].Value);
            foreach (Match i in importsRegex.Matches(text)) scope.Add(i.Groups[1].Value);
            List<ClassDeclaration> classes = new List<ClassDeclaration>();
            foreach (Match c in classRegex.Matches(text))
            {
                ClassDeclaration declaration = new ClassDeclaration { Name = c.Groups[1].Value, Namespace = ns.Success ? ns.Groups[1].Value : null, StartOffset = c.Index, EndOffset = c.Index + c.Length };
                foreach (Match m in methodRegex.Matches(c.Value))
                {
                    List<ParameterDeclaration> parameters = new List<ParameterDeclaration>();
                    foreach (string p in m.Groups[3].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        Match pm = parameterRegex.Match(p);
                        if (pm.Success) parameters.Add(new ParameterDeclaration { Name = pm.Groups[1].Value, ParameterType = SourceParser.Type(pm.Groups[2].Value, resolver, scope, c.Index + m.Groups[3].Index) });
                    }
                    string returnType = m.Groups[1].Value.Equals("Sub", StringComparison.OrdinalIgnoreCase) ? "void" : m.Groups[4].Value;
                    declaration.Members.Add(SourceParser.Method(m.Groups[2].Value, c.Index + m.Groups[2].Index, SourceParser.Type(returnType, resolver, scope, c.Index + m.Groups[1].Index),
                        parameters, m.Groups[5].Value.Trim().Length > 0, c.Index + m.Index, c.Index + m.Index + m.Length, c.Index + m.Groups[5].Index, c.Index + m.Groups[5].Index + m.Groups[5].Length));
                }
                classes.Add(declaration);
            }
            return classes;
        }
    }
}
