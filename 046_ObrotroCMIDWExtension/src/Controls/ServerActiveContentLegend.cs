/*
 * Legend that labels the one or two bars of a server's active content with their colours, display
 * names and tooltip texts, all taken from ActiveContentSettings. The public constructor chains to
 * the private one, so designer initialisation runs before the framework's ToolTip is attached and
 * the settings are applied. UpdateControl reapplies converted settings in place.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.WMI;
using Obrotro.WinFormsControls.ActiveContent;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.Controls
{
	public class ServerActiveContentLegend : ActiveContentLegend, IActiveContentLegend
	{
        /// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Constructor
        private ServerActiveContentLegend()
		{
			InitializeComponent();
		}

		public ServerActiveContentLegend(ICmiFramework framework, ActiveContentSettings acs) :
			this()
		{
			ToolTip = framework.ToolTip;

			SetActiveContentSettings( acs );
			
		}
		#endregion


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on explicit disposal, before the base
			// releases its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ServerActiveContentLegend));
            // 
            // ServerActiveContentLegend
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ServerActiveContentLegend";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
        }
		#endregion

		/// <summary>
		/// A Bars value of 2 uses the two-argument base setters; any other count is treated as one
		/// bar and uses only the left settings.
		/// </summary>
		private void SetActiveContentSettings(ActiveContentSettings acs)
		{
			base.NumberOfBars = acs.Bars;
			
			if ( acs.Bars == 2 )
			{
				base.SetColor ( acs.LhsBarSettings.BarColor, acs.RhsBarSettings.BarColor );
				base.SetText  (acs.LhsBarSettings.DisplayName, acs.RhsBarSettings.DisplayName );
				base.SetToolTipText ( acs.LhsBarSettings.LegendToolTipText, 
									  acs.RhsBarSettings.LegendToolTipText   );
			}
			else
			{
				base.SetColor ( acs.LhsBarSettings.BarColor );
				base.SetText  (acs.LhsBarSettings.DisplayName ); 
				base.SetToolTipText ( acs.LhsBarSettings.LegendToolTipText);
			}
		}

		#region IActiveContentLegend Members

		/// <summary>
		/// Always reports a change, even when the converted settings match what is already shown.
		/// </summary>
		public bool UpdateControl(object settings)
		{
			// Change View to reflect the settings
			SetActiveContentSettings( ActiveContentSettings.Convert( settings ) );
			return true;
		}

		/// <summary>
		/// Nothing is registered here, so unbinding only returns true.
		/// </summary>
		public bool UnbindControl(ICmiExtension iCmiExtension)
		{
			return true;
		}

		#endregion
	}
}
