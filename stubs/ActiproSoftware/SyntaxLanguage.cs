// Stand-in for the syntax-language model of Actipro SyntaxEditor (SyntaxLanguage, highlighting
// styles, lexical states, triggers): keyed collections a language definition fills and the
// editor reads back (the editor looks its key-press triggers up here).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>
    /// The collections here only store what a language definition adds. A lookup by key walks the
    /// items in order, compares keys ordinally and gives the first match, or the default value
    /// (null for these classes). No code here colours or folds text from the patterns, styles or
    /// outlining actions, unlike Actipro SyntaxEditor, which highlights and outlines from them. The
    /// editor uses only Triggers, DefaultLexicalState and the trigger callback, which
    /// SyntaxLanguage passes on to its overridable protected method. TokenStream hands out its
    /// tokens in order and gives null once they run out.
    /// </summary>
    public enum OutliningNodeAction { None, Start, End }

    public enum CaseSensitivity { Sensitive, Insensitive, AutoCorrect }

    /// <summary>The tokens of a document, read one after another.</summary>
    public class TokenStream
    {
        private readonly IList<string> tokens;
        private int position;

        public TokenStream(IList<string> tokens)
        {
            this.tokens = tokens;
        }

        public int Position { get { return position; } }

        public string Read()
        {
            return position < tokens.Count ? tokens[position++] : null;
        }
    }

    /// <summary>A collection whose items can also be found by their key.</summary>
    public class KeyedItemCollection<T> : Collection<T>
    {
        private readonly Func<T, string> keyOf;

        public KeyedItemCollection(Func<T, string> keyOf)
        {
            this.keyOf = keyOf;
        }

        public T this[string key]
        {
            get
            {
                foreach (T item in this)
                {
                    if (string.Equals(keyOf(item), key, StringComparison.Ordinal))
                        return item;
                }
                return default(T);
            }
        }
    }

    public class SyntaxLanguageProperty
    {
        public SyntaxLanguageProperty(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; private set; }
        public string Value { get; set; }
    }

    public class HighlightingStyle
    {
        public HighlightingStyle(string key, string name, Color foreColor, Color backColor)
        {
            Key = key;
            Name = name;
            ForeColor = foreColor;
            BackColor = backColor;
        }

        public string Key { get; private set; }
        public string Name { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
    }

    public class LexicalState
    {
        public LexicalState(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    public class Trigger
    {
        protected Trigger(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    /// <summary>Fires when its character is typed in one of its lexical states (any state when none is named).</summary>
    public class KeyPressTrigger : Trigger
    {
        private readonly KeyedItemCollection<LexicalState> validLexicalStates = new KeyedItemCollection<LexicalState>(s => s.Key);

        public KeyPressTrigger(string key, bool ignoreCase, char character) : base(key)
        {
            IgnoreCase = ignoreCase;
            Character = character;
        }

        public bool IgnoreCase { get; private set; }
        public char Character { get; private set; }

        public KeyedItemCollection<LexicalState> ValidLexicalStates
        {
            get { return validLexicalStates; }
        }
    }

    public abstract class SyntaxLanguage
    {
        private readonly List<SyntaxLanguageProperty> properties = new List<SyntaxLanguageProperty>();
        private readonly KeyedItemCollection<HighlightingStyle> highlightingStyles = new KeyedItemCollection<HighlightingStyle>(s => s.Key);
        private readonly KeyedItemCollection<LexicalState> lexicalStates = new KeyedItemCollection<LexicalState>(s => s.Key);
        private readonly KeyedItemCollection<Trigger> triggers = new KeyedItemCollection<Trigger>(t => t.Key);

        protected SyntaxLanguage() : this(null, false)
        {
        }

        protected SyntaxLanguage(string key, bool secure)
        {
            Key = key;
            Secure = secure;
        }

        public string Key { get; private set; }
        public bool Secure { get; private set; }
        public bool IsUpdating { get; set; }
        public LexicalState DefaultLexicalState { get; set; }

        public List<SyntaxLanguageProperty> Properties { get { return properties; } }
        public KeyedItemCollection<HighlightingStyle> HighlightingStyles { get { return highlightingStyles; } }
        public KeyedItemCollection<LexicalState> LexicalStates { get { return lexicalStates; } }
        public KeyedItemCollection<Trigger> Triggers { get { return triggers; } }

        /// <summary>Tells whether a token opens or closes an outlining node; none by default.</summary>
        public virtual void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
        {
            tokenAction = OutliningNodeAction.None;
        }

        /// <summary>Called by the editor when one of this language's triggers fires.</summary>
        protected virtual void OnSyntaxEditorTriggerActivated(SyntaxEditor syntaxEditor, TriggerEventArgs e)
        {
        }

        internal void OnSyntaxEditorTriggerActivatedInternal(SyntaxEditor syntaxEditor, TriggerEventArgs e)
        {
            OnSyntaxEditorTriggerActivated(syntaxEditor, e);
        }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
    public enum LexicalPatternType { Explicit, Regex }

    public class LexicalPattern
    {
        public LexicalPattern(string pattern)
        {
            Pattern = pattern;
        }

        public string Pattern { get; private set; }
    }

    /// <summary>Patterns that yield one kind of token, in one style.</summary>
    public class LexicalPatternGroup : Collection<LexicalPattern>
    {
        public LexicalPatternGroup(LexicalPatternType type, string tokenKey, HighlightingStyle style)
        {
            Type = type;
            Style = style;
            CaseSensitivity = CaseSensitivity.Sensitive;
        }

        public LexicalPatternGroup(LexicalPatternType type, string tokenKey, HighlightingStyle style, string pattern)
            : this(type, tokenKey, style)
        {
            Add(new LexicalPattern(pattern));
        }

        public LexicalPatternType Type { get; private set; }
        public HighlightingStyle Style { get; set; }
        public string Key { get; set; }
        public bool IsWhitespace { get; set; }
        public string LookAheadPattern { get; set; }
        public CaseSensitivity CaseSensitivity { get; set; }
        public LexicalPatternGroup StartBracket { get; set; }
        public LexicalPatternGroup EndBracket { get; set; }
    }

    public class DynamicLexicalState : LexicalState
    {
        private readonly KeyedItemCollection<LexicalPatternGroup> lexicalPatternGroups = new KeyedItemCollection<LexicalPatternGroup>(g => g.Key);

        public DynamicLexicalState(string key) : base(key)
        {
        }

        public HighlightingStyle DefaultHighlightingStyle { get; set; }

        public KeyedItemCollection<LexicalPatternGroup> LexicalPatternGroups
        {
            get { return lexicalPatternGroups; }
        }
    }

    public class DynamicSyntaxLanguage : SyntaxLanguage
    {
        public DynamicSyntaxLanguage() { }

        public DynamicSyntaxLanguage(string key, bool secure) : base(key, secure) { }
    }

    public class DynamicOutliningSyntaxLanguage : DynamicSyntaxLanguage
    {
        public DynamicOutliningSyntaxLanguage() { }

        public DynamicOutliningSyntaxLanguage(string key, bool secure) : base(key, secure) { }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast
{
    /// <summary>A node of a parsed source file.</summary>
    public interface IAstNode
    {
        int StartOffset { get; }
        int EndOffset { get; }
    }

    /// <summary>A node of a parsed .NET source file, spanning a range of its text.</summary>
    public class AstNode : IAstNode
    {
        private readonly List<AstNode> childNodes = new List<AstNode>();

        public int StartOffset { get; set; }
        public int EndOffset { get; set; }

        public TextRange TextRange { get { return new TextRange(StartOffset, EndOffset); } }

        /// <summary>The nodes this one is made of, in source order.</summary>
        public List<AstNode> ChildNodes { get { return childNodes; } }
    }
}
