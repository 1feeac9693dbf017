/*
 * Shows a modal dialog with a session's user, server, name and LAN adapter, along with its
 * incoming and outgoing I/O counters. ShowFor is the entry point: it switches to the UI thread
 * when needed, CreateDialog fills the fixed labels, and UpdateLabels refreshes the session and
 * writes the counter values before the dialog opens. Each counter is shown as the current total
 * minus a baseline field. The baselines start at zero and are moved to the current totals by the
 * reset button, while the refresh button only re-reads the counters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CpsSdk;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CpsSdk.Base;

namespace Obrotro.CMI.PSE.Cmo.Session.Dialogs
{
    [SuppressUTOnClassAttribute(UTTypes.Unusual, "In task bar")]
    public partial class StatusDialog : Form
    {
        private Obrotro.CpsSdk.Session m_session;

        // I/O Status counter values
        // Used to record previous values in order to present delta values
        int m_inputBytes;
        /// <summary>
        /// Baselines stay zero until the first reset, so until then each displayed value equals the
        /// full cumulative counter.
        /// </summary>
        int m_outputBytes;
        int m_inputFrames;
        int m_outputFrames;
        int m_inputErrors;
        int m_outputErrors;
        int m_inputTimeouts;
        int m_outputTimeouts;
        int m_inputCompressedBytes;
        int m_outputCompressedBytes;

        /// <summary>
        /// Protected, so instances come only from CreateDialog, which also sets the session that
        /// every counter property needs.
        /// </summary>
        protected StatusDialog()
        {
            InitializeComponent();
            ButtonHandler.CreateButtonGroup(u_refreshNowButton, u_resetCountersButton, u_closeButton);
        }

        private delegate void ShowForInvoker(Obrotro.CMI.PSE.Assembly.Extension extension, string farm, Obrotro.CpsSdk.Session session);
        public static void ShowFor(Obrotro.CMI.PSE.Assembly.Extension extension, string farm, Obrotro.CpsSdk.Session session)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            // When called off the UI thread, the call is queued on the UI thread with the same
            // arguments and this call returns at once without waiting for the dialog.
            if (extension.UiThreadHelper.InvokeRequired)
            {
                extension.UiThreadHelper.BeginInvoke(new ShowForInvoker(ShowFor), new object[] { extension, farm, session });
                return;
            }

            // The order matters: m_session must be set before UpdateLabels runs, because
            // UpdateLabels and every counter property read it.
            StatusDialog dialog = CreateDialog(session);
            dialog.ShowInTaskbar = false;
            dialog.UpdateLabels();
            // UpdateLabels closes the dialog when the session refresh fails, and this check keeps
            // ShowDialog from running on that closed form.
            if (!dialog.IsDisposed)
            {
                dialog.ShowDialog();
            }
        }

        private static StatusDialog CreateDialog(Obrotro.CpsSdk.Session session)
        {
            StatusDialog dialog = new StatusDialog();
            dialog.m_session = session;

            dialog.u_userLbl.UText = session.UserName;
            dialog.u_serverLbl.UText = session.ServerName;
            dialog.u_sessionLbl.UText = session.Name;
            // The connection status property group is loaded before Status.LanAdapter is read
            // below.
            session.LoadPropertyGroups(PropertyGroups.ConnectionStatus, false);
            dialog.u_lanAdapterLbl.UText = session.Cps.Status.LanAdapter;

            return dialog;
        }

        // ReSharper disable InconsistentNaming
        private void UpdateLabels()
        // ReSharper restore InconsistentNaming
        {
            try
            {
                // The session is refreshed before any counter is read, so every label shows values
                // from the same refresh.
                m_session.Refresh();

                u_bytesInLbl.UText = DisplayString(InputBytes);
                u_bytesOutLbl.UText = DisplayString(OutputBytes);
                u_framesInLbl.UText = DisplayString(InputFrames);
                u_framesOutLbl.UText = DisplayString(OutputFrames);
                // For example, 3000 bytes over 20 frames with format f0 gives "150".
                u_bytesPerFrameInLbl.UText = DisplayStringRatio(InputBytes, InputFrames, "f0");
                u_bytesPerFrameOutLbl.UText = DisplayStringRatio(OutputBytes, OutputFrames, "f0");
                u_frameErrorsInLbl.UText = DisplayString(InputErrors);
                u_frameErrorsOutLbl.UText = DisplayString(OutputErrors);
                // For example, 1 error in 200 frames is 0.005, which format p2 renders as a
                // percentage to two decimals (0.50 %).
                u_pctFrameErrorsInLbl.UText = DisplayStringRatio(InputErrors, InputFrames, "p2");
                u_pctFrameErrorsOutLbl.UText = DisplayStringRatio(OutputErrors, OutputFrames, "p2");
                u_timeoutErrorsInLbl.UText = DisplayString(InputTimeouts);
                u_timeoutErrorsOutLbl.UText = DisplayString(OutputTimeouts);
                // The ratio is compressed bytes over uncompressed bytes, so 500 compressed of 2000
                // gives "0.25" with f2.
                u_compressionRatioInLbl.UText = DisplayStringRatio(InputCompressedBytes, InputBytes, "f2");
                u_compressionRatioOutLbl.UText = DisplayStringRatio(OutputCompressedBytes, OutputBytes, "f2");
            }
            catch (Exception ex)
            {
                // Any failure while refreshing or reading shows the session-unreachable message
                // and then closes the dialog.
                Services.Exception.DisplayExceptionError(this, ex, Services.ResString.Get(PSESubsystem.Text, "$ErrorSessionUnreachableText"), Services.ResString.Get(PSESubsystem.Text, "$ErrorSessionUnreachableTitle"));
                Close();
            }
        }

        private static string DisplayString(uint i)
        {
            // A zero count is shown as "-" rather than "0".
            return (i == 0) ? "-" : i.ToString(CultureInfo.CurrentCulture);
        }

        private static string DisplayStringRatio(uint numerator, uint denominator, string format)
        {
            // When either operand is zero, "-" is returned, which avoids dividing by zero and
            // hides ratios that would come out as zero.
            return ((numerator == 0) || (denominator == 0)) ?
                "-" : (((double)numerator) / ((double)denominator)).ToString(format, CultureInfo.CurrentCulture);
        }

        private uint InputBytes
        {
            // Subtracts the saved baseline from the current total; for example, a total of 1500
            // with a baseline of 1000 yields 500.
            get { return (uint)(m_session.Cps.Status.InputBytes - m_inputBytes); }
        }

        private uint OutputBytes
        {
            get { return (uint)(m_session.Cps.Status.OutputBytes - m_outputBytes); }
        }

        private uint InputFrames
        {
            get { return (uint)(m_session.Cps.Status.InputFrames - m_inputFrames); }
        }

        private uint OutputFrames
        {
            get { return (uint)(m_session.Cps.Status.OutputFrames - m_outputFrames); }
        }

        private uint InputErrors
        {
            get { return (uint)(m_session.Cps.Status.InputErrors - m_inputErrors); }
        }

        private uint OutputErrors
        {
            get { return (uint)(m_session.Cps.Status.OutputErrors - m_outputErrors); }
        }

        private uint InputTimeouts
        {
            get { return (uint)(m_session.Cps.Status.InputTimeouts - m_inputTimeouts); }
        }

        private uint OutputTimeouts
        {
            get { return (uint)(m_session.Cps.Status.OutputTimeouts - m_outputTimeouts); }
        }

        private uint InputCompressedBytes
        {
            get { return (uint)(m_session.Cps.Status.InputCompressedBytes - m_inputCompressedBytes); }
        }

        private uint OutputCompressedBytes
        {
            get { return (uint)(m_session.Cps.Status.OutputCompressedBytes - m_outputCompressedBytes); }
        }

        private void u_refreshNowButton_Click(object sender, EventArgs e)
        {
            UpdateLabels();
        }

        /// <summary>
        /// The totals are read from the last refreshed status. Because UpdateLabels then calls
        /// Refresh, the values shown afterwards are whatever arrived after this snapshot.
        /// </summary>
        private void u_resetCountersButton_Click(object sender, EventArgs e)
        {
            // Save the cumulative counters as displayed now
            m_inputBytes = m_session.Cps.Status.InputBytes;
            m_outputBytes = m_session.Cps.Status.OutputBytes;
            m_inputFrames = m_session.Cps.Status.InputFrames;
            m_outputFrames = m_session.Cps.Status.OutputFrames;
            m_inputErrors = m_session.Cps.Status.InputErrors;
            m_outputErrors = m_session.Cps.Status.OutputErrors;
            m_inputTimeouts = m_session.Cps.Status.InputTimeouts;
            m_outputTimeouts = m_session.Cps.Status.OutputTimeouts;
            m_inputCompressedBytes = m_session.Cps.Status.InputCompressedBytes;
            m_outputCompressedBytes = m_session.Cps.Status.OutputCompressedBytes;

            // Refresh the display to effectively show a delta of zero
            UpdateLabels();
        }

        private void u_closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void StatusDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
    }
}
