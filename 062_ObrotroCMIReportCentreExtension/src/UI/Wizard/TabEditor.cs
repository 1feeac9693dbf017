/*
 * Hosts editor pages in a fixed dialog, one per tab. AddPage wraps each EditorPage in a TabPage
 * wrapper inside a Windows Forms tab, and SelectedEditorPage finds the page again by reading the
 * selected tab's first control. Leaving a tab runs that page's ValidatePage, and a failure cancels
 * the switch so the user stays on it. Entering a tab activates its page. The OK button calls the
 * virtual OnAccept, which subclasses override to add their own checks before closing with
 * DialogResult.OK.
 */
namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// A dialog that hosts editor pages on tabs.
	/// </summary>
	class TabEditor : System.Windows.Forms.Form {
        /// <summary>
        /// Cancel button of this form
        /// </summary>
 		private System.Windows.Forms.Button u_cancelButton;

        /// <summary>
        /// OK button of this form
        /// </summary>
		private System.Windows.Forms.Button u_OK;

        /// <summary>
        /// The tabs that the form hosts
        /// </summary>
		private System.Windows.Forms.TabControl u_tabControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Initializes a new instance of the TabEditor class.
        /// </summary>
		public TabEditor() {

			// Required to initialize variables
			InitializeComponent();

            // Registers an event handler to ensure that a correct 
            // state is maintained by the editor page.
            u_tabControl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(tabControl_Deselecting);
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; 
        /// otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the controlling editor page.
        /// </summary>
		protected EditorPage SelectedEditorPage {
			// Relies on AddPage making the wrapper the first control of every tab; a tab added by
			// other means would break this lookup.
			get { return (u_tabControl.SelectedTab.Controls[0] as TabPage).EditorPage ; }
		}

        /// <summary>
        /// Gets the editor pages tabber.
        /// </summary>
		protected System.Windows.Forms.TabControl TabControl {
			get { return u_tabControl; }
		}

        /// <summary>
        /// Adds a new page in the form.
        /// </summary>
        /// <param name="editorPage">The new page to add.</param>
		public void AddPage(EditorPage editorPage) {
            // The shared context is told it is not running in a wizard, so pages can act in editor
            // mode.
            editorPage.Context.InWizard = false;
            System.Windows.Forms.TabPage newTabPage = new System.Windows.Forms.TabPage();
			u_tabControl.Controls.Add(newTabPage);

			// Ensure all tab pages are the same size
			foreach (System.Windows.Forms.TabPage tabPage in u_tabControl.Controls) {
				// Keeps the pages the same size: each existing tab takes the client size the new
				// tab gets when it is added.
				tabPage.ClientSize = newTabPage.ClientSize;
			}

			// Setup tabPage properties
			newTabPage.Controls.Add(new TabPage(editorPage));
            // The size is set explicitly afterwards from the tab control: a 400 by 300 control
            // gives a 392 by 274 tab page.
            newTabPage.Location = new System.Drawing.Point(4, 22);
			newTabPage.Name = editorPage.Name;
			newTabPage.Size = new Size(u_tabControl.Size.Width - 8, 
                u_tabControl.Size.Height - 26);
			newTabPage.TabIndex = 0;
			// The tab caption comes from the page's editor title, not its wizard title.
			newTabPage.Text = editorPage.PageTitleEditor;
			// Each tab activates its editor page whenever it is entered.
			newTabPage.Enter += new System.EventHandler(tabPage_Enter);
		}

        /// <summary>
        /// Validates the tab currently being moved away from to ensure that no 
        /// incorrect states are saved.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
		/// <param name="e">Details about the validation conditions.</param>
        private void tabControl_Deselecting(object sender, 
            TabControlCancelEventArgs e) {
            // A failed check sets Cancel, so the tab control keeps the current tab selected and
            // the page can report the problem.
            if (!SelectedEditorPage.ValidatePage()) {
                SelectedEditorPage.OnValidationFailed();
                e.Cancel = true;
			}
		}

        /// <summary>
        /// Sets focus to the page being switched to.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="e">Details about the event arguments.</param>
		private void tabPage_Enter(object sender, EventArgs e) {
            // By the time Enter fires, the selected tab is the one being entered, so this
            // activates the new page.
            SelectedEditorPage.OnWizardActivate();
		}

        /// <summary>
        /// Resizes the top label to display all its text.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="e">Details about the event arguments.</param>
        private void topLabel_TextChanged( object sender, EventArgs e ) {
            Label topLabel = sender as Label;
            Panel panel = topLabel.Parent as Panel;

            if (topLabel.Text == "") {
                panel.Height = 0;
                return;
            }

            panel.Height = panel.DockPadding.Top + panel.DockPadding.Bottom + 
                (int)Math.Ceiling(topLabel.CreateGraphics().MeasureString(
                topLabel.Text, topLabel.Font, topLabel.Width).Height);
        }

        /// <summary>
        /// Callback for OK button
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="e">Details about the event arguments.</param>
		private void OnOK(object sender, EventArgs e) {
			// The OK button takes the same path as a subclass's acceptance logic, because OnAccept
			// is virtual.
			OnAccept();
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new 
                System.ComponentModel.ComponentResourceManager(typeof(TabEditor));
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_OK = new System.Windows.Forms.Button();
            this.u_tabControl = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // u_tabControl
            // 
            resources.ApplyResources(this.u_tabControl, "u_tabControl");
            this.u_tabControl.AccessibleDescription = resources.GetString("u_tabControl.AccessibleDescription");
            this.u_tabControl.AccessibleName = resources.GetString("u_tabControl.AccessibleName");
            this.u_tabControl.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("u_tabControl.Alignment")));
            this.u_tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_tabControl.Anchor")));
            this.u_tabControl.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("u_tabControl.Appearance")));
            this.u_tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_tabControl.BackgroundImage")));
            this.u_tabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_tabControl.Dock")));
            this.u_tabControl.Enabled = ((bool)(resources.GetObject("u_tabControl.Enabled")));
            this.u_tabControl.Font = ((System.Drawing.Font)(resources.GetObject("u_tabControl.Font")));
            this.u_tabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_tabControl.ImeMode")));
            this.u_tabControl.ItemSize = ((System.Drawing.Size)(resources.GetObject("u_tabControl.ItemSize")));
            this.u_tabControl.Location = ((System.Drawing.Point)(resources.GetObject("u_tabControl.Location")));
            this.u_tabControl.Multiline = true;
            this.u_tabControl.Name = "u_tabControl";
            this.u_tabControl.Padding = ((System.Drawing.Point)(resources.GetObject("u_tabControl.Padding")));
            this.u_tabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_tabControl.RightToLeft")));
            this.u_tabControl.SelectedIndex = 0;
            this.u_tabControl.ShowToolTips = ((bool)(resources.GetObject("u_tabControl.ShowToolTips")));
            this.u_tabControl.Size = ((System.Drawing.Size)(resources.GetObject("u_tabControl.Size")));
            this.u_tabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.u_tabControl.TabIndex = ((int)(resources.GetObject("u_tabControl.TabIndex")));
            this.u_tabControl.Text = resources.GetString("u_tabControl.Text");
            this.u_tabControl.Visible = ((bool)(resources.GetObject("u_tabControl.Visible")));
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.AccessibleDescription = resources.GetString("u_cancelButton.AccessibleDescription");
            this.u_cancelButton.AccessibleName = resources.GetString("u_cancelButton.AccessibleName");
            this.u_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_cancelButton.Anchor")));
            this.u_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_cancelButton.BackgroundImage")));
            this.u_cancelButton.CausesValidation = false;
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_cancelButton.Dock")));
            this.u_cancelButton.Enabled = ((bool)(resources.GetObject("u_cancelButton.Enabled")));
            this.u_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_cancelButton.FlatStyle")));
            this.u_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("u_cancelButton.Font")));
            this.u_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("u_cancelButton.Image")));
            this.u_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_cancelButton.ImageAlign")));
            this.u_cancelButton.ImageIndex = ((int)(resources.GetObject("u_cancelButton.ImageIndex")));
            this.u_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_cancelButton.ImeMode")));
            this.u_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("u_cancelButton.Location")));
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_cancelButton.RightToLeft")));
            this.u_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("u_cancelButton.Size")));
            this.u_cancelButton.TabIndex = ((int)(resources.GetObject("u_cancelButton.TabIndex")));
            this.u_cancelButton.Text = resources.GetString("u_cancelButton.Text");
            this.u_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_cancelButton.TextAlign")));
            this.u_cancelButton.Visible = ((bool)(resources.GetObject("u_cancelButton.Visible")));
            // 
            // u_OK
            // 
            resources.ApplyResources(this.u_OK, "u_OK");
            this.u_OK.AccessibleDescription = resources.GetString("u_OK.AccessibleDescription");
            this.u_OK.AccessibleName = resources.GetString("u_OK.AccessibleName");
            this.u_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_OK.Anchor")));
            this.u_OK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_OK.BackgroundImage")));
            this.u_OK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_OK.Dock")));
            this.u_OK.Enabled = ((bool)(resources.GetObject("u_OK.Enabled")));
            this.u_OK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_OK.FlatStyle")));
            this.u_OK.Font = ((System.Drawing.Font)(resources.GetObject("u_OK.Font")));
            this.u_OK.Image = ((System.Drawing.Image)(resources.GetObject("u_OK.Image")));
            this.u_OK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_OK.ImageAlign")));
            this.u_OK.ImageIndex = ((int)(resources.GetObject("u_OK.ImageIndex")));
            this.u_OK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_OK.ImeMode")));
            this.u_OK.Location = ((System.Drawing.Point)(resources.GetObject("u_OK.Location")));
            this.u_OK.Name = "u_OK";
            this.u_OK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_OK.RightToLeft")));
            this.u_OK.Size = ((System.Drawing.Size)(resources.GetObject("u_OK.Size")));
            this.u_OK.TabIndex = ((int)(resources.GetObject("u_OK.TabIndex")));
            this.u_OK.Text = resources.GetString("u_OK.Text");
            this.u_OK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_OK.TextAlign")));
            this.u_OK.Visible = ((bool)(resources.GetObject("u_OK.Visible")));
            this.u_OK.Click += new System.EventHandler(this.OnOK);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.u_cancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.u_OK);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_tabControl);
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
            this.Name = "TabEditor";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }

        /// <summary>
        /// On final acceptation of the editor pages, sanity checks their state 
        /// and assuming that all is well commits the new values.
        /// </summary>
        protected virtual void OnAccept() {
            // Only the visible page is checked here; pages the user left earlier passed the
            // Deselecting check when they were left.
            if (!SelectedEditorPage.ValidatePage()) {
                SelectedEditorPage.OnValidationFailed();
                return;
            }

            // Setting DialogResult before Close lets the caller of ShowDialog see OK.
            DialogResult = DialogResult.OK;
            Close();
        }
	}
}
