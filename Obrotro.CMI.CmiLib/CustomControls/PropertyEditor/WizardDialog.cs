/*
 * Runs a list of editor pages as a wizard: m_current indexes the shown page in the base class's
 * m_pages and stays -1 until OnLoad shows the first page. Back, Next and Finish change m_current
 * through MoveTo, which refreshes the buttons, the step list and the title, then shows the page
 * and its logo. Next and Finish first ask the current page's PageValidate. Finish also needs
 * OnFinish to return true before WizardFinished is raised and the dialog result is set to OK.
 * Pages are added and removed through IWizardPage, and each one must also be an IEditorPage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.CustomControls.PropertyEditor
{
    /// <summary>
    /// Shows its pages one at a time with Back, Next, Finish and Cancel, and the list of steps
    /// beside them. Next asks the page with Next and Finish with Finish; Finish calls OnFinish and
    /// the wizard closes with OK when that returns true.
    /// </summary>
    public class WizardDialog : EditorDialog
    {
        protected Button u_backButton;
        protected Button u_nextButton;
        protected Button u_finishButton;
        protected PictureBox u_logoPictureBox;
        protected Panel u_stepsPanel;

        /// <summary>
        /// Index of the shown page in m_pages; -1 means no page has been shown yet, which OnLoad
        /// checks for.
        /// </summary>
        private int m_current = -1;
        private bool m_showSteps = true;
        private bool m_showPageNumberInTitle = true;
        private string m_prefixToCurrentPageTitle = string.Empty;
        private Image m_customIntroImage;
        private Image m_customHeaderImage;
        private WizardGraphic m_headerImage = WizardGraphic.None;
        private WizardGraphic m_introImage = WizardGraphic.None;
        private bool m_showStepNumbers = true;

        public WizardDialog()
        {
            u_backButton = new Button();
            u_backButton.Name = "u_backButton";
            u_backButton.Text = "< Back";
            u_nextButton = new Button();
            u_nextButton.Name = "u_nextButton";
            u_nextButton.Text = "Next >";
            u_finishButton = new Button();
            u_finishButton.Name = "u_finishButton";
            u_finishButton.Text = "Finish";
            u_backButton.Click += new EventHandler(u_backButton_Click);
            u_nextButton.Click += new EventHandler(u_nextButton_Click);
            u_finishButton.Click += new EventHandler(u_finishButton_Click);

            // Buttons are placed right to left, starting 8 pixels inside the right edge, each 75
            // wide with 6 between them. At a client width of 500, Cancel sits at x 417, Finish at
            // 336, Next at 255 and Back at 174.
            int right = ClientSize.Width - 8;
            foreach (Button button in new Button[] { u_cancelButton, u_finishButton, u_nextButton, u_backButton })
            {
                button.Size = new Size(75, 23);
                button.Location = new Point(right - button.Width, 8);
                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                right -= button.Width + 6;
                u_bottomPanel.Controls.Add(button);
            }
            // Escape then presses Cancel.
            CancelButton = u_cancelButton;

            u_logoPictureBox = new PictureBox();
            u_logoPictureBox.Name = "u_logoPictureBox";
            u_logoPictureBox.Dock = DockStyle.Top;
            u_logoPictureBox.Height = 48;
            u_logoPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            u_stepsPanel = new Panel();
            u_stepsPanel.Name = "u_stepsPanel";
            u_stepsPanel.Dock = DockStyle.Fill;
            u_stepsPanel.AutoScroll = true;
            // The Fill panel is added before the Top picture box, so the picture box takes its
            // strip at the top and the steps fill the rest.
            u_navPanel.Controls.Add(u_stepsPanel);
            u_navPanel.Controls.Add(u_logoPictureBox);
        }

        /// <summary>Raised when Finish has succeeded, before the wizard closes.</summary>
        public event EventHandler WizardFinished;

        /// <summary>Whether the list of steps is shown beside the pages.</summary>
        public bool ShowSteps
        {
            get { return m_showSteps; }
            set
            {
                m_showSteps = value;
                u_navPanel.Visible = value;
            }
        }

        /// <summary>Whether the title says which page of how many is shown.</summary>
        public bool ShowPageNumberInTitle
        {
            get { return m_showPageNumberInTitle; }
            set
            {
                m_showPageNumberInTitle = value;
                UpdateTitle();
            }
        }

        /// <summary>Put before the current page's title in the header.</summary>
        public string PrefixToCurrentPageTitle
        {
            get { return m_prefixToCurrentPageTitle; }
            set { m_prefixToCurrentPageTitle = value ?? string.Empty; }
        }

        /// <summary>The picture beside the steps on the first page.</summary>
        public Image CustomIntroImage
        {
            get { return m_customIntroImage; }
            set
            {
                m_customIntroImage = value;
                ShowLogo();
            }
        }

        /// <summary>The picture beside the steps on the other pages.</summary>
        public Image CustomHeaderImage
        {
            get { return m_customHeaderImage; }
            set
            {
                m_customHeaderImage = value;
                ShowLogo();
            }
        }

        public WizardGraphic HeaderImage
        {
            get { return m_headerImage; }
            set { m_headerImage = value; }
        }

        public WizardGraphic IntroImage
        {
            get { return m_introImage; }
            set { m_introImage = value; }
        }

        /// <summary>Whether each step is listed with its number ("1. Caption").</summary>
        public bool ShowStepNumbers
        {
            get { return m_showStepNumbers; }
            set
            {
                m_showStepNumbers = value;
                UpdateSteps();
            }
        }

        /// <summary>The outer size of a wizard of the size: its client size with the window frame and caption.</summary>
        public static Size DialogSize(EditorSize size)
        {
            // Example: with a 4 by 4 frame border and a caption 23 high, a client size of 500 by
            // 400 gives 508 by 431.
            Size client = ClientSizeFor(size);
            Size frame = SystemInformation.FrameBorderSize;
            return new Size(client.Width + 2 * frame.Width, client.Height + 2 * frame.Height + SystemInformation.CaptionHeight);
        }

        public virtual void AddPage(IWizardPage newPage)
        {
            // The page is appended after the last one; the current page does not change, only the
            // buttons, steps and title.
            RegisterPage(m_pages.Count, ToEditorPage(newPage));
            UpdateButtonsAndSteps();
        }

        /// <summary>
        /// Puts the page at the page number (from 1), moving the page there and those after it on;
        /// false when no page has that number.
        /// </summary>
        public virtual bool InsertPage(int PageNumber, IWizardPage newPage)
        {
            // Only the places of existing pages are accepted, so a page cannot be inserted after
            // the last one; AddPage does that.
            if (PageNumber < 1 || PageNumber > m_pages.Count)
            {
                return false;
            }
            RegisterPage(PageNumber - 1, ToEditorPage(newPage));
            // When the insert lands at or before the shown page, its index moves up so the same
            // page stays current: with shown index 2, PageNumber 2 inserts at index 1 and
            // m_current becomes 3.
            if (m_current >= PageNumber - 1)
            {
                m_current++;
            }
            UpdateButtonsAndSteps();
            return true;
        }

        /// <summary>The number of the place right after the page: its index + 1, counted from 1 when oneBased (as InsertPage counts).</summary>
        public int NextPage(IWizardPage page, bool oneBased)
        {
            // Example: a page at index 2 gives 3, or 4 when oneBased; a page that is not in the
            // wizard has index -1 and gives 0, or 1.
            int next = m_pages.IndexOf(ToEditorPage(page)) + 1;
            return oneBased ? next + 1 : next;
        }

        /// <summary>Whether the page is among the wizard's pages now.</summary>
        public bool ContainsPage(IWizardPage page)
        {
            return m_pages.Contains(ToEditorPage(page));
        }

        public void SetFinishText(string text)
        {
            u_finishButton.Text = text;
        }

        public virtual void RemovePage(IWizardPage wizardPage)
        {
            IEditorPage page = ToEditorPage(wizardPage);
            int index = m_pages.IndexOf(page);
            if (index < 0)
            {
                return;
            }
            m_pages.RemoveAt(index);
            // Only removing a page before the shown one shifts the index down, which keeps the
            // same page current.
            if (index < m_current)
            {
                m_current--;
            }
            // The page is cast to Control here, so a page with DisposeOnClose set must be a
            // Control or this throws InvalidCastException.
            if (wizardPage.DisposeOnClose)
            {
                ((Control)wizardPage).Dispose();
            }
            UpdateButtonsAndSteps();
        }

        /// <summary>Moves on as Next does.</summary>
        public void GoToNextPage()
        {
            // Goes through the click handler, so the current page still validates, and nothing
            // happens on the last page.
            u_nextButton_Click(this, EventArgs.Empty);
        }

        public override void UpdateButtonsAndSteps()
        {
            // Example: with three pages and m_current 1, Back and Next are on and Finish is off;
            // at index 2 only Back and Finish are on.
            u_backButton.Enabled = m_current > 0;
            u_nextButton.Enabled = m_current < m_pages.Count - 1;
            u_finishButton.Enabled = m_current == m_pages.Count - 1;
            // Enter presses Next while Next is enabled, and Finish otherwise.
            AcceptButton = u_nextButton.Enabled ? u_nextButton : u_finishButton;
            UpdateSteps();
            UpdateTitle();
        }

        /// <summary>A page's button state stands, but Next only where a page follows: on the last page Finish is the way on.</summary>
        public override void EnableButton(EditorButton button, bool enable)
        {
            // A page can turn Next off anywhere, but can turn it on only when another page follows
            // the current one.
            base.EnableButton(button, enable && (ButtonFor(button) != u_nextButton || m_current < m_pages.Count - 1));
        }

        protected override Button ButtonFor(EditorButton button)
        {
            // Several EditorButton values name the same button, so any of them reaches Next or
            // Finish; all other values go to the base class.
            switch (button)
            {
                case EditorButton.Next:
                case EditorButton.NEXT:
                case EditorButton.MoveNext:
                    return u_nextButton;
                case EditorButton.Finish:
                case EditorButton.FINISH:
                case EditorButton.FinishButton:
                case EditorButton.Wizard_Finish:
                    return u_finishButton;
                default:
                    return base.ButtonFor(button);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Shows the first page only if pages were added before loading and no page is shown
            // yet.
            if (m_pages.Count > 0 && m_current < 0)
            {
                MoveTo(0, EditorNavigation.Next);
            }
        }

        protected virtual void u_backButton_Click(object sender, EventArgs e)
        {
            // Back does not ask the page to validate.
            if (m_current > 0)
            {
                MoveTo(m_current - 1, EditorNavigation.Back);
            }
        }

        protected virtual void u_nextButton_Click(object sender, EventArgs e)
        {
            // Before any page is shown there is nothing to validate; otherwise the current page
            // must accept leaving by Next.
            if (m_current < m_pages.Count - 1 && (m_current < 0 || m_pages[m_current].PageValidate(EditorNavigation.Next)))
            {
                MoveTo(m_current + 1, EditorNavigation.Next);
            }
        }

        protected virtual void u_finishButton_Click(object sender, EventArgs e)
        {
            // Each step runs only if the one before succeeded: when the page fails validation,
            // OnFinish is not called, and when OnFinish returns false the wizard stays open and no
            // event is raised.
            if (m_current >= 0 && m_pages[m_current].PageValidate(EditorNavigation.Finish) && OnFinish(e))
            {
                if (WizardFinished != null)
                {
                    WizardFinished(this, e);
                }
                // Setting DialogResult on a dialog shown modally closes it.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>Runs when the wizard is cancelled; closes it.</summary>
        protected virtual void OnCancel(EventArgs e)
        {
            base.CancelDialog(e);
        }

        /// <summary>
        /// Cancel is routed through OnCancel, so a subclass that overrides OnCancel decides whether
        /// base.CancelDialog runs.
        /// </summary>
        protected override void CancelDialog(EventArgs e)
        {
            OnCancel(e);
        }

        /// <summary>Runs when Finish is pressed and the last page is valid; true closes the wizard.</summary>
        protected virtual bool OnFinish(EventArgs e)
        {
            return true;
        }

        protected override string PageTitleOf(PageBase page)
        {
            return m_prefixToCurrentPageTitle + page.WizardPageTitle;
        }

        protected override string PageDescriptionOf(PageBase page)
        {
            // The header description is used when it is not empty; otherwise the page description
            // is used.
            return page.WizardHeaderDescription.Length > 0 ? page.WizardHeaderDescription : page.WizardPageDescription;
        }

        protected override void UpdateTitle()
        {
            if (m_showPageNumberInTitle && m_current >= 0 && m_pages.Count > 0)
            {
                // Example: the title "Setup" on the second of four pages gives "Setup (2/4)".
                Text = string.Format("{0} ({1}/{2})", Title, m_current + 1, m_pages.Count);
            }
            else
            {
                Text = Title;
            }
        }

        private void MoveTo(int index, EditorNavigation navigation)
        {
            // m_current is set before the refresh so the buttons, the bold step and the title
            // describe the new page; the index is not checked here, so callers must keep it in
            // range.
            m_current = index;
            UpdateButtonsAndSteps();
            ShowPage(m_pages[index], navigation);
            ShowLogo();
        }

        private void ShowLogo()
        {
            // The intro image shows on the first page, and before any page is shown, when it is
            // set; otherwise the header image shows, and if that is null the box is empty.
            u_logoPictureBox.Image = m_current <= 0 && m_customIntroImage != null ? m_customIntroImage : m_customHeaderImage;
        }

        private void UpdateSteps()
        {
            u_stepsPanel.SuspendLayout();
            // The step labels are rebuilt from scratch on every refresh, one per page, each 18
            // pixels high and 20 apart.
            u_stepsPanel.Controls.Clear();
            int top = 4;
            for (int i = 0; i < m_pages.Count; i++)
            {
                PageBase page = m_pages[i] as PageBase;
                Label step = new Label();
                step.AutoSize = false;
                step.Text = page == null ? string.Empty : page.WizardStepCaption;
                // Subsection headers are underlined and never numbered, but numbers follow the
                // page index, so with a header at index 0 the next step reads "2. Caption".
                if (page != null && page.SubSectionHeader)
                {
                    step.Font = new Font(Font, FontStyle.Underline);
                }
                else if (m_showStepNumbers)
                {
                    step.Text = (i + 1) + ". " + step.Text;
                }
                // Each indent level moves the label 12 pixels right; its width fills the nav panel
                // minus the indent and a 4 pixel margin.
                step.Location = new Point(8 + (page == null ? 0 : page.PageStepIndent * 12), top);
                step.Size = new Size(u_navPanel.Width - step.Left - 4, 18);
                if (i == m_current)
                {
                    // The current step is bold; this font replaces the underline on a current
                    // subsection header.
                    step.Font = new Font(Font, FontStyle.Bold);
                }
                u_stepsPanel.Controls.Add(step);
                top += 20;
            }
            u_stepsPanel.ResumeLayout();
        }

        private static IEditorPage ToEditorPage(IWizardPage page)
        {
            // AddPage, InsertPage, NextPage, ContainsPage and RemovePage all convert pages here,
            // so each of them throws ArgumentException for a page that is not an IEditorPage.
            IEditorPage editorPage = page as IEditorPage;
            if (editorPage == null)
            {
                throw new ArgumentException("A wizard page must be an IEditorPage.", "page");
            }
            return editorPage;
        }
    }
}
