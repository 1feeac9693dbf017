/*
 * Shows the products to remove in a list and uninstalls them one by one on a BackgroundWorker that
 * starts when the form loads. Each row is keyed by product code, so the worker can update that
 * row's icon and status text through UpdateExtensionStatus, which is marshalled to the UI thread.
 * The close button first requests cancellation, which takes effect only between products, and the
 * form refuses to close while the worker runs. When the worker finishes, the outcome is written to
 * the header label and to DialogResult, which the caller reads after the form closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ZalmeLio.WindowsInstaller;
using System.Windows.Forms;

namespace ZalmeLio
{
    internal class MainForm : Form
    {
        /// <summary>
        /// The values match image positions 0 to 3 in _smallImageList, so casting one to int gives
        /// the row's icon index.
        /// </summary>
        enum SmallImageIndex
        {
            Package,
            Success,
            Warning,
            Failure,
        }

        /// <summary>
        /// Has the same signature as UpdateExtensionStatus and is used to marshal that call onto
        /// the UI thread.
        /// </summary>
        private delegate void UpdateExtensionStatusHandler(AmcExtension extension, SmallImageIndex smallImageIndex, string status);
        private List<AmcExtension> _extensions;

        public MainForm(IList<AmcExtension> extensions)
        {
            InitializeComponent();

            this.Icon = ZalmeLio.Properties.Resources.App;
            // The worker iterates this copy in its given order, so rows can appear in a different
            // order from the one in which products are processed.
            _extensions = new List<AmcExtension>(extensions);
            // Rows are shown sorted by display name, ignoring case.
            _componentListView.ListViewItemSorter = new ExtensionListViewItemSorter();
            InitializeExtensionListControl();
            // Stays None until the worker completes; Program maps None, like Abort, to its failure
            // exit code.
            this.DialogResult = DialogResult.None;
        }

        private void InitializeExtensionListControl()
        {
            foreach (AmcExtension extension in _extensions)
            {
                ListViewItem item = new ListViewItem();
                item.Text = extension.DisplayName;
                item.ImageIndex = (int)SmallImageIndex.Package;
                // The product code is the item key that UpdateExtensionStatus uses to look up
                // rows.
                item.Name = extension.ProductCode;
                item.Tag = extension;
                // Creates the status cell that UpdateExtensionStatus writes through SubItems[1];
                // without it, that index would be out of range.
                item.SubItems.Add(String.Empty);

                _componentListView.Items.Add(item);
            }

            _componentListView.Sort();
        }

        private void Self_Load(object sender, EventArgs e)
        {
            // Uninstalling starts as soon as the form loads, with no further user action.
            _backgroundWorker.RunWorkerAsync();
        }

        private void Self_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_backgroundWorker.IsBusy)
            {
                // Keeps the form open while the worker runs, so status updates still have a live
                // form to invoke on.
                e.Cancel = true;
            }
        }

        private sealed class ExtensionListViewItemSorter : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                // Orders rows by their visible text using a current-culture, case-insensitive
                // comparison; both arguments must be ListViewItems.
                return String.Compare(((ListViewItem)x).Text, ((ListViewItem)y).Text, StringComparison.CurrentCultureIgnoreCase);
            }

            #endregion
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            if (_backgroundWorker.IsBusy)
            {
                // Stays disabled until RunWorkerCompleted enables it again, so the user cannot
                // click repeatedly while cancellation is pending.
                _closeButton.Enabled = false;
                // This only sets CancellationPending, so the product currently being configured
                // still finishes.
                _backgroundWorker.CancelAsync();
            }
            else
            {
                // Close the form.
                this.Close();
            }
        }


        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            MessageProcessor messageProcessor = new MessageProcessor();

            // The context built from the MessageProcessor is disposed when processing ends, even
            // when ProcessExtensions throws.
            using (new ZalmeLio.WindowsInstaller.ExternalUIContext(messageProcessor))
            {
                ProcessExtensions(e);
            }
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An error takes precedence, so if a product failed and cancellation was also
            // requested, the result is Abort rather than Cancel.
            if (e.Error != null)
            {
                LocalDebug.WriteLine("ZalmeLio - Worker Failure -> {0}", e.Error.ToString());
                _headerLabel.Text = ZalmeLio.Properties.Resources.Failure;
                this.DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                LocalDebug.WriteLine("ZalmeLio - Worker Cancel");
                _headerLabel.Text = ZalmeLio.Properties.Resources.Cancelled;
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                LocalDebug.WriteLine("ZalmeLio - Worker Success");
                _headerLabel.Text = ZalmeLio.Properties.Resources.Complete;
                this.DialogResult = DialogResult.OK;
            }

            // After completion the button reads OK, and because the worker is no longer busy, a
            // click closes the form.
            _closeButton.Text = ZalmeLio.Properties.Resources.OK;
            _closeButton.AccessibleName = _headerLabel.Text;
            _closeButton.Enabled = true;
            _closeButton.Focus();
        }

        private void ProcessExtensions(DoWorkEventArgs doWorkEventArgs)
        {
            // Once set, this stays true, so each remaining product is marked skipped instead of
            // being processed.
            bool backgroundOperationComplete = false;
            Exception exceptionToThrow = null;

            foreach (AmcExtension extension in _extensions)
            {
                if (_backgroundWorker.CancellationPending)
                {
                    backgroundOperationComplete = true;
                }

                // Update the extension status control.
                if (backgroundOperationComplete)
                {
                    UpdateExtensionStatus(extension, SmallImageIndex.Warning, ZalmeLio.Properties.Resources.ComponentStatusSkipped);
                    continue;
                }

                UpdateExtensionStatus(extension, SmallImageIndex.Package, ZalmeLio.Properties.Resources.ComponentStatusProcessing);

                try
                {
                    // Passing REMOVE=ALL tells Windows Installer to remove every feature of the
                    // product, which uninstalls it.
                    ZalmeLio.WindowsInstaller.Installer.ConfigureProduct(
                    extension.ProductCode,
                    InstallLevel.Default,
                    InstallState.Default,
                    "REMOVE=ALL"
                    );
                }
                catch (Exception ex)
                {
                    LocalDebug.WriteLine(ex.ToString());
                    UpdateExtensionStatus(extension, SmallImageIndex.Failure, ZalmeLio.Properties.Resources.ComponentStatusFailure);
                    // A failure does not stop the loop; only the most recent exception is kept,
                    // and it is rethrown after all products are handled.
                    exceptionToThrow = ex;
                    continue;
                }
                
                UpdateExtensionStatus(extension, SmallImageIndex.Success, ZalmeLio.Properties.Resources.ComponentStatusComplete);
            }

            if (backgroundOperationComplete)
            {
                // Reports cancellation through Cancel rather than an exception; if a failure is
                // also rethrown below, the completed handler sees it as Error.
                doWorkEventArgs.Cancel = backgroundOperationComplete;
            }

            if (exceptionToThrow != null)
            {
                // Rethrowing makes the failure appear as RunWorkerCompletedEventArgs.Error on the
                // UI thread.
                throw exceptionToThrow;
            }
        }

        private void UpdateExtensionStatus(AmcExtension extension, SmallImageIndex smallImageIndex, string status)
        {
            // Update the extension status control item on this form only.
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the worker waits until the row is updated before it
                // continues.
                this.Invoke(new UpdateExtensionStatusHandler(UpdateExtensionStatus), new Object[3] { extension, smallImageIndex, status });
                return;
            }

            LocalDebug.WriteLine("ZalmeLio - Status -> {0}, {1}", extension.DisplayName, status);

            // Rows are looked up by key; if product codes are duplicated, the first matching row
            // is updated.
            ListViewItem item = _componentListView.Items[extension.ProductCode];
            item.ImageIndex = (int)smallImageIndex;
            item.SubItems[1].Text = status;
            // Highlights the product being reported; because MultiSelect is off, only this row
            // stays selected.
            item.Selected = true;
        }

        private void _headerLabel_Click(object sender, EventArgs e)
        {
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this._backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this._smallImageList = new System.Windows.Forms.ImageList(this.components);
            this._headerLabel = new System.Windows.Forms.Label();
            this._closeButton = new System.Windows.Forms.Button();
            this._componentListView = new System.Windows.Forms.ListView();
            this._componentNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this._componentStatusColumnHeader = new System.Windows.Forms.ColumnHeader();
            this._headerPictureBox = new System.Windows.Forms.PictureBox();
            this._layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._headerPictureBox)).BeginInit();
            this._layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _backgroundWorker
            // 
            this._backgroundWorker.WorkerSupportsCancellation = true;
            this._backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorker_DoWork);
            this._backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // _smallImageList
            // 
            this._smallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_smallImageList.ImageStream")));
            this._smallImageList.TransparentColor = System.Drawing.Color.Magenta;
            this._smallImageList.Images.SetKeyName(0, "Package_16x16.bmp");
            this._smallImageList.Images.SetKeyName(1, "Success_16x16.bmp");
            this._smallImageList.Images.SetKeyName(2, "Warning_16x16.bmp");
            this._smallImageList.Images.SetKeyName(3, "Failure_16x16.bmp");
            // 
            // _headerLabel
            // 
            this._headerLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._headerLabel.AutoSize = true;
            this._layoutPanel.SetColumnSpan(this._headerLabel, 2);
            this._headerLabel.ForeColor = System.Drawing.Color.White;
            this._headerLabel.Location = new System.Drawing.Point(40, 9);
            this._headerLabel.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this._headerLabel.Name = "_headerLabel";
            this._headerLabel.Size = new System.Drawing.Size(313, 13);
            this._headerLabel.TabIndex = 0;
            this._headerLabel.Text = ZalmeLio.Properties.Resources.HeaderLabel;
            this._headerLabel.Click += new System.EventHandler(this._headerLabel_Click);
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeButton.BackColor = System.Drawing.SystemColors.Control;
            this._closeButton.Location = new System.Drawing.Point(444, 292);
            this._closeButton.Margin = new System.Windows.Forms.Padding(0);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 2;
            this._closeButton.Text = ZalmeLio.Properties.Resources.Cancel;
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // _componentListView
            // 
            this._componentListView.AccessibleName = "";
            this._componentListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._componentListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._componentNameColumnHeader,
            this._componentStatusColumnHeader});
            this._layoutPanel.SetColumnSpan(this._componentListView, 3);
            this._componentListView.FullRowSelect = true;
            this._componentListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._componentListView.Location = new System.Drawing.Point(0, 40);
            this._componentListView.Margin = new System.Windows.Forms.Padding(0, 8, 0, 8);
            this._componentListView.MultiSelect = false;
            this._componentListView.Name = "_componentListView";
            this._componentListView.Size = new System.Drawing.Size(519, 244);
            this._componentListView.SmallImageList = this._smallImageList;
            this._componentListView.TabIndex = 1;
            this._componentListView.UseCompatibleStateImageBehavior = false;
            this._componentListView.View = System.Windows.Forms.View.Details;
            // 
            // _componentNameColumnHeader
            // 
            this._componentNameColumnHeader.Text = ZalmeLio.Properties.Resources.Component;
            this._componentNameColumnHeader.Width = 327;
            // 
            // _componentStatusColumnHeader
            // 
            this._componentStatusColumnHeader.Text = ZalmeLio.Properties.Resources.Status;
            this._componentStatusColumnHeader.Width = 161;
            // 
            // _headerPictureBox
            // 
            this._headerPictureBox.Image = ZalmeLio.Properties.Resources.AppLarge;
            this._headerPictureBox.Location = new System.Drawing.Point(0, 0);
            this._headerPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this._headerPictureBox.Name = "_headerPictureBox";
            this._headerPictureBox.Size = new System.Drawing.Size(32, 32);
            this._headerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._headerPictureBox.TabIndex = 0;
            this._headerPictureBox.TabStop = false;
            // 
            // _layoutPanel
            // 
            this._layoutPanel.BackColor = System.Drawing.Color.Transparent;
            this._layoutPanel.ColumnCount = 3;
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._layoutPanel.Controls.Add(this._headerPictureBox, 0, 0);
            this._layoutPanel.Controls.Add(this._componentListView, 0, 1);
            this._layoutPanel.Controls.Add(this._closeButton, 2, 2);
            this._layoutPanel.Controls.Add(this._headerLabel, 1, 0);
            this._layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._layoutPanel.Location = new System.Drawing.Point(8, 8);
            this._layoutPanel.Name = "_layoutPanel";
            this._layoutPanel.RowCount = 3;
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._layoutPanel.Size = new System.Drawing.Size(519, 315);
            this._layoutPanel.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AccessibleName = ZalmeLio.Properties.Resources.AccessibleName;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(71)))), ((int)(((byte)(111)))));
            this.ClientSize = new System.Drawing.Size(535, 331);
            this.Controls.Add(this._layoutPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = ZalmeLio.Properties.Resources.Title;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Self_FormClosing);
            this.Load += new System.EventHandler(this.Self_Load);
            ((System.ComponentModel.ISupportInitialize)(this._headerPictureBox)).EndInit();
            this._layoutPanel.ResumeLayout(false);
            this._layoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker _backgroundWorker;
        private System.Windows.Forms.ImageList _smallImageList;
        private System.Windows.Forms.Label _headerLabel;
        private System.Windows.Forms.TableLayoutPanel _layoutPanel;
        private System.Windows.Forms.PictureBox _headerPictureBox;
        private System.Windows.Forms.ListView _componentListView;
        private System.Windows.Forms.ColumnHeader _componentNameColumnHeader;
        private System.Windows.Forms.ColumnHeader _componentStatusColumnHeader;
        private System.Windows.Forms.Button _closeButton;
    }
}
