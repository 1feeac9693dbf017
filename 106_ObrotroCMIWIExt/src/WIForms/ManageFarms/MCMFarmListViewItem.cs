/*
 * Supplies the row type for the MCM farm list. The constructor hands the farm config and the whole
 * configuration to FarmListViewItem. UpdateSubItems then lays out the row text to fill the six
 * columns of MCMFarmsListView, with the ECS URL placed right after the name.
 */
using System.Windows.Forms;
using Obrotro.WinFormsControls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration;


namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
	/// <summary>
	/// List item used within the MCMFarmsListView.
	/// </summary>
	public class MCMFarmListViewItem : FarmListViewItem
    {
        #region Constructor / dispose
        public MCMFarmListViewItem(
            IMPSFarmConfig farmConfig,
            IConfiguration config)
            : base(
            farmConfig,
            config)
        {
        }
        #endregion

        #region Helper functions

        protected override void UpdateSubItems()
        {
            // Six slots, one per MCMFarmsListView column; the writes below use indices 0 to 5.
            int numSubItems = 6;
			if(SubItems.Count !=  numSubItems)
			{
				// need to remove items and add all of them
				SubItems.Clear();
				// The loop starts at 1, so it adds five empty entries (numSubItems - 1).
				for(int i=1; i < numSubItems; i++)
				{
					SubItems.Add("");
				}
			}

            int index = 0;
            SubItems[index++].Text = Name;
            // Joining with an empty string turns each value into text, and a null value becomes an
            // empty string.
            SubItems[index++].Text = "" + ECSUrl;
			SubItems[index++].Text = "" + XMLPort;
            SubItems[index++].Text = "" + XMLTransport;
            // The relay port appears only for the SSL relay transport, e.g. SSLRelay with port 443
            // shows "443"; any other transport leaves this column blank.
            string relayPortText = "";
            if (XMLTransport == XMLServiceTransport.SSLRelay)
            {
                relayPortText = SSLRelayPort.ToString();
            }

            SubItems[index++].Text = relayPortText;
            SubItems[index++].Text = UIStringsHelper.CreateCommaSeparatedString(this.XMLServers);
		}
		#endregion
	}
}
