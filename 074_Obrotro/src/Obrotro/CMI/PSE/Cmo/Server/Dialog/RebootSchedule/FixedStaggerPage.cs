using System;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.CmiInterface;
using System.Globalization;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    public partial class FixedStaggerPage : PageBase
    {
        public FixedStaggerPage()
        {
            InitializeComponent();
        }

        SetRSData m_rsData;

        /// <summary>
        /// Creates a new instance of the FixedStaggers Page
        /// </summary>
        /// <param name="rsData">Data which is bound to the page's controls</param>
        public FixedStaggerPage(SetRSData rsData)
        {
            InitializeComponent();

            u_introLbl.AccessibleName = u_introLbl.UText;

            // get the pattern
            u_firstSrvrTimeFld.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

            //Set the Initial values
            rsData.StaggerPeriod = Convert.ToInt32(u_minsToStaggerFld.Value);

            // Must be set before the DataSource below. Binding pushes values into the fields,
            // their ValueChanged handlers call Recalculate, and Recalculate reads
            // m_rsData.Servers.
            m_rsData = rsData;

            setRsDataBindingSource.DataSource = rsData;

            // if there is only one server selected, then we don't need to display any of the stagger 
            // settings 
            if (rsData.Servers.Count == 1)
            {
                // One server has nothing to stagger, so the window and interval fields are hidden.
                u_minsToStaggerLbl.Visible = false;
                u_minsToStaggerFld.Visible = false;
                u_staggerFrequencyFld.Visible = false;
                u_lastSrvrTimeFld.Visible = false;
                u_lastSrvrTimeLbl.Visible = false;
                u_rebootFrequencyLbl.Visible = false;
            }
        }

        /// <summary>
        /// First server time has changed, call method to recalculate rebootTime last server stagger
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_firstSrvrTimeFld_ValueChanged(object sender, EventArgs e)
        {
            Recalculate();
        }

        /// <summary>
        /// Minutes to stagger has changed, call method to recalculate rebootTime last server stagger
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_minsToStaggerFld_ValueChanged(object sender, EventArgs e)
        {
            Recalculate();
        }

        /// <summary>
        /// Method recalculates and sets the rebootTime of Last Server and stagger seconds based
        /// on inputs for the first server rebootTime and bounded value for minutes to stagger
        /// </summary>
        private void Recalculate()
        {
            IsDirty = true;

            // The last server reboots a full window after the first: 02:00 plus 10 minutes gives
            // 02:10. Only the time is shown, so a window past midnight (up to 699 minutes) shows
            // no change of day.
            System.DateTime timeOfLastServer = u_firstSrvrTimeFld.Value.AddMinutes((Int32)u_minsToStaggerFld.Value);
            u_lastSrvrTimeFld.Text = timeOfLastServer.ToShortTimeString();

            decimal staggerFreq = 0;

            // The interval is the window split over the gaps between servers, shown to two
            // decimals: 10 minutes over 5 servers is 10 / 4 = 2.5, and over 4 servers 3.33. With
            // one or no server it stays 0, which avoids dividing by zero.
            if (m_rsData.Servers.Count > 1)
            {
                // I am casting the number of servers to a decimal as this will give a more accurate
                // answer than using the build in integer division
                staggerFreq = u_minsToStaggerFld.Value / ((decimal)(m_rsData.Servers.Count - 1));
            }            
            
            u_staggerFrequencyFld.Text = Math.Round(staggerFreq, 2).ToString(
                CultureInfo.CurrentUICulture.NumberFormat);
        }

        /// <summary>
        /// Evaluate wheater page is valid.   If not we disable the next
        /// and finish navigation buttons
        /// </summary>
        /// <param name="navigation">Specifies where we are navigating</param>
        /// <returns></returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            //if we are leaving the page, calculate and set listed start reboot times
            if (navigation == EditorNavigation.Forward)
            {
                // Reboot times are recalculated only when moving forward; going back leaves them
                // as they were. The page always reports valid.
                m_rsData.CalculateRebootTimesFromStaggerSettings();
            }

            return true;
        }
    }
}
