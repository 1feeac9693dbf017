/*
 * Composite field that edits a URL as an editable prefix text box followed by a fixed path label,
 * with an example line spanning both columns below them. FullURL joins or splits these two parts,
 * and every change to the prefix text raises UpdatePrefix and then DataChanged to whoever hosts
 * the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using UITests.Support;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.Forms.Controls
{
	/// <summary>
	/// User control that is used in the Web Interface Site wizard page
	/// </summary>
	[UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
	[UITestsIgnoreClass(IgnoreCategory.TabOrder)]
	public class URLTextBox : UserControl
	{
		private System.Windows.Forms.TextBox u_Prefix;
		private System.Windows.Forms.Label u_Path;
		private Obrotro.WinFormsControls.Forms.TLabel u_Example;
		private System.Windows.Forms.TableLayoutPanel u_layoutPanel;

		System.ComponentModel.Container components = null;

		public URLTextBox()
		{
			InitializeComponent();
		}

		[Localizable(true)]
		[Description("Occurs when the UI control value is changed by the user")]
		[Category("Action")]
		public event System.EventHandler DataChanged;
		public event PrefixChanged UpdatePrefix;

		public string FullURL
		{
			get
			{
				return ( this.Prefix + u_Path.Text.Trim() );
			}

			set
			{
				if ( u_Path.Text.Length > 0 )
				{
					int loc = value.LastIndexOf( u_Path.Text );
					if ( loc > -1 )
					{
						this.Prefix = value.Substring( 0, loc );
					}
				}
				else
				{
					// With no path text, the whole value becomes the prefix.
					this.Prefix = value;
				}
			}
		}

		[Category( "Appearance" )]
		[Localizable( true )]
		[Description( "Text of a sample format of the URL" )]
		public string URLFormat
		{
			get
			{
				return u_Example.UText;
			}
			set
			{
				u_Example.UText = value;
			}
		}

		[Localizable( true )]
		[Description( "Text of path part of the URL" )]
		[Category( "Appearance" )]
		public string Path
		{
			get
			{
				return u_Path.Text.Trim();
			}
			set
			{
				u_Path.Text = value;
			}
		}

		public string Prefix
		{
			get
			{
				return u_Prefix.Text.Trim();
			}
			set
			{
				u_Prefix.Text = value;
			}
		}

		public string CtxAccessibilityName
		{
			get
			{
				return u_Prefix.AccessibleName;
			}
			set
			{
				u_Prefix.AccessibleName = value;
			}
		}

		public void UpdateExampleEnabledState( bool enabled )
		{
			UIControlsHelper.UpdateEnabledState( this.u_Example, enabled );
		}

		/// <summary>
		/// Runs on any change to the prefix text, including assignments through Prefix or FullURL,
		/// not only on typing.
		/// </summary>
		private void u_Prefix_TextChanged( object sender, System.EventArgs e )
		{
			//inform listeners that the prefix is changed
			if ( UpdatePrefix != null )
				UpdatePrefix();

			// DataChanged is raised after UpdatePrefix and receives the inner text box as sender,
			// not this control.
			PageDataChanged( sender, e );
		}

		private void PageDataChanged( object sender, System.EventArgs e )
		{
			if ( DataChanged != null )
				DataChanged( sender, e );
		}

		public delegate void PrefixChanged();

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( URLTextBox ) );
			this.u_Prefix = new System.Windows.Forms.TextBox();
			this.u_Path = new System.Windows.Forms.Label();
			this.u_Example = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_layoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.u_layoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_Prefix
			// 
			resources.ApplyResources( this.u_Prefix, "u_Prefix" );
			this.u_Prefix.Name = "u_Prefix";
			this.u_Prefix.TextChanged += new System.EventHandler( this.u_Prefix_TextChanged );
			// 
			// u_Path
			// 
			resources.ApplyResources( this.u_Path, "u_Path" );
			this.u_Path.Name = "u_Path";
			// 
			// u_Example
			// 
			this.u_Example.AccessibleName = null;
			resources.ApplyResources( this.u_Example, "u_Example" );
			this.u_Example.BackColor = SystemColors.Control;
			this.u_layoutPanel.SetColumnSpan( this.u_Example, 2 );
			this.u_Example.LinkArea = new LinkArea( 0, 0 );
			this.u_Example.Name = "u_Example";
			this.u_Example.TruncatedToolTipText = null;
			this.u_Example.UnTruncatedToolTipText = null;
			// 
			// u_layoutPanel
			// 
			resources.ApplyResources( this.u_layoutPanel, "u_layoutPanel" );
			this.u_layoutPanel.Controls.Add( this.u_Prefix, 0, 0 );
			this.u_layoutPanel.Controls.Add( this.u_Example, 0, 1 );
			this.u_layoutPanel.Controls.Add( this.u_Path, 1, 0 );
			this.u_layoutPanel.Name = "u_layoutPanel";
			// 
			// URLTextBox
			// 
			this.Controls.Add( this.u_layoutPanel );
			this.Name = "URLTextBox";
			resources.ApplyResources( this, "$this" );
			this.u_layoutPanel.ResumeLayout( false );
			this.u_layoutPanel.PerformLayout();
			this.ResumeLayout( false );

		}
		#endregion
	}
}
