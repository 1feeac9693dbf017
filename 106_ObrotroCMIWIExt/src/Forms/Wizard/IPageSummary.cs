using System.Resources;
using System.Windows.Forms;
using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.Forms.Wizard
{
    /// <summary>
    /// Class to display a page summary.
    /// </summary>
    public interface IPageSummary
    {
        /// <summary>
        /// Adds the page summary to the summarybox.
        /// </summary>
        /// <param name="box">Summary box.</param>
        void AddPageSummary(SummaryBox box);

        /// <summary>
        /// Updates the IConfiguration object from the page.
        /// </summary>
        /// <param name="config">The config object.</param>
        void UpdateConfiguration(IConfiguration config);
    }
}
