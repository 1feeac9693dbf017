/*
 * A Windows Forms user control that works as a formatting toolbar for an ExtendedRichTextBox. The
 * static constructor builds shared lists of font sizes, installed font family names and named
 * colours, and each instance fills its combo boxes from them and wires its event handlers. Once
 * Initialise links a text box, selection changes in the box flow into the toolbar through
 * updateSelection, which sets the toolbar's properties. Button clicks and list choices flow back
 * through the private change methods, which write the box's selection properties. Until Initialise
 * runs, those change methods do nothing because _textBox is null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	public class RichTextToolbar : UserControl
	{
		private IContainer components;
		private ToolBar u_toolBar;
		private ToolBarButton u_toolBarButtonBold;
		private ToolBarButton u_toolBarButtonItalic;
		private ToolBarButton u_toolBarButtonUnderline;
		private ToolBarButton u_toolBarButtonBreak1;
		private ToolBarButton u_toolBarButtonAlignLeft;
		private ToolBarButton u_toolBarButtonAlignCentre;
		private ToolBarButton u_toolBarButtonAlignRight;
		private ImageList u_imageList;
		private ComboBox u_comboBoxFontFamily;
		private ComboBox u_comboBoxFontSize;
		private ColourComboBox u_colourComboBox;
		private ToolBarButton u_toolBarButtonBreak2;
		private ToolBarButton u_toolBarButtonBullet;

		/// <summary>
		/// Set only by Initialise; every method that touches the text box checks it for null before
		/// use.
		/// </summary>
		private ExtendedRichTextBox _textBox;

		/// <summary>
		/// Sixteen fixed point sizes, shared by all instances and filled once in the static
		/// constructor.
		/// </summary>
		public static readonly float[] FontSizes;
		/// <summary>
		/// Names of the font families installed on the machine, in the order FontFamily.Families
		/// returns them.
		/// </summary>
		public static readonly string[] FontFamilies;
		/// <summary>
		/// Seventeen entries, with Automatic last; the constructor selects Automatic by default.
		/// </summary>
		public static readonly NamedColour[] NamedColours;

		// The font stuff is generated dynamically based on what is
		// available on the machine
		static RichTextToolbar()
		{
			// Generate the font size list
			FontSizes = new float[]
				{
					8.0f, 9.0f, 10.0f, 11.0f, 12.0f, 14.0f, 16.0f, 18.0f, 20.0f, 22.0f, 24.0f, 26.0f, 28.0f, 36.0f, 48.0f, 72.0f
				};

			// Generate the font family names
			FontFamilies = new string[System.Drawing.FontFamily.Families.Length];
			// Copies only the Name of each family, so the combo box holds plain strings that
			// FindStringExact in the FontFamily setter can match.
			for (int i = 0; i < System.Drawing.FontFamily.Families.Length; i++)
			{
				FontFamilies[i] = System.Drawing.FontFamily.Families[i].Name;
			}

			// Generate the colours
			NamedColours = new NamedColour[]
				{
					NamedColour.Black,
					NamedColour.Maroon,
					NamedColour.Green,
					NamedColour.Olive,
					NamedColour.Navy,
					NamedColour.Purple,
					NamedColour.Teal,
					NamedColour.Gray,
					NamedColour.Silver,
					NamedColour.Red,
					NamedColour.Lime,
					NamedColour.Yellow,
					NamedColour.Blue,
					NamedColour.Fuchsia,
					NamedColour.Aqua,
					NamedColour.White,
					NamedColour.Automatic
				};
		}

		public RichTextToolbar()
		{
			// Required for designer support
			InitializeComponent();

			// Populate the font controls
			u_comboBoxFontFamily.Items.Clear();

			// The family list is cleared and rebuilt from the shared array, so each instance shows
			// the same names.
			foreach (string item in FontFamilies)
			{
				u_comboBoxFontFamily.Items.Add(item);
			}

			// Guarded so an empty list leaves the box with no selection instead of throwing on
			// index 0.
			if (u_comboBoxFontFamily.Items.Count > 0)
			{
				u_comboBoxFontFamily.SelectedIndex = 0;
			}

			u_comboBoxFontSize.Items.Clear();

			foreach (float item in FontSizes)
			{
				float size = (float) item;
				// Sizes are stored as boxed floats, and their displayed text is what the FontSize
				// setter later matches with FindStringExact.
				u_comboBoxFontSize.Items.Add(size);
			}

			if (u_comboBoxFontSize.Items.Count > 0)
			{
				u_comboBoxFontSize.SelectedIndex = 0;
			}

			// Populate the colour control
			foreach (NamedColour item in NamedColours)
			{
				u_colourComboBox.Items.Add(item);
			}

			// IndexOf searches the items added just above, so the colour box starts on Automatic
			// rather than on the first entry, Black.
			u_colourComboBox.SelectedIndex = u_colourComboBox.Items.IndexOf(NamedColour.Automatic);

			// Assign the event handlers
			u_toolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.OnToolBarButtonClickHandler);
			// The handlers are attached only after the initial SelectedIndex assignments, so those
			// defaults never reach the change methods.
			u_comboBoxFontFamily.SelectedIndexChanged += new EventHandler(this.OnFontFamilyNameChangedHandler);
			u_comboBoxFontSize.SelectedIndexChanged += new EventHandler(this.OnFontSizeChangedHandler);
			u_colourComboBox.SelectedIndexChanged += new EventHandler(this.OnColourChangedHandler);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the image list created in InitializeComponent, so it is released
			// here along with the control.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RichTextToolbar));
			this.u_toolBar = new System.Windows.Forms.ToolBar();
			this.u_toolBarButtonBold = new System.Windows.Forms.ToolBarButton();
			this.u_toolBarButtonItalic = new System.Windows.Forms.ToolBarButton();
			this.u_toolBarButtonUnderline = new System.Windows.Forms.ToolBarButton();
			this.u_toolBarButtonBreak1 = new System.Windows.Forms.ToolBarButton();
			this.u_toolBarButtonAlignLeft = new System.Windows.Forms.ToolBarButton();
			this.u_toolBarButtonAlignCentre = new System.Windows.Forms.ToolBarButton();
			this.u_toolBarButtonAlignRight = new System.Windows.Forms.ToolBarButton();
			this.u_toolBarButtonBreak2 = new System.Windows.Forms.ToolBarButton();
			this.u_toolBarButtonBullet = new System.Windows.Forms.ToolBarButton();
			this.u_imageList = new System.Windows.Forms.ImageList(this.components);
			this.u_comboBoxFontFamily = new System.Windows.Forms.ComboBox();
			this.u_comboBoxFontSize = new System.Windows.Forms.ComboBox();
			this.u_colourComboBox = new ColourComboBox();
			this.SuspendLayout();
			// 
			// u_toolBar
			// 
			this.u_toolBar.AccessibleDescription = resources.GetString("u_toolBar.AccessibleDescription");
			this.u_toolBar.AccessibleName = resources.GetString("u_toolBar.AccessibleName");
			this.u_toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_toolBar.Anchor")));
			this.u_toolBar.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("u_toolBar.Appearance")));
			this.u_toolBar.AutoSize = ((bool)(resources.GetObject("u_toolBar.AutoSize")));
			this.u_toolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_toolBar.BackgroundImage")));
			this.u_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.u_toolBarButtonBold,
																						  this.u_toolBarButtonItalic,
																						  this.u_toolBarButtonUnderline,
																						  this.u_toolBarButtonBreak1,
																						  this.u_toolBarButtonAlignLeft,
																						  this.u_toolBarButtonAlignCentre,
																						  this.u_toolBarButtonAlignRight,
																						  this.u_toolBarButtonBreak2,
																						  this.u_toolBarButtonBullet});
			this.u_toolBar.ButtonSize = ((System.Drawing.Size)(resources.GetObject("u_toolBar.ButtonSize")));
			this.u_toolBar.Divider = false;
			this.u_toolBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_toolBar.Dock")));
			this.u_toolBar.DropDownArrows = ((bool)(resources.GetObject("u_toolBar.DropDownArrows")));
			this.u_toolBar.Enabled = ((bool)(resources.GetObject("u_toolBar.Enabled")));
			this.u_toolBar.Font = ((System.Drawing.Font)(resources.GetObject("u_toolBar.Font")));
			this.u_toolBar.ImageList = this.u_imageList;
			this.u_toolBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_toolBar.ImeMode")));
			this.u_toolBar.Location = ((System.Drawing.Point)(resources.GetObject("u_toolBar.Location")));
			this.u_toolBar.Name = "u_toolBar";
			this.u_toolBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_toolBar.RightToLeft")));
			this.u_toolBar.ShowToolTips = ((bool)(resources.GetObject("u_toolBar.ShowToolTips")));
			this.u_toolBar.Size = ((System.Drawing.Size)(resources.GetObject("u_toolBar.Size")));
			this.u_toolBar.TabIndex = ((int)(resources.GetObject("u_toolBar.TabIndex")));
			this.u_toolBar.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("u_toolBar.TextAlign")));
			this.u_toolBar.Visible = ((bool)(resources.GetObject("u_toolBar.Visible")));
			this.u_toolBar.Wrappable = ((bool)(resources.GetObject("u_toolBar.Wrappable")));
			// 
			// u_toolBarButtonBold
			// 
			this.u_toolBarButtonBold.Enabled = ((bool)(resources.GetObject("u_toolBarButtonBold.Enabled")));
			this.u_toolBarButtonBold.ImageIndex = ((int)(resources.GetObject("u_toolBarButtonBold.ImageIndex")));
			this.u_toolBarButtonBold.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.u_toolBarButtonBold.Text = resources.GetString("u_toolBarButtonBold.Text");
			this.u_toolBarButtonBold.ToolTipText = resources.GetString("u_toolBarButtonBold.ToolTipText");
			this.u_toolBarButtonBold.Visible = ((bool)(resources.GetObject("u_toolBarButtonBold.Visible")));
			// 
			// u_toolBarButtonItalic
			// 
			this.u_toolBarButtonItalic.Enabled = ((bool)(resources.GetObject("u_toolBarButtonItalic.Enabled")));
			this.u_toolBarButtonItalic.ImageIndex = ((int)(resources.GetObject("u_toolBarButtonItalic.ImageIndex")));
			this.u_toolBarButtonItalic.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.u_toolBarButtonItalic.Text = resources.GetString("u_toolBarButtonItalic.Text");
			this.u_toolBarButtonItalic.ToolTipText = resources.GetString("u_toolBarButtonItalic.ToolTipText");
			this.u_toolBarButtonItalic.Visible = ((bool)(resources.GetObject("u_toolBarButtonItalic.Visible")));
			// 
			// u_toolBarButtonUnderline
			// 
			this.u_toolBarButtonUnderline.Enabled = ((bool)(resources.GetObject("u_toolBarButtonUnderline.Enabled")));
			this.u_toolBarButtonUnderline.ImageIndex = ((int)(resources.GetObject("u_toolBarButtonUnderline.ImageIndex")));
			this.u_toolBarButtonUnderline.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.u_toolBarButtonUnderline.Text = resources.GetString("u_toolBarButtonUnderline.Text");
			this.u_toolBarButtonUnderline.ToolTipText = resources.GetString("u_toolBarButtonUnderline.ToolTipText");
			this.u_toolBarButtonUnderline.Visible = ((bool)(resources.GetObject("u_toolBarButtonUnderline.Visible")));
			// 
			// u_toolBarButtonBreak1
			// 
			this.u_toolBarButtonBreak1.Enabled = ((bool)(resources.GetObject("u_toolBarButtonBreak1.Enabled")));
			this.u_toolBarButtonBreak1.ImageIndex = ((int)(resources.GetObject("u_toolBarButtonBreak1.ImageIndex")));
			this.u_toolBarButtonBreak1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.u_toolBarButtonBreak1.Text = resources.GetString("u_toolBarButtonBreak1.Text");
			this.u_toolBarButtonBreak1.ToolTipText = resources.GetString("u_toolBarButtonBreak1.ToolTipText");
			this.u_toolBarButtonBreak1.Visible = ((bool)(resources.GetObject("u_toolBarButtonBreak1.Visible")));
			// 
			// u_toolBarButtonAlignLeft
			// 
			this.u_toolBarButtonAlignLeft.Enabled = ((bool)(resources.GetObject("u_toolBarButtonAlignLeft.Enabled")));
			this.u_toolBarButtonAlignLeft.ImageIndex = ((int)(resources.GetObject("u_toolBarButtonAlignLeft.ImageIndex")));
			this.u_toolBarButtonAlignLeft.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.u_toolBarButtonAlignLeft.Text = resources.GetString("u_toolBarButtonAlignLeft.Text");
			this.u_toolBarButtonAlignLeft.ToolTipText = resources.GetString("u_toolBarButtonAlignLeft.ToolTipText");
			this.u_toolBarButtonAlignLeft.Visible = ((bool)(resources.GetObject("u_toolBarButtonAlignLeft.Visible")));
			// 
			// u_toolBarButtonAlignCentre
			// 
			this.u_toolBarButtonAlignCentre.Enabled = ((bool)(resources.GetObject("u_toolBarButtonAlignCentre.Enabled")));
			this.u_toolBarButtonAlignCentre.ImageIndex = ((int)(resources.GetObject("u_toolBarButtonAlignCentre.ImageIndex")));
			this.u_toolBarButtonAlignCentre.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.u_toolBarButtonAlignCentre.Text = resources.GetString("u_toolBarButtonAlignCentre.Text");
			this.u_toolBarButtonAlignCentre.ToolTipText = resources.GetString("u_toolBarButtonAlignCentre.ToolTipText");
			this.u_toolBarButtonAlignCentre.Visible = ((bool)(resources.GetObject("u_toolBarButtonAlignCentre.Visible")));
			// 
			// u_toolBarButtonAlignRight
			// 
			this.u_toolBarButtonAlignRight.Enabled = ((bool)(resources.GetObject("u_toolBarButtonAlignRight.Enabled")));
			this.u_toolBarButtonAlignRight.ImageIndex = ((int)(resources.GetObject("u_toolBarButtonAlignRight.ImageIndex")));
			this.u_toolBarButtonAlignRight.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.u_toolBarButtonAlignRight.Text = resources.GetString("u_toolBarButtonAlignRight.Text");
			this.u_toolBarButtonAlignRight.ToolTipText = resources.GetString("u_toolBarButtonAlignRight.ToolTipText");
			this.u_toolBarButtonAlignRight.Visible = ((bool)(resources.GetObject("u_toolBarButtonAlignRight.Visible")));
			// 
			// u_toolBarButtonBreak2
			// 
			this.u_toolBarButtonBreak2.Enabled = ((bool)(resources.GetObject("u_toolBarButtonBreak2.Enabled")));
			this.u_toolBarButtonBreak2.ImageIndex = ((int)(resources.GetObject("u_toolBarButtonBreak2.ImageIndex")));
			this.u_toolBarButtonBreak2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.u_toolBarButtonBreak2.Text = resources.GetString("u_toolBarButtonBreak2.Text");
			this.u_toolBarButtonBreak2.ToolTipText = resources.GetString("u_toolBarButtonBreak2.ToolTipText");
			this.u_toolBarButtonBreak2.Visible = ((bool)(resources.GetObject("u_toolBarButtonBreak2.Visible")));
			// 
			// u_toolBarButtonBullet
			// 
			this.u_toolBarButtonBullet.Enabled = ((bool)(resources.GetObject("u_toolBarButtonBullet.Enabled")));
			this.u_toolBarButtonBullet.ImageIndex = ((int)(resources.GetObject("u_toolBarButtonBullet.ImageIndex")));
			this.u_toolBarButtonBullet.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.u_toolBarButtonBullet.Text = resources.GetString("u_toolBarButtonBullet.Text");
			this.u_toolBarButtonBullet.ToolTipText = resources.GetString("u_toolBarButtonBullet.ToolTipText");
			this.u_toolBarButtonBullet.Visible = ((bool)(resources.GetObject("u_toolBarButtonBullet.Visible")));
			// 
			// u_imageList
			// 
			this.u_imageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("u_imageList.ImageSize")));
			this.u_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_imageList.ImageStream")));
			this.u_imageList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// u_comboBoxFontFamily
			// 
			this.u_comboBoxFontFamily.AccessibleDescription = resources.GetString("u_comboBoxFontFamily.AccessibleDescription");
			this.u_comboBoxFontFamily.AccessibleName = resources.GetString("u_comboBoxFontFamily.AccessibleName");
			this.u_comboBoxFontFamily.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_comboBoxFontFamily.Anchor")));
			this.u_comboBoxFontFamily.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_comboBoxFontFamily.BackgroundImage")));
			this.u_comboBoxFontFamily.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_comboBoxFontFamily.Dock")));
			this.u_comboBoxFontFamily.Enabled = ((bool)(resources.GetObject("u_comboBoxFontFamily.Enabled")));
			this.u_comboBoxFontFamily.Font = ((System.Drawing.Font)(resources.GetObject("u_comboBoxFontFamily.Font")));
			this.u_comboBoxFontFamily.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_comboBoxFontFamily.ImeMode")));
			this.u_comboBoxFontFamily.IntegralHeight = ((bool)(resources.GetObject("u_comboBoxFontFamily.IntegralHeight")));
			this.u_comboBoxFontFamily.ItemHeight = ((int)(resources.GetObject("u_comboBoxFontFamily.ItemHeight")));
			this.u_comboBoxFontFamily.Location = ((System.Drawing.Point)(resources.GetObject("u_comboBoxFontFamily.Location")));
			this.u_comboBoxFontFamily.MaxDropDownItems = ((int)(resources.GetObject("u_comboBoxFontFamily.MaxDropDownItems")));
			this.u_comboBoxFontFamily.MaxLength = ((int)(resources.GetObject("u_comboBoxFontFamily.MaxLength")));
			this.u_comboBoxFontFamily.Name = "u_comboBoxFontFamily";
			this.u_comboBoxFontFamily.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_comboBoxFontFamily.RightToLeft")));
			this.u_comboBoxFontFamily.Size = ((System.Drawing.Size)(resources.GetObject("u_comboBoxFontFamily.Size")));
			this.u_comboBoxFontFamily.TabIndex = ((int)(resources.GetObject("u_comboBoxFontFamily.TabIndex")));
			this.u_comboBoxFontFamily.Text = resources.GetString("u_comboBoxFontFamily.Text");
			this.u_comboBoxFontFamily.Visible = ((bool)(resources.GetObject("u_comboBoxFontFamily.Visible")));
			// 
			// u_comboBoxFontSize
			// 
			this.u_comboBoxFontSize.AccessibleDescription = resources.GetString("u_comboBoxFontSize.AccessibleDescription");
			this.u_comboBoxFontSize.AccessibleName = resources.GetString("u_comboBoxFontSize.AccessibleName");
			this.u_comboBoxFontSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_comboBoxFontSize.Anchor")));
			this.u_comboBoxFontSize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_comboBoxFontSize.BackgroundImage")));
			this.u_comboBoxFontSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_comboBoxFontSize.Dock")));
			this.u_comboBoxFontSize.Enabled = ((bool)(resources.GetObject("u_comboBoxFontSize.Enabled")));
			this.u_comboBoxFontSize.Font = ((System.Drawing.Font)(resources.GetObject("u_comboBoxFontSize.Font")));
			this.u_comboBoxFontSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_comboBoxFontSize.ImeMode")));
			this.u_comboBoxFontSize.IntegralHeight = ((bool)(resources.GetObject("u_comboBoxFontSize.IntegralHeight")));
			this.u_comboBoxFontSize.ItemHeight = ((int)(resources.GetObject("u_comboBoxFontSize.ItemHeight")));
			this.u_comboBoxFontSize.Location = ((System.Drawing.Point)(resources.GetObject("u_comboBoxFontSize.Location")));
			this.u_comboBoxFontSize.MaxDropDownItems = ((int)(resources.GetObject("u_comboBoxFontSize.MaxDropDownItems")));
			this.u_comboBoxFontSize.MaxLength = ((int)(resources.GetObject("u_comboBoxFontSize.MaxLength")));
			this.u_comboBoxFontSize.Name = "u_comboBoxFontSize";
			this.u_comboBoxFontSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_comboBoxFontSize.RightToLeft")));
			this.u_comboBoxFontSize.Size = ((System.Drawing.Size)(resources.GetObject("u_comboBoxFontSize.Size")));
			this.u_comboBoxFontSize.TabIndex = ((int)(resources.GetObject("u_comboBoxFontSize.TabIndex")));
			this.u_comboBoxFontSize.Text = resources.GetString("u_comboBoxFontSize.Text");
			this.u_comboBoxFontSize.Visible = ((bool)(resources.GetObject("u_comboBoxFontSize.Visible")));
			// 
			// u_colourComboBox
			// 
			this.u_colourComboBox.AccessibleDescription = resources.GetString("u_colourComboBox.AccessibleDescription");
			this.u_colourComboBox.AccessibleName = resources.GetString("u_colourComboBox.AccessibleName");
			this.u_colourComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_colourComboBox.Anchor")));
			this.u_colourComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_colourComboBox.BackgroundImage")));
			this.u_colourComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_colourComboBox.Dock")));
			this.u_colourComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.u_colourComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.u_colourComboBox.Enabled = ((bool)(resources.GetObject("u_colourComboBox.Enabled")));
			this.u_colourComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_colourComboBox.Font")));
			this.u_colourComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_colourComboBox.ImeMode")));
			this.u_colourComboBox.IntegralHeight = ((bool)(resources.GetObject("u_colourComboBox.IntegralHeight")));
			this.u_colourComboBox.ItemHeight = ((int)(resources.GetObject("u_colourComboBox.ItemHeight")));
			this.u_colourComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_colourComboBox.Location")));
			this.u_colourComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_colourComboBox.MaxDropDownItems")));
			this.u_colourComboBox.MaxLength = ((int)(resources.GetObject("u_colourComboBox.MaxLength")));
			this.u_colourComboBox.Name = "u_colourComboBox";
			this.u_colourComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_colourComboBox.RightToLeft")));
			this.u_colourComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_colourComboBox.Size")));
			this.u_colourComboBox.TabIndex = ((int)(resources.GetObject("u_colourComboBox.TabIndex")));
			this.u_colourComboBox.Text = resources.GetString("u_colourComboBox.Text");
			this.u_colourComboBox.Visible = ((bool)(resources.GetObject("u_colourComboBox.Visible")));
			// 
			// RichTextToolbar
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_colourComboBox);
			this.Controls.Add(this.u_comboBoxFontSize);
			this.Controls.Add(this.u_comboBoxFontFamily);
			this.Controls.Add(this.u_toolBar);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "RichTextToolbar";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Write-only. Each assignment puts the value and a space before the current names, so
		/// setting "Body" twice on a box named "Font" gives "Body Body Font".
		/// </summary>
		public string AccessibleContext
		{
			set
			{	
				u_comboBoxFontFamily.AccessibleName = value + " " +
					u_comboBoxFontFamily.AccessibleName;

				u_comboBoxFontSize.AccessibleName = value + " " +
					u_comboBoxFontSize.AccessibleName;

				u_colourComboBox.AccessibleName = value + " " +
					u_colourComboBox.AccessibleName;
			
			}
		}

		// Read-only combined font, null if invalid
		public Font TextFont
		{
			// Returns null when the family is empty or null, or when the size is negative.
			// Otherwise it builds a new Font from the family, size and combined style each time it
			// is read.
			get
			{
				if   ((FontFamily == "") || (FontFamily == null)) {return null;}
				if   (FontSize < 0) {return null;}
				return new Font(FontFamily, FontSize, FontStyle);
			}
		}

		// Read-only combined font style
		public System.Drawing.FontStyle FontStyle
		{
			get
			{
				// Regular is the empty flag, so the style is built by OR-ing the pushed buttons;
				// Bold plus Underline gives Bold | Underline.
				System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
				if (Bold)      {style |= System.Drawing.FontStyle.Bold;}
				if (Italic)    {style |= System.Drawing.FontStyle.Italic;}
				if (Underline) {style |= System.Drawing.FontStyle.Underline;}
				return style;
			}
		}

		public string FontFamily
		{
			get
			{
				// Returns the box's text, which can be a name that is not in the list when the
				// setter could not match it.
				return u_comboBoxFontFamily.Text;
			}
			set
			{
				// A name in the list is selected by index. Any other name is written as free text
				// with no selected item, which the family handler ignores.
				int index = u_comboBoxFontFamily.FindStringExact(value);
				if (index >= 0)
				{
					u_comboBoxFontFamily.SelectedIndex = index;
				}
				else
				{
					u_comboBoxFontFamily.Text = value;
					u_comboBoxFontFamily.SelectedIndex = -1;
				}
			}
		}

		public float FontSize
		{
			get
			{
				// Fallback when the text is not a number. For example, setting FontSize to 0
				// empties the box, so the next read parses "" and returns 9.
				float size = 9.0f;

				try
				{
					// float.Parse reads the text using the current culture's number format.
					size = float.Parse(u_comboBoxFontSize.Text);
				}
				catch (Exception)
				{
					// Do nothing, just return the default
				}
				return size;		}
			set
			{
				// Zero or negative sizes clear the box and leave no item selected.
				if (value > 0)
				{
					// Matches on the float's text. For example, 12 becomes "12" and selects the
					// listed item, while 10.5 becomes "10.5", is not found, and is written as
					// text.
					int index = u_comboBoxFontSize.FindStringExact(value.ToString());
					
					if (index >= 0)
					{
						u_comboBoxFontSize.SelectedIndex = index;
					}
					else
					{
						u_comboBoxFontSize.Text = value.ToString();
						u_comboBoxFontSize.SelectedIndex = -1;
					}
				}
				else
				{
					u_comboBoxFontSize.Text = "";
					u_comboBoxFontSize.SelectedIndex = -1;
				}
			}
		}

		public bool Bold
		{
			get
			{
				// Each style and alignment flag is the Pushed state of its toggle button, so
				// getting and setting it reads or changes the button itself.
				return u_toolBarButtonBold.Pushed;
			}
			set
			{
				u_toolBarButtonBold.Pushed = value;
			}
		}

		public bool Italic
		{
			get
			{
				return u_toolBarButtonItalic.Pushed;
			}
			set
			{
				u_toolBarButtonItalic.Pushed = value;
			}
		}

		public bool Underline
		{
			get
			{
				return u_toolBarButtonUnderline.Pushed;
			}
			set
			{
				u_toolBarButtonUnderline.Pushed = value;
			}
		}

		public bool AlignLeft
		{
			get
			{
				return u_toolBarButtonAlignLeft.Pushed;
			}
			set
			{
				u_toolBarButtonAlignLeft.Pushed = value;
			}
		}

		public bool AlignCentre
		{
			get
			{
				return u_toolBarButtonAlignCentre.Pushed;
			}
			set
			{
				u_toolBarButtonAlignCentre.Pushed = value;
			}
		}

		public bool AlignRight
		{
			get
			{
				return u_toolBarButtonAlignRight.Pushed;
			}
			set
			{
				u_toolBarButtonAlignRight.Pushed = value;
			}
		}

		public System.Drawing.Color Colour
		{
			get
			{
				return u_colourComboBox.SelectedColour;
			}
			// Clears the selection first, so if no entry has a matching colour the box ends with
			// nothing selected. Otherwise the first match is selected.
			set
			{
				// Select the color of the text
				u_colourComboBox.SelectedIndex = -1;

				for (int i = 0; i < u_colourComboBox.Items.Count; i++)
				{
					if (u_colourComboBox.Items[i] is NamedColour)
					{
						if (((NamedColour) u_colourComboBox.Items[i]).Colour == value)
						{
							u_colourComboBox.SelectedIndex = i;
							break;
						}
					}
				}
			}
		}

		public bool Bullet
		{
			get
			{
				return u_toolBarButtonBullet.Pushed;
			}
			set
			{
				u_toolBarButtonBullet.Pushed = value;
			}
		}

		/// <summary>
		/// Subscribes to the box's selection changes and syncs the toolbar at once, so the toolbar
		/// shows the current selection before any change happens.
		/// </summary>
		public void Initialise(
			ExtendedRichTextBox textBox)
		{
			_textBox = textBox;

			_textBox.SelectionChanged +=
				new EventHandler(this.OnTextBoxSelectionChangedHandler);

			updateSelection();
		}

		/// <summary>
		/// Copies the text box's selection formatting into the toolbar. Setting FontFamily and
		/// FontSize can raise the combo boxes' SelectedIndexChanged events, which write the same
		/// values back to the selection.
		/// </summary>
		public void updateSelection()
		{
			if (_textBox != null)
			{
				FontFamily = _textBox.SelectionFontName;

				FontSize = _textBox.SelectionFontSize;

				Colour = _textBox.SelectionColor;

				Bold = _textBox.SelectionFontBold;
				Italic = _textBox.SelectionFontItalic;
				Underline = _textBox.SelectionFontUnderline;

				// Exactly one alignment button ends up pushed. Center and Right have their own
				// cases, and Left or any other value pushes AlignLeft.
				switch (_textBox.SelectionAlignment)
				{
					case HorizontalAlignment.Center:
					{
						AlignLeft = false;
						AlignCentre = true;
						AlignRight = false;
					}
						break;

					case HorizontalAlignment.Right:
					{
						AlignLeft = false;
						AlignCentre = false;
						AlignRight = true;
					}
						break;

					default:
					{
						AlignLeft = true;
						AlignCentre = false;
						AlignRight = false;
					}
						break;
				}

				Bullet = _textBox.SelectionBullet;
			}
		}

		private void changeFontFamily()
		{
			if (_textBox != null)
			{
				_textBox.SelectionFontName = FontFamily;
			}
		}

		private void changeFontSize()
		{
			if (_textBox != null)
			{
				_textBox.SelectionFontSize = FontSize;
			}
		}

		private void changeColour()
		{
			if (_textBox != null)
			{
				_textBox.SelectionColor = Colour;
			}
		}

		private void changeBold()
		{
			if (_textBox != null)
			{
				_textBox.SelectionFontBold = Bold;
			}
		}

		private void changeItalic()
		{
			if (_textBox != null)
			{
				_textBox.SelectionFontItalic = Italic;
			}
		}

		private void changeUnderline()
		{
			if (_textBox != null)
			{
				_textBox.SelectionFontUnderline = Underline;
			}
		}

		/// <summary>
		/// Checks left, then centre, then right, and applies the first pushed one. If none is
		/// pushed, the alignment is left unchanged.
		/// </summary>
		private void changeAlignment()
		{
			if (_textBox != null)
			{
				if (AlignLeft)
				{
					_textBox.SelectionAlignment = HorizontalAlignment.Left;
				}
				else if (AlignCentre)
				{
					_textBox.SelectionAlignment = HorizontalAlignment.Center;
				}
				else if (AlignRight)
				{
					_textBox.SelectionAlignment = HorizontalAlignment.Right;
				}
			}
		}

		private void changeBullet()
		{
			if (_textBox != null)
			{
				_textBox.SelectionBullet = Bullet;
			}
		}

		/// <summary>
		/// Toolbar clicks run in two steps: alignment buttons are first made mutually exclusive,
		/// and then the clicked button's change method is called.
		/// </summary>
		private void OnToolBarButtonClickHandler(
			object sender,
			ToolBarButtonClickEventArgs e)
		{
			// If the clicked alignment button is now pushed, the other two are released. If it is
			// not, it is pushed again, so clicking the active alignment keeps it on.
			if (e.Button == u_toolBarButtonAlignLeft)
			{
				if (AlignLeft)
				{
					AlignCentre = false;
					AlignRight = false;
				}
				else
				{
					AlignLeft = true;
				}
			}
			else if (e.Button == u_toolBarButtonAlignCentre)
			{
				if (AlignCentre)
				{
					AlignLeft = false;
					AlignRight = false;
				}
				else
				{
					AlignCentre = true;
				}
			}
			else if (e.Button == u_toolBarButtonAlignRight)
			{
				if (AlignRight)
				{
					AlignLeft = false;
					AlignCentre = false;
				}
				else
				{
					AlignRight = true;
				}
			}

			// Dispatching comes after the exclusivity step, so changeAlignment sees a single
			// pushed alignment button.
			if (u_toolBarButtonBold == e.Button)
			{
				changeBold();
			}
			else if (u_toolBarButtonItalic == e.Button)
			{
				changeItalic();
			}
			else if (u_toolBarButtonUnderline == e.Button)
			{
				changeUnderline();
			}
			else if (u_toolBarButtonAlignLeft == e.Button)
			{
				changeAlignment();
			}
			else if (u_toolBarButtonAlignCentre == e.Button)
			{
				changeAlignment();
			}
			else if (u_toolBarButtonAlignRight == e.Button)
			{
				changeAlignment();
			}
			else if (u_toolBarButtonBullet == e.Button)
			{
				changeBullet();
			}
		}

		private void OnFontFamilyNameChangedHandler(
			object sender,
			System.EventArgs e)
		{
			// Only applies a family chosen from the list; typed text that leaves SelectedIndex at
			// -1 is not sent to the text box.
			if (u_comboBoxFontFamily.SelectedIndex >= 0)
			{
				changeFontFamily();
			}
		}
	
		private void OnFontSizeChangedHandler(
			object sender,
			EventArgs e)
		{
			// As with the family, only a size picked from the list is applied.
			if (u_comboBoxFontSize.SelectedIndex >= 0)
			{
				changeFontSize();
			}
		}

		private void OnColourChangedHandler(
			object sender,
			System.EventArgs e)
		{
			// The colour is applied only when it differs from the selection's current colour, so
			// an update coming from updateSelection does not write the same value back.
			if ((u_colourComboBox.SelectedIndex >= 0) &&
				(_textBox.SelectionColor != Colour))
			{
				changeColour();

				u_comboBoxFontSize.Focus();
				u_colourComboBox.Focus();
			}
		}

		private void OnTextBoxSelectionChangedHandler(
			object sender,
			System.EventArgs e)
		{
			// Runs on every selection change in the linked box, so the toolbar follows the caret.
			updateSelection();
		}

		// Utility class for storing some extra information
		// about font families
		class FontFamilyNameWrapper
		{
			System.Drawing.FontFamily m_family;

			public FontFamilyNameWrapper(
				System.Drawing.FontFamily family)
			{
				m_family = family;
			}

			public System.Drawing.FontFamily Family
			{
				get
				{
					return m_family;
				}
			}

			/// <summary>
			/// Returns the family name, so a list holding these wrappers displays the font's name.
			/// </summary>
			public override string ToString()
			{
				return Family.Name;
			}
		}
	}
}
