using System;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// Rich text box whose detected links are handed on as link-label clicks, so one
	/// LinkLabelLinkClickedEventHandler serves both a link label and this box. The link's text is
	/// the LinkData of the link passed on.
	/// </summary>
	public class TxRichTextBox : RichTextBox
	{
		public event LinkLabelLinkClickedEventHandler TxLinkClicked;

		public TxRichTextBox()
		{
			DetectUrls = true;
		}

		protected override void OnLinkClicked(LinkClickedEventArgs e)
		{
			base.OnLinkClicked(e);
			string linkText = e.LinkText ?? string.Empty;
			int start = Text.IndexOf(linkText, StringComparison.Ordinal);
			LinkLabel.Link link = new LinkLabel.Link(Math.Max(start, 0), linkText.Length, linkText);
			OnTxLinkClicked(new LinkLabelLinkClickedEventArgs(link));
		}

		protected virtual void OnTxLinkClicked(LinkLabelLinkClickedEventArgs e)
		{
			if (TxLinkClicked != null)
			{
				TxLinkClicked(this, e);
			}
		}
	}
}
