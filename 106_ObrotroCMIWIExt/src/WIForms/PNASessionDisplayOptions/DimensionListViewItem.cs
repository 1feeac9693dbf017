using System;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.WIForms.PNASessionDisplayOptions
{
	/// <summary>
	/// Window-size entry holding either a fixed pixel size or a percentage. It can be sorted with
	/// the others.
	/// </summary>
	public class DimensionListViewItem : ListViewItem, IComparable
    {
		// Public for easy access for FormatDimensions - we're friends here :)
		public System.Drawing.Size m_FixedSize;
		/// <summary>
		/// Only the field matching m_IsFixedSize is meaningful; the other keeps its default value.
		/// </summary>
		public int m_Percent;
		public bool m_IsFixedSize;

		public DimensionListViewItem(System.Drawing.Size fixedSize)
			: base()
		{
			m_FixedSize = fixedSize;
			m_IsFixedSize = true;
			// Text for a fixed size reads like "1024 x 768".
			this.Text = "" + m_FixedSize.Width + " x " + m_FixedSize.Height;
		}

		public DimensionListViewItem(int percent) : base()
		{
			m_Percent = percent;
			m_IsFixedSize = false;
			// Text for a percentage reads like "75 %".
			this.Text = "" + percent + " %";
		}

		public bool isFixedSize
		{
			get 
			{
				return m_IsFixedSize;
			}
		}

		public System.Drawing.Size FixedSize
		{
			get 
			{
				return m_FixedSize;
			}
		}

		public int Percent
		{
			get 
			{
				return m_Percent;
			}
		}

		/// <summary>
		/// Returns the text of the list item
		/// </summary>
		public override string ToString()
		{
			return this.Text;
		}

		/// <summary>
		/// Fixed sizes come first, ordered by width and then height, followed by percentages in
		/// ascending order. For example: 800 x 600, 1024 x 600, 1024 x 768, 50 %, 75 %.
		/// </summary>
		public int CompareTo(Object obj)
		{
			if (obj is DimensionListViewItem)
			{
				DimensionListViewItem item = (DimensionListViewItem)obj;

				// CompareTo precedence is fixed dimensions, then percentages
				if (m_IsFixedSize == item.m_IsFixedSize)
				{
					// If it's a fixed dimension, compare the widths. 
					// If the widths are identical, compare the heights
					if (m_IsFixedSize)
					{
						int value;
						int myWidth = m_FixedSize.Width; 
						value = myWidth.CompareTo(item.m_FixedSize.Width);
						if (value == 0)
						{
							value = m_FixedSize.Height.CompareTo(item.m_FixedSize.Height);
						}
						return value;
					}

					// Otherwise it's a percent value, so return the compare of that
					else
					{
						return m_Percent.CompareTo(item.m_Percent);
					}
				}
				else if (m_IsFixedSize)
				{
					// This is a fixed size, so it's "less than". This makes
					// everything sort with fixed dimensions first, followed by the percentages
					return -1;
				}
				else
				{
					// This is a percentage value, so it's "greater than".
					return 1;
				}
			}

			// Not a dimension item, so this one sorts after it
			return 1;
		} // CompareTo()
    }
}
