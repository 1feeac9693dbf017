/*
 * Warning dialog that lists upgraded extensions and asks whether the upgrades should be used. The
 * caller constructs it with the framework, calls AddExtension once per extension and sets
 * FrameworkUpgraded, all before the form loads. The Load handler reads the item count and that
 * flag once to choose the message texts, then sizes and stacks the labels, list and buttons from
 * top to bottom. The upgrade and keep buttons store the choice in m_upgrade and close the form,
 * and the caller then reads it through Upgrade, which stays false unless the upgrade button was
 * pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiFramework.Controls.Jigsaw;
using Obrotro.CMI.CmiFramework.Localisation;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiFramework.Controls.Serialization
{
	/// <summary>
	/// A dialog to warn of upgrades and whether they should be used
	/// </summary>
	public class VersionWarning : Form
	{
        private System.Windows.Forms.Button u_upgradeButton;
        private System.Windows.Forms.Button u_keepButton;
        private Obrotro.WinFormsControls.Forms.TLabel u_topLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_bottomLabel;
        private System.Windows.Forms.ListView u_extensionsListView;
        private System.Windows.Forms.PictureBox u_warningPictureBox;

        private bool m_upgrade;
		private bool m_frameworkUpgraded;
        private System.Windows.Forms.ColumnHeader columnHeader1;
		private CmiFramework m_framework;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Construct the dialog
		/// </summary>
		public VersionWarning( CmiFramework framework )
		{
			this.m_framework = framework;

			InitializeComponent();

			u_warningPictureBox.Image  = SystemIcons.Exclamation.ToBitmap();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Query the Upgrade flag
		/// </summary>
		public bool Upgrade
		{
			get
			{
				return m_upgrade;
			}
		}

		/// <summary>
		/// Add an extension to the dialog's list of displayed extensions
		/// </summary>
		public void AddExtension( ICmiExtension extension )
		{
            // The extension's localised name wins whenever it is non-null; the framework's product
            // name is used only when the localised name is null.
            string name = m_framework.ProductNameOfExtension( extension );
            if ( name == null )
            {
			    name = extension.ProductFeatureLocalisedName;
            }
            else
            {
                if ( extension.ProductFeatureLocalisedName != null )
                {
                    name = extension.ProductFeatureLocalisedName;
                }
            }

			u_extensionsListView.Items.Add( name );

            // Created on the first added extension and shared by every later item.
            if ( u_extensionsListView.SmallImageList == null )
            {
                u_extensionsListView.SmallImageList = new ImageList();
			}

            // Products other than Framework and Undefined get a Jigsaw icon in the normal alarm
            // state; those two fall back to the extension's own small icon, or to no image (index
            // -1).
            if ( extension.ProductId != WellKnownProductId.Framework &&
                 extension.ProductId != WellKnownProductId.Undefined )
            {            
                Jigsaw.Jigsaw jigsaw = Jigsaw.Jigsaw.Instance;

                u_extensionsListView.SmallImageList.Images.Add( jigsaw.Icon16OfWellKnownProduct( extension.ProductId, AlarmState.Normal, false ) );
                // The item just added and the image just added are both last, so they are paired
                // by index; after a third image is added, the new item gets index 2.
                u_extensionsListView.Items[u_extensionsListView.Items.Count-1].ImageIndex = u_extensionsListView.SmallImageList.Images.Count - 1;

            }
            else
            {
                if ( extension.SmallIcon != null )
                {
                    u_extensionsListView.SmallImageList.Images.Add( extension.SmallIcon );
                    u_extensionsListView.Items[u_extensionsListView.Items.Count-1].ImageIndex = u_extensionsListView.SmallImageList.Images.Count - 1;
                }
                else
                {
                    u_extensionsListView.Items[u_extensionsListView.Items.Count-1].ImageIndex = -1;
                }
            }
		}
		
		/// <summary>
		/// Read only by the Load handler, so it must be set before the form is shown.
		/// </summary>
		public bool FrameworkUpgraded
		{
			get
			{
				return m_frameworkUpgraded;
			}
			set
			{
				m_frameworkUpgraded = value;
			}
		}

        private int LabelHeight( Graphics g, TLabel label )
        {
            if ( label.UText == null || label.UText == "" )
            {
                return 0;
            }
            // An empty label takes no height so the layout can collapse it; otherwise the text is
            // measured wrapped at the label's width and rounded up, so 31.2 becomes 32.
            return (int) Math.Ceiling( (float) g.MeasureString( label.UText, label.Font, label.Width ).Height );
        }

        /// <summary>
        /// Returns 0 for no items, rows × row height + 6 for up to three items, and three rows'
        /// height beyond that; with 17-pixel rows, two items give 40 and five give 57.
        /// </summary>
        private int ListViewHeight( ListView listView )
        {
            if ( listView.Items.Count == 0 )
            {
                return 0;
            }
            else if ( listView.Items.Count <= 3 )
            {
                return listView.Items.Count * listView.Items[0].GetBounds( ItemBoundsPortion.Entire ).Height + 6;  // 6 accounts for borders
            }
            else
            {
                // Past three rows the list is cut short, so the borderless style set in the
                // designer is replaced by a 3D border.
                listView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                return 3 * listView.Items[0].GetBounds( ItemBoundsPortion.Entire ).Height + 6;  // 6 accounts for borders
            }
        }

		private void VersionWarning_Load(object sender, System.EventArgs e)
		{
			u_extensionsListView.Columns[0].Width = -1; //adjust for max length
			Text = LocalisedString.Load( "Framework_", "$Dialog_Caption" );
			
			m_upgrade = false;

            // With extensions listed, the wording depends on whether the framework was upgraded
            // too; with none, only the framework message shows and the bottom label and list are
            // hidden.
            if ( u_extensionsListView.Items.Count > 0 )
            {
                if ( m_frameworkUpgraded )
                {
                    u_topLabel.UText = LocalisedString.Load( "Framework_", "$VersionWarning_FrameworkAndExtensionTop" );
                    u_bottomLabel.UText = LocalisedString.Load( "Framework_", "$VersionWarning_FrameworkAndExtensionBottom" );
                }
                else
                {
                    u_topLabel.UText = LocalisedString.Load( "Framework_", "$VersionWarning_ExtensionOnlyTop" );
                    u_bottomLabel.UText = LocalisedString.Load( "Framework_", "$VersionWarning_ExtensionOnlyBottom" );
                }
            }
            else
            {
                u_topLabel.UText = LocalisedString.Load( "Framework_", "$VersionWarning_FrameworkOnly" );
                u_bottomLabel.UText = "";
                u_bottomLabel.Visible = false;
                u_extensionsListView.Visible = false;
            }

            // Layout all controls dynamically
            using ( Graphics g = CreateGraphics() )
            {
                int verticalSpacing = 10;   // Required vertical spacing between controls

                u_topLabel.Height = LabelHeight( g, u_topLabel );
                u_extensionsListView.Top = u_topLabel.Top + u_topLabel.Height + verticalSpacing;
                u_extensionsListView.Height = ListViewHeight( u_extensionsListView );
                u_bottomLabel.Top = u_extensionsListView.Top + u_extensionsListView.Height + verticalSpacing;
                u_bottomLabel.Height = LabelHeight( g, u_bottomLabel );
                // Buttons sit twice the spacing below the bottom label, and that extra gap is
                // removed when the list and bottom label both have no height. With the top label
                // at 10 and 32 high: list at 52, bottom label at 62, buttons at 82, then 62.
                int buttonTop = u_bottomLabel.Top + u_bottomLabel.Height + 2 * verticalSpacing;
                if ( u_extensionsListView.Height == 0 && u_bottomLabel.Height == 0 )
                {
                    buttonTop -= 2 * verticalSpacing;
                }
                u_keepButton.Top = buttonTop;
                u_upgradeButton.Top = buttonTop;

                // The inner assignment sets Height, then ClientSize takes the same number as its
                // client height, which wins, leaving 10 pixels below the buttons.
                ClientSize = new Size( ClientSize.Width, Height = u_keepButton.Top + u_keepButton.Height + verticalSpacing );
            }
		}

		#region Design Editor code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VersionWarning));
            this.u_upgradeButton = new System.Windows.Forms.Button();
            this.u_keepButton = new System.Windows.Forms.Button();
            this.u_topLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_bottomLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_extensionsListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.u_warningPictureBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // u_upgradeButton
            // 
            this.u_upgradeButton.AccessibleDescription = resources.GetString("u_upgradeButton.AccessibleDescription");
            this.u_upgradeButton.AccessibleName = resources.GetString("u_upgradeButton.AccessibleName");
            this.u_upgradeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_upgradeButton.Anchor")));
            this.u_upgradeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_upgradeButton.BackgroundImage")));
            this.u_upgradeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_upgradeButton.Dock")));
            this.u_upgradeButton.Enabled = ((bool)(resources.GetObject("u_upgradeButton.Enabled")));
            this.u_upgradeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_upgradeButton.FlatStyle")));
            this.u_upgradeButton.Font = ((System.Drawing.Font)(resources.GetObject("u_upgradeButton.Font")));
            this.u_upgradeButton.Image = ((System.Drawing.Image)(resources.GetObject("u_upgradeButton.Image")));
            this.u_upgradeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_upgradeButton.ImageAlign")));
            this.u_upgradeButton.ImageIndex = ((int)(resources.GetObject("u_upgradeButton.ImageIndex")));
            this.u_upgradeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_upgradeButton.ImeMode")));
            this.u_upgradeButton.Location = ((System.Drawing.Point)(resources.GetObject("u_upgradeButton.Location")));
            this.u_upgradeButton.Name = "u_upgradeButton";
            this.u_upgradeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_upgradeButton.RightToLeft")));
            this.u_upgradeButton.Size = ((System.Drawing.Size)(resources.GetObject("u_upgradeButton.Size")));
            this.u_upgradeButton.TabIndex = ((int)(resources.GetObject("u_upgradeButton.TabIndex")));
            this.u_upgradeButton.Text = resources.GetString("u_upgradeButton.Text");
            this.u_upgradeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_upgradeButton.TextAlign")));
            this.u_upgradeButton.Visible = ((bool)(resources.GetObject("u_upgradeButton.Visible")));
            this.u_upgradeButton.Click += new System.EventHandler(this.upgradeButton_Click);
            // 
            // u_keepButton
            // 
            this.u_keepButton.AccessibleDescription = resources.GetString("u_keepButton.AccessibleDescription");
            this.u_keepButton.AccessibleName = resources.GetString("u_keepButton.AccessibleName");
            this.u_keepButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_keepButton.Anchor")));
            this.u_keepButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_keepButton.BackgroundImage")));
            this.u_keepButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_keepButton.Dock")));
            this.u_keepButton.Enabled = ((bool)(resources.GetObject("u_keepButton.Enabled")));
            this.u_keepButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_keepButton.FlatStyle")));
            this.u_keepButton.Font = ((System.Drawing.Font)(resources.GetObject("u_keepButton.Font")));
            this.u_keepButton.Image = ((System.Drawing.Image)(resources.GetObject("u_keepButton.Image")));
            this.u_keepButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_keepButton.ImageAlign")));
            this.u_keepButton.ImageIndex = ((int)(resources.GetObject("u_keepButton.ImageIndex")));
            this.u_keepButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_keepButton.ImeMode")));
            this.u_keepButton.Location = ((System.Drawing.Point)(resources.GetObject("u_keepButton.Location")));
            this.u_keepButton.Name = "u_keepButton";
            this.u_keepButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_keepButton.RightToLeft")));
            this.u_keepButton.Size = ((System.Drawing.Size)(resources.GetObject("u_keepButton.Size")));
            this.u_keepButton.TabIndex = ((int)(resources.GetObject("u_keepButton.TabIndex")));
            this.u_keepButton.Text = resources.GetString("u_keepButton.Text");
            this.u_keepButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_keepButton.TextAlign")));
            this.u_keepButton.Visible = ((bool)(resources.GetObject("u_keepButton.Visible")));
            this.u_keepButton.Click += new System.EventHandler(this.keepButton_Click);
            // 
            // u_topLabel
            // 
            this.u_topLabel.AccessibleDescription = resources.GetString("u_topLabel.AccessibleDescription");
            this.u_topLabel.AccessibleName = resources.GetString("u_topLabel.AccessibleName");
            this.u_topLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_topLabel.Anchor")));
            this.u_topLabel.AutoScroll = ((bool)(resources.GetObject("u_topLabel.AutoScroll")));
            this.u_topLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_topLabel.AutoScrollMargin")));
            this.u_topLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_topLabel.AutoScrollMinSize")));
            this.u_topLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_topLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_topLabel.BackgroundImage")));
            this.u_topLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_topLabel.Dock")));
            this.u_topLabel.Enabled = ((bool)(resources.GetObject("u_topLabel.Enabled")));
            this.u_topLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_topLabel.Font")));
            this.u_topLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_topLabel.ImeMode")));
            this.u_topLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_topLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_topLabel.Location")));
            this.u_topLabel.MultiLine = true;
            this.u_topLabel.Name = "u_topLabel";
            this.u_topLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_topLabel.RightToLeft")));
            this.u_topLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_topLabel.Size")));
            this.u_topLabel.TabIndex = ((int)(resources.GetObject("u_topLabel.TabIndex")));
            this.u_topLabel.TruncatedToolTipText = resources.GetString("u_topLabel.TruncatedToolTipText");
            this.u_topLabel.UnTruncatedToolTipText = resources.GetString("u_topLabel.UnTruncatedToolTipText");
            this.u_topLabel.UText = resources.GetString("u_topLabel.UText");
            this.u_topLabel.Visible = ((bool)(resources.GetObject("u_topLabel.Visible")));
            // 
            // u_bottomLabel
            // 
            this.u_bottomLabel.AccessibleDescription = resources.GetString("u_bottomLabel.AccessibleDescription");
            this.u_bottomLabel.AccessibleName = resources.GetString("u_bottomLabel.AccessibleName");
            this.u_bottomLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_bottomLabel.Anchor")));
            this.u_bottomLabel.AutoScroll = ((bool)(resources.GetObject("u_bottomLabel.AutoScroll")));
            this.u_bottomLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_bottomLabel.AutoScrollMargin")));
            this.u_bottomLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_bottomLabel.AutoScrollMinSize")));
            this.u_bottomLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_bottomLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_bottomLabel.BackgroundImage")));
            this.u_bottomLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_bottomLabel.Dock")));
            this.u_bottomLabel.Enabled = ((bool)(resources.GetObject("u_bottomLabel.Enabled")));
            this.u_bottomLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_bottomLabel.Font")));
            this.u_bottomLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_bottomLabel.ImeMode")));
            this.u_bottomLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_bottomLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_bottomLabel.Location")));
            this.u_bottomLabel.MultiLine = true;
            this.u_bottomLabel.Name = "u_bottomLabel";
            this.u_bottomLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_bottomLabel.RightToLeft")));
            this.u_bottomLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_bottomLabel.Size")));
            this.u_bottomLabel.TabIndex = ((int)(resources.GetObject("u_bottomLabel.TabIndex")));
            this.u_bottomLabel.TruncatedToolTipText = resources.GetString("u_bottomLabel.TruncatedToolTipText");
            this.u_bottomLabel.UnTruncatedToolTipText = resources.GetString("u_bottomLabel.UnTruncatedToolTipText");
            this.u_bottomLabel.UText = resources.GetString("u_bottomLabel.UText");
            this.u_bottomLabel.Visible = ((bool)(resources.GetObject("u_bottomLabel.Visible")));
            // 
            // u_extensionsListView
            // 
            this.u_extensionsListView.AccessibleDescription = resources.GetString("u_extensionsListView.AccessibleDescription");
            this.u_extensionsListView.AccessibleName = resources.GetString("u_extensionsListView.AccessibleName");
            this.u_extensionsListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("u_extensionsListView.Alignment")));
            this.u_extensionsListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_extensionsListView.Anchor")));
            this.u_extensionsListView.BackColor = System.Drawing.SystemColors.Control;
            this.u_extensionsListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_extensionsListView.BackgroundImage")));
            this.u_extensionsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.u_extensionsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                            this.columnHeader1});
            this.u_extensionsListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_extensionsListView.Dock")));
            this.u_extensionsListView.Enabled = ((bool)(resources.GetObject("u_extensionsListView.Enabled")));
            this.u_extensionsListView.Font = ((System.Drawing.Font)(resources.GetObject("u_extensionsListView.Font")));
            this.u_extensionsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_extensionsListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_extensionsListView.ImeMode")));
            this.u_extensionsListView.LabelWrap = ((bool)(resources.GetObject("u_extensionsListView.LabelWrap")));
            this.u_extensionsListView.Location = ((System.Drawing.Point)(resources.GetObject("u_extensionsListView.Location")));
            this.u_extensionsListView.Name = "u_extensionsListView";
            this.u_extensionsListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_extensionsListView.RightToLeft")));
            this.u_extensionsListView.Size = ((System.Drawing.Size)(resources.GetObject("u_extensionsListView.Size")));
            this.u_extensionsListView.TabIndex = ((int)(resources.GetObject("u_extensionsListView.TabIndex")));
            this.u_extensionsListView.Text = resources.GetString("u_extensionsListView.Text");
            this.u_extensionsListView.View = System.Windows.Forms.View.Details;
            this.u_extensionsListView.Visible = ((bool)(resources.GetObject("u_extensionsListView.Visible")));
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = resources.GetString("columnHeader1.Text");
            this.columnHeader1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader1.TextAlign")));
            this.columnHeader1.Width = ((int)(resources.GetObject("columnHeader1.Width")));
            // 
            // u_warningPictureBox
            // 
            this.u_warningPictureBox.AccessibleDescription = resources.GetString("u_warningPictureBox.AccessibleDescription");
            this.u_warningPictureBox.AccessibleName = resources.GetString("u_warningPictureBox.AccessibleName");
            this.u_warningPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_warningPictureBox.Anchor")));
            this.u_warningPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_warningPictureBox.BackgroundImage")));
            this.u_warningPictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_warningPictureBox.Dock")));
            this.u_warningPictureBox.Enabled = ((bool)(resources.GetObject("u_warningPictureBox.Enabled")));
            this.u_warningPictureBox.Font = ((System.Drawing.Font)(resources.GetObject("u_warningPictureBox.Font")));
            this.u_warningPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("u_warningPictureBox.Image")));
            this.u_warningPictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_warningPictureBox.ImeMode")));
            this.u_warningPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("u_warningPictureBox.Location")));
            this.u_warningPictureBox.Name = "u_warningPictureBox";
            this.u_warningPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_warningPictureBox.RightToLeft")));
            this.u_warningPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("u_warningPictureBox.Size")));
            this.u_warningPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("u_warningPictureBox.SizeMode")));
            this.u_warningPictureBox.TabIndex = ((int)(resources.GetObject("u_warningPictureBox.TabIndex")));
            this.u_warningPictureBox.TabStop = false;
            this.u_warningPictureBox.Text = resources.GetString("u_warningPictureBox.Text");
            this.u_warningPictureBox.Visible = ((bool)(resources.GetObject("u_warningPictureBox.Visible")));
            // 
            // VersionWarning
            // 
            this.AcceptButton = this.u_keepButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.u_warningPictureBox);
            this.Controls.Add(this.u_extensionsListView);
            this.Controls.Add(this.u_bottomLabel);
            this.Controls.Add(this.u_topLabel);
            this.Controls.Add(this.u_keepButton);
            this.Controls.Add(this.u_upgradeButton);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "VersionWarning";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.VersionWarning_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VersionWarning_HelpRequested);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// With no control box shown, these buttons close the form; Enter triggers keep through
		/// AcceptButton.
		/// </summary>
		private void keepButton_Click(object sender, System.EventArgs e)
		{
			m_upgrade = false;
			Close();
		}

		private void upgradeButton_Click(object sender, System.EventArgs e)
		{
			m_upgrade = true;
			Close();
		}

		private void VersionWarning_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// open appropriate help topic in html viewer
			CmiFramework.ShowHelpTopic( null );

			// inhibit display of popup help in windows
			hlpevent.Handled = true;
		}
	}
}
