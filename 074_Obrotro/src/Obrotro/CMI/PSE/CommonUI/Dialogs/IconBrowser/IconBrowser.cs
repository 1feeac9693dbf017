/*
 * A modal dialog that lists the icons of one chosen icon provider and returns the icon the user
 * picks. Providers are kept in registration order in providers, and currentProvider indexes the
 * one whose IconSourceIcons fill the owner-drawn list view. Only that provider's
 * IconSourceIconsChanged is subscribed, and each raise rebuilds the list and selects the first
 * icon. The source group box stays hidden while there is one provider without its own UI. From the
 * second provider on, each provider gets a radio button whose name ends in its index, so
 * rb_CheckedChanged can switch providers. Each provider's optional UI control sits below the
 * buttons and is enabled only while that provider is current, and the form grows by the height of
 * every control added.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.CommonUI;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using System.Diagnostics.CodeAnalysis;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IconBrowser
{
    /// <summary>
    /// Dialog for selecting an icon from one of the registered icon providers.
    /// </summary>
    /// <remarks>
    /// The browser can attach its own default IconProvider. Further providers are registered via AddIconProvider(),
    /// which can also make a provider the selected one.
    /// </remarks>
    public class IconBrowser : Form, IIconBrowser, IDialogView
    {
        /// <summary>
        /// Added to a provider's index to give its custom UI a tab index after every radio button,
        /// since each radio button's tab index is the provider index itself.
        /// </summary>
        private const int MAXPROVIDERS = 20;

        /// <summary>
        /// The source box's designer height, saved before the box is first hidden so
        /// SetSourceBoxVisible can shrink and regrow the form by the same amount.
        /// </summary>
        private int sourceBoxHeight;
        private EventHandler iconSourceIconsChangedHandler;
        /// <summary>
        /// Starts true to match the box as the designer leaves it, so the constructor's
        /// SetSourceBoxVisible(false) really hides it and shrinks the form.
        /// </summary>
        private bool sourceBoxVisibleState = true;
        /// <summary>
        /// Y coordinate in u_sourceBox for the next radio button or provider UI; it only grows as
        /// controls are added.
        /// </summary>
        private int nextTopPoint = 13;
        /// <summary>
        /// Each radio button is named with this prefix plus the provider's index, which
        /// rb_CheckedChanged parses back; for example IconProviderRB2 selects providers[2].
        /// </summary>
        private string rbNameBase = "IconProviderRB";

        private List<IIconProvider> providers = new List<IIconProvider>();
        /// <summary>
        /// Stays -1 until the first provider is added; SelectedIcon and IconSourceIconsChanged
        /// index providers with it, so both need at least one provider.
        /// </summary>
        private int currentProvider = -1;
        private IconBrowser()
        {
            InitializeComponent();
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_ok, u_cancel });
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="includeDefaultIconProvider">True if the default icon provider is to be attached. False otherwise.</param>
        public IconBrowser(bool includeDefaultIconProvider)
            : this()
        {
            // Needed because InitializeComponent makes the list view owner-drawn.
            u_iconList.DrawItem += new DrawListViewItemEventHandler(u_iconList_DrawItem);
            // One delegate instance is kept so that -= can later remove the same handler from a
            // provider.
            iconSourceIconsChangedHandler = new EventHandler(IconSourceIconsChanged);

            // Read before SetSourceBoxVisible(false), while the box still has its designer size.
            sourceBoxHeight = u_sourceBox.Size.Height;
            SetSourceBoxVisible(false);
            if (includeDefaultIconProvider)
            {
                AddIconProvider(new DefaultIconProvider(), true);
            }
        }

        private static int min(int a, int b)
        {
            return a < b ? a : b;
        }
        private static int max(int a, int b)
        {
            return a > b ? a : b;
        }

        /// <summary>
        /// Centers the item's image in its bounds and surrounds it with a halo HALO_SIZE pixels
        /// larger on each side, clipped to the bounds. For a 32x32 image in bounds from (0,0) to
        /// (50,50), x = y = 9 and the halo runs from 4 to 46. The selected item gets a highlight
        /// fill, plus a dotted outline while the list has focus. Every other item is filled with
        /// the back color, which erases any earlier highlight.
        /// </summary>
        private void u_iconList_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            const int HALO_SIZE = 5;
            int x, y;
            int tx1, ty1, tx2, ty2;
            Rectangle r, r2;


            if (u_iconList.LargeImageList == null)
            {
                return;
            }

            x = (e.Bounds.Left + e.Bounds.Right - u_iconList.LargeImageList.ImageSize.Width) / 2;
            y = (e.Bounds.Top + e.Bounds.Bottom - u_iconList.LargeImageList.ImageSize.Height) / 2;

            tx1 = max(x - HALO_SIZE, e.Bounds.Left);
            ty1 = max(y - HALO_SIZE, e.Bounds.Top);
            tx2 = min(tx1 + u_iconList.LargeImageList.ImageSize.Width + 2 * HALO_SIZE, e.Bounds.Right);
            ty2 = min(ty1 + u_iconList.LargeImageList.ImageSize.Height + 2 * HALO_SIZE, e.Bounds.Bottom);
            r = new Rectangle(tx1, ty1, tx2 - tx1, ty2 - ty1);
            // r2 starts one pixel inside r, so the dotted outline drawn on r stays visible around
            // the fill.
            r2 = new Rectangle(tx1 + 1, ty1 + 1, tx2 - tx1 - 1, ty2 - ty1 - 1);

            if (u_iconList.SelectedIndices.Count > 0 && u_iconList.SelectedIndices[0] == e.ItemIndex)
            {
                if (u_iconList.Focused)
                {
                    using (Pen halo = new Pen(SystemColors.Highlight))
                    {
                        halo.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        e.Graphics.DrawRectangle(halo, r);
                    }
                }
                using (Brush b = new SolidBrush(SystemColors.Highlight))
                {
                    e.Graphics.FillRectangle(b, r2);
                }
            }
            else
            {
                using (Brush b = new SolidBrush(u_iconList.BackColor))
                {
                    e.Graphics.FillRectangle(b, r);
                }
            }
            // The image is drawn last, over the fill. The item index works as the image index
            // because IconSourceIconsChanged builds each item that way.
            u_iconList.LargeImageList.Draw(e.Graphics, x, y, e.ItemIndex);
        }

        #region IIconBrowser Members

        /// <inheritdoc/>
        public void AddIconProvider(IIconProvider provider, bool isDefault)
        {
            // When the second provider arrives, the first one gets its radio button then; it stays
            // checked unless the new provider is the default.
            if (providers.Count == 1)
            {
                AddRadioButtonFor(0, providers[0].IconSourceNameToken, !isDefault);
            }

            // A lone first provider gets no radio button.
            if (providers.Count != 0)
            {
                AddRadioButtonFor(providers.Count, provider.IconSourceNameToken, isDefault);
            }
            // The index passed is the provider's future position, because the Add comes after this
            // call.
            AddCustomUIFor(providers.Count, provider, isDefault);
            providers.Add(provider);

            // The first provider always becomes current, and a later one only when isDefault is
            // set; the list is then refilled at once from its icons.
            if (providers.Count == 1 || isDefault)
            {
                currentProvider = providers.Count - 1;
                provider.IconSourceIconsChanged += iconSourceIconsChangedHandler;
                IconSourceIconsChanged(null, null);
            }
        }

        /// <summary>
        /// Gets the selected icon, or null if none is selected.
        /// </summary>
        public CtxIcon SelectedIcon
        {
            get
            {
                if (u_iconList.SelectedIndices.Count < 1)
                {
                    return null;
                }
                // The selected item's ImageIndex equals the icon's position in the current
                // provider's IconList, so this maps the selection back to its icon.
                return providers[currentProvider].IconSourceIcons[u_iconList.SelectedItems[0].ImageIndex];
            }
        }
        #endregion

        #region IDialogview implementation

        /// <summary>
        /// Shows the dialog modally.
        /// </summary>
        /// <param name="parent">Owner window</param>
        /// <returns>The dialog result</returns>
        public DialogResult Display(IWin32Window parent)
        {
            return ShowDialog(parent);
        }

        #endregion

        #region Private Methods

        private void SetSourceBoxVisible(bool value)
        {
            // The early return stops repeated calls from resizing the form more than once.
            if (sourceBoxVisibleState == value)
            {
                return; // no change required.
            }
            sourceBoxVisibleState = value;
            u_sourceBox.Visible = value;
            if (value == false)
            {
                // The form shrinks or grows by the box height plus one margin, so hiding and then
                // showing the box restores the original height.
                Size = new System.Drawing.Size(Size.Width, Size.Height - (sourceBoxHeight + IconBrowser.s_ControlMargin));
            }
            else
            {
                Size = new System.Drawing.Size(Size.Width, Size.Height + (sourceBoxHeight + IconBrowser.s_ControlMargin));
            }
        }

        private static int s_ControlMargin = 6;
        private static int s_RadioButtonHeight = 17;
        private static int s_CheckBoxIndent = 20;

        /// <summary>
        /// Places the button one margin below nextTopPoint, grows the form by one button height
        /// plus a margin, and advances nextTopPoint. For example, the first button lands at y=19
        /// and moves nextTopPoint to 36.
        /// </summary>
        private void AddRadioButtonFor(int index, string providerName, bool check)
        {
            RadioButton newButton = new RadioButton();

            u_sourceBox.SuspendLayout();
            this.SuspendLayout();

            SetSourceBoxVisible(true);

            nextTopPoint += s_ControlMargin;
            u_sourceBox.Controls.Add(newButton);
            newButton.AutoSize = true;
            newButton.Location = new System.Drawing.Point(s_ControlMargin, nextTopPoint);
            newButton.Name = rbNameBase + index;
            newButton.Size = new System.Drawing.Size(85, s_RadioButtonHeight);
            newButton.TabIndex = index;
            // providerName is a token; the caption comes from u_strings, which InitializeComponent
            // fills with entries for the provider names it knows.
            newButton.Text = u_strings[providerName];
            newButton.UseVisualStyleBackColor = true;
            // Checked is set before the handler is attached, so this initial state does not call
            // rb_CheckedChanged.
            newButton.Checked = check;
            newButton.CheckedChanged += new EventHandler(rb_CheckedChanged);

            Size = new System.Drawing.Size(Size.Width, Size.Height + s_RadioButtonHeight + s_ControlMargin);

            u_sourceBox.ResumeLayout();
            u_sourceBox.PerformLayout();
            this.ResumeLayout();
            nextTopPoint += s_RadioButtonHeight;
        }

        /// <summary>
        /// A provider without UI adds nothing. Otherwise its control is indented past the radio
        /// buttons, stretched to the box width, and enabled only for the first provider or the
        /// default one.
        /// </summary>
        private void AddCustomUIFor(int index, IIconProvider provider, bool isDefault)
        {
            if (provider.IconSourceUI == null)
            {
                return;
            }
            u_sourceBox.SuspendLayout();
            this.SuspendLayout();

            SetSourceBoxVisible(true);

            nextTopPoint += s_ControlMargin / 2;
            u_sourceBox.Controls.Add(provider.IconSourceUI);
            provider.IconSourceUI.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            EnableProviderUI(provider, (index == 0 ? true : isDefault));
            provider.IconSourceUI.Location = new System.Drawing.Point(s_CheckBoxIndent + s_ControlMargin, nextTopPoint);
            provider.IconSourceUI.Size = new System.Drawing.Size(u_sourceBox.Width - s_CheckBoxIndent - 2 * s_ControlMargin, provider.IconSourceUI.Size.Height);
            provider.IconSourceUI.TabIndex = MAXPROVIDERS + index;

            // The form grows by the control's height plus half a margin, matching the half margin
            // added to nextTopPoint above.
            Size = new System.Drawing.Size(Size.Width, Size.Height + provider.IconSourceUI.Size.Height + s_ControlMargin / 2);

            u_sourceBox.ResumeLayout();
            u_sourceBox.PerformLayout();
            this.ResumeLayout();
            nextTopPoint += provider.IconSourceUI.Size.Height;
        }
        private static void EnableProviderUI(IIconProvider provider, bool enable)
        {
            if (provider.IconSourceUI != null)
            {
                provider.IconSourceUI.Enabled = enable;
            }
        }
        #endregion

        #region UI event methods

        private void u_ok_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void u_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            // This runs both for the button losing the check and for the one gaining it; only the
            // newly checked one acts.
            RadioButton selected = (RadioButton)sender;
            if (selected.Checked)
            {
                // The old provider is unsubscribed and disabled first, so only the current
                // provider's change events and UI stay live.
                providers[currentProvider].IconSourceIconsChanged -= iconSourceIconsChangedHandler;
                EnableProviderUI(providers[currentProvider], false);
                currentProvider = int.Parse(selected.Name.Substring(rbNameBase.Length), System.Globalization.CultureInfo.CurrentCulture);
                providers[currentProvider].IconSourceIconsChanged += iconSourceIconsChangedHandler;
                EnableProviderUI(providers[currentProvider], true);
                // Refills the list from the newly current provider right away.
                IconSourceIconsChanged(null, null);
            }
        }

        private void u_iconList_SelectedIndexChanged(object sender, EventArgs e)
        {
            u_ok.Enabled = u_iconList.SelectedIndices.Count > 0;
        }

        private void u_iconList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click accepts only when there is a selection, the same as pressing OK.
            if (u_ok.Enabled)
            {
                u_ok_Click(u_ok, e);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Rebuilds the list from the current provider: one item with no text per icon, each
        /// pointing at that icon's index in the provider's ImageList. It then selects the first
        /// item and enables OK; with no icons, both the list and OK are disabled.
        /// </summary>
        private void IconSourceIconsChanged(object source, EventArgs args)
        {
            // This cleanly updates the u_iconList with the new icons.
            using (ListViewUpdateHelper helper = ListViewUpdateHelper.CreateInstance(u_iconList))
            {
                u_iconList.Items.Clear();
                // The list view shows images straight from the current provider's ImageList.
                u_iconList.LargeImageList = providers[currentProvider].IconSourceIcons.ImageList;

                for (int i = 0; i < providers[currentProvider].IconSourceIcons.Count; i++)
                {
                    u_iconList.Items.Add(new ListViewItem(string.Empty, i)); // each item shows the image at its own index in the image list.
                }
            }
            if (u_iconList.Items.Count > 0)
            {
                u_iconList.Items[0].Selected = true;
                u_iconList.Enabled = true;
                u_ok.Enabled = true;
                return;
            }
            u_iconList.Enabled = false;
            u_ok.Enabled = false;
        }
        #endregion
        #region within this asm

        /// <summary>
        /// Built-in provider with no UI and ten stock icons. Its list is built on the first read
        /// and reused after that.
        /// </summary>
        private class DefaultIconProvider : IIconProvider
        {
            #region IIconProvider Members

            /// <inheritdoc/>
            public string IconSourceNameToken
            {
                get { return "DefaultIconProviderName"; }
            }
            /// <inheritdoc/>
            public UserControl IconSourceUI
            {
                get { return null; }
            }

            /// <summary>
            /// Stays null until IconSourceIcons is first read.
            /// </summary>
            IconList defaultIcons = null;
            /// <inheritdoc/>
            public IconList IconSourceIcons
            {
                get
                {
                    if (defaultIcons == null)
                    {
                        defaultIcons = new IconList();
                        defaultIcons.Add(new CtxIcon(Core.ServiceManager.Services.ResIcon.GetCachedIcon(Core.Resources.IconId.Application)));
                        defaultIcons.Add(new CtxIcon(Core.ServiceManager.Services.ResIcon.GetCachedIcon(Core.Resources.IconId.PubApp)));
                        defaultIcons.Add(new CtxIcon(Core.ServiceManager.Services.ResIcon.GetCachedIcon(Core.Resources.IconId.PubDesktop)));
                        defaultIcons.Add(new CtxIcon(Core.ServiceManager.Services.ResIcon.GetCachedIcon(Core.Resources.IconId.PubContent)));
                        defaultIcons.Add(new CtxIcon(Core.ServiceManager.Services.ResIcon.GetCachedIcon(DefaultIcons.Streaming)));
                        defaultIcons.Add(new CtxIcon(Core.ServiceManager.Services.ResIcon.GetCachedIcon(Core.Resources.IconId.PubIMApp)));
                        defaultIcons.Add(new CtxIcon(Core.ServiceManager.Services.ResIcon.GetCachedIcon(DefaultIcons.WebIndex)));
                        defaultIcons.Add(new CtxIcon(Core.ServiceManager.Services.ResIcon.GetCachedIcon(DefaultIcons.CtxNotepad)));
                        defaultIcons.Add(new CtxIcon(Core.ServiceManager.Services.ResIcon.GetCachedIcon(DefaultIcons.Page)));
                        defaultIcons.Add(new CtxIcon(Core.ServiceManager.Services.ResIcon.GetCachedIcon(DefaultIcons.SingleUser)));
                    }
                    return defaultIcons;
                }
            }

            /// <summary>
            /// Backing delegate for the explicit event accessors below.
            /// </summary>
            private EventHandler iconSourceIconsChanged;

            /// <inheritdoc/>
            public event EventHandler IconSourceIconsChanged
            {
                add
                {
                    iconSourceIconsChanged = (EventHandler)Delegate.Combine(iconSourceIconsChanged, value);
                }
                remove
                {
                    iconSourceIconsChanged = (EventHandler)Delegate.Remove(iconSourceIconsChanged, value);
                }
            }

            private void OnIconSourceIconsChanged(EventArgs e)
            {
                if (iconSourceIconsChanged != null)
                {
                    iconSourceIconsChanged(this, e);
                }
            }
            #endregion
        }
        #endregion
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private GroupBox u_sourceBox;
        private GroupBox u_iconBox;
        private ListView u_iconList;
        private Button u_ok;
        private Button u_cancel;
        private StringDictionary u_strings;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IconBrowser));
            this.u_sourceBox = new System.Windows.Forms.GroupBox();
            this.u_iconBox = new System.Windows.Forms.GroupBox();
            this.u_iconList = new System.Windows.Forms.ListView();
            this.u_ok = new System.Windows.Forms.Button();
            this.u_cancel = new System.Windows.Forms.Button();
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.u_iconBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_sourceBox
            // 
            resources.ApplyResources(this.u_sourceBox, "u_sourceBox");
            this.u_sourceBox.Name = "u_sourceBox";
            this.u_sourceBox.TabStop = false;
            // 
            // u_iconBox
            // 
            resources.ApplyResources(this.u_iconBox, "u_iconBox");
            this.u_iconBox.Controls.Add(this.u_iconList);
            this.u_iconBox.Name = "u_iconBox";
            this.u_iconBox.TabStop = false;
            // 
            // u_iconList
            // 
            resources.ApplyResources(this.u_iconList, "u_iconList");
            this.u_iconList.AutoArrange = false;
            this.u_iconList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_iconList.HideSelection = false;
            this.u_iconList.MultiSelect = false;
            this.u_iconList.Name = "u_iconList";
            this.u_iconList.OwnerDraw = true;
            this.u_iconList.TileSize = new System.Drawing.Size(32, 32);
            this.u_iconList.UseCompatibleStateImageBehavior = false;
            this.u_iconList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.u_iconList_MouseDoubleClick);
            this.u_iconList.SelectedIndexChanged += new System.EventHandler(this.u_iconList_SelectedIndexChanged);
            // 
            // u_ok
            // 
            resources.ApplyResources(this.u_ok, "u_ok");
            this.u_ok.Name = "u_ok";
            this.u_ok.UseVisualStyleBackColor = true;
            this.u_ok.Click += new System.EventHandler(this.u_ok_Click);
            // 
            // u_cancel
            // 
            resources.ApplyResources(this.u_cancel, "u_cancel");
            this.u_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancel.Name = "u_cancel";
            this.u_cancel.UseVisualStyleBackColor = true;
            this.u_cancel.Click += new System.EventHandler(this.u_cancel_Click);
            // 
            // u_strings
            // 
            this.u_strings["DefaultIconProviderName"] = resources.GetString("DefaultIconProviderName");
            this.u_strings["ImaIconProviderName"] = resources.GetString("ImaIconProviderName");
            this.u_strings["FileIconProviderName"] = resources.GetString("FileIconProviderName");
            this.u_strings["RadePkgAppIconProviderName"] = resources.GetString("RadePkgAppIconProviderName");
            // 
            // IconBrowser
            // 
            this.AcceptButton = this.u_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_cancel;
            this.Controls.Add(this.u_iconBox);
            this.Controls.Add(this.u_cancel);
            this.Controls.Add(this.u_ok);
            this.Controls.Add(this.u_sourceBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IconBrowser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.u_iconBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
