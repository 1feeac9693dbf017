/*
 * Lays out a label and a property box on one row. DoLayout puts the label at the left edge, with a
 * width of EditBoxWidth times LabelRatio, and places the box just after it. It sizes the control
 * to the box height plus VerticalMargin. Each layout setter reruns DoLayout, so a change shows at
 * once. SetEditProperty hands the property to the box and names the label and box after it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.ReportCentreExtension.UI.ValueEditing
{
	/// <summary>
	/// A property box with the property's display name beside it. The label is LabelRatio times
	/// as wide as the edit box; VerticalMargin is left free under the box.
	/// </summary>
	internal class LabelledPropertyBox : UserControl
	{
		private Label u_Label;
		private PropertyBox u_Box;
		private int m_EditBoxWidth = 168;
		private float m_LabelRatio = 1F;
		private int m_VerticalMargin;

		public LabelledPropertyBox()
		{
			u_Label = new Label();
			u_Box = new PropertyBox();
			Controls.Add( u_Box );
			Controls.Add( u_Label );
			DoLayout();
		}

		public void SetEditProperty( object component, PropertyDescriptor property )
		{
			u_Label.Text = property.DisplayName;
			u_Box.AccessibleName = property.DisplayName;
			u_Box.SetEditProperty( component, property );
		}

		public int EditBoxWidth
		{
			get { return m_EditBoxWidth; }
			set { m_EditBoxWidth = value; DoLayout(); }
		}

		public float LabelRatio
		{
			get { return m_LabelRatio; }
			set { m_LabelRatio = value; DoLayout(); }
		}

		public int VerticalMargin
		{
			get { return m_VerticalMargin; }
			set { m_VerticalMargin = value; DoLayout(); }
		}

		public ContentAlignment TextAlign
		{
			get { return u_Label.TextAlign; }
			set { u_Label.TextAlign = value; }
		}

		private void DoLayout()
		{
			// The cast truncates: a width of 168 with a ratio of 1.5 gives a 252-pixel label, so
			// the box starts at x = 252.
			int labelWidth = (int) ( m_EditBoxWidth * m_LabelRatio );
			u_Label.SetBounds( 0, 0, labelWidth, u_Box.Height );
			u_Box.SetBounds( labelWidth, 0, m_EditBoxWidth, u_Box.Height );
			Height = u_Box.Height + m_VerticalMargin;
		}
	}
}
