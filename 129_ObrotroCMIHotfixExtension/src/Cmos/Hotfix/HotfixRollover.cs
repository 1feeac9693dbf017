/*
 * Builds a list box that fills the control, with one "label: value" line for each hotfix field in
 * a fixed order. Each label is looked up by its column id. The lines are built once, in the
 * constructor, so later changes to the hotfix object don't show.
 */
using System.Windows.Forms;
using Obrotro.CMI.HotfixExtension.Localisation;

namespace Obrotro.CMI.HotfixExtension.Cmos.Hotfix
{
    /// <summary>
    /// Rollover control showing one hotfix: a line for each of its columns.
    /// </summary>
    public class HotfixRollover : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.ListBox m_listDetails;

        public HotfixRollover(Obrotro.CMI.HotfixInterface.Data.Hotfix hotfix)
        {
            m_listDetails = new System.Windows.Forms.ListBox();
            m_listDetails.Dock = DockStyle.Fill;
            // With IntegralHeight false, the docked list takes the control's exact height instead
            // of shrinking to a whole number of rows.
            m_listDetails.IntegralHeight = false;
            m_listDetails.Items.Add(Line("$Column_Hotfix_Name", hotfix.Name));
            m_listDetails.Items.Add(Line("$Column_Hotfix_ServerName", hotfix.ServerName));
            // The product line joins name and version with a space: name "Server" and version
            // "2.0" give "Server 2.0".
            m_listDetails.Items.Add(Line("$Column_Hotfix_TargetProduct", hotfix.TargetProduct.Name + " " + hotfix.TargetProduct.Version));
            m_listDetails.Items.Add(Line("$Column_Hotfix_InstalledBy", hotfix.InstalledBy));
            // ToShortDateString follows the current culture's date format and drops the time of
            // day.
            m_listDetails.Items.Add(Line("$Column_Hotfix_InstalledOn", hotfix.InstalledOn.ToShortDateString()));
            m_listDetails.Items.Add(Line("$Column_Hotfix_HotfixType", hotfix.HotfixType));
            m_listDetails.Items.Add(Line("$Column_Hotfix_HotfixReplaced", hotfix.HotfixesReplaced));
            m_listDetails.Items.Add(Line("$Column_Hotfix_Url", hotfix.Url));
            this.Controls.Add(m_listDetails);
            this.Name = "HotfixRollover";
        }

        /// <summary>
        /// Joins the localised column name and the value with ": ". A null value adds nothing after
        /// the separator, because string concatenation treats null as empty.
        /// </summary>
        private static string Line(string columnId, string value)
        {
            // Column names are read as the console reads them, through the extension's global strings.
            return LocalisedString.Load("SnapinGlobal_", columnId) + ": " + value;
        }
    }
}
