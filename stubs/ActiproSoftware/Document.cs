// Stand-in for ActiproSoftware.SyntaxEditor.Document (Actipro SyntaxEditor): the text of an
// editor, with offset and position arithmetic, its lines and their indents, word lookup, file
// loading and saving and the modified flag.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ActiproSoftware.SyntaxEditor
{
    public enum DocumentModificationType
    {
        Typing,
        PositionBased,
        Replace,
        Custom,
        Smart,
        Delete
    }

    /// <summary>The line ending a document is saved with.</summary>
    public enum LineTerminator
    {
        CarriageReturnNewline,
        Newline,
        CarriageReturn
    }

    /// <summary>One line of a document: its range and the width of its leading white space.</summary>
    public class DocumentLine
    {
        private readonly Document document;
        private readonly int startOffset;
        private readonly int endOffset;

        internal DocumentLine(Document document, int startOffset, int endOffset)
        {
            this.document = document;
            this.startOffset = startOffset;
            this.endOffset = endOffset;
        }

        public int StartOffset { get { return startOffset; } }
        public int EndOffset { get { return endOffset; } }

        /// <summary>Columns of leading white space, a tab reaching the next multiple of TabSize.</summary>
        public int IndentAmount
        {
            get
            {
                string text = document.Text;
                int columns = 0;
                for (int i = startOffset; i < endOffset && (text[i] == ' ' || text[i] == '\t'); i++)
                {
                    columns = text[i] == '\t' ? (columns / document.TabSize + 1) * document.TabSize : columns + 1;
                }
                return columns;
            }
        }
    }

    /// <summary>The lines of a document, as they are when asked for.</summary>
    public class DocumentLineCollection
    {
        private readonly Document document;

        internal DocumentLineCollection(Document document)
        {
            this.document = document;
        }

        public int Count
        {
            get { return document.LineStarts().Count; }
        }

        public DocumentLine this[int index]
        {
            get
            {
                List<int> starts = document.LineStarts();
                int end = index + 1 < starts.Count ? starts[index + 1] : document.Length;
                while (end > starts[index] && (document.Text[end - 1] == '\n' || document.Text[end - 1] == '\r'))
                    end--;
                return new DocumentLine(document, starts[index], end);
            }
        }

        /// <summary>The index of the line that holds the offset.</summary>
        public int IndexOf(int offset)
        {
            return document.OffsetToPosition(offset).Line;
        }
    }

    public struct DocumentPosition
    {
        private readonly int line;
        private readonly int character;

        public DocumentPosition(int line, int character)
        {
            this.line = line;
            this.character = character;
        }

        public int Line { get { return line; } }
        public int Character { get { return character; } }
    }

    public struct TextRange
    {
        private readonly int startOffset;
        private readonly int endOffset;

        public TextRange(int startOffset, int endOffset)
        {
            this.startOffset = startOffset;
            this.endOffset = endOffset;
        }

        public int StartOffset { get { return startOffset; } }
        public int EndOffset { get { return endOffset; } }
        public int Length { get { return Math.Abs(endOffset - startOffset); } }
    }

    public enum OutliningMode { None, Manual, Automatic }

    /// <summary>How a document folds its text.</summary>
    public class DocumentOutlining
    {
        public OutliningMode Mode { get; set; }
    }

    public class Document
    {
        private string text = string.Empty;
        private bool modified;
        private SyntaxLanguage language;
        private List<int> lineStarts;

        /// <summary>Raised whenever the text changes, by typing or through the document.</summary>
        public event EventHandler TextChanged;

        /// <summary>Raised when Modified flips.</summary>
        public event EventHandler ModifiedChanged;

        public string Text
        {
            get { return text; }
            set { SetText(value ?? string.Empty, true); }
        }

        public int Length
        {
            get { return text.Length; }
        }

        public bool Modified
        {
            get { return modified; }
            set
            {
                if (modified != value)
                {
                    modified = value;
                    if (ModifiedChanged != null)
                        ModifiedChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>The file the document was loaded from.</summary>
        public string Filename { get; set; }

        public int TabSize
        {
            get { return tabSize; }
            set { tabSize = value; }
        }

        private int tabSize = 4;

        public DocumentLineCollection Lines
        {
            get { return new DocumentLineCollection(this); }
        }

        public SyntaxLanguage Language
        {
            get { return language; }
            set { language = value; }
        }

        /// <summary>
        /// The modification type is ignored in this stub and no undo step is recorded; the real
        /// document records each change for undo and redo.
        /// </summary>
        public void InsertText(DocumentModificationType type, int offset, string insertText)
        {
            offset = Math.Max(0, Math.Min(offset, text.Length));
            SetText(text.Insert(offset, insertText ?? string.Empty), true);
        }

        /// <summary>
        /// As with InsertText, the modification type is ignored here and nothing goes into an undo
        /// history.
        /// </summary>
        public void DeleteText(DocumentModificationType type, TextRange range)
        {
            int start = Math.Max(0, Math.Min(range.StartOffset, range.EndOffset));
            int end = Math.Min(text.Length, Math.Max(range.StartOffset, range.EndOffset));
            if (end > start)
                SetText(text.Remove(start, end - start), true);
        }

        public string GetSubstring(TextRange range)
        {
            int start = Math.Max(0, Math.Min(range.StartOffset, range.EndOffset));
            int end = Math.Min(text.Length, Math.Max(range.StartOffset, range.EndOffset));
            return end > start ? text.Substring(start, end - start) : string.Empty;
        }

        /// <summary>The word (letters, digits, underscore) that holds the offset; empty off a word.</summary>
        public string GetWordText(int offset)
        {
            if (offset < 0 || offset >= text.Length || !IsWordChar(text[offset]))
                return string.Empty;
            int start = offset;
            while (start > 0 && IsWordChar(text[start - 1]))
                start--;
            int end = offset;
            while (end < text.Length && IsWordChar(text[end]))
                end++;
            return text.Substring(start, end - start);
        }

        public int PositionToOffset(DocumentPosition position)
        {
            List<int> starts = LineStarts();
            if (position.Line < 0)
                return 0;
            if (position.Line >= starts.Count)
                return text.Length;
            int lineEnd = position.Line + 1 < starts.Count ? starts[position.Line + 1] : text.Length;
            return Math.Min(starts[position.Line] + Math.Max(0, position.Character), lineEnd);
        }

        public DocumentPosition OffsetToPosition(int offset)
        {
            List<int> starts = LineStarts();
            offset = Math.Max(0, Math.Min(offset, text.Length));
            int line = starts.BinarySearch(offset);
            if (line < 0)
                line = ~line - 1;
            return new DocumentPosition(line, offset - starts[line]);
        }

        /// <summary>What the language's services resolve against (a DotNetProjectResolver).</summary>
        public object LanguageData { get; set; }

        /// <summary>
        /// In this stub the flag is only stored and nothing reads it, so no changed line is ever
        /// marked.
        /// </summary>
        public bool LineModificationMarkingEnabled { get; set; }

        public DocumentOutlining Outlining
        {
            get { return outlining; }
        }

        private readonly DocumentOutlining outlining = new DocumentOutlining();

        public void LoadFile(string path)
        {
            LoadFile(path, Encoding.UTF8);
        }

        public void LoadFile(string path, Encoding encoding)
        {
            SetText(File.ReadAllText(path, encoding), false);
            Filename = path;
            Modified = false;
        }

        /// <summary>Writes the text with every line ending made the given terminator.</summary>
        public void SaveFile(string path, LineTerminator terminator)
        {
            string ending = terminator == LineTerminator.CarriageReturnNewline ? "\r\n" : terminator == LineTerminator.Newline ? "\n" : "\r";
            string normalized = text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", ending);
            File.WriteAllText(path, normalized, Encoding.UTF8);
            Modified = false;
        }

        /// <summary>Rebuilds the line table from the current text.</summary>
        public void Reparse()
        {
            lineStarts = null;
            LineStarts();
        }

        internal void SetTextFromEditor(string newText)
        {
            if (newText != text)
                SetText(newText, true);
        }

        private void SetText(string newText, bool markModified)
        {
            text = newText;
            lineStarts = null;
            if (markModified)
                Modified = true;
            if (TextChanged != null)
                TextChanged(this, EventArgs.Empty);
        }

        internal List<int> LineStarts()
        {
            if (lineStarts == null)
            {
                lineStarts = new List<int> { 0 };
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == '\n')
                        lineStarts.Add(i + 1);
                }
            }
            return lineStarts;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }
    }
}
