// Stand-in for ActiproSoftware.SyntaxEditor.SyntaxEditor (Actipro SyntaxEditor): a code editor
// control built on a multi-line TextBox that shows its Document, follows the caret, raises
// KeyTyping before each key and TriggerActivated when a typed key matches a key-press trigger of
// the document's language, and offers a member list in a drop-down ListBox.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public enum IndentType { None, Block, Smart }

    public enum ScrollBarType { None, Horizontal, Vertical, Both }

    public enum SyntaxEditorSplitType { None, DualHorizontal, DualVertical, FourWay }

    public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);

    public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);

    public class KeyTypingEventArgs : EventArgs
    {
        private readonly Keys keyData;
        private readonly char keyChar;

        public KeyTypingEventArgs(Keys keyData, char keyChar)
        {
            this.keyData = keyData;
            this.keyChar = keyChar;
        }

        public Keys KeyData { get { return keyData; } }
        public char KeyChar { get { return keyChar; } }
        public bool Cancel { get; set; }
    }

    public class TriggerEventArgs : EventArgs
    {
        private readonly Trigger trigger;

        public TriggerEventArgs(Trigger trigger)
        {
            this.trigger = trigger;
        }

        public Trigger Trigger { get { return trigger; } }
    }

    public class Caret
    {
        private readonly SyntaxEditor editor;

        internal Caret(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        public int Offset
        {
            get { return editor.TextBox.SelectionStart; }
            set { editor.TextBox.SelectionStart = value; editor.TextBox.SelectionLength = 0; }
        }

        public DocumentPosition DocumentPosition
        {
            get { return editor.Document.OffsetToPosition(Offset); }
        }
    }

    public class SyntaxEditor : Control
    {
        private static readonly ImageList reflectionImageList = new ImageList();

        private readonly TextBox textBox = new TextBox();
        private readonly Caret caret;
        private readonly IntelliPrompt intelliPrompt;
        private Document document;

        public event KeyTypingEventHandler KeyTyping;
        public event TriggerEventHandler TriggerActivated;
        public event EventHandler DocumentModifiedChanged;

        public SyntaxEditor()
        {
            caret = new Caret(this);
            intelliPrompt = new IntelliPrompt(this);
            textBox.Multiline = true;
            textBox.WordWrap = false;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.Dock = DockStyle.Fill;
            textBox.Font = new Font(FontFamily.GenericMonospace, 9f);
            textBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
            textBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
            textBox.TextChanged += new EventHandler(TextBox_TextChanged);
            Controls.Add(textBox);
            Document = new Document();
        }

        /// <summary>The images a member list shows beside .NET members.</summary>
        public static ImageList ReflectionImageList
        {
            get { return reflectionImageList; }
        }

        public Document Document
        {
            get { return document; }
            set
            {
                if (document != null)
                {
                    document.TextChanged -= Document_TextChanged;
                    document.ModifiedChanged -= Document_ModifiedChanged;
                }
                document = value ?? new Document();
                document.TextChanged += Document_TextChanged;
                document.ModifiedChanged += Document_ModifiedChanged;
                ShowDocumentText();
            }
        }

        public Caret Caret { get { return caret; } }

        public IntelliPrompt IntelliPrompt { get { return intelliPrompt; } }

        public override string Text
        {
            get { return document.Text; }
            set { document.Text = value; }
        }

        public bool AcceptsTab
        {
            get { return textBox.AcceptsTab; }
            set { textBox.AcceptsTab = value; }
        }

        public IndentType IndentType { get; set; }
        public bool IndicatorMarginVisible { get; set; }
        public int UserMarginWidth { get; set; }
        public SyntaxEditorSplitType SplitType { get; set; }

        public ScrollBarType ScrollBarType
        {
            get
            {
                switch (textBox.ScrollBars)
                {
                    case ScrollBars.Horizontal: return ScrollBarType.Horizontal;
                    case ScrollBars.Vertical: return ScrollBarType.Vertical;
                    case ScrollBars.Both: return ScrollBarType.Both;
                    default: return ScrollBarType.None;
                }
            }
            set
            {
                switch (value)
                {
                    case ScrollBarType.Horizontal: textBox.ScrollBars = ScrollBars.Horizontal; break;
                    case ScrollBarType.Vertical: textBox.ScrollBars = ScrollBars.Vertical; break;
                    case ScrollBarType.Both: textBox.ScrollBars = ScrollBars.Both; break;
                    default: textBox.ScrollBars = ScrollBars.None; break;
                }
            }
        }

        internal TextBox TextBox { get { return textBox; } }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            textBox.Focus();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (intelliPrompt.MemberList.Visible && intelliPrompt.MemberList.HandleKey(e.KeyData))
            {
                e.Handled = e.SuppressKeyPress = true;
                return;
            }
            // Printable keys are reported from KeyPress, with their character.
            if (e.KeyData == Keys.Enter || e.KeyData == Keys.Escape || e.KeyData == Keys.Tab)
            {
                KeyTypingEventArgs args = new KeyTypingEventArgs(e.KeyData, '\0');
                OnKeyTyping(args);
                if (args.Cancel)
                    e.Handled = e.SuppressKeyPress = true;
            }
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
                return;
            KeyTypingEventArgs args = new KeyTypingEventArgs((Keys)char.ToUpperInvariant(e.KeyChar), e.KeyChar);
            OnKeyTyping(args);
            if (args.Cancel)
            {
                e.Handled = true;
                return;
            }
            Trigger trigger = FindTrigger(e.KeyChar);
            if (trigger != null)
            {
                // The character is typed first, so the handler sees it left of the caret.
                e.Handled = true;
                int offset = caret.Offset;
                document.InsertText(DocumentModificationType.Typing, offset, e.KeyChar.ToString());
                caret.Offset = offset + 1;
                OnTriggerActivated(new TriggerEventArgs(trigger));
            }
        }

        private Trigger FindTrigger(char typed)
        {
            SyntaxLanguage language = document.Language;
            if (language == null)
                return null;
            foreach (Trigger trigger in language.Triggers)
            {
                KeyPressTrigger keyTrigger = trigger as KeyPressTrigger;
                if (keyTrigger != null && keyTrigger.Character == typed &&
                    (keyTrigger.ValidLexicalStates.Count == 0 || keyTrigger.ValidLexicalStates.Contains(language.DefaultLexicalState)))
                    return trigger;
            }
            return null;
        }

        protected virtual void OnKeyTyping(KeyTypingEventArgs e)
        {
            if (KeyTyping != null)
                KeyTyping(this, e);
        }

        protected virtual void OnTriggerActivated(TriggerEventArgs e)
        {
            if (document.Language != null)
                document.Language.OnSyntaxEditorTriggerActivatedInternal(this, e);
            if (TriggerActivated != null)
                TriggerActivated(this, e);
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            document.SetTextFromEditor(textBox.Text);
        }

        private void Document_TextChanged(object sender, EventArgs e)
        {
            ShowDocumentText();
        }

        private void Document_ModifiedChanged(object sender, EventArgs e)
        {
            if (DocumentModifiedChanged != null)
                DocumentModifiedChanged(this, EventArgs.Empty);
        }

        private void ShowDocumentText()
        {
            if (textBox.Text != document.Text)
            {
                int offset = textBox.SelectionStart;
                textBox.Text = document.Text;
                textBox.SelectionStart = Math.Min(offset, textBox.TextLength);
            }
        }
    }
}
