/*
 * Offers an alert prototype's configuration summary as a rollover. It gives the rollover a
 * localised name and builds a new summary control, filled to its host, each time one is requested.
 */
using System.Windows.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Controls;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Rollovers
{
    internal class ConfigurationRollover : Obrotro.CMI.CmiInterface.IRollOverControl
    {
        private SmaAlertPrototypeCmo m_smaAlertPrototypeCmo;
        /// <summary>
        /// Loaded once for each instance, when the instance is constructed.
        /// </summary>
        private string m_name = LocalisedString.Load("KnowledgeCenterExtension_Config_", "$Rollover_AlertConfigurationInformation");

        public ConfigurationRollover(SmaAlertPrototypeCmo smaAlertPrototypeCmo)
        {
            m_smaAlertPrototypeCmo = smaAlertPrototypeCmo;
        }

        #region IRolloverControl Members

        public string LocalisedName
        {
            get { return m_name; }
        }

        public UserControl GetControl(ICmiExtension extension)
        {
            // Each call builds a new control that is not kept here, so the caller holds the only
            // reference to it.
            ConfigSummaryInfoControl configControl = new ConfigSummaryInfoControl(true, m_smaAlertPrototypeCmo);
            configControl.InsideMMC();
            configControl.Dock = DockStyle.Fill;
            return configControl;
        }

        #endregion
    }
}
