/*
 * Shows session color-depth and audio-quality choices as two groups of independent checkboxes and
 * writes them back to the session configuration. The full constructor loads the stored flags into
 * the boxes and shows the streaming notice only when application streaming is enabled.
 * UpdateConfiguration copies each box to its matching flag and marks a group as using the server
 * default when none of its boxes is checked. Every checkbox's CheckedChanged event is routed to
 * PageDataChanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.PNASessionDisplayOptions {
	/// <summary>
	/// Summary description for ColorAndSoundPage.
	/// </summary>
	public class ColorAndSoundPage : BasicPropertyPage
	{
		/// <summary>
		/// Identifier handed to the BasicPropertyPage constructor.
		/// </summary>
		const string PAGE_ID = "WIEXT:PNASESSIONDISPLAY:COLORANDSOUNDPAGE";

		private ISession m_SessionConfig;
		private IPNAConfiguration m_Config;
		private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_iconMessage;
		private System.Windows.Forms.GroupBox u_AudioGroup;
		private System.Windows.Forms.CheckBox u_AudioNone;
		private System.Windows.Forms.CheckBox u_AudioLow;
		private System.Windows.Forms.CheckBox u_AudioMedium;
		private System.Windows.Forms.CheckBox u_AudioHigh;
		private System.Windows.Forms.GroupBox u_ColorDepthGroup;
		private System.Windows.Forms.CheckBox u_16Color;
		private System.Windows.Forms.CheckBox u_256Color;
		private System.Windows.Forms.CheckBox u_HighColor;
		private System.Windows.Forms.CheckBox u_TrueColor;

		/// <summary>
		/// Leaves both configuration fields null and does not call PopulateFromData.
		/// </summary>
		public ColorAndSoundPage()
		{
			// This call is needed for the Windows Form designer.
			InitializeComponent();
			u_iconMessage.Message = Obrotro.CMI.WIExt.Resources.Localizer.Load("WIForms_", "$PNA_SettingsApplyToIcaOnly");
		}

		public ColorAndSoundPage(IPNAClientConfiguration clientConfig, IPNAConfiguration config) :
			base(PAGE_ID)
		{
			// This call is needed for the Windows Form designer.
			InitializeComponent();
			m_SessionConfig = clientConfig.SessionConfig;
			m_Config = config;
			u_iconMessage.Message = Obrotro.CMI.WIExt.Resources.Localizer.Load("WIForms_", "$PNA_SettingsApplyToIcaOnly");
			// Stored values replace the designer defaults, where Medium audio and High color start
			// checked. CheckedChanged fires only when a value actually changes, so loading a value
			// that differs from its default also calls PageDataChanged.
			PopulateFromData();
		}


		// Inherited from BasicPropertyPage
		protected override bool ValidateInput()
		{
			// Accepts every combination, including a group with nothing checked.
			return true;
		}


        // Inherited from BasicPropertyPage
        protected override void UpdateConfiguration()
		{
			m_SessionConfig.ColorConfig.Colors16 = u_16Color.Checked;
			m_SessionConfig.ColorConfig.Colors256 = u_256Color.Checked;
			m_SessionConfig.ColorConfig.HighColor = u_HighColor.Checked;
			m_SessionConfig.ColorConfig.TrueColor = u_TrueColor.Checked;

			// The checkboxes are not exclusive, so several depths can be set at once. Example:
			// with none checked, CountChecked returns 0 and UseServerDefault becomes true; with
			// High and True checked, it returns 2 and UseServerDefault becomes false.
			ArrayList colors = new ArrayList();
			colors.Add(u_16Color);
			colors.Add(u_256Color);
			colors.Add(u_HighColor);
			colors.Add(u_TrueColor);
			int checkedCount = CountChecked(colors);
			m_SessionConfig.ColorConfig.UseServerDefault = (checkedCount == 0) ? true : false;

			m_SessionConfig.AudioConfig.Off = u_AudioNone.Checked;
			m_SessionConfig.AudioConfig.Low = u_AudioLow.Checked;
			m_SessionConfig.AudioConfig.Medium = u_AudioMedium.Checked;
			m_SessionConfig.AudioConfig.High = u_AudioHigh.Checked;

			// Audio follows the same rule: all four boxes unchecked means the server default is
			// used.
			ArrayList sounds = new ArrayList();
			sounds.Add(u_AudioNone);
			sounds.Add(u_AudioLow);
			sounds.Add(u_AudioMedium);
			sounds.Add(u_AudioHigh);
			checkedCount = CountChecked(sounds);
			m_SessionConfig.AudioConfig.UseServerDefault = (checkedCount == 0) ? true : false;
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorAndSoundPage));
			this.u_iconMessage = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
			this.u_AudioGroup = new System.Windows.Forms.GroupBox();
			this.u_AudioNone = new System.Windows.Forms.CheckBox();
			this.u_AudioLow = new System.Windows.Forms.CheckBox();
			this.u_AudioMedium = new System.Windows.Forms.CheckBox();
			this.u_AudioHigh = new System.Windows.Forms.CheckBox();
			this.u_ColorDepthGroup = new System.Windows.Forms.GroupBox();
			this.u_16Color = new System.Windows.Forms.CheckBox();
			this.u_256Color = new System.Windows.Forms.CheckBox();
			this.u_HighColor = new System.Windows.Forms.CheckBox();
			this.u_TrueColor = new System.Windows.Forms.CheckBox();
			this.u_AudioGroup.SuspendLayout();
			this.u_ColorDepthGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_iconMessage
			// 
			resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
			this.u_iconMessage.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
			this.u_iconMessage.Name = "u_iconMessage";
			// 
			// u_AudioGroup
			// 
			resources.ApplyResources(this.u_AudioGroup, "u_AudioGroup");
			this.u_AudioGroup.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.u_AudioNone,
																					   this.u_AudioLow,
																					   this.u_AudioMedium,
																					   this.u_AudioHigh});
			this.u_AudioGroup.Name = "u_AudioGroup";
			this.u_AudioGroup.TabStop = false;
			// 
			// u_AudioNone
			// 
			resources.ApplyResources(this.u_AudioNone, "u_AudioNone");
			this.u_AudioNone.Name = "u_AudioNone";
			this.u_AudioNone.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_AudioLow
			// 
			resources.ApplyResources(this.u_AudioLow, "u_AudioLow");
			this.u_AudioLow.Name = "u_AudioLow";
			this.u_AudioLow.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_AudioMedium
			// 
			this.u_AudioMedium.Checked = true;
			this.u_AudioMedium.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.u_AudioMedium, "u_AudioMedium");
			this.u_AudioMedium.Name = "u_AudioMedium";
			this.u_AudioMedium.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_AudioHigh
			// 
			resources.ApplyResources(this.u_AudioHigh, "u_AudioHigh");
			this.u_AudioHigh.Name = "u_AudioHigh";
			this.u_AudioHigh.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_ColorDepthGroup
			// 
			resources.ApplyResources(this.u_ColorDepthGroup, "u_ColorDepthGroup");
			this.u_ColorDepthGroup.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.u_16Color,
																							this.u_256Color,
																							this.u_HighColor,
																							this.u_TrueColor});
			this.u_ColorDepthGroup.Name = "u_ColorDepthGroup";
			this.u_ColorDepthGroup.TabStop = false;
			// 
			// u_16Color
			// 
			resources.ApplyResources(this.u_16Color, "u_16Color");
			this.u_16Color.Name = "u_16Color";
			this.u_16Color.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_256Color
			// 
			resources.ApplyResources(this.u_256Color, "u_256Color");
			this.u_256Color.Name = "u_256Color";
			this.u_256Color.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_HighColor
			// 
			this.u_HighColor.Checked = true;
			this.u_HighColor.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.u_HighColor, "u_HighColor");
			this.u_HighColor.Name = "u_HighColor";
			this.u_HighColor.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_TrueColor
			// 
			resources.ApplyResources(this.u_TrueColor, "u_TrueColor");
			this.u_TrueColor.Name = "u_TrueColor";
			this.u_TrueColor.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// ColorAndSoundPage
			// 
			this.Controls.Add(this.u_AudioGroup);
			this.Controls.Add(this.u_ColorDepthGroup);
			this.Controls.Add(this.u_iconMessage);
			this.Name = "ColorAndSoundPage";
			resources.ApplyResources(this, "$this");
			this.PagePriority = 30;
			this.u_AudioGroup.ResumeLayout(false);
			this.u_ColorDepthGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		/// <summary>
		/// Initializes the control values from the config store file
		/// </summary>
		private void PopulateFromData()
		{
			IColor colors = m_SessionConfig.ColorConfig;
			u_16Color.Checked = colors.Colors16;
			u_256Color.Checked = colors.Colors256;
			u_HighColor.Checked = colors.HighColor;
			u_TrueColor.Checked = colors.TrueColor;

			IAudio sounds = m_SessionConfig.AudioConfig;
			u_AudioNone.Checked = sounds.Off;
			u_AudioLow.Checked = sounds.Low;
			u_AudioMedium.Checked = sounds.Medium;
			u_AudioHigh.Checked = sounds.High;

			// The notice's message is set in both constructors; only its visibility depends on the
			// configuration.
			u_iconMessage.Visible = m_Config.ApplicationDeployment.StreamingEnabled;
		}


		/// <summary>
		/// This function counts the number of checked checkboxes in the
		/// passed in list
		/// </summary>
		private int CountChecked(ArrayList checkboxes)
		{
			int checkedCount = 0;
			// Each element is cast to CheckBox, so an element of any other type throws
			// InvalidCastException.
			foreach (CheckBox checkbox in checkboxes)
			{
				checkedCount = (checkbox.Checked) ? checkedCount + 1 : checkedCount;
			}
			return checkedCount;
		}


		/// <summary>
		/// Called when the page is changed
		/// </summary>
		protected override void PageDataChanged(object sender, System.EventArgs e)
		{
			// Base function sets the DataChangedFlag to true
			base.PageDataChanged(sender, e);
		}
	}
}
