/*
 * List row that keeps its ClientMethod in Tag, takes its check state from Enabled once at
 * construction, and shows the method's ToString text.
 */
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy
{
	/// <summary>
	/// Summary description for ClientMethodListViewItem.
	/// </summary>
	public class ClientMethodListViewItem : ListViewItem
	{
		public ClientMethodListViewItem( ClientMethod method )
		{
			Tag = method;
			Checked = ((ClientMethod)Tag).Enabled;
			UpdateText();
		}

		/// <summary>
		/// Call again after the method's IsDefault changes, since the text does not refresh on its
		/// own.
		/// </summary>
		internal void UpdateText()
		{
			ClientMethod method = (ClientMethod)Tag;
			Text = method.ToString();
		}
	}
}
