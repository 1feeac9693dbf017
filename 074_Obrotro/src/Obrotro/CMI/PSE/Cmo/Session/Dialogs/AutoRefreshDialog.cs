using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.Session.Dialogs
{
    /// <summary>
    /// A dialog to configure auto refresh frequency for sessions.
    /// </summary>
    [SuppressUTOnClass(UTTypes.AccessibleName, "Accessible names are intentionally different")]
    public partial class AutoRefreshDialog : Form
    {
        // The parent PSE extension
        private Assembly.Extension m_extension;
        
        // Handling the enabling and disabling of the UI elements as a group
        private UIController m_uiController;

        /// <summary>
        /// Default constructor
        /// </summary>
        public AutoRefreshDialog()
        {
            InitializeComponent();
            u_icon.Image = Services.ResIcon.GetCachedImage(IconId.Info, IconType.Icon16x16, IconColorDepth.Color8);
            // Must follow InitializeComponent, which creates the controls registered here.
            InitializeUIController();

            // Automatically hook PreviewKeyDown and KeyDown events for resource buttons 
            // in this dialog and contained controls
            ButtonHandler.HookAllButtons(this);
        }

        /// <summary>
        /// Initializes the UIController to enable the auto refresh text boxes when 
        /// their corresponding check box is checked.
        /// </summary>
        private void InitializeUIController()
        {
            m_uiController = new UIController();
            m_uiController.Add(u_serverRefreshCB,      EnableChildrenWhen.Checked)
                          .Add(u_serverRefreshLbl)
                          .Add(u_serverRefreshCombo);
            
            m_uiController.Add(u_folderRefreshCB,      EnableChildrenWhen.Checked)
                          .Add(u_folderRefreshLbl)
                          .Add(u_folderRefreshCombo);

            m_uiController.Add(u_applicationRefreshCB, EnableChildrenWhen.Checked)
                          .Add(u_applicationRefreshLbl)
                          .Add(u_applicationRefreshCombo);

            // Called once, after all three check box groups are registered.
            m_uiController.InitializeController();
        }

        /// <summary>
        /// Configures the dialog to display the current auto refresh settings and
        /// enables the dialog to modify the values of the extension configuration.
        /// </summary>
        /// <param name="extension">The extension for which we want to configure these settings</param>
        public void Initialize(Assembly.Extension extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
            // The OK handler writes through this field, so Initialize must run before the dialog
            // is shown.
            m_extension = extension;

            IntervalToUi(extension.SessionRefreshIntervalServer, u_serverRefreshCB, u_serverRefreshCombo);
            IntervalToUi(extension.SessionRefreshIntervalServerFolder, u_folderRefreshCB, u_folderRefreshCombo);
            IntervalToUi(extension.SessionRefreshIntervalApplication, u_applicationRefreshCB, u_applicationRefreshCombo);
        }

        /// <summary>
        /// Configures the UI with a given interval. Selects "30" if the interval is not one of the options.
        /// </summary>
        /// <param name="interval">represents the number of minutes between two consecutive refreshes</param>
        /// <param name="intervalCB">CheckBox UI control to be checked if configured with interval</param>
        /// <param name="intervalCombo">ComboBox UI control to select the number of minutes to wait betweeh consecutive refreshes</param>
        private static void IntervalToUi(int interval, CheckBox intervalCB, ComboBox intervalCombo)
        {
            int indexOfConfigurationValue;
            // Zero or a negative value means auto refresh is off, so no lookup is done.
            if (interval > 0)
            {
                // Combo items are resource strings, so the configured minutes are matched as
                // invariant-culture text; only an item that is exactly those digits matches.
                indexOfConfigurationValue = intervalCombo.Items.IndexOf(interval.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                indexOfConfigurationValue = -1;
            }

            // A positive interval that is not one of the listed options also shows as unchecked,
            // so pressing OK then saves -1 for that setting.
            intervalCB.Checked = (indexOfConfigurationValue >= 0);

            if (indexOfConfigurationValue < 0)
            {
                // An unchecked row still shows "30" as the choice offered once the box is ticked;
                // if "30" is not an item, the combo keeps its current selection.
                indexOfConfigurationValue = intervalCombo.Items.IndexOf("30");
            }

            if (indexOfConfigurationValue >= 0)
            {
                intervalCombo.SelectedIndex = indexOfConfigurationValue;
            }
        }

        /// <summary>
        /// Read the UI and returns the value of the configuration it adjusts.
        /// </summary>
        /// <param name="intervalCB">CheckBox UI control checked if auto refresh is activated</param>
        /// <param name="intervalCombo">ComboBox UI control picking the interval between consecutive refreshes</param>
        /// <returns>The refresh interval, in minutes, or -1 to indicate auto refresh must be deactivated</returns>
        private static int UiToInterval(CheckBox intervalCB, ComboBox intervalCombo)
        {
            if (!intervalCB.Checked)
            {
                return -1;
            }

            int interval;
            // Falls back to 30 minutes when the selected item text is not a whole number.
            if (!Int32.TryParse(intervalCombo.SelectedItem.ToString(), out interval))
            {
                interval = 30;
            }
            return interval;
        }

        /// <summary>
        /// Save the UI configuration to the extension and close the dialog.
        /// </summary>
        private void u_okButton_Click(object sender, EventArgs e)
        {
            // Only OK writes to the extension; Cancel closes through the designer's DialogResult
            // and leaves the configuration untouched.
            m_extension.SessionRefreshIntervalServer = UiToInterval(u_serverRefreshCB, u_serverRefreshCombo);
            m_extension.SessionRefreshIntervalServerFolder = UiToInterval(u_folderRefreshCB, u_folderRefreshCombo);
            m_extension.SessionRefreshIntervalApplication = UiToInterval(u_applicationRefreshCB, u_applicationRefreshCombo);

            Close();
        }
    }
}
