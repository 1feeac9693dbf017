/*
 * A WinForms user control that lists an alert prototype's name, severity, affected object type and
 * farm name and, in full mode, its enabled state and a rollover configuration summary. Building it
 * with both values or setting either property first calls RefreshDisplay to fill the right-hand
 * TLabels and then LayoutControls to stack each caption/value pair from the top down.
 * LayoutControls runs again on resize and on scaling, using the vertical factor that ScaleCore
 * stores for the gap between rows. In short mode the control sets its own height to end at the
 * last caption shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Design;

using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	/// <summary>
	/// Summary description for ConfigSummaryInfoControl.
	/// </summary>
	public class ConfigSummaryInfoControl : System.Windows.Forms.UserControl
	{
		#region Member variables

		/// <summary>
		/// When false, the enabled row and summary are hidden and their text is cleared, so they
		/// take no height.
		/// </summary>
		private bool m_fullVersion;

		/// <summary>
		/// Last vertical factor passed to ScaleCore; 1.0 gives a 6-pixel row gap, 1.5 gives 9.
		/// </summary>
		private float m_VerticalScaleFactor = 1.0F;

		/// <summary>
		/// While null, RefreshDisplay changes no label text, but layout still runs on the text
		/// already there.
		/// </summary>
		private SmaAlertPrototypeCmo m_smaAlertPrototypeCmo;
		#endregion 

		#region Controls
		private Obrotro.WinFormsControls.Forms.TLabel u_theNameTLabel;
		private Obrotro.WinFormsControls.Forms.TLabel u_theSeverityTLabel;
		private Obrotro.WinFormsControls.Forms.TLabel u_theAlertTypeTLabel;
		private Obrotro.WinFormsControls.Forms.TLabel u_theConfiguredForTLabel;
		private Obrotro.WinFormsControls.Forms.TLabel u_theEnabledTLabel;
		private Obrotro.WinFormsControls.Forms.TLabel u_summaryTLabel;
		private System.Windows.Forms.Label u_nameLabel;
		private System.Windows.Forms.Label u_severityLabel;
		private System.Windows.Forms.Label u_alertTypeLabel;
		private System.Windows.Forms.Label u_configuredForLabel;
		private System.Windows.Forms.Label u_enabledLabel;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructors

		//Designer only
		public ConfigSummaryInfoControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public ConfigSummaryInfoControl(bool fullVersion, SmaAlertPrototypeCmo smaAlertPrototypeCmo) : this()
		{
			m_fullVersion = fullVersion;
			m_smaAlertPrototypeCmo = smaAlertPrototypeCmo;

			// Text must be filled before layout, because LayoutControls measures each label's text
			// to size its height.
			RefreshDisplay();
			LayoutControls();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Properties
		/// <summary>
		/// Indicates whether this user control represents the full configuration of an alert or,
		/// as is displayed in the config. summary help popup, just a subset of the configuration.
		/// </summary>
		public bool FullVersion
		{
			set
			{
				m_fullVersion = value;
				// Refresh comes before layout here too, since switching mode changes which labels
				// hold text.
				RefreshDisplay();
				LayoutControls();
			}
		}

		/// <summary>
		/// The SmaAlertPrototypeCmo whose data will be displayed in this user control.
		/// </summary>
		public SmaAlertPrototypeCmo SmaAlertPrototypeCmo
		{
			set
			{
				m_smaAlertPrototypeCmo = value;
				RefreshDisplay();
				LayoutControls();
			}
		}
		#endregion

		#region Overridden methods

		#region InsideMMC
		/// <summary>
		/// Puts the control into "minimal chrome" mode when it's been 'rolled' into an MMC.
		/// </summary>
		public void InsideMMC()
		{
			this.SetStyle(ControlStyles.Selectable, false);
		}
		#endregion

		#endregion

		#region Private methods

		#region RefreshDisplay

		/// <summary>
		/// Each value label takes its caption's text as AccessibleName, so the value is announced
		/// with its caption.
		/// </summary>
		private void RefreshDisplay()
		{
			if (m_smaAlertPrototypeCmo != null)
			{
				u_theNameTLabel.UText = m_smaAlertPrototypeCmo.Name;
				u_theNameTLabel.AccessibleName = u_nameLabel.Text;

				// The second key is built from the enum name in upper case; a Severity named
				// Critical would give "$AlarmStatus_CRITICAL".
				u_theSeverityTLabel.UText = LocalisedString.Load("KnowledgeCenterExtension_Config_", "$AlarmStatus_" + m_smaAlertPrototypeCmo.Severity.ToString().ToUpper());
				u_theSeverityTLabel.AccessibleName = u_severityLabel.Text;

				u_theAlertTypeTLabel.UText = m_smaAlertPrototypeCmo.AffectedObjectType.LocalisedName;
				u_theAlertTypeTLabel.AccessibleName = u_alertTypeLabel.Text;

				u_theConfiguredForTLabel.UText = m_smaAlertPrototypeCmo.Farm.Name;
				u_theConfiguredForTLabel.AccessibleName = u_configuredForLabel.Text;

				if (m_fullVersion)
				{					
					// the Enable state is entirely derived from the Status, therefore additional information is necessary 
					// all alerts created with AlertPrototypeStatus greater then Disabled should represent themselves as Enabled
					if (m_smaAlertPrototypeCmo.Status <= AlertPrototypeStatus.Disabled)
						u_theEnabledTLabel.UText = PrototypeWrapperCmo.GetStatusString(m_smaAlertPrototypeCmo.Status);
					else
						u_theEnabledTLabel.UText = PrototypeWrapperCmo.GetStatusString(AlertPrototypeStatus.Enabled);
					u_theEnabledTLabel.AccessibleName = u_enabledLabel.Text;

					u_summaryTLabel.UText = m_smaAlertPrototypeCmo.ConfigStringForRollover;
				}
				else
				{
					// Clearing the text makes LabelHeight return 0 for these labels, even if
					// LayoutControls would place them.
					u_summaryTLabel.Visible = false;
					u_theEnabledTLabel.UText = "";
					u_theEnabledTLabel.Visible = false;
					u_summaryTLabel.UText = "";
				}
			}
		}
		#endregion

		#region LabelHeight
		/// <summary>
		/// Calculate the actual height required by a TLabel.
		/// </summary>
		private int LabelHeight(Graphics g, Obrotro.WinFormsControls.Forms.TLabel label)
		{
			// Null or empty text measures as 0, so a blank value row collapses to no height.
			if (label.UText == null || label.UText == "")
			{
				return 0;
			}
			else
			{
				// Passing the label width makes MeasureString wrap the text; the float height is
				// rounded up, e.g. 31.2 becomes 32.
				return (int)Math.Ceiling(g.MeasureString(label.UText, label.Font, label.Width).Height);
			}
		}

		private int LabelHeight(Graphics g, Label label)
		{
			if (label.Text == null || label.Text == "")
			{
				return 0;
			}
			else
			{
				return (int)Math.Ceiling(g.MeasureString(label.Text, label.Font, label.Width).Height);
			}
		}

		#endregion

		#region LayoutProperty
		private int LayoutProperty(Label left, Obrotro.WinFormsControls.Forms.TLabel right, int top, Graphics g)
		{
			left.Top = top;
			right.Top = top;

			// The value takes whatever width the caption leaves, e.g. 300 wide with a 100-wide
			// caption gives 200.
			right.Width = this.Size.Width - left.Width;

			// Width is set first because the wrapped height depends on it.
			right.Height = LabelHeight(g, right);
			left.Height = LabelHeight(g, left);
			
			// ensure that the right hand side doesn't take up too much space
			if (right.Height > (left.Height * 3))
				right.Height = left.Height * 3;

			// Returns the lower of the two bottoms so the next row starts below the taller label.
			return Math.Max(right.Bottom, left.Bottom);
		}

		#endregion

		#region LayoutControls 
		private void LayoutControls()
		{
			// The Graphics is created per layout pass and disposed by the using block.
			using (Graphics g = this.CreateGraphics())
			{
				int lineSpacing = (int)Math.Ceiling(this.m_VerticalScaleFactor * 6);
				int nextTop = 0;

				nextTop = LayoutProperty(u_nameLabel, u_theNameTLabel, nextTop, g) + lineSpacing;
				nextTop = LayoutProperty(u_severityLabel, u_theSeverityTLabel, nextTop, g) + lineSpacing;
				nextTop = LayoutProperty(u_alertTypeLabel, u_theAlertTypeTLabel, nextTop, g) + lineSpacing;
				nextTop = LayoutProperty(u_configuredForLabel, u_theConfiguredForTLabel, nextTop, g) + lineSpacing;

				// Visibility is set on every pass so a mode change made through FullVersion hides
				// or shows both the enabled row and the summary.
				u_enabledLabel.Visible = m_fullVersion;
				u_theEnabledTLabel.Visible = m_fullVersion;
				u_summaryTLabel.Visible = m_fullVersion;

				if (m_fullVersion)
				{
					nextTop = LayoutProperty(u_enabledLabel, u_theEnabledTLabel, nextTop, g) + lineSpacing;

					u_summaryTLabel.Top = nextTop;

					u_summaryTLabel.Height = LabelHeight(g, u_summaryTLabel);
					// The summary is clipped to the space left in the control, and to 0 when its
					// top is already past the bottom.
					if (u_summaryTLabel.Bottom > this.Size.Height)
						u_summaryTLabel.Height = (this.Size.Height - u_summaryTLabel.Top < 0 ? 0 : this.Size.Height - u_summaryTLabel.Top);
				}
				else
				{
					// Height ends at the configured-for caption's bottom; the row gap after it is
					// not added.
					this.Size = new Size(this.Size.Width, u_configuredForLabel.Bottom);
				}
			}
		}

		#endregion
		#endregion

		#region protected
		protected override void OnResize(EventArgs e)
		{
			// Value widths and the summary clip depend on the control size, so a resize needs a
			// full layout pass.
			LayoutControls();
		}
		#endregion

		#region Event handlers

		#region Color properties
		private void ConfigSummaryInfoControl_BackColorChanged(object sender, EventArgs e)
		{
			foreach (Control child in this.Controls)
			{
				// Every direct child takes the control's back colour, overriding the Control
				// colour set on each label.
				child.BackColor = this.BackColor;
			}
		}
		#endregion

		protected override void ScaleCore(float dx, float dy)
		{
			base.ScaleCore(dx, dy);
			// The base scales the children first; dy is then kept so row gaps grow with the font,
			// and layout is redone at the new size.
			m_VerticalScaleFactor = dy;

			LayoutControls();
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConfigSummaryInfoControl));
			this.u_theNameTLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_theSeverityTLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_theAlertTypeTLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_theConfiguredForTLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_theEnabledTLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_summaryTLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_nameLabel = new System.Windows.Forms.Label();
			this.u_severityLabel = new System.Windows.Forms.Label();
			this.u_alertTypeLabel = new System.Windows.Forms.Label();
			this.u_configuredForLabel = new System.Windows.Forms.Label();
			this.u_enabledLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_theNameTLabel
			// 
			this.u_theNameTLabel.AccessibleDescription = ((string)(resources.GetObject("u_theNameTLabel.AccessibleDescription")));
			this.u_theNameTLabel.AccessibleName = ((string)(resources.GetObject("u_theNameTLabel.AccessibleName")));
			this.u_theNameTLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_theNameTLabel.Anchor")));
			this.u_theNameTLabel.AutoScroll = ((bool)(resources.GetObject("u_theNameTLabel.AutoScroll")));
			this.u_theNameTLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_theNameTLabel.AutoScrollMargin")));
			this.u_theNameTLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_theNameTLabel.AutoScrollMinSize")));
			this.u_theNameTLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_theNameTLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_theNameTLabel.BackgroundImage")));
			this.u_theNameTLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_theNameTLabel.Dock")));
			this.u_theNameTLabel.Enabled = ((bool)(resources.GetObject("u_theNameTLabel.Enabled")));
			this.u_theNameTLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_theNameTLabel.Font")));
			this.u_theNameTLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_theNameTLabel.ImeMode")));
			this.u_theNameTLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_theNameTLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_theNameTLabel.Location")));
			this.u_theNameTLabel.MultiLine = true;
			this.u_theNameTLabel.Name = "u_theNameTLabel";
			this.u_theNameTLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_theNameTLabel.RightToLeft")));
			this.u_theNameTLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_theNameTLabel.Size")));
			this.u_theNameTLabel.TabIndex = ((int)(resources.GetObject("u_theNameTLabel.TabIndex")));
			this.u_theNameTLabel.TruncatedToolTipText = ((string)(resources.GetObject("u_theNameTLabel.TruncatedToolTipText")));
			this.u_theNameTLabel.UnTruncatedToolTipText = ((string)(resources.GetObject("u_theNameTLabel.UnTruncatedToolTipText")));
			this.u_theNameTLabel.UText = ((string)(resources.GetObject("u_theNameTLabel.UText")));
			this.u_theNameTLabel.Visible = ((bool)(resources.GetObject("u_theNameTLabel.Visible")));
			// 
			// u_theSeverityTLabel
			// 
			this.u_theSeverityTLabel.AccessibleDescription = ((string)(resources.GetObject("u_theSeverityTLabel.AccessibleDescription")));
			this.u_theSeverityTLabel.AccessibleName = ((string)(resources.GetObject("u_theSeverityTLabel.AccessibleName")));
			this.u_theSeverityTLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_theSeverityTLabel.Anchor")));
			this.u_theSeverityTLabel.AutoScroll = ((bool)(resources.GetObject("u_theSeverityTLabel.AutoScroll")));
			this.u_theSeverityTLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_theSeverityTLabel.AutoScrollMargin")));
			this.u_theSeverityTLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_theSeverityTLabel.AutoScrollMinSize")));
			this.u_theSeverityTLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_theSeverityTLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_theSeverityTLabel.BackgroundImage")));
			this.u_theSeverityTLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_theSeverityTLabel.Dock")));
			this.u_theSeverityTLabel.Enabled = ((bool)(resources.GetObject("u_theSeverityTLabel.Enabled")));
			this.u_theSeverityTLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_theSeverityTLabel.Font")));
			this.u_theSeverityTLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_theSeverityTLabel.ImeMode")));
			this.u_theSeverityTLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_theSeverityTLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_theSeverityTLabel.Location")));
			this.u_theSeverityTLabel.MultiLine = true;
			this.u_theSeverityTLabel.Name = "u_theSeverityTLabel";
			this.u_theSeverityTLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_theSeverityTLabel.RightToLeft")));
			this.u_theSeverityTLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_theSeverityTLabel.Size")));
			this.u_theSeverityTLabel.TabIndex = ((int)(resources.GetObject("u_theSeverityTLabel.TabIndex")));
			this.u_theSeverityTLabel.TruncatedToolTipText = ((string)(resources.GetObject("u_theSeverityTLabel.TruncatedToolTipText")));
			this.u_theSeverityTLabel.UnTruncatedToolTipText = ((string)(resources.GetObject("u_theSeverityTLabel.UnTruncatedToolTipText")));
			this.u_theSeverityTLabel.UText = ((string)(resources.GetObject("u_theSeverityTLabel.UText")));
			this.u_theSeverityTLabel.Visible = ((bool)(resources.GetObject("u_theSeverityTLabel.Visible")));
			// 
			// u_theAlertTypeTLabel
			// 
			this.u_theAlertTypeTLabel.AccessibleDescription = ((string)(resources.GetObject("u_theAlertTypeTLabel.AccessibleDescription")));
			this.u_theAlertTypeTLabel.AccessibleName = ((string)(resources.GetObject("u_theAlertTypeTLabel.AccessibleName")));
			this.u_theAlertTypeTLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_theAlertTypeTLabel.Anchor")));
			this.u_theAlertTypeTLabel.AutoScroll = ((bool)(resources.GetObject("u_theAlertTypeTLabel.AutoScroll")));
			this.u_theAlertTypeTLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_theAlertTypeTLabel.AutoScrollMargin")));
			this.u_theAlertTypeTLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_theAlertTypeTLabel.AutoScrollMinSize")));
			this.u_theAlertTypeTLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_theAlertTypeTLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_theAlertTypeTLabel.BackgroundImage")));
			this.u_theAlertTypeTLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_theAlertTypeTLabel.Dock")));
			this.u_theAlertTypeTLabel.Enabled = ((bool)(resources.GetObject("u_theAlertTypeTLabel.Enabled")));
			this.u_theAlertTypeTLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_theAlertTypeTLabel.Font")));
			this.u_theAlertTypeTLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_theAlertTypeTLabel.ImeMode")));
			this.u_theAlertTypeTLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_theAlertTypeTLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_theAlertTypeTLabel.Location")));
			this.u_theAlertTypeTLabel.MultiLine = true;
			this.u_theAlertTypeTLabel.Name = "u_theAlertTypeTLabel";
			this.u_theAlertTypeTLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_theAlertTypeTLabel.RightToLeft")));
			this.u_theAlertTypeTLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_theAlertTypeTLabel.Size")));
			this.u_theAlertTypeTLabel.TabIndex = ((int)(resources.GetObject("u_theAlertTypeTLabel.TabIndex")));
			this.u_theAlertTypeTLabel.TruncatedToolTipText = ((string)(resources.GetObject("u_theAlertTypeTLabel.TruncatedToolTipText")));
			this.u_theAlertTypeTLabel.UnTruncatedToolTipText = ((string)(resources.GetObject("u_theAlertTypeTLabel.UnTruncatedToolTipText")));
			this.u_theAlertTypeTLabel.UText = ((string)(resources.GetObject("u_theAlertTypeTLabel.UText")));
			this.u_theAlertTypeTLabel.Visible = ((bool)(resources.GetObject("u_theAlertTypeTLabel.Visible")));
			// 
			// u_theConfiguredForTLabel
			// 
			this.u_theConfiguredForTLabel.AccessibleDescription = ((string)(resources.GetObject("u_theConfiguredForTLabel.AccessibleDescription")));
			this.u_theConfiguredForTLabel.AccessibleName = ((string)(resources.GetObject("u_theConfiguredForTLabel.AccessibleName")));
			this.u_theConfiguredForTLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_theConfiguredForTLabel.Anchor")));
			this.u_theConfiguredForTLabel.AutoScroll = ((bool)(resources.GetObject("u_theConfiguredForTLabel.AutoScroll")));
			this.u_theConfiguredForTLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_theConfiguredForTLabel.AutoScrollMargin")));
			this.u_theConfiguredForTLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_theConfiguredForTLabel.AutoScrollMinSize")));
			this.u_theConfiguredForTLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_theConfiguredForTLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_theConfiguredForTLabel.BackgroundImage")));
			this.u_theConfiguredForTLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_theConfiguredForTLabel.Dock")));
			this.u_theConfiguredForTLabel.Enabled = ((bool)(resources.GetObject("u_theConfiguredForTLabel.Enabled")));
			this.u_theConfiguredForTLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_theConfiguredForTLabel.Font")));
			this.u_theConfiguredForTLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_theConfiguredForTLabel.ImeMode")));
			this.u_theConfiguredForTLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_theConfiguredForTLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_theConfiguredForTLabel.Location")));
			this.u_theConfiguredForTLabel.MultiLine = true;
			this.u_theConfiguredForTLabel.Name = "u_theConfiguredForTLabel";
			this.u_theConfiguredForTLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_theConfiguredForTLabel.RightToLeft")));
			this.u_theConfiguredForTLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_theConfiguredForTLabel.Size")));
			this.u_theConfiguredForTLabel.TabIndex = ((int)(resources.GetObject("u_theConfiguredForTLabel.TabIndex")));
			this.u_theConfiguredForTLabel.TruncatedToolTipText = ((string)(resources.GetObject("u_theConfiguredForTLabel.TruncatedToolTipText")));
			this.u_theConfiguredForTLabel.UnTruncatedToolTipText = ((string)(resources.GetObject("u_theConfiguredForTLabel.UnTruncatedToolTipText")));
			this.u_theConfiguredForTLabel.UText = ((string)(resources.GetObject("u_theConfiguredForTLabel.UText")));
			this.u_theConfiguredForTLabel.Visible = ((bool)(resources.GetObject("u_theConfiguredForTLabel.Visible")));
			// 
			// u_theEnabledTLabel
			// 
			this.u_theEnabledTLabel.AccessibleDescription = ((string)(resources.GetObject("u_theEnabledTLabel.AccessibleDescription")));
			this.u_theEnabledTLabel.AccessibleName = ((string)(resources.GetObject("u_theEnabledTLabel.AccessibleName")));
			this.u_theEnabledTLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_theEnabledTLabel.Anchor")));
			this.u_theEnabledTLabel.AutoScroll = ((bool)(resources.GetObject("u_theEnabledTLabel.AutoScroll")));
			this.u_theEnabledTLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_theEnabledTLabel.AutoScrollMargin")));
			this.u_theEnabledTLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_theEnabledTLabel.AutoScrollMinSize")));
			this.u_theEnabledTLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_theEnabledTLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_theEnabledTLabel.BackgroundImage")));
			this.u_theEnabledTLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_theEnabledTLabel.Dock")));
			this.u_theEnabledTLabel.Enabled = ((bool)(resources.GetObject("u_theEnabledTLabel.Enabled")));
			this.u_theEnabledTLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_theEnabledTLabel.Font")));
			this.u_theEnabledTLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_theEnabledTLabel.ImeMode")));
			this.u_theEnabledTLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_theEnabledTLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_theEnabledTLabel.Location")));
			this.u_theEnabledTLabel.MultiLine = true;
			this.u_theEnabledTLabel.Name = "u_theEnabledTLabel";
			this.u_theEnabledTLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_theEnabledTLabel.RightToLeft")));
			this.u_theEnabledTLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_theEnabledTLabel.Size")));
			this.u_theEnabledTLabel.TabIndex = ((int)(resources.GetObject("u_theEnabledTLabel.TabIndex")));
			this.u_theEnabledTLabel.TruncatedToolTipText = ((string)(resources.GetObject("u_theEnabledTLabel.TruncatedToolTipText")));
			this.u_theEnabledTLabel.UnTruncatedToolTipText = ((string)(resources.GetObject("u_theEnabledTLabel.UnTruncatedToolTipText")));
			this.u_theEnabledTLabel.UText = ((string)(resources.GetObject("u_theEnabledTLabel.UText")));
			this.u_theEnabledTLabel.Visible = ((bool)(resources.GetObject("u_theEnabledTLabel.Visible")));
			// 
			// u_summaryTLabel
			// 
			this.u_summaryTLabel.AccessibleDescription = ((string)(resources.GetObject("u_summaryTLabel.AccessibleDescription")));
			this.u_summaryTLabel.AccessibleName = ((string)(resources.GetObject("u_summaryTLabel.AccessibleName")));
			this.u_summaryTLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_summaryTLabel.Anchor")));
			this.u_summaryTLabel.AutoScroll = ((bool)(resources.GetObject("u_summaryTLabel.AutoScroll")));
			this.u_summaryTLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_summaryTLabel.AutoScrollMargin")));
			this.u_summaryTLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_summaryTLabel.AutoScrollMinSize")));
			this.u_summaryTLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_summaryTLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_summaryTLabel.BackgroundImage")));
			this.u_summaryTLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_summaryTLabel.Dock")));
			this.u_summaryTLabel.Enabled = ((bool)(resources.GetObject("u_summaryTLabel.Enabled")));
			this.u_summaryTLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_summaryTLabel.Font")));
			this.u_summaryTLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_summaryTLabel.ImeMode")));
			this.u_summaryTLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_summaryTLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_summaryTLabel.Location")));
			this.u_summaryTLabel.MultiLine = true;
			this.u_summaryTLabel.Name = "u_summaryTLabel";
			this.u_summaryTLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_summaryTLabel.RightToLeft")));
			this.u_summaryTLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_summaryTLabel.Size")));
			this.u_summaryTLabel.TabIndex = ((int)(resources.GetObject("u_summaryTLabel.TabIndex")));
			this.u_summaryTLabel.TruncatedToolTipText = ((string)(resources.GetObject("u_summaryTLabel.TruncatedToolTipText")));
			this.u_summaryTLabel.UnTruncatedToolTipText = ((string)(resources.GetObject("u_summaryTLabel.UnTruncatedToolTipText")));
			this.u_summaryTLabel.UText = ((string)(resources.GetObject("u_summaryTLabel.UText")));
			this.u_summaryTLabel.Visible = ((bool)(resources.GetObject("u_summaryTLabel.Visible")));
			// 
			// u_nameLabel
			// 
			this.u_nameLabel.AccessibleDescription = ((string)(resources.GetObject("u_nameLabel.AccessibleDescription")));
			this.u_nameLabel.AccessibleName = ((string)(resources.GetObject("u_nameLabel.AccessibleName")));
			this.u_nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_nameLabel.Anchor")));
			this.u_nameLabel.AutoSize = ((bool)(resources.GetObject("u_nameLabel.AutoSize")));
			this.u_nameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_nameLabel.Dock")));
			this.u_nameLabel.Enabled = ((bool)(resources.GetObject("u_nameLabel.Enabled")));
			this.u_nameLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_nameLabel.Font")));
			this.u_nameLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_nameLabel.Image")));
			this.u_nameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_nameLabel.ImageAlign")));
			this.u_nameLabel.ImageIndex = ((int)(resources.GetObject("u_nameLabel.ImageIndex")));
			this.u_nameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_nameLabel.ImeMode")));
			this.u_nameLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_nameLabel.Location")));
			this.u_nameLabel.Name = "u_nameLabel";
			this.u_nameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_nameLabel.RightToLeft")));
			this.u_nameLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_nameLabel.Size")));
			this.u_nameLabel.TabIndex = ((int)(resources.GetObject("u_nameLabel.TabIndex")));
			this.u_nameLabel.Text = resources.GetString("u_nameLabel.Text");
			this.u_nameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_nameLabel.TextAlign")));
			this.u_nameLabel.Visible = ((bool)(resources.GetObject("u_nameLabel.Visible")));
			// 
			// u_severityLabel
			// 
			this.u_severityLabel.AccessibleDescription = ((string)(resources.GetObject("u_severityLabel.AccessibleDescription")));
			this.u_severityLabel.AccessibleName = ((string)(resources.GetObject("u_severityLabel.AccessibleName")));
			this.u_severityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_severityLabel.Anchor")));
			this.u_severityLabel.AutoSize = ((bool)(resources.GetObject("u_severityLabel.AutoSize")));
			this.u_severityLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_severityLabel.Dock")));
			this.u_severityLabel.Enabled = ((bool)(resources.GetObject("u_severityLabel.Enabled")));
			this.u_severityLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_severityLabel.Font")));
			this.u_severityLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_severityLabel.Image")));
			this.u_severityLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_severityLabel.ImageAlign")));
			this.u_severityLabel.ImageIndex = ((int)(resources.GetObject("u_severityLabel.ImageIndex")));
			this.u_severityLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_severityLabel.ImeMode")));
			this.u_severityLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_severityLabel.Location")));
			this.u_severityLabel.Name = "u_severityLabel";
			this.u_severityLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_severityLabel.RightToLeft")));
			this.u_severityLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_severityLabel.Size")));
			this.u_severityLabel.TabIndex = ((int)(resources.GetObject("u_severityLabel.TabIndex")));
			this.u_severityLabel.Text = resources.GetString("u_severityLabel.Text");
			this.u_severityLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_severityLabel.TextAlign")));
			this.u_severityLabel.Visible = ((bool)(resources.GetObject("u_severityLabel.Visible")));
			// 
			// u_alertTypeLabel
			// 
			this.u_alertTypeLabel.AccessibleDescription = ((string)(resources.GetObject("u_alertTypeLabel.AccessibleDescription")));
			this.u_alertTypeLabel.AccessibleName = ((string)(resources.GetObject("u_alertTypeLabel.AccessibleName")));
			this.u_alertTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_alertTypeLabel.Anchor")));
			this.u_alertTypeLabel.AutoSize = ((bool)(resources.GetObject("u_alertTypeLabel.AutoSize")));
			this.u_alertTypeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_alertTypeLabel.Dock")));
			this.u_alertTypeLabel.Enabled = ((bool)(resources.GetObject("u_alertTypeLabel.Enabled")));
			this.u_alertTypeLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_alertTypeLabel.Font")));
			this.u_alertTypeLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_alertTypeLabel.Image")));
			this.u_alertTypeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_alertTypeLabel.ImageAlign")));
			this.u_alertTypeLabel.ImageIndex = ((int)(resources.GetObject("u_alertTypeLabel.ImageIndex")));
			this.u_alertTypeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_alertTypeLabel.ImeMode")));
			this.u_alertTypeLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_alertTypeLabel.Location")));
			this.u_alertTypeLabel.Name = "u_alertTypeLabel";
			this.u_alertTypeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_alertTypeLabel.RightToLeft")));
			this.u_alertTypeLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_alertTypeLabel.Size")));
			this.u_alertTypeLabel.TabIndex = ((int)(resources.GetObject("u_alertTypeLabel.TabIndex")));
			this.u_alertTypeLabel.Text = resources.GetString("u_alertTypeLabel.Text");
			this.u_alertTypeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_alertTypeLabel.TextAlign")));
			this.u_alertTypeLabel.Visible = ((bool)(resources.GetObject("u_alertTypeLabel.Visible")));
			// 
			// u_configuredForLabel
			// 
			this.u_configuredForLabel.AccessibleDescription = ((string)(resources.GetObject("u_configuredForLabel.AccessibleDescription")));
			this.u_configuredForLabel.AccessibleName = ((string)(resources.GetObject("u_configuredForLabel.AccessibleName")));
			this.u_configuredForLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_configuredForLabel.Anchor")));
			this.u_configuredForLabel.AutoSize = ((bool)(resources.GetObject("u_configuredForLabel.AutoSize")));
			this.u_configuredForLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_configuredForLabel.Dock")));
			this.u_configuredForLabel.Enabled = ((bool)(resources.GetObject("u_configuredForLabel.Enabled")));
			this.u_configuredForLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_configuredForLabel.Font")));
			this.u_configuredForLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_configuredForLabel.Image")));
			this.u_configuredForLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_configuredForLabel.ImageAlign")));
			this.u_configuredForLabel.ImageIndex = ((int)(resources.GetObject("u_configuredForLabel.ImageIndex")));
			this.u_configuredForLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_configuredForLabel.ImeMode")));
			this.u_configuredForLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_configuredForLabel.Location")));
			this.u_configuredForLabel.Name = "u_configuredForLabel";
			this.u_configuredForLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_configuredForLabel.RightToLeft")));
			this.u_configuredForLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_configuredForLabel.Size")));
			this.u_configuredForLabel.TabIndex = ((int)(resources.GetObject("u_configuredForLabel.TabIndex")));
			this.u_configuredForLabel.Text = resources.GetString("u_configuredForLabel.Text");
			this.u_configuredForLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_configuredForLabel.TextAlign")));
			this.u_configuredForLabel.Visible = ((bool)(resources.GetObject("u_configuredForLabel.Visible")));
			// 
			// u_enabledLabel
			// 
			this.u_enabledLabel.AccessibleDescription = ((string)(resources.GetObject("u_enabledLabel.AccessibleDescription")));
			this.u_enabledLabel.AccessibleName = ((string)(resources.GetObject("u_enabledLabel.AccessibleName")));
			this.u_enabledLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_enabledLabel.Anchor")));
			this.u_enabledLabel.AutoSize = ((bool)(resources.GetObject("u_enabledLabel.AutoSize")));
			this.u_enabledLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_enabledLabel.Dock")));
			this.u_enabledLabel.Enabled = ((bool)(resources.GetObject("u_enabledLabel.Enabled")));
			this.u_enabledLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_enabledLabel.Font")));
			this.u_enabledLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_enabledLabel.Image")));
			this.u_enabledLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_enabledLabel.ImageAlign")));
			this.u_enabledLabel.ImageIndex = ((int)(resources.GetObject("u_enabledLabel.ImageIndex")));
			this.u_enabledLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_enabledLabel.ImeMode")));
			this.u_enabledLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_enabledLabel.Location")));
			this.u_enabledLabel.Name = "u_enabledLabel";
			this.u_enabledLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_enabledLabel.RightToLeft")));
			this.u_enabledLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_enabledLabel.Size")));
			this.u_enabledLabel.TabIndex = ((int)(resources.GetObject("u_enabledLabel.TabIndex")));
			this.u_enabledLabel.Text = resources.GetString("u_enabledLabel.Text");
			this.u_enabledLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_enabledLabel.TextAlign")));
			this.u_enabledLabel.Visible = ((bool)(resources.GetObject("u_enabledLabel.Visible")));
			// 
			// ConfigSummaryInfoControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_enabledLabel);
			this.Controls.Add(this.u_configuredForLabel);
			this.Controls.Add(this.u_alertTypeLabel);
			this.Controls.Add(this.u_severityLabel);
			this.Controls.Add(this.u_nameLabel);
			this.Controls.Add(this.u_summaryTLabel);
			this.Controls.Add(this.u_theEnabledTLabel);
			this.Controls.Add(this.u_theConfiguredForTLabel);
			this.Controls.Add(this.u_theAlertTypeTLabel);
			this.Controls.Add(this.u_theSeverityTLabel);
			this.Controls.Add(this.u_theNameTLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ConfigSummaryInfoControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.BackColorChanged += new System.EventHandler(this.ConfigSummaryInfoControl_BackColorChanged);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
