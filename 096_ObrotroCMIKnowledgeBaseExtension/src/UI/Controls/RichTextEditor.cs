/*
 * Puts an ExtendedRichTextBox under a RichTextToolbar in one control and passes the box's content,
 * byte length and events through to the host. The constructor wires the box's TextChanged and
 * LinkClicked to handlers that raise them again with this editor as sender, so subscribers never
 * deal with the inner box.
 */
using System;
using System.Windows.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	/// <summary>
	/// Editor of a knowledge article's rich text: the formatting toolbar above the text box it works on.
	/// </summary>
	public class RichTextEditor : UserControl
	{
		private RichTextToolbar u_richTextToolbar;
		private ExtendedRichTextBox u_richTextBox;

		public event EventHandler RichTextChanged;
		public event LinkClickedEventHandler LinkClicked;

		public RichTextEditor()
		{
			u_richTextBox = new ExtendedRichTextBox();
			u_richTextBox.Dock = DockStyle.Fill;
			u_richTextBox.TextChanged += new EventHandler(OnTextBoxTextChangedHandler);
			u_richTextBox.LinkClicked += new LinkClickedEventHandler(OnTextBoxLinkClickedHandler);

			u_richTextToolbar = new RichTextToolbar();
			u_richTextToolbar.Dock = DockStyle.Top;

			// The box is added before the toolbar because docked controls are laid out from the
			// last added to the first. The toolbar therefore takes the top strip and the Fill box
			// gets the rest. The toolbar is initialised only after both are in place.
			Controls.Add(u_richTextBox);
			Controls.Add(u_richTextToolbar);
			u_richTextToolbar.Initialise(u_richTextBox);
		}

		public string Rtf
		{
			get { return u_richTextBox.Rtf; }
			set { u_richTextBox.Rtf = value; }
		}

		public string SafeRtf
		{
			get { return u_richTextBox.SafeRtf; }
			set { u_richTextBox.SafeRtf = value; }
		}

		public void Clear()
		{
			u_richTextBox.Clear();
		}

		public int LengthInBytes
		{
			get { return u_richTextBox.LengthInBytes; }
		}

		private void OnTextBoxTextChangedHandler(object sender, EventArgs e)
		{
			// Raised only when something has subscribed. The sender is this editor, not the inner
			// box.
			if (RichTextChanged != null)
			{
				RichTextChanged(this, e);
			}
		}

		private void OnTextBoxLinkClickedHandler(object sender, LinkClickedEventArgs e)
		{
			if (LinkClicked != null)
			{
				LinkClicked(this, e);
			}
		}
	}
}
