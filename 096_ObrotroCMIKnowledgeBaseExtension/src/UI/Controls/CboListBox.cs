/*
 * Owner-drawn list box showing ICbo objects, each with a 16×16 icon beside its name, which it
 * reads back as arrays of the whole list or of the current selection. Each added object is wrapped
 * in a CboListItem struct with the icon getIcon picks at that moment. SelectedCbo, RemoveCbo and
 * Contains build a fresh wrapper and rely on the item collection finding an equal one, while
 * SelectCbo matches by reference. Drawing and measuring handle only these wrappers and defer any
 * other item to the base ListBox.
 */
using System;
using System.Windows.Forms;
using System.Drawing; 
using Obrotro.WinFormsControls;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	public class CboListBox : ListBox
	{
		/// <summary>
		/// Default struct equality compares both the object and the icon, so a lookup matches only
		/// if getIcon returns the same icon as at add time.
		/// </summary>
		private struct CboListItem
		{
			private ICbo m_cbo;
			private Image m_icon;

			public CboListItem(ICbo cbo, Image icon)
			{
				this.m_cbo = cbo;
				this.m_icon = icon;
			}

			public override string ToString()
			{
				return m_cbo.Name;
			}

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
		}

		#region properties
		[System.ComponentModel.Browsable(false)]
		public ICbo[] Cbos
		{
			get
			{
				ICbo[] cbos = new ICbo[this.Items.Count];

				for(int i = 0; i < this.Items.Count; i++)
				{
					// Every item must be a CboListItem: the unboxing cast throws
					// InvalidCastException for anything added straight through Items.
					CboListItem item = (CboListItem)this.Items[i];
					cbos[i] = item.Cbo;
				}

				return cbos;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public ICbo[] SelectedCbos
		{
			get
			{
				// With nothing selected this returns an empty array, not null.
				ICbo[] cbos = new ICbo[this.SelectedIndices.Count];

				for(int i = 0; i < this.SelectedIndices.Count; i++)
				{
					CboListItem item = (CboListItem)this.Items[this.SelectedIndices[i]];
					cbos[i] = item.Cbo;
				}

				return cbos;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public ICbo SelectedCbo
		{
			get
			{
				if(this.SelectedIndex == -1)
					return null;
				else
				{
					object item = (CboListItem)this.Items[this.SelectedIndex];
					return ((CboListItem)item).Cbo;
				}
			}
			set
			{
				if(value != null)
				{
	                // An object not in the list gives index -1, which clears the selection.
	                this.SelectedIndex = this.Items.IndexOf(new CboListItem(value, getIcon(value)));
				}
				else
				{
					this.SelectedIndex = -1;
				}
			}
		}
		#endregion
		
		#region public methods
		public int AddCbo(ICbo cbo)
		{
			// Returns the new item's index, which callers pass to SetSelected.
			return this.Items.Add(new CboListItem(cbo, getIcon(cbo)));
		}
		
		public void RemoveCbo(ICbo cbo)
		{
			this.Items.Remove(new CboListItem(cbo, getIcon(cbo)));
		}
		
		public bool Contains(ICbo cbo)
		{
			return this.Items.Contains(new CboListItem(cbo, getIcon(cbo)));
		}

		public bool SelectCbo(ICbo cbo)
		{
			return SelectCbo(cbo, true);
		}


		public bool SelectCbo(ICbo cbo, bool ensureVisualbility)
		{
			// Matching is by reference, so unlike Contains it finds the object whatever icon was
			// stored. In a multi-select mode SetSelected adds to the existing selection rather
			// than replacing it, and with ensureVisualbility the item is scrolled to the top. When
			// the object is absent it returns false and changes nothing.
			int index = 0;
			foreach(CboListItem item in this.Items)
			{
				if(item.Cbo == cbo)
				{
					this.SetSelected(index, true);
					if(ensureVisualbility)
					{
						TopIndex = index;
					}
					return true;
				}
				index++ ;
			}
			return false;
		}
		#endregion
		
		#region private helper functions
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

		private Image getIcon(ICbo cbo)
		{
			// Same choice as the combo box: the 16-colour icon in low-resolution mode, otherwise
			// the normal one, each falling back to the matching default, which may itself be null.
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
		/// <summary>
		/// Called only when the owner sets an owner-draw mode; this class does not set one itself.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if(e.Index >= 0 && e.Index < this.Items.Count)
			{
				object item = this.Items[e.Index];
				if(item is CboListItem)
				{
					CboListItem cboItem = (CboListItem)item;
					e.DrawBackground();
					e.DrawFocusRectangle();

					if(cboItem.Icon != null)
					{
						// Vertical padding is 0 here, so the icon sits flush with the item's top;
						// text begins 19 pixels in (1 + 16 + 2).
						e.Graphics.DrawImage(cboItem.Icon, new Rectangle(e.Bounds.Left + c_horizontalPadding ,
							e.Bounds.Top + c_verticalPadding,
							c_imageSize.Width, c_imageSize.Height));
					}

					using(Brush textBrush = new SolidBrush(e.ForeColor))
					{
						e.Graphics.DrawString(cboItem.Cbo.Name, e.Font, textBrush, new PointF(e.Bounds.Left + c_horizontalPadding + c_imageSize.Width + (2 * c_horizontalPadding), e.Bounds.Top + c_verticalPadding));
					}
				}
				else
				{
					base.OnDrawItem(e);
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
			if(e.Index >= 0 && e.Index < Items.Count)
			{
				object item = Items[e.Index];
				if(item is CboListItem)
				{
					CboListItem cboItem = (CboListItem)item;

					SizeF textSize = e.Graphics.MeasureString(cboItem.Cbo.Name, Font);

					// For text 80 pixels wide this is 1 + 16 + 2 + 80 = 99, and HorizontalExtent
					// grows to at least 100 but never shrinks.
					e.ItemWidth = c_horizontalPadding + c_imageSize.Height + (2 * c_horizontalPadding) + (int)textSize.Width;
					
					this.HorizontalExtent = Math.Max(e.ItemWidth + c_horizontalPadding, this.HorizontalExtent);
					
					this.Invalidate();

					// With zero vertical padding the height is simply the taller of 16 and the
					// text height.
					e.ItemHeight = (int)Math.Max((float)c_imageSize.Height, textSize.Height) + (2 * c_verticalPadding);
				}
				else
				{
					base.OnMeasureItem(e);
					return;
				}
			}
			else
			{
				base.OnMeasureItem(e);
			}
		}

		#endregion
		
		/// <summary>
		/// Zero vertical padding here, against 1 in the combo box, so list items are two pixels
		/// shorter.
		/// </summary>
		private static int c_verticalPadding = 0;
		private static int c_horizontalPadding = 1;
		private static Size c_imageSize = new Size(16, 16);
	}
}
