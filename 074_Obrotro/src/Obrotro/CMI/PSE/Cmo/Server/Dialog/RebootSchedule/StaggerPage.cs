/*
 * Shows one of two sub-pages, a schedule grid or a fixed stagger page built on the same reboot
 * data, inside a single panel, and forwards activation and validation to it. Callers choose the
 * page with ShowFixedPeriod or ShowSchedulePeriod; until then the panel is empty and validation
 * passes.
 */
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    public partial class StaggerPage : PageBase
    {
        /// <summary>
        /// Both sub-pages are created once in the data constructor and reused, so switching back
        /// shows the same instance with its state.
        /// </summary>
        SchedulePage m_schedulePage;
        FixedStaggerPage m_fixedStaggerPage;

        public StaggerPage()
        {
            InitializeComponent();
        }

        public StaggerPage(SetRSData data)
        {
            InitializeComponent();
            m_schedulePage = new SchedulePage(data);
            m_fixedStaggerPage = new FixedStaggerPage(data);
        }

        public void ShowFixedPeriod()
        {
            // The panel is cleared first so it holds only one page, because the forwarding methods
            // below read Controls[0].
            u_mainPanel.Controls.Clear();
            u_mainPanel.Controls.Add(m_fixedStaggerPage);
            m_fixedStaggerPage.Dock = DockStyle.Fill;
        }

        public void ShowSchedulePeriod()
        {
            u_mainPanel.Controls.Clear();
            u_mainPanel.Controls.Add(m_schedulePage);
            m_schedulePage.Dock = DockStyle.Fill;
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            if (u_mainPanel.Controls.Count > 0)
            {
                // The cast holds because only the two PageBase sub-pages are ever added to the
                // panel.
                PageBase page = (PageBase)u_mainPanel.Controls[0];
                page.PageActivate(navigation);
            }
        }

        public override bool PageValidate(EditorNavigation navigation)
        {
            if (u_mainPanel.Controls.Count > 0)
            {
                PageBase page = (PageBase)u_mainPanel.Controls[0];
                return page.PageValidate(navigation);
            }
            // With no sub-page shown, the page has nothing to check and navigation proceeds.
            return true;
        }
    }
}
