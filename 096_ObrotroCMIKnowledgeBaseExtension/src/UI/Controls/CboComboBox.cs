/*
 * Owner-drawn drop-down list showing ICbo objects, each with a 16×16 icon beside its name. Every
 * added object is wrapped in a CboComboItem struct together with the icon getIcon picks at that
 * moment. SelectedCbo, RemoveCbo and Contains build a fresh wrapper and let the item collection
 * find an equal one. Drawing and measuring handle only these wrappers and pass any other item to
 * the base ComboBox.
 */
using System;
using System.Windows.Forms;
using System.Drawing; 
using Obrotro.WinFormsControls;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	/// <summary>
	/// Summary description for CboComboBox.
	/// </summary>
	public class CboComboBox : ComboBox
	{
		/// <summary>
		/// Default struct equality compares both fields, so a lookup matches only when getIcon
		/// returns the same icon it returned at add time; changing DefaultIcon or the
		/// low-resolution colour mode between add and lookup makes lookups miss.
		/// </summary>
		private struct CboComboItem : IComparable
		{
			ICbo m_cbo;
			Image m_icon;

			public CboComboItem(ICbo cbo, Image icon)
			{
				this.m_cbo = cbo;
				this.m_icon = icon;
			}

			public override string ToString()
			{
				return m_cbo.Name;
			}

			#region public properties
			public ICbo Cbo
			{
				get
				{
					return m_cbo;
				}
			}

			public Image Icon
			{
				get
				{
					return m_icon;
				}
			}
			#endregion

			#region IComparable Members
			int IComparable.CompareTo(object obj)
			{
				return CompareTo((CboComboItem)obj);
			}

			public int CompareTo(CboComboItem item)
			{
				// Returns 0 for the same ICbo reference and -1 otherwise, so it gives no ordering.
				if(this.Cbo == item.Cbo)
				{
					return 0;
				}
				else
				{
					return -1;
				}
			}

			#endregion
		}
		
		public CboComboBox()
		{
			// OwnerDrawVariable makes the control call OnMeasureItem for each item; DropDownList
			// rules out typed text.
			this.DrawMode = DrawMode.OwnerDrawVariable;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		#region properties

		[System.ComponentModel.Browsable(false)]
		public ICbo SelectedCbo
		{
			get
			{
				// Null when nothing is selected or the selected item is not a wrapper.
				if (this.SelectedIndex >= 0)
				{
					object selectedItem = Items[SelectedIndex];
					if (selectedItem is CboComboItem)
					{
						return ((CboComboItem)selectedItem).Cbo;
					}
				}
				return null;
			}
			set
			{
				if (value != null)
                {
					// IndexOf yields -1 for an object not in the list, which clears the selection
					// just as null does.
					this.SelectedIndex = Items.IndexOf(new CboComboItem(value, getIcon(value)));
				}
				else
				{
					this.SelectedIndex = -1;
				}
			}
		}
		
		private Image m_defaultIcon;
		public Image DefaultIcon
		{
			get
			{
				return m_defaultIcon;
			}
			set
			{
				m_defaultIcon = value;
			}
		}

		private Image m_defaultIcon16Colors;
		public Image DefaultIcon16Colors
		{
			get
			{
				return m_defaultIcon16Colors;
			}
			set
			{
				m_defaultIcon16Colors = value;
			}
		}
		#endregion

		#region public methods
		public int AddCbo(ICbo cbo)
		{
			// Returns the new item's index; the icon stored with it is fixed at this moment.
			return this.Items.Add(new CboComboItem(cbo, getIcon(cbo)));
		}

		public void RemoveCbo(ICbo cbo)
		{
			this.Items.Remove(new CboComboItem(cbo, getIcon(cbo)));
		}

		public bool Contains(ICbo cbo)
		{
			return this.Items.Contains(new CboComboItem(cbo, getIcon(cbo)));
		}
		#endregion

		#region private helper functions
		private Image getIcon(ICbo cbo)
		{
			// In low-resolution colour mode the 16-colour icon is used, otherwise the normal one,
			// each falling back to the matching default; the result is null if that default is
			// unset, and drawing then skips the icon.
			if(ObrotroColors.LowResColorMode)
			{
				if(cbo.SmallIcon16Colors == null)
				{
					return this.DefaultIcon16Colors;
				}
				else
				{
					return cbo.SmallIcon16Colors;
				}
			}
			else
			{
				if(cbo.SmallIcon == null)
				{
					return this.DefaultIcon;
				}
				else
				{
					return cbo.SmallIcon;
				}
			}
		}
		#endregion

		#region event handlers

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if(e.Index >= 0 && e.Index < this.Items.Count)
			{
				object item = this.Items[e.Index];
				if(item is CboComboItem)
				{
					CboComboItem cboItem = (CboComboItem)item;
					e.DrawBackground();
					e.DrawFocusRectangle();

					if(cboItem.Icon != null)
					{
						// The icon sits one pixel in from the left and, in the drop-down, one
						// pixel down; in the edit portion (ComboBoxEdit) the vertical offset is
						// dropped.
						e.Graphics.DrawImage(cboItem.Icon, new Rectangle(e.Bounds.Left + c_horizontalPadding,
							e.Bounds.Top + ((e.State & DrawItemState.ComboBoxEdit) == 0 ? c_verticalPadding : 0), // gets rid of extra offset when rendering in edit view
							c_imageSize.Width, c_imageSize.Height));
					}

					using(Brush textBrush = new SolidBrush(e.ForeColor))
					{
						// Text starts after padding, icon and double padding: Bounds.Left + 1 + 16
						// + 2, i.e. 19 pixels in.
						e.Graphics.DrawString(cboItem.Cbo.Name, e.Font, textBrush, new PointF(e.Bounds.Left + c_horizontalPadding + c_imageSize.Width + (2 * c_horizontalPadding), e.Bounds.Top + c_verticalPadding));
					}
				}
				else
				{
					base.OnDrawItem (e);
					return;
				}
			}
			else
			{
				base.OnDrawItem (e);
			}
		}
		
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			if(e.Index >= 0 && e.Index < this.Items.Count)
			{
				object item = this.Items[e.Index];
				if(item is CboComboItem)
				{
					CboComboItem cboItem = (CboComboItem)item;

					SizeF textSizeF = e.Graphics.MeasureString(cboItem.Cbo.Name, this.Font);

					// For text 80 pixels wide the item width is 1 + 16 + 2 + 80 = 99, and the
					// drop-down is widened to at least 99 + 1 + 16 = 116 for padding and a scroll
					// bar, but never narrowed.
					e.ItemWidth = c_horizontalPadding + c_imageSize.Height + (2 * c_horizontalPadding) + (int)textSizeF.Width;
					this.DropDownWidth = Math.Max(e.ItemWidth + c_horizontalPadding + scrollBarWidth, this.DropDownWidth);
					this.Invalidate();
					// The taller of icon and text plus padding above and below: text 13 high gives
					// 16 + 2 = 18.
					e.ItemHeight = (int)Math.Max((float)c_imageSize.Height, textSizeF.Height) + (2 * c_verticalPadding);
				}
				else
				{
					base.OnMeasureItem (e);
					return;
				}
			}
			else
			{
				base.OnMeasureItem (e);
			}
		}

		#endregion
		
		/// <summary>
		/// Layout values shared by drawing and measuring; they are static fields, so a change
		/// affects every instance.
		/// </summary>
		private static int c_verticalPadding = 1;
		private static int c_horizontalPadding = 1;
		private static Size c_imageSize = new Size(16, 16);
		private static int scrollBarWidth = 16;
	}
}
