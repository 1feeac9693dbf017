using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// Multi-line link label that shows an XML text: the text of the document, with each
	/// HELPLINK element (attributes helpFile and link) made a link that raises HelpLink. Its
	/// height follows the wrapped text, so it can be docked in a stack of labels.
	/// </summary>
	public class TxLinkLabel : TLinkLabel
	{
		public delegate void TxLinkClickedEventHandler(object sender, TxLinkClickedEventArgs e);

		private XmlDocument m_document;
		private bool m_customDrawFocus = true;
		private bool m_adjustingHeight;

		/// <summary>Raised when a HELPLINK link is clicked.</summary>
		public event TxLinkClickedEventHandler HelpLink;

		public TxLinkLabel()
		{
			MultiLine = true;
		}

		/// <summary>
		/// Whether the label draws a focus rectangle round itself; off where the container draws
		/// the focus.
		/// </summary>
		[DefaultValue(true)]
		public bool CustomDrawFocus
		{
			get { return m_customDrawFocus; }
			set { m_customDrawFocus = value; Invalidate(); }
		}

		/// <summary>
		/// The XML shown. Text nodes are joined in document order; the text of each HELPLINK
		/// element becomes a link carrying its help file and link.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public XmlDocument Document
		{
			get { return m_document; }
			set
			{
				m_document = value;
				Links.Clear();
				if (value == null || value.DocumentElement == null)
				{
					Text = string.Empty;
					return;
				}
				StringBuilder text = new StringBuilder();
				System.Collections.ArrayList links = new System.Collections.ArrayList();
				AppendNode(value.DocumentElement, text, links);
				Text = text.ToString();
				Links.Clear();
				foreach (LinkLabel.Link link in links)
				{
					Links.Add(link);
				}
				AdjustHeight();
			}
		}

		private static void AppendNode(XmlNode node, StringBuilder text, System.Collections.ArrayList links)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.Whitespace
					|| child.NodeType == XmlNodeType.SignificantWhitespace || child.NodeType == XmlNodeType.CDATA)
				{
					text.Append(child.Value);
				}
				else if (child.NodeType == XmlNodeType.Element)
				{
					if (string.Compare(child.Name, "HELPLINK", StringComparison.OrdinalIgnoreCase) == 0)
					{
						string linkText = child.InnerText;
						XmlAttribute helpFile = child.Attributes["helpFile"];
						XmlAttribute link = child.Attributes["link"];
						links.Add(new LinkLabel.Link(text.Length, linkText.Length,
							new TxLinkClickedEventArgs(helpFile == null ? null : helpFile.Value, link == null ? null : link.Value)));
						text.Append(linkText);
					}
					else
					{
						AppendNode(child, text, links);
					}
				}
			}
		}

		protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
		{
			base.OnLinkClicked(e);
			TxLinkClickedEventArgs args = e.Link.LinkData as TxLinkClickedEventArgs;
			if (args != null)
			{
				OnHelpLink(args);
			}
		}

		protected virtual void OnHelpLink(TxLinkClickedEventArgs e)
		{
			if (HelpLink != null)
			{
				HelpLink(this, e);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_customDrawFocus && Focused && ShowFocusCues)
			{
				ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			AdjustHeight();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			AdjustHeight();
		}

		/// <summary>
		/// A label docked to the top or bottom gets the height of its text wrapped at its width.
		/// </summary>
		private void AdjustHeight()
		{
			if (m_adjustingHeight || AutoSize || (Dock != DockStyle.Top && Dock != DockStyle.Bottom) || Width <= 0)
			{
				return;
			}
			m_adjustingHeight = true;
			try
			{
				Height = HeightAdjustingLabel.MeasureHeight(Text, Font, ClientSize.Width) + (Height - ClientSize.Height) + Padding.Vertical;
			}
			finally
			{
				m_adjustingHeight = false;
			}
		}
	}

	/// <summary>The help file and link of a clicked HELPLINK.</summary>
	public class TxLinkClickedEventArgs : EventArgs
	{
		private string m_helpFile;
		private string m_link;

		public TxLinkClickedEventArgs(string helpFile, string link)
		{
			m_helpFile = helpFile;
			m_link = link;
		}

		public string HelpFile
		{
			get { return m_helpFile; }
		}

		public string Link
		{
			get { return m_link; }
		}
	}
}
