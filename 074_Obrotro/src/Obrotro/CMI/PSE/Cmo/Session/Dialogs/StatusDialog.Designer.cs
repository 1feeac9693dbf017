namespace Obrotro.CMI.PSE.Cmo.Session.Dialogs
{
    partial class StatusDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusDialog));
            this.u_userLblLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_sessionLblLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_lanAdapterLblLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_userLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_sessionLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_lanAdapterLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ioStatusGB = new System.Windows.Forms.GroupBox();
            this.u_compressionRatioOutLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_compressionRatioInLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_compressionRatioLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_timeoutErrorsOutLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_timeoutErrorsInLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_timeoutErrorsLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_pctFrameErrorsOutLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_pctFrameErrorsInLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_pctFrameErrorsLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_frameErrorsOutLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_frameErrorsInLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_frameErrorsLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_bytesPerFrameOutLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_bytesPerFrameInLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_bytesPerFrameLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_framesOutLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_framesInLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_framesLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_outgoingLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_incomingLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_bytesOutLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_bytesInLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_bytesLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_refreshNowButton = new System.Windows.Forms.Button();
            this.u_resetCountersButton = new System.Windows.Forms.Button();
            this.u_closeButton = new System.Windows.Forms.Button();
            this.u_serverLblLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_serverLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ioStatusGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_userLblLbl
            // 
            this.u_userLblLbl.AccessibleName = null;
            this.u_userLblLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_userLblLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_userLblLbl, "u_userLblLbl");
            this.u_userLblLbl.Name = "u_userLblLbl";
            this.u_userLblLbl.TruncatedToolTipText = null;
            this.u_userLblLbl.UnTruncatedToolTipText = null;
            // 
            // u_sessionLblLbl
            // 
            this.u_sessionLblLbl.AccessibleName = null;
            resources.ApplyResources(this.u_sessionLblLbl, "u_sessionLblLbl");
            this.u_sessionLblLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_sessionLblLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_sessionLblLbl.Name = "u_sessionLblLbl";
            this.u_sessionLblLbl.TruncatedToolTipText = null;
            this.u_sessionLblLbl.UnTruncatedToolTipText = null;
            // 
            // u_lanAdapterLblLbl
            // 
            this.u_lanAdapterLblLbl.AccessibleName = null;
            resources.ApplyResources(this.u_lanAdapterLblLbl, "u_lanAdapterLblLbl");
            this.u_lanAdapterLblLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_lanAdapterLblLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_lanAdapterLblLbl.Name = "u_lanAdapterLblLbl";
            this.u_lanAdapterLblLbl.TruncatedToolTipText = null;
            this.u_lanAdapterLblLbl.UnTruncatedToolTipText = null;
            // 
            // u_userLbl
            // 
            this.u_userLbl.AccessibleName = null;
            resources.ApplyResources(this.u_userLbl, "u_userLbl");
            this.u_userLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_userLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_userLbl.Name = "u_userLbl";
            this.u_userLbl.TruncatedToolTipText = null;
            this.u_userLbl.UnTruncatedToolTipText = null;
            // 
            // u_sessionLbl
            // 
            this.u_sessionLbl.AccessibleName = null;
            resources.ApplyResources(this.u_sessionLbl, "u_sessionLbl");
            this.u_sessionLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_sessionLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_sessionLbl.Name = "u_sessionLbl";
            this.u_sessionLbl.TruncatedToolTipText = null;
            this.u_sessionLbl.UnTruncatedToolTipText = null;
            // 
            // u_lanAdapterLbl
            // 
            this.u_lanAdapterLbl.AccessibleName = null;
            resources.ApplyResources(this.u_lanAdapterLbl, "u_lanAdapterLbl");
            this.u_lanAdapterLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_lanAdapterLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_lanAdapterLbl.MultiLine = true;
            this.u_lanAdapterLbl.Name = "u_lanAdapterLbl";
            this.u_lanAdapterLbl.TruncatedToolTipText = null;
            this.u_lanAdapterLbl.UnTruncatedToolTipText = null;
            // 
            // u_ioStatusGB
            // 
            resources.ApplyResources(this.u_ioStatusGB, "u_ioStatusGB");
            this.u_ioStatusGB.Controls.Add(this.u_compressionRatioOutLbl);
            this.u_ioStatusGB.Controls.Add(this.u_compressionRatioInLbl);
            this.u_ioStatusGB.Controls.Add(this.u_compressionRatioLbl);
            this.u_ioStatusGB.Controls.Add(this.u_timeoutErrorsOutLbl);
            this.u_ioStatusGB.Controls.Add(this.u_timeoutErrorsInLbl);
            this.u_ioStatusGB.Controls.Add(this.u_timeoutErrorsLbl);
            this.u_ioStatusGB.Controls.Add(this.u_pctFrameErrorsOutLbl);
            this.u_ioStatusGB.Controls.Add(this.u_pctFrameErrorsInLbl);
            this.u_ioStatusGB.Controls.Add(this.u_pctFrameErrorsLbl);
            this.u_ioStatusGB.Controls.Add(this.u_frameErrorsOutLbl);
            this.u_ioStatusGB.Controls.Add(this.u_frameErrorsInLbl);
            this.u_ioStatusGB.Controls.Add(this.u_frameErrorsLbl);
            this.u_ioStatusGB.Controls.Add(this.u_bytesPerFrameOutLbl);
            this.u_ioStatusGB.Controls.Add(this.u_bytesPerFrameInLbl);
            this.u_ioStatusGB.Controls.Add(this.u_bytesPerFrameLbl);
            this.u_ioStatusGB.Controls.Add(this.u_framesOutLbl);
            this.u_ioStatusGB.Controls.Add(this.u_framesInLbl);
            this.u_ioStatusGB.Controls.Add(this.u_framesLbl);
            this.u_ioStatusGB.Controls.Add(this.u_outgoingLbl);
            this.u_ioStatusGB.Controls.Add(this.u_incomingLbl);
            this.u_ioStatusGB.Controls.Add(this.u_bytesOutLbl);
            this.u_ioStatusGB.Controls.Add(this.u_bytesInLbl);
            this.u_ioStatusGB.Controls.Add(this.u_bytesLbl);
            this.u_ioStatusGB.Name = "u_ioStatusGB";
            this.u_ioStatusGB.TabStop = false;
            // 
            // u_compressionRatioOutLbl
            // 
            this.u_compressionRatioOutLbl.AccessibleName = null;
            resources.ApplyResources(this.u_compressionRatioOutLbl, "u_compressionRatioOutLbl");
            this.u_compressionRatioOutLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_compressionRatioOutLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_compressionRatioOutLbl.Name = "u_compressionRatioOutLbl";
            this.u_compressionRatioOutLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_compressionRatioOutLbl.TruncatedToolTipText = null;
            this.u_compressionRatioOutLbl.UnTruncatedToolTipText = null;
            // 
            // u_compressionRatioInLbl
            // 
            this.u_compressionRatioInLbl.AccessibleName = null;
            resources.ApplyResources(this.u_compressionRatioInLbl, "u_compressionRatioInLbl");
            this.u_compressionRatioInLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_compressionRatioInLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_compressionRatioInLbl.Name = "u_compressionRatioInLbl";
            this.u_compressionRatioInLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_compressionRatioInLbl.TruncatedToolTipText = null;
            this.u_compressionRatioInLbl.UnTruncatedToolTipText = null;
            // 
            // u_compressionRatioLbl
            // 
            this.u_compressionRatioLbl.AccessibleName = null;
            resources.ApplyResources(this.u_compressionRatioLbl, "u_compressionRatioLbl");
            this.u_compressionRatioLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_compressionRatioLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_compressionRatioLbl.Name = "u_compressionRatioLbl";
            this.u_compressionRatioLbl.TruncatedToolTipText = null;
            this.u_compressionRatioLbl.UnTruncatedToolTipText = null;
            // 
            // u_timeoutErrorsOutLbl
            // 
            this.u_timeoutErrorsOutLbl.AccessibleName = null;
            resources.ApplyResources(this.u_timeoutErrorsOutLbl, "u_timeoutErrorsOutLbl");
            this.u_timeoutErrorsOutLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_timeoutErrorsOutLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_timeoutErrorsOutLbl.Name = "u_timeoutErrorsOutLbl";
            this.u_timeoutErrorsOutLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_timeoutErrorsOutLbl.TruncatedToolTipText = null;
            this.u_timeoutErrorsOutLbl.UnTruncatedToolTipText = null;
            // 
            // u_timeoutErrorsInLbl
            // 
            this.u_timeoutErrorsInLbl.AccessibleName = null;
            resources.ApplyResources(this.u_timeoutErrorsInLbl, "u_timeoutErrorsInLbl");
            this.u_timeoutErrorsInLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_timeoutErrorsInLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_timeoutErrorsInLbl.Name = "u_timeoutErrorsInLbl";
            this.u_timeoutErrorsInLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_timeoutErrorsInLbl.TruncatedToolTipText = null;
            this.u_timeoutErrorsInLbl.UnTruncatedToolTipText = null;
            // 
            // u_timeoutErrorsLbl
            // 
            this.u_timeoutErrorsLbl.AccessibleName = null;
            resources.ApplyResources(this.u_timeoutErrorsLbl, "u_timeoutErrorsLbl");
            this.u_timeoutErrorsLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_timeoutErrorsLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_timeoutErrorsLbl.Name = "u_timeoutErrorsLbl";
            this.u_timeoutErrorsLbl.TruncatedToolTipText = null;
            this.u_timeoutErrorsLbl.UnTruncatedToolTipText = null;
            // 
            // u_pctFrameErrorsOutLbl
            // 
            this.u_pctFrameErrorsOutLbl.AccessibleName = null;
            resources.ApplyResources(this.u_pctFrameErrorsOutLbl, "u_pctFrameErrorsOutLbl");
            this.u_pctFrameErrorsOutLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_pctFrameErrorsOutLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_pctFrameErrorsOutLbl.Name = "u_pctFrameErrorsOutLbl";
            this.u_pctFrameErrorsOutLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_pctFrameErrorsOutLbl.TruncatedToolTipText = null;
            this.u_pctFrameErrorsOutLbl.UnTruncatedToolTipText = null;
            // 
            // u_pctFrameErrorsInLbl
            // 
            this.u_pctFrameErrorsInLbl.AccessibleName = null;
            resources.ApplyResources(this.u_pctFrameErrorsInLbl, "u_pctFrameErrorsInLbl");
            this.u_pctFrameErrorsInLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_pctFrameErrorsInLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_pctFrameErrorsInLbl.Name = "u_pctFrameErrorsInLbl";
            this.u_pctFrameErrorsInLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_pctFrameErrorsInLbl.TruncatedToolTipText = null;
            this.u_pctFrameErrorsInLbl.UnTruncatedToolTipText = null;
            // 
            // u_pctFrameErrorsLbl
            // 
            this.u_pctFrameErrorsLbl.AccessibleName = null;
            resources.ApplyResources(this.u_pctFrameErrorsLbl, "u_pctFrameErrorsLbl");
            this.u_pctFrameErrorsLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_pctFrameErrorsLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_pctFrameErrorsLbl.Name = "u_pctFrameErrorsLbl";
            this.u_pctFrameErrorsLbl.TruncatedToolTipText = null;
            this.u_pctFrameErrorsLbl.UnTruncatedToolTipText = null;
            // 
            // u_frameErrorsOutLbl
            // 
            this.u_frameErrorsOutLbl.AccessibleName = null;
            resources.ApplyResources(this.u_frameErrorsOutLbl, "u_frameErrorsOutLbl");
            this.u_frameErrorsOutLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_frameErrorsOutLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_frameErrorsOutLbl.Name = "u_frameErrorsOutLbl";
            this.u_frameErrorsOutLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_frameErrorsOutLbl.TruncatedToolTipText = null;
            this.u_frameErrorsOutLbl.UnTruncatedToolTipText = null;
            // 
            // u_frameErrorsInLbl
            // 
            this.u_frameErrorsInLbl.AccessibleName = null;
            resources.ApplyResources(this.u_frameErrorsInLbl, "u_frameErrorsInLbl");
            this.u_frameErrorsInLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_frameErrorsInLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_frameErrorsInLbl.Name = "u_frameErrorsInLbl";
            this.u_frameErrorsInLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_frameErrorsInLbl.TruncatedToolTipText = null;
            this.u_frameErrorsInLbl.UnTruncatedToolTipText = null;
            // 
            // u_frameErrorsLbl
            // 
            this.u_frameErrorsLbl.AccessibleName = null;
            resources.ApplyResources(this.u_frameErrorsLbl, "u_frameErrorsLbl");
            this.u_frameErrorsLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_frameErrorsLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_frameErrorsLbl.Name = "u_frameErrorsLbl";
            this.u_frameErrorsLbl.TruncatedToolTipText = null;
            this.u_frameErrorsLbl.UnTruncatedToolTipText = null;
            // 
            // u_bytesPerFrameOutLbl
            // 
            this.u_bytesPerFrameOutLbl.AccessibleName = null;
            resources.ApplyResources(this.u_bytesPerFrameOutLbl, "u_bytesPerFrameOutLbl");
            this.u_bytesPerFrameOutLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_bytesPerFrameOutLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_bytesPerFrameOutLbl.Name = "u_bytesPerFrameOutLbl";
            this.u_bytesPerFrameOutLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_bytesPerFrameOutLbl.TruncatedToolTipText = null;
            this.u_bytesPerFrameOutLbl.UnTruncatedToolTipText = null;
            // 
            // u_bytesPerFrameInLbl
            // 
            this.u_bytesPerFrameInLbl.AccessibleName = null;
            resources.ApplyResources(this.u_bytesPerFrameInLbl, "u_bytesPerFrameInLbl");
            this.u_bytesPerFrameInLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_bytesPerFrameInLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_bytesPerFrameInLbl.Name = "u_bytesPerFrameInLbl";
            this.u_bytesPerFrameInLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_bytesPerFrameInLbl.TruncatedToolTipText = null;
            this.u_bytesPerFrameInLbl.UnTruncatedToolTipText = null;
            // 
            // u_bytesPerFrameLbl
            // 
            this.u_bytesPerFrameLbl.AccessibleName = null;
            resources.ApplyResources(this.u_bytesPerFrameLbl, "u_bytesPerFrameLbl");
            this.u_bytesPerFrameLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_bytesPerFrameLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_bytesPerFrameLbl.Name = "u_bytesPerFrameLbl";
            this.u_bytesPerFrameLbl.TruncatedToolTipText = null;
            this.u_bytesPerFrameLbl.UnTruncatedToolTipText = null;
            // 
            // u_framesOutLbl
            // 
            this.u_framesOutLbl.AccessibleName = null;
            resources.ApplyResources(this.u_framesOutLbl, "u_framesOutLbl");
            this.u_framesOutLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_framesOutLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_framesOutLbl.Name = "u_framesOutLbl";
            this.u_framesOutLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_framesOutLbl.TruncatedToolTipText = null;
            this.u_framesOutLbl.UnTruncatedToolTipText = null;
            // 
            // u_framesInLbl
            // 
            this.u_framesInLbl.AccessibleName = null;
            resources.ApplyResources(this.u_framesInLbl, "u_framesInLbl");
            this.u_framesInLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_framesInLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_framesInLbl.Name = "u_framesInLbl";
            this.u_framesInLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_framesInLbl.TruncatedToolTipText = null;
            this.u_framesInLbl.UnTruncatedToolTipText = null;
            // 
            // u_framesLbl
            // 
            this.u_framesLbl.AccessibleName = null;
            resources.ApplyResources(this.u_framesLbl, "u_framesLbl");
            this.u_framesLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_framesLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_framesLbl.Name = "u_framesLbl";
            this.u_framesLbl.TruncatedToolTipText = null;
            this.u_framesLbl.UnTruncatedToolTipText = null;
            // 
            // u_outgoingLbl
            // 
            this.u_outgoingLbl.AccessibleName = null;
            resources.ApplyResources(this.u_outgoingLbl, "u_outgoingLbl");
            this.u_outgoingLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_outgoingLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_outgoingLbl.Name = "u_outgoingLbl";
            this.u_outgoingLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_outgoingLbl.TruncatedToolTipText = null;
            this.u_outgoingLbl.UnTruncatedToolTipText = null;
            // 
            // u_incomingLbl
            // 
            this.u_incomingLbl.AccessibleName = null;
            resources.ApplyResources(this.u_incomingLbl, "u_incomingLbl");
            this.u_incomingLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_incomingLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_incomingLbl.Name = "u_incomingLbl";
            this.u_incomingLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_incomingLbl.TruncatedToolTipText = null;
            this.u_incomingLbl.UnTruncatedToolTipText = null;
            // 
            // u_bytesOutLbl
            // 
            this.u_bytesOutLbl.AccessibleName = null;
            resources.ApplyResources(this.u_bytesOutLbl, "u_bytesOutLbl");
            this.u_bytesOutLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_bytesOutLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_bytesOutLbl.Name = "u_bytesOutLbl";
            this.u_bytesOutLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_bytesOutLbl.TruncatedToolTipText = null;
            this.u_bytesOutLbl.UnTruncatedToolTipText = null;
            // 
            // u_bytesInLbl
            // 
            this.u_bytesInLbl.AccessibleName = null;
            resources.ApplyResources(this.u_bytesInLbl, "u_bytesInLbl");
            this.u_bytesInLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_bytesInLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_bytesInLbl.Name = "u_bytesInLbl";
            this.u_bytesInLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.u_bytesInLbl.TruncatedToolTipText = null;
            this.u_bytesInLbl.UnTruncatedToolTipText = null;
            // 
            // u_bytesLbl
            // 
            this.u_bytesLbl.AccessibleName = null;
            resources.ApplyResources(this.u_bytesLbl, "u_bytesLbl");
            this.u_bytesLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_bytesLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_bytesLbl.Name = "u_bytesLbl";
            this.u_bytesLbl.TruncatedToolTipText = null;
            this.u_bytesLbl.UnTruncatedToolTipText = null;
            // 
            // u_refreshNowButton
            // 
            resources.ApplyResources(this.u_refreshNowButton, "u_refreshNowButton");
            this.u_refreshNowButton.Name = "u_refreshNowButton";
            this.u_refreshNowButton.UseVisualStyleBackColor = true;
            this.u_refreshNowButton.Click += new System.EventHandler(this.u_refreshNowButton_Click);
            // 
            // u_resetCountersButton
            // 
            resources.ApplyResources(this.u_resetCountersButton, "u_resetCountersButton");
            this.u_resetCountersButton.Name = "u_resetCountersButton";
            this.u_resetCountersButton.UseVisualStyleBackColor = true;
            this.u_resetCountersButton.Click += new System.EventHandler(this.u_resetCountersButton_Click);
            // 
            // u_closeButton
            // 
            resources.ApplyResources(this.u_closeButton, "u_closeButton");
            this.u_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_closeButton.Name = "u_closeButton";
            this.u_closeButton.UseVisualStyleBackColor = true;
            this.u_closeButton.Click += new System.EventHandler(this.u_closeButton_Click);
            // 
            // u_serverLblLbl
            // 
            this.u_serverLblLbl.AccessibleName = null;
            this.u_serverLblLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_serverLblLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_serverLblLbl, "u_serverLblLbl");
            this.u_serverLblLbl.Name = "u_serverLblLbl";
            this.u_serverLblLbl.TruncatedToolTipText = null;
            this.u_serverLblLbl.UnTruncatedToolTipText = null;
            // 
            // u_serverLbl
            // 
            this.u_serverLbl.AccessibleName = null;
            resources.ApplyResources(this.u_serverLbl, "u_serverLbl");
            this.u_serverLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_serverLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_serverLbl.Name = "u_serverLbl";
            this.u_serverLbl.TruncatedToolTipText = null;
            this.u_serverLbl.UnTruncatedToolTipText = null;
            // 
            // StatusDialog
            // 
            this.AcceptButton = this.u_closeButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_closeButton;
            this.Controls.Add(this.u_serverLbl);
            this.Controls.Add(this.u_serverLblLbl);
            this.Controls.Add(this.u_closeButton);
            this.Controls.Add(this.u_resetCountersButton);
            this.Controls.Add(this.u_refreshNowButton);
            this.Controls.Add(this.u_ioStatusGB);
            this.Controls.Add(this.u_lanAdapterLbl);
            this.Controls.Add(this.u_sessionLbl);
            this.Controls.Add(this.u_userLbl);
            this.Controls.Add(this.u_lanAdapterLblLbl);
            this.Controls.Add(this.u_sessionLblLbl);
            this.Controls.Add(this.u_userLblLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatusDialog";
            this.ShowIcon = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StatusDialog_FormClosed);
            this.u_ioStatusGB.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Obrotro.WinFormsControls.Forms.TLabel u_userLblLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_sessionLblLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_lanAdapterLblLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_userLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_sessionLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_lanAdapterLbl;
        private System.Windows.Forms.GroupBox u_ioStatusGB;
        private Obrotro.WinFormsControls.Forms.TLabel u_incomingLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_bytesOutLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_bytesInLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_bytesLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_compressionRatioOutLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_compressionRatioInLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_compressionRatioLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_timeoutErrorsOutLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_timeoutErrorsInLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_timeoutErrorsLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_pctFrameErrorsOutLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_pctFrameErrorsInLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_pctFrameErrorsLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_frameErrorsOutLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_frameErrorsInLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_frameErrorsLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_bytesPerFrameOutLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_bytesPerFrameInLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_bytesPerFrameLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_framesOutLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_framesInLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_framesLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_outgoingLbl;
        private System.Windows.Forms.Button u_refreshNowButton;
        private System.Windows.Forms.Button u_resetCountersButton;
        private System.Windows.Forms.Button u_closeButton;
        private Obrotro.WinFormsControls.Forms.TLabel u_serverLblLbl;
        private Obrotro.WinFormsControls.Forms.TLabel u_serverLbl;
    }
}
