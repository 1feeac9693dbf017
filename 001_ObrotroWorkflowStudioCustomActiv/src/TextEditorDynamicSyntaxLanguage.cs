/*
 * Defines a syntax-highlighting language for the SyntaxEditor control, set up entirely in code.
 * Both constructors run Initialize, which adds highlighting styles, then one lexical state whose
 * pattern groups look those styles up by key, then two key-press triggers that look that state up
 * by name, so the order of these steps matters. The grammar recognises whitespace, parentheses and
 * square braces as linked pairs, dots and commas, the keywords activity and path, dollar-prefixed
 * variables and identifiers. Outlining and trigger handling are overridden with empty bodies.
 */
using System;
using System.Drawing;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    public class TextEditorDynamicSyntaxLanguage : DynamicOutliningSyntaxLanguage
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the TextEditorDynamicSyntaxLanguage class
        /// </summary>
        public TextEditorDynamicSyntaxLanguage() : base()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the TextEditorDynamicSyntaxLanguage class.
        /// </summary>
        public TextEditorDynamicSyntaxLanguage(string key, bool secure) : base(key, secure)
        {
            // The key and secure arguments go to the base class unchanged; Initialize then adds
            // the same configuration as the parameterless constructor.
            Initialize();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes the object
        /// </summary>
        private void Initialize()
        {
            // Suspend updating
            this.IsUpdating = true;

            // Configure syntax language descriptive properties
            //  NOTE: Set these properly before other configuration that uses the descriptive properties
            this.Properties.Add(new SyntaxLanguageProperty("Creator", "Obrotro Systems, Inc."));
            this.Properties.Add(new SyntaxLanguageProperty("Copyright", "Copyright (c) Obrotro Systems, Inc. 2008 All rights reserved."));

            #region Highlighting Styles Setup

            // Create highlighting styles
            this.HighlightingStyles.Add(new HighlightingStyle("DefaultStyle", "Default Style", Color.Black, Color.White));
            // Each style pairs a foreground colour with a white background; the keys given here
            // are the ones the pattern groups fetch below, and reserved words share the blue style
            // with square braces.
            this.HighlightingStyles.Add(new HighlightingStyle("ReservedWordStyle", "Reserved Word Style", Color.Blue, Color.White));
            this.HighlightingStyles.Add(new HighlightingStyle("OperatorStyle", "Operator Style", Color.Black, Color.White));
            this.HighlightingStyles.Add(new HighlightingStyle("OperatorWordStyle", "Operator Word Style", Color.Teal, Color.White));
            this.HighlightingStyles.Add(new HighlightingStyle("VariableStyle", "Variable Style", Color.Purple, Color.White));
            this.HighlightingStyles.Add(new HighlightingStyle("NumberStyle", "Number Style", Color.Black, Color.White));
            this.HighlightingStyles.Add(new HighlightingStyle("StringDelimiterStyle", "String Delimiter Style", Color.Maroon, Color.White));
            this.HighlightingStyles.Add(new HighlightingStyle("StringDefaultStyle", "String Default Style", Color.Maroon, Color.White));
            this.HighlightingStyles.Add(new HighlightingStyle("CommentDelimiterStyle", "Comment Delimiter Style", Color.Green, Color.White));
            this.HighlightingStyles.Add(new HighlightingStyle("CommentDefaultStyle", "Comment Default Style", Color.Green, Color.White));

            #endregion

            // Create lexical states
            DynamicLexicalState state = new DynamicLexicalState("DefaultState");
            // Text that no pattern group matches is drawn in DefaultStyle.
            state.DefaultHighlightingStyle = this.HighlightingStyles["DefaultStyle"];
            state.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Regex, "WhitespaceToken", this.HighlightingStyles["DefaultStyle"], "{WhitespaceMacro}+") { IsWhitespace = true });
            state.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Regex, "LineTerminatorToken", this.HighlightingStyles["DefaultStyle"], "{LineTerminatorMacro}") { IsWhitespace = true });
            // Keys are set so the open and close groups can be fetched again and linked as a
            // bracket pair.
            state.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Explicit, "OpenParenthesisToken", this.HighlightingStyles["DefaultStyle"], "(") { Key = "OpenParenthesisPatternGroup" });
            state.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Explicit, "CloseParenthesisToken", this.HighlightingStyles["DefaultStyle"], ")") { Key = "CloseParenthesisPatternGroup" });
            // The link is set in both directions, close to open and open to close, so each group
            // refers to its partner.
            state.LexicalPatternGroups["CloseParenthesisPatternGroup"].StartBracket = state.LexicalPatternGroups["OpenParenthesisPatternGroup"];
            state.LexicalPatternGroups["OpenParenthesisPatternGroup"].EndBracket = state.LexicalPatternGroups["CloseParenthesisPatternGroup"];
            // Square braces take the reserved-word colour rather than the default one.
            state.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Explicit, "OpenSquareBraceToken", this.HighlightingStyles["ReservedWordStyle"], "[") { Key = "OpenSquareBracePatternGroup" });
            state.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Explicit, "CloseSquareBraceToken", this.HighlightingStyles["ReservedWordStyle"], "]") { Key = "CloseSquareBracePatternGroup" });
            state.LexicalPatternGroups["CloseSquareBracePatternGroup"].StartBracket = state.LexicalPatternGroups["OpenSquareBracePatternGroup"];
            state.LexicalPatternGroups["OpenSquareBracePatternGroup"].EndBracket = state.LexicalPatternGroups["CloseSquareBracePatternGroup"];

            // One explicit group can hold several literal patterns; here a dot and a comma share
            // the same token type.
            LexicalPatternGroup lpg = new LexicalPatternGroup(LexicalPatternType.Explicit, "PunctuationToken", this.HighlightingStyles["DefaultStyle"]);
            lpg.Add(new LexicalPattern("."));
            lpg.Add(new LexicalPattern(","));
            state.LexicalPatternGroups.Add(lpg);
            lpg = new LexicalPatternGroup(LexicalPatternType.Explicit, "ReservedWordToken", this.HighlightingStyles["ReservedWordStyle"]);
            // The look-ahead requires a non-word character or the end of text after the match, so
            // a word such as pathway is not taken as the keyword path.
            lpg.LookAheadPattern = @"{NonWordMacro}|\z";
            // The keyword group is tied to the square-brace groups in the same way those groups
            // are tied to each other.
            lpg.StartBracket = state.LexicalPatternGroups["OpenSquareBracePatternGroup"];
            lpg.EndBracket = state.LexicalPatternGroups["CloseSquareBracePatternGroup"];
            // Keyword matching uses the AutoCorrect case mode, with both keywords listed in lower
            // case.
            lpg.CaseSensitivity = CaseSensitivity.AutoCorrect;
            lpg.Add(new LexicalPattern("activity"));
            lpg.Add(new LexicalPattern("path"));
            state.LexicalPatternGroups.Add(lpg);
            // Matches a variable such as $name or $name:part, again only when followed by a
            // non-word character or the end of text.
            state.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Regex, "VariableToken", this.HighlightingStyles["VariableStyle"], @"\$ ({WordMacro})+ (\: ({WordMacro})+)?") { LookAheadPattern = @"{NonWordMacro}|\z" });
            // Braced form such as ${name}, with no look-ahead; both variable forms produce the
            // same VariableToken and style.
            state.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Regex, "VariableToken", this.HighlightingStyles["VariableStyle"], @"\$ \{ ({WordMacro})+ \}"));
            // Identifiers begin with an underscore or a letter and continue with word characters.
            state.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Regex, "IdentifierToken", this.HighlightingStyles["DefaultStyle"], @"(_ | {AlphaMacro})({WordMacro})*"));
            this.LexicalStates.Add(state);

            // Create triggers
            this.Triggers.Add(new KeyPressTrigger("MemberListTrigger", false, '=') { ValidLexicalStates = { this.LexicalStates["DefaultState"] } });
            // Like the '=' trigger before it, this '.' trigger is valid only in DefaultState; it
            // raises PropertyListTrigger while '=' raises MemberListTrigger.
            this.Triggers.Add(new KeyPressTrigger("PropertyListTrigger", false, '.') { ValidLexicalStates = { this.LexicalStates["DefaultState"] } });

            // Associate default lexical state
            this.DefaultLexicalState = this.LexicalStates["DefaultState"];

            // Resume updating
            this.IsUpdating = false;
        }

        #endregion

        /// <summary>
        /// The empty body leaves both ref arguments exactly as the caller passed them.
        /// </summary>
        public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
        {
        }

        /// <summary>
        /// Empty override with no base call: activating either trigger runs no code in this class.
        /// </summary>
        protected override void OnSyntaxEditorTriggerActivated(SyntaxEditor syntaxEditor, TriggerEventArgs e)
        {
        }
    }
}
