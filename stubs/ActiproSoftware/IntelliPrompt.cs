// Stand-in for the IntelliPrompt member list of Actipro SyntaxEditor: a list of items shown in a
// drop-down ListBox under the caret; choosing one replaces the word left of the caret with it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>
    /// Show rebuilds a ListBox on each call from a copy of the items sorted by text, ignoring case.
    /// The box is at most eight rows tall and sits below the character before the caret; Abort
    /// disposes it. While the list is visible, the editor sends Up, Down, Enter, Tab and Escape to
    /// HandleKey. Enter, Tab or a double click replace the run of letters, digits and allowed
    /// characters left of the caret. ImageList and ImageIndex are stored but no images are drawn,
    /// unlike Actipro SyntaxEditor's list.
    /// </summary>
    public class IntelliPrompt
    {
        private readonly IntelliPromptMemberList memberList;

        internal IntelliPrompt(SyntaxEditor editor)
        {
            memberList = new IntelliPromptMemberList(editor);
        }

        public IntelliPromptMemberList MemberList { get { return memberList; } }
    }

    public class IntelliPromptMemberListItem
    {
        private readonly string text;
        private readonly int imageIndex;

        public IntelliPromptMemberListItem(string text, int imageIndex)
        {
            this.text = text;
            this.imageIndex = imageIndex;
        }

        public string Text { get { return text; } }
        public int ImageIndex { get { return imageIndex; } }

        public override string ToString()
        {
            return text;
        }
    }

    public class IntelliPromptMemberList : List<IntelliPromptMemberListItem>
    {
        private readonly SyntaxEditor editor;
        private ListBox listBox;
        // Characters that may be typed, beside letters and digits, while the list stays open.
        private string allowedCharacters;

        internal IntelliPromptMemberList(SyntaxEditor editor)
        {
            this.editor = editor;
            ResetAllowedCharacters();
        }

        public ImageList ImageList { get; set; }

        public bool Visible
        {
            get { return listBox != null && listBox.Visible; }
        }

        public void ResetAllowedCharacters()
        {
            allowedCharacters = "_";
        }

        /// <summary>Shows the items, sorted, under the caret.</summary>
        public void Show()
        {
            Abort();
            if (Count == 0)
                return;
            listBox = new ListBox();
            List<IntelliPromptMemberListItem> sorted = new List<IntelliPromptMemberListItem>(this);
            sorted.Sort(delegate(IntelliPromptMemberListItem a, IntelliPromptMemberListItem b)
            {
                return string.Compare(a.Text, b.Text, StringComparison.OrdinalIgnoreCase);
            });
            foreach (IntelliPromptMemberListItem item in sorted)
                listBox.Items.Add(item);
            listBox.SelectedIndex = 0;
            Point caretPoint = editor.TextBox.GetPositionFromCharIndex(Math.Max(0, editor.Caret.Offset - 1));
            listBox.SetBounds(caretPoint.X, caretPoint.Y + editor.TextBox.Font.Height + 2, 200, Math.Min(8, Count) * listBox.ItemHeight + 4);
            listBox.DoubleClick += delegate { Complete(); };
            editor.Controls.Add(listBox);
            listBox.BringToFront();
        }

        /// <summary>Closes the list without choosing.</summary>
        public void Abort()
        {
            if (listBox != null)
            {
                editor.Controls.Remove(listBox);
                listBox.Dispose();
                listBox = null;
            }
        }

        internal bool HandleKey(Keys key)
        {
            switch (key)
            {
                case Keys.Up:
                    listBox.SelectedIndex = Math.Max(0, listBox.SelectedIndex - 1);
                    return true;
                case Keys.Down:
                    listBox.SelectedIndex = Math.Min(listBox.Items.Count - 1, listBox.SelectedIndex + 1);
                    return true;
                case Keys.Enter:
                case Keys.Tab:
                    Complete();
                    return true;
                case Keys.Escape:
                    Abort();
                    return true;
                default:
                    return false;
            }
        }

        private void Complete()
        {
            IntelliPromptMemberListItem item = listBox.SelectedItem as IntelliPromptMemberListItem;
            Abort();
            if (item == null)
                return;
            Document document = editor.Document;
            int offset = editor.Caret.Offset;
            int start = offset;
            while (start > 0 && (char.IsLetterOrDigit(document.Text[start - 1]) || allowedCharacters.IndexOf(document.Text[start - 1]) >= 0))
                start--;
            document.Text = document.Text.Substring(0, start) + item.Text + document.Text.Substring(offset);
            editor.Caret.Offset = start + item.Text.Length;
        }
    }
}
