// Stand-in for ActiproSoftware.SyntaxEditor.SyntaxEditor (Actipro SyntaxEditor): a code editor
// control built on a multi-line TextBox that shows its Document, follows the caret, raises
// KeyTyping before each key, SelectionChanged when the caret or selection moves, and TriggerActivated when a typed key matches a key-press trigger of
// the document's language, and offers a member list in a drop-down ListBox, clipboard commands on
// its view, and printing of its text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>
    /// The Document holds the text of record: edits in the inner TextBox are pushed into it on
    /// TextChanged. Document changes are copied back only when the two texts differ, with the caret
    /// offset clamped to the new length. For a printable key, KeyTyping carries the character
    /// uppercased and cast to Keys, so typing 'a' reports Keys.A; setting Cancel stops the key. On
    /// a trigger character the language's handler runs before the TriggerActivated event. Printing
    /// splits the text into lines, widens tabs to four spaces and fills each page with as many
    /// lines as fit between the margins, carrying the rest to the next page.
    /// </summary>
    public enum IndentType { None, Block, Smart }

    public enum ScrollBarType { None, Horizontal, Vertical, Both }

    public enum SyntaxEditorSplitType { None, DualHorizontal, DualVertical, FourWay }

    public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);

    public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);

    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    /// <summary>Raised when the caret moves or the selected text range changes.</summary>
    public class SelectionEventArgs : EventArgs
    {
    }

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

    /// <summary>The selected range of an editor view.</summary>
    public class Selection
    {
        private readonly SyntaxEditor editor;

        internal Selection(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        public int Length { get { return editor.TextBox.SelectionLength; } }
    }

    /// <summary>The view of the editor that has the focus: its selection and clipboard commands.</summary>
    public class EditorView
    {
        private readonly SyntaxEditor editor;
        private readonly Selection selection;

        internal EditorView(SyntaxEditor editor)
        {
            this.editor = editor;
            selection = new Selection(editor);
        }

        public Selection Selection { get { return selection; } }

        public void CutToClipboard() { editor.TextBox.Cut(); }
        public void CopyToClipboard() { editor.TextBox.Copy(); }
        public void PasteFromClipboard() { editor.TextBox.Paste(); }

        /// <summary>Deletes the selection, or the character after the caret when nothing is selected.</summary>
        public void Delete()
        {
            TextBox box = editor.TextBox;
            int start = box.SelectionStart;
            int length = box.SelectionLength > 0 ? box.SelectionLength : Math.Min(1, box.TextLength - start);
            if (length > 0)
            {
                editor.Document.DeleteText(DocumentModificationType.Delete, new TextRange(start, start + length));
                editor.Caret.Offset = start;
            }
        }

        /// <summary>Moves the caret to the offset and scrolls it into view.</summary>
        public void EnsureVisible(int offset, bool selectLine)
        {
            editor.Caret.Offset = Math.Max(0, Math.Min(offset, editor.TextBox.TextLength));
            editor.TextBox.ScrollToCaret();
        }
    }

    /// <summary>How the editor prints: the title and the PrintDocument that draws the text in pages.</summary>
    public class PrintSettings
    {
        private readonly SyntaxEditor editor;
        private readonly System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();
        private string[] lines;
        private int nextLine;

        internal PrintSettings(SyntaxEditor editor)
        {
            this.editor = editor;
            printDocument.BeginPrint += delegate
            {
                printDocument.DocumentName = DocumentTitle ?? string.Empty;
                lines = editor.Document.Text.Replace("\r\n", "\n").Split('\n');
                nextLine = 0;
            };
            printDocument.PrintPage += PrintPage;
        }

        public string DocumentTitle { get; set; }

        public System.Drawing.Printing.PrintDocument PrintDocument { get { return printDocument; } }

        private void PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Font font = editor.TextBox.Font;
            float lineHeight = font.GetHeight(e.Graphics);
            float y = e.MarginBounds.Top;
            while (nextLine < lines.Length && y + lineHeight <= e.MarginBounds.Bottom)
            {
                e.Graphics.DrawString(lines[nextLine++].Replace("\t", "    "), font, Brushes.Black, e.MarginBounds.Left, y);
                y += lineHeight;
            }
            e.HasMorePages = nextLine < lines.Length;
        }
    }

    public class SyntaxEditor : Control
    {
        private static readonly ImageList reflectionImageList = new ImageList();

        private readonly TextBox textBox = new TextBox();
        private readonly Caret caret;
        private readonly EditorView selectedView;
        private readonly PrintSettings printSettings;
        private readonly IntelliPrompt intelliPrompt;
        private Document document;

        public event KeyTypingEventHandler KeyTyping;
        public event TriggerEventHandler TriggerActivated;
        public event EventHandler DocumentModifiedChanged;
        public event SelectionEventHandler SelectionChanged;

        private int lastSelectionStart;
        private int lastSelectionLength;

        public SyntaxEditor()
        {
            caret = new Caret(this);
            selectedView = new EditorView(this);
            printSettings = new PrintSettings(this);
            intelliPrompt = new IntelliPrompt(this);
            textBox.Multiline = true;
            textBox.WordWrap = false;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.Dock = DockStyle.Fill;
            textBox.Font = new Font(FontFamily.GenericMonospace, 9f);
            textBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
            textBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
            textBox.TextChanged += new EventHandler(TextBox_TextChanged);
            textBox.KeyUp += delegate { CheckSelectionChanged(); };
            textBox.MouseUp += delegate { CheckSelectionChanged(); };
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

        public EditorView SelectedView { get { return selectedView; } }

        public PrintSettings PrintSettings { get { return printSettings; } }

        /// <summary>Prints the document, through the print dialog when showDialog is set.</summary>
        public void Print(bool showDialog)
        {
            if (showDialog)
            {
                using (PrintDialog dialog = new PrintDialog { Document = printSettings.PrintDocument })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                }
            }
            printSettings.PrintDocument.Print();
        }

        public void ShowPageSetupForm(IWin32Window owner)
        {
            using (PageSetupDialog dialog = new PageSetupDialog { Document = printSettings.PrintDocument })
            {
                dialog.ShowDialog(owner);
            }
        }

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

        /// <summary>
        /// In this stub, IndentType, IndicatorMarginVisible, UserMarginWidth and SplitType are only
        /// stored and change nothing on screen. In Actipro SyntaxEditor they control auto-indent,
        /// the indicator and user margins, and splitting the view into panes.
        /// </summary>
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
                // Valid lexical states are tested against the language's DefaultLexicalState
                // rather than the state at the caret, as Actipro SyntaxEditor does, and IgnoreCase
                // is never consulted, so a trigger fires only on its exact character.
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
            CheckSelectionChanged();
        }

        /// <summary>The TextBox reports no selection changes: they are seen after keys, clicks and edits.</summary>
        private void CheckSelectionChanged()
        {
            if (textBox.SelectionStart != lastSelectionStart || textBox.SelectionLength != lastSelectionLength)
            {
                lastSelectionStart = textBox.SelectionStart;
                lastSelectionLength = textBox.SelectionLength;
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionEventArgs());
            }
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
