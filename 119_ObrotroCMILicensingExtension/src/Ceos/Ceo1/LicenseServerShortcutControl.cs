/*
 * Lays out the shortcut view: a localised explanation label docked at the top above a CmoExplorer
 * that fills the rest. The explorer is exposed so the Ceo can load and extend its items.
 */
namespace Obrotro.CMI.LicensingExtension.Ceos.Ceo1
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Obrotro.CMI.LicensingExtension.Localisation; 

	/// <summary>
	/// This is the control we use for the "Shortcut view task".
	/// 
	/// Basically it is a wrapper on top of the CMO Explorer with an explaining
	/// text control on top.
	/// </summary>
	public class LicenseServerShortcutControl : System.Windows.Forms.UserControl
	{
		private Obrotro.WinFormsControls.Forms.TLabel label1;
		private Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer cmoExplorer1;

		public Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer Explorer
		{
			get
			{
				return cmoExplorer1;
			}
		}

		public LicenseServerShortcutControl(Obrotro.CMI.CmiInterface.ICmiFramework3 framework)
		{
            // Null is rejected before any controls are built. The label text and colour are set
            // after InitializeComponent because the designer code sets UText to an empty string,
            // and the framework is then handed to the explorer.
            if (framework == null) throw new System.ArgumentNullException("framework");
			InitializeComponent();
            label1.UText = LocalisedString.Load("$ExplainShortcuts");
            label1.BackColor = System.Drawing.SystemColors.Window;
            cmoExplorer1.CmiFramework = framework;
		}

		#region Component Designer generated code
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
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.cmoExplorer1 = new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(408, 56);
            this.label1.TabIndex = 0;
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            this.label1.UText = "";
            // 
            // cmoExplorer1
            // 
            this.cmoExplorer1.AllowDrop = true;
            this.cmoExplorer1.AutoArrangeOnDisplay = true;
            this.cmoExplorer1.AutoSort = false;
            this.cmoExplorer1.CanBeDeleted = false;
            this.cmoExplorer1.CanBePrinted = false;
            this.cmoExplorer1.CanBeRefreshed = true;
            this.cmoExplorer1.CanCopy = true;
            this.cmoExplorer1.CmoExplorerViewType = Obrotro.CMI.CmiInterface.ICmoExplorerView.Small;
            this.cmoExplorer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmoExplorer1.DrawCustomFocusRectangle = false;
            this.cmoExplorer1.EmptyLegend = "";
            this.cmoExplorer1.ExplorerGraphicalViewBackgroundImageOrigin = new System.Drawing.Point(0, 0);
            this.cmoExplorer1.ExplorerGraphicalViewBackgroundImagePath = null;
            this.cmoExplorer1.ExplorerGraphicalViewIconSize = Obrotro.CMI.CmiInterface.ExplorerGraphicalViewIconSize.Small;
            this.cmoExplorer1.ExplorerGraphicalViewShowCustomControls = true;
            this.cmoExplorer1.ExplorerGraphicalViewShowLabels = true;
            this.cmoExplorer1.ExplorerViewType = Obrotro.CMI.CmiInterface.ExplorerView.Large;
            this.cmoExplorer1.Location = new System.Drawing.Point(0, 56);
            this.cmoExplorer1.Name = "cmoExplorer1";
            this.cmoExplorer1.Size = new System.Drawing.Size(408, 336);
            this.cmoExplorer1.TabIndex = 1;
            this.cmoExplorer1.ToolTip = null;
            // 
            // LicenseServerShortcutControl
            // 
            this.AccessibleDescription = "";
            this.Controls.Add(this.cmoExplorer1);
            this.Controls.Add(this.label1);
            this.Name = "LicenseServerShortcutControl";
            this.Size = new System.Drawing.Size(408, 392);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
