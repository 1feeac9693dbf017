/*
 * Provides an owner-drawn combo box whose entries carry an image and an indent level. The box's
 * Items hides the base ComboBox list and wraps it. Every insert, set, remove or clear made through
 * the wrapper is repeated on the base list at the same index, so both lists keep one order.
 * OnDrawItem relies on that order: it takes the entry for each index from the wrapper and draws
 * the entry's image, then its text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// One entry of an ImageComboBox: its text, an image (from its own ImageList, or else the
	/// box's) and its indent level in the drop-down list.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class ImageComboBoxItem : Component
	{
		private string m_text = string.Empty;
		/// <summary>
		/// -1 means no image; drawing skips any index outside the image list in use.
		/// </summary>
		private int m_imageIndex = -1;
		/// <summary>
		/// A negative level is drawn as level zero.
		/// </summary>
		private int m_indentLevel;
		private ImageList m_imageList;
		private object m_tag;

		public ImageComboBoxItem()
		{
		}

		public ImageComboBoxItem(string text, int imageIndex)
			: this(text, imageIndex, 0)
		{
		}

		public ImageComboBoxItem(string text, int imageIndex, int indentLevel)
		{
			m_text = text;
			m_imageIndex = imageIndex;
			m_indentLevel = indentLevel;
		}

		[Localizable(true)]
		public string Text
		{
			get { return m_text; }
			set { m_text = value ?? string.Empty; }
		}

		[DefaultValue(-1)]
		public int ImageIndex
		{
			get { return m_imageIndex; }
			set { m_imageIndex = value; }
		}

		[DefaultValue(0)]
		public int IndentLevel
		{
			get { return m_indentLevel; }
			set { m_indentLevel = value; }
		}

		[DefaultValue(null)]
		public ImageList ImageList
		{
			get { return m_imageList; }
			set { m_imageList = value; }
		}

		[DefaultValue(null)]
		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		public override string ToString()
		{
			return m_text;
		}
	}

	/// <summary>
	/// The items of an ImageComboBox; each change is made in the box's own list as well.
	/// </summary>
	public class CollectionOfImageComboBoxItem : CollectionBase
	{
		/// <summary>
		/// This is the base ComboBox list, and it mirrors this collection index for index.
		/// </summary>
		private ComboBox.ObjectCollection m_owner;

		internal CollectionOfImageComboBoxItem(ComboBox.ObjectCollection owner)
		{
			m_owner = owner;
		}

		public ImageComboBoxItem this[int index]
		{
			get { return (ImageComboBoxItem)List[index]; }
			set { List[index] = value; }
		}

		public int Add(ImageComboBoxItem item)
		{
			return List.Add(item);
		}

		public void AddRange(ImageComboBoxItem[] items)
		{
			foreach (ImageComboBoxItem item in items)
			{
				List.Add(item);
			}
		}

		public void Insert(int index, ImageComboBoxItem item)
		{
			List.Insert(index, item);
		}

		public void Remove(ImageComboBoxItem item)
		{
			List.Remove(item);
		}

		public bool Contains(ImageComboBoxItem item)
		{
			return List.Contains(item);
		}

		public int IndexOf(ImageComboBoxItem item)
		{
			return List.IndexOf(item);
		}

		/// <summary>
		/// CollectionBase calls this before each insert, set and remove. Null fails the test too,
		/// so it is rejected.
		/// </summary>
		protected override void OnValidate(object value)
		{
			if (!(value is ImageComboBoxItem))
			{
				throw new ArgumentException("Only an ImageComboBoxItem can be added.", "value");
			}
		}

		/// <summary>
		/// List.Add reaches here with the new last index, so an add appends to the base list as
		/// well.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			m_owner.Insert(index, value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			// Removing by index keeps the right entry even when the same item object appears
			// twice.
			m_owner.RemoveAt(index);
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			m_owner[index] = newValue;
		}

		protected override void OnClearComplete()
		{
			m_owner.Clear();
		}
	}

	/// <summary>
	/// Owner-drawn combo box of ImageComboBoxItems: each entry with its image, indented by
	/// Indent pixels per level in the drop-down list; the edit part shows it unindented.
	/// </summary>
	public class ImageComboBox : ComboBox
	{
		private ImageList m_imageList;
		/// <summary>
		/// The default is 10 pixels per level, so an item at level 2 is drawn 20 pixels in.
		/// </summary>
		private int m_indent = 10;
		private CollectionOfImageComboBoxItem m_items;

		public ImageComboBox()
		{
			// Fixed owner drawing sends every entry, and the edit part, through OnDrawItem at one
			// height. DropDownList keeps the edit part from taking typed text.
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
			// Entries put into base.Items directly bypass the wrapper and break the index
			// alignment that drawing relies on.
			m_items = new CollectionOfImageComboBoxItem(base.Items);
		}

		[DefaultValue(null)]
		public ImageList ImageList
		{
			get { return m_imageList; }
			set { m_imageList = value; Invalidate(); }
		}

		/// <summary>Pixels of indent per IndentLevel.</summary>
		[DefaultValue(10)]
		public int Indent
		{
			get { return m_indent; }
			set { m_indent = value; Invalidate(); }
		}

		/// <summary>
		/// Hidden keeps the designer from writing the items into form code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new CollectionOfImageComboBoxItem Items
		{
			get { return m_items; }
		}

		/// <summary>Left offset of an item's image: its indent in the list, none in the edit part.</summary>
		internal static int ItemOffset(ImageComboBoxItem item, int indent, bool inEditPart)
		{
			// Example: Indent 10 and level 3 give 30 in the drop-down list, while the edit part
			// always gets 0.
			if (item == null || inEditPart)
			{
				return 0;
			}
			return Math.Max(0, item.IndentLevel) * indent;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			// Index is -1 when nothing is selected, and then only the background and focus
			// rectangle are drawn.
			if (e.Index >= 0 && e.Index < m_items.Count)
			{
				ImageComboBoxItem item = m_items[e.Index];
				int x = e.Bounds.Left + ItemOffset(item, m_indent, (e.State & DrawItemState.ComboBoxEdit) != 0);
				ImageList images = item.ImageList ?? m_imageList;
				if (images != null && item.ImageIndex >= 0 && item.ImageIndex < images.Images.Count)
				{
					// Centres the image vertically: in a 20-pixel row, a 16-pixel image sits 2
					// pixels below the top.
					images.Draw(e.Graphics, x, e.Bounds.Top + (e.Bounds.Height - images.ImageSize.Height) / 2, item.ImageIndex);
					// Text starts 2 pixels after the image; without a usable image it starts at
					// the indent offset.
					x += images.ImageSize.Width + 2;
				}
				// The width is clamped at zero when the indent and image push x past the right
				// edge.
				Rectangle textBounds = new Rectangle(x, e.Bounds.Top, Math.Max(0, e.Bounds.Right - x), e.Bounds.Height);
				TextRenderer.DrawText(e.Graphics, item.Text, e.Font, textBounds, e.ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			}
			e.DrawFocusRectangle();
			// The base call raises DrawItem, so handlers can draw over the default drawing.
			base.OnDrawItem(e);
		}
	}
}
