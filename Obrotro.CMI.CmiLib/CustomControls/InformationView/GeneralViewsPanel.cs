using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.CmiLib.CustomControls.InformationView
{
    /// <summary>
    /// A task that an information view can start by itself, without the console.
    /// </summary>
    public interface IActivatable
    {
        void Activate();
    }

    /// <summary>
    /// One view listed by an information view: a link with the view's name, its description below,
    /// and the task that the link starts.
    /// </summary>
    public class GeneralViewsEntry
    {
        private readonly string m_name;
        private readonly string m_description;
        private IActivatable m_task;
        private ScrollableControl m_scrollableContainer;

        public GeneralViewsEntry(string name, string description)
        {
            m_name = name;
            m_description = description;
        }

        public string Name { get { return m_name; } }
        public string Description { get { return m_description; } }

        public IActivatable Task
        {
            get { return m_task; }
            set { m_task = value; }
        }

        /// <summary>The control that scrolls the entry into view when it takes the focus.</summary>
        public ScrollableControl ScrollableContainer
        {
            get { return m_scrollableContainer; }
            set { m_scrollableContainer = value; }
        }
    }

    /// <summary>
    /// A strongly typed collection of GeneralViewsEntry objects.
    /// </summary>
    public class CollectionOfGeneralViewsEntry : CollectionBase
    {
        public GeneralViewsEntry this[int index] { get { return (GeneralViewsEntry)List[index]; } }
        public int Add(GeneralViewsEntry entry) { return List.Add(entry); }
    }

    /// <summary>
    /// The list of views of an information view: each entry a link that starts its task, with the
    /// entry's description under it, one below the other.
    /// </summary>
    public class GeneralViewsPanel : Panel
    {
        private readonly CollectionOfGeneralViewsEntry m_entries = new CollectionOfGeneralViewsEntry();

        public CollectionOfGeneralViewsEntry Entries
        {
            get { return m_entries; }
        }

        public void Clear()
        {
            m_entries.Clear();
            Controls.Clear();
        }

        public void AddEntryRange(CollectionOfGeneralViewsEntry entries)
        {
            SuspendLayout();
            foreach (GeneralViewsEntry entry in entries)
            {
                AddEntry(entry);
            }
            ResumeLayout();
        }

        public void AddEntry(GeneralViewsEntry entry)
        {
            int top = 0;
            foreach (Control control in Controls)
            {
                top = Math.Max(top, control.Bottom);
            }
            m_entries.Add(entry);

            LinkLabel link = new LinkLabel();
            link.Text = entry.Name;
            link.AutoSize = true;
            link.Location = new Point(4, top + 4);
            link.Tag = entry;
            link.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);
            link.GotFocus += new EventHandler(OnLinkFocused);
            Controls.Add(link);

            Label description = new Label();
            description.Text = entry.Description;
            description.Location = new Point(16, link.Bottom + 2);
            description.Width = Math.Max(ClientSize.Width - 20, 100);
            description.AutoSize = false;
            description.Height = description.PreferredHeight;
            Controls.Add(description);
        }

        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GeneralViewsEntry entry = (GeneralViewsEntry)((Control)sender).Tag;
            if (entry.Task != null)
            {
                entry.Task.Activate();
            }
        }

        private void OnLinkFocused(object sender, EventArgs e)
        {
            Control link = (Control)sender;
            GeneralViewsEntry entry = (GeneralViewsEntry)link.Tag;
            if (entry.ScrollableContainer != null)
            {
                entry.ScrollableContainer.ScrollControlIntoView(link);
            }
        }
    }
}
