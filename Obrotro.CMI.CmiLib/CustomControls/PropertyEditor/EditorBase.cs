using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.CustomControls.PropertyEditor
{
    /// <summary>
    /// The dialog that hosts editor pages: a property dialog or a wizard.
    /// </summary>
    public interface IEditorBase
    {
        void EnableButton(EditorButton button, bool enable);
        void UpdateButtonsAndSteps();
    }

    /// <summary>
    /// A page that an editor dialog shows: it is told when it is shown and asked before it is left.
    /// </summary>
    public interface IEditorPage : IWizardPage
    {
        string PageID { get; }
        string ParentPageID { get; }
        IEditorBase HostDialog { get; }
        void SetParent(IEditorBase host);
        void PageActivate(EditorNavigation navigation);
        bool PageValidate(EditorNavigation navigation);
        void SetPageFocus();
    }

    /// <summary>The pictures a wizard can show in its header.</summary>
    public enum WizardGraphic
    {
        None,
        ServicesTopLeft,
        WizardCustom1
    }

    /// <summary>
    /// What the dialogs share: their pages, the size they ask for, the title, and the button row.
    /// </summary>
    public class EditorDialog : Form, IEditorBase
    {
        /// <summary>The pages in the order they are shown.</summary>
        protected List<IEditorPage> m_pages = new List<IEditorPage>();

        protected Panel u_topPanel;
        protected Panel u_bottomPanel;
        protected Panel u_navPanel;
        protected Panel u_rightPanel;
        protected Panel u_pageDescriptionPanel;
        protected Panel u_pagePanel;
        protected Label u_pageHeaderLine;
        protected Label u_pageTitleLabel;
        protected Label u_pageDescriptionLabel;
        protected Button u_okButton;
        protected Button u_cancelButton;

        private EditorSize m_editorSize = EditorSize.Medium;
        private string m_title = string.Empty;
        private IEditorPage m_currentPage;

        public EditorDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            u_topPanel = new Panel();
            u_topPanel.Name = "u_topPanel";
            u_topPanel.Dock = DockStyle.Fill;

            u_navPanel = new Panel();
            u_navPanel.Name = "u_navPanel";
            u_navPanel.Dock = DockStyle.Left;
            u_navPanel.Width = 170;

            u_rightPanel = new Panel();
            u_rightPanel.Name = "u_rightPanel";
            u_rightPanel.Dock = DockStyle.Fill;

            u_pageDescriptionPanel = new Panel();
            u_pageDescriptionPanel.Name = "u_pageDescriptionPanel";
            u_pageDescriptionPanel.Dock = DockStyle.Top;
            u_pageDescriptionPanel.Height = 56;
            u_pageDescriptionPanel.BackColor = SystemColors.Window;

            u_pageTitleLabel = new Label();
            u_pageTitleLabel.Name = "u_pageTitleLabel";
            u_pageTitleLabel.Font = new Font(Font, FontStyle.Bold);
            u_pageTitleLabel.Dock = DockStyle.Top;
            u_pageTitleLabel.Height = 20;
            u_pageDescriptionLabel = new Label();
            u_pageDescriptionLabel.Name = "u_pageDescriptionLabel";
            u_pageDescriptionLabel.Dock = DockStyle.Fill;
            u_pageDescriptionPanel.Controls.Add(u_pageDescriptionLabel);
            u_pageDescriptionPanel.Controls.Add(u_pageTitleLabel);

            u_pageHeaderLine = new Label();
            u_pageHeaderLine.Name = "u_pageHeaderLine";
            u_pageHeaderLine.BorderStyle = BorderStyle.Fixed3D;
            u_pageHeaderLine.Dock = DockStyle.Top;
            u_pageHeaderLine.Height = 2;

            u_pagePanel = new Panel();
            u_pagePanel.Name = "u_pagePanel";
            u_pagePanel.Dock = DockStyle.Fill;
            u_pagePanel.Padding = new Padding(8);

            u_rightPanel.Controls.Add(u_pagePanel);
            u_rightPanel.Controls.Add(u_pageHeaderLine);
            u_rightPanel.Controls.Add(u_pageDescriptionPanel);
            u_topPanel.Controls.Add(u_rightPanel);
            u_topPanel.Controls.Add(u_navPanel);

            u_bottomPanel = new Panel();
            u_bottomPanel.Name = "u_bottomPanel";
            u_bottomPanel.Dock = DockStyle.Bottom;
            u_bottomPanel.Height = 40;

            u_okButton = new Button();
            u_okButton.Name = "u_okButton";
            u_cancelButton = new Button();
            u_cancelButton.Name = "u_cancelButton";
            u_cancelButton.Text = "Cancel";
            u_cancelButton.Click += new EventHandler(u_cancelButton_Click);

            Controls.Add(u_topPanel);
            Controls.Add(u_bottomPanel);
            ClientSize = ClientSizeFor(m_editorSize);
        }

        /// <summary>The dialog's title; the current page's title may be shown after it.</summary>
        public string Title
        {
            get { return m_title; }
            set
            {
                m_title = value ?? string.Empty;
                UpdateTitle();
            }
        }

        /// <summary>The size the dialog takes.</summary>
        public EditorSize EditorSize
        {
            get { return m_editorSize; }
            set
            {
                m_editorSize = value;
                ClientSize = ClientSizeFor(value);
            }
        }

        /// <summary>Height of the panel that shows the current page's title and description.</summary>
        public int DescriptionPanelHeight
        {
            get { return u_pageDescriptionPanel.Height; }
            set { u_pageDescriptionPanel.Height = value; }
        }

        /// <summary>The page shown now, or null before the dialog is shown.</summary>
        public IEditorPage CurrentPage
        {
            get { return m_currentPage; }
        }

        /// <summary>The pages of the dialog, in order.</summary>
        public IList<IEditorPage> Pages
        {
            get { return m_pages.AsReadOnly(); }
        }

        /// <summary>Client size of a dialog of the size; the larger sizes leave room for bigger pages.</summary>
        public static Size ClientSizeFor(EditorSize size)
        {
            switch (size)
            {
                case EditorSize.Small:
                case EditorSize.FixedSmall:
                    return new Size(480, 360);
                case EditorSize.MediumTall:
                    return new Size(600, 520);
                case EditorSize.Large:
                case EditorSize.Big:
                    return new Size(720, 540);
                case EditorSize.FullPage:
                    return new Size(800, 600);
                default:
                    return new Size(600, 440);
            }
        }

        public virtual void EnableButton(EditorButton button, bool enable)
        {
            Button target = ButtonFor(button);
            if (target != null)
            {
                target.Enabled = enable;
            }
        }

        /// <summary>The dialog's button for the editor button, or null if it has none.</summary>
        protected virtual Button ButtonFor(EditorButton button)
        {
            switch (button)
            {
                case EditorButton.OK:
                case EditorButton.Accept:
                    return u_okButton;
                case EditorButton.Cancel:
                    return u_cancelButton;
                default:
                    return null;
            }
        }

        public virtual void UpdateButtonsAndSteps()
        {
        }

        /// <summary>Shows the page in the page panel, after telling it how it is entered.</summary>
        protected virtual void ShowPage(IEditorPage page, EditorNavigation navigation)
        {
            Control control = page as Control;
            u_pagePanel.SuspendLayout();
            u_pagePanel.Controls.Clear();
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                u_pagePanel.Controls.Add(control);
            }
            u_pagePanel.ResumeLayout();
            m_currentPage = page;
            PageBase pageBase = page as PageBase;
            if (pageBase != null)
            {
                u_pageTitleLabel.Text = PageTitleOf(pageBase);
                u_pageDescriptionLabel.Text = PageDescriptionOf(pageBase);
            }
            UpdateTitle();
            page.PageActivate(navigation);
            page.SetPageFocus();
        }

        /// <summary>The title shown above a page.</summary>
        protected virtual string PageTitleOf(PageBase page)
        {
            return page.PropertyPageTitle;
        }

        /// <summary>The description shown above a page.</summary>
        protected virtual string PageDescriptionOf(PageBase page)
        {
            return page.PropertyPageDescription;
        }

        protected virtual void UpdateTitle()
        {
            Text = m_title;
        }

        /// <summary>Adds the page to the dialog's pages and makes the dialog its host.</summary>
        protected void RegisterPage(int index, IEditorPage page)
        {
            m_pages.Insert(index, page);
            page.SetParent(this);
            PageBase pageBase = page as PageBase;
            if (pageBase != null && ClientSizeFor(pageBase.ParentSize).Height > ClientSize.Height)
            {
                EditorSize = pageBase.ParentSize;
            }
        }

        /// <summary>Asks before the dialog is cancelled; true lets it close.</summary>
        protected virtual bool ConfirmCancel()
        {
            return true;
        }

        /// <summary>Closes the dialog as cancelled, once ConfirmCancel allowed it.</summary>
        protected virtual void CancelDialog(EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>Called when help is asked for on the dialog.</summary>
        protected virtual void OnHelp(HelpEventArgs helpEvent)
        {
            base.OnHelpRequested(helpEvent);
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            OnHelp(hevent);
        }

        private void u_cancelButton_Click(object sender, EventArgs e)
        {
            if (ConfirmCancel())
            {
                CancelDialog(e);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            foreach (IEditorPage page in m_pages)
            {
                Control control = page as Control;
                if (page.DisposeOnClose && control != null)
                {
                    control.Dispose();
                }
            }
        }
    }
}
