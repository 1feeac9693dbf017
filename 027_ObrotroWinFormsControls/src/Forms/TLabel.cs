using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// Label of the product's forms: plain text by default (an empty LinkArea), parts of which
	/// can be made links. Text that does not fit is cut, single-line with an ellipsis, and the
	/// full text is offered as a tooltip (see TLinkLabel).
	/// </summary>
	public class TLabel : UserControl
	{
		private TLinkLabel m_label;

		/// <summary>Raised when a link inside the label is clicked.</summary>
		public event LinkLabelLinkClickedEventHandler LinkClicked;

		public TLabel()
		{
			m_label = new TLinkLabel();
			m_label.AutoSize = false;
			m_label.Dock = DockStyle.Fill;
			m_label.LinkArea = new LinkArea(0, 0);
			m_label.TabStop = false;
			m_label.LinkClicked += new LinkLabelLinkClickedEventHandler(m_label_LinkClicked);
			Controls.Add(m_label);
			TabStop = false;
		}

		/// <summary>The label's text.</summary>
		[Localizable(true)]
		public string UText
		{
			get { return m_label.Text; }
			set { m_label.Text = value; }
		}

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return m_label.Text; }
			set { m_label.Text = value; }
		}

		[DefaultValue(false)]
		public bool MultiLine
		{
			get { return m_label.MultiLine; }
			set { m_label.MultiLine = value; }
		}

		/// <summary>Wrapping of the text, the same switch as MultiLine.</summary>
		[Browsable(false)]
		public bool WordWarp
		{
			get { return m_label.MultiLine; }
			set { m_label.MultiLine = value; }
		}

		/// <summary>The part of the text shown as a link; (0, 0) for none.</summary>
		public LinkArea LinkArea
		{
			get { return m_label.LinkArea; }
			set { m_label.LinkArea = value; }
		}

		[DefaultValue(ContentAlignment.TopLeft)]
		public ContentAlignment TextAlign
		{
			get { return m_label.TextAlign; }
			set { m_label.TextAlign = value; }
		}

		[DefaultValue(true)]
		public bool UseMnemonic
		{
			get { return m_label.UseMnemonic; }
			set { m_label.UseMnemonic = value; }
		}

		/// <summary>The image of the label's image list shown beside the text.</summary>
		[DefaultValue(-1)]
		public int ImageIndex
		{
			get { return m_label.ImageIndex; }
			set { m_label.ImageIndex = value; }
		}

		/// <summary>The tooltip component that shows the truncated and untruncated texts.</summary>
		[DefaultValue(null)]
		public ToolTip ToolTip
		{
			get { return m_label.ToolTip; }
			set { m_label.ToolTip = value; }
		}

		[Localizable(true), DefaultValue(null)]
		public string TruncatedToolTipText
		{
			get { return m_label.TruncatedToolTipText; }
			set { m_label.TruncatedToolTipText = value; }
		}

		[Localizable(true), DefaultValue(null)]
		public string UnTruncatedToolTipText
		{
			get { return m_label.UnTruncatedToolTipText; }
			set { m_label.UnTruncatedToolTipText = value; }
		}

		[Browsable(false)]
		public bool IsTruncated
		{
			get { return m_label.IsTruncated; }
		}

		protected virtual void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
		{
			if (LinkClicked != null)
			{
				LinkClicked(this, e);
			}
		}

		private void m_label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OnLinkClicked(e);
		}
	}
}
