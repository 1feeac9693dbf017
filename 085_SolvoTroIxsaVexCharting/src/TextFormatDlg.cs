/*
 * Presents a small form that edits one TextPainter in place: rendering hint, trimming,
 * transparency, rotation, shadow, font and colour. The constructor stores the painter first, then
 * builds the controls and loads them from it in InitControls, so every control starts out showing
 * the painter's current settings. After that, each control's change handler writes its value
 * straight back into the painter. disableUpdates keeps the two up-down handlers quiet while
 * InitControls fills them. Closing sets DialogResult to OK; edits are already applied by then and
 * are not undone.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>
	/// Summary description for TextFormatDlg.
	/// </summary>
	public class TextFormatDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button fontBtn;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown transparencyUpDown;
		private System.Windows.Forms.ComboBox renderHintcombo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown rotateUpDown;
		private System.Windows.Forms.CheckBox shadowedCheck;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox trimmingCombo;
		private System.Windows.Forms.Button closeBtn;
		private System.Windows.Forms.Label label4;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Public Members
		/// <summary>
		/// Shared with the caller and changed live by every handler; it must not be null, because
		/// InitControls reads it at once.
		/// </summary>
		internal TextPainter textPainter = null;
		/// <summary>
		/// True only while InitControls runs; only the rotate and transparency ValueChanged
		/// handlers check it.
		/// </summary>
		internal bool disableUpdates = false;
		#endregion

		#region Constructor/Dispose
		/// <summary>
		/// Instantiates a TextFormatDlg object.
		/// </summary>
		/// <param name="text">TextPainter object used for the text that this dialog initializes and manipulates.</param>
		public TextFormatDlg(TextPainter text)
		{
			// Must be set before InitControls runs, since InitControls reads every initial value
			// from it.
			textPainter = text;

			// Required for Windows Form Designer support
			InitializeComponent();

			// Initialize controls with proper values
			InitControls();
			EnableControls();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if disposal is in progress or if the garbage collector is engaged.</param>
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
		#endregion

		#region Helper Methods
		/// <summary>
		/// Initializes controls in the form to display TextPainter properties.
		/// </summary>
		protected void InitControls() 
		{
			// Setting Value and SelectedIndex below fires change handlers. This flag stops the
			// up-down ones, while the checkbox and combo handlers still run and write back the
			// values just read.
			disableUpdates = true;

			// transparencyUpDown keeps the NumericUpDown default range of 0 to 100, so a painter
			// value outside that range makes this assignment throw.
			transparencyUpDown.Value = textPainter.TextTransparency;
			shadowedCheck.Checked = textPainter.DrawShadow;

			// Initialize rendering mode combo
			renderHintcombo.Items.AddRange(new object[] {TextRenderingHint.AntiAlias, TextRenderingHint.AntiAliasGridFit, 
															TextRenderingHint.ClearTypeGridFit, TextRenderingHint.SingleBitPerPixel,
															TextRenderingHint.SingleBitPerPixelGridFit, TextRenderingHint.SystemDefault});
			// Indices match the order of the items just added, so ClearTypeGridFit selects index
			// 2; a mode that is not in the list leaves the index at -1.
			switch (textPainter.TextRenderingMode)
			{
				case TextRenderingHint.AntiAlias:
					renderHintcombo.SelectedIndex = 0;
					break;
				case TextRenderingHint.AntiAliasGridFit:
					renderHintcombo.SelectedIndex = 1;
					break;
				case TextRenderingHint.ClearTypeGridFit:
					renderHintcombo.SelectedIndex = 2;
					break;
				case TextRenderingHint.SingleBitPerPixel:
					renderHintcombo.SelectedIndex = 3;
					break;
				case TextRenderingHint.SingleBitPerPixelGridFit:
					renderHintcombo.SelectedIndex = 4;
					break;
				case TextRenderingHint.SystemDefault:
					renderHintcombo.SelectedIndex = 5;
					break;
			}

			// The float angle is truncated, so 45.7 shows as 45, and it must fall within 0 to 360,
			// the range set on rotateUpDown.
			rotateUpDown.Value = (int)textPainter.RotateAngle;

			// Initialize text trimming mode combo
			trimmingCombo.Items.AddRange(new object[] {StringTrimming.Character, StringTrimming.EllipsisCharacter, StringTrimming.EllipsisPath ,
														  StringTrimming.EllipsisWord, StringTrimming.None, StringTrimming.Word});

			// Same index-to-item pairing as the rendering combo: EllipsisWord is index 3 and None
			// is index 4.
			switch (textPainter.TextTrimmingMode)
			{
				case StringTrimming.Character:
					trimmingCombo.SelectedIndex = 0;
					break;
				case StringTrimming.EllipsisCharacter:
					trimmingCombo.SelectedIndex = 1;
					break;
				case StringTrimming.EllipsisPath:
					trimmingCombo.SelectedIndex = 2;
					break;
				case StringTrimming.EllipsisWord:
					trimmingCombo.SelectedIndex = 3;
					break;
				case StringTrimming.None:
					trimmingCombo.SelectedIndex = 4;
					break;
				case StringTrimming.Word:
					trimmingCombo.SelectedIndex = 5;
					break;
			}

			disableUpdates = false;
		}

		/// <summary>
		/// Enables controls that are needed for user to work with.
		/// </summary>
		protected void EnableControls() {}
		#endregion

		#region Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.closeBtn = new System.Windows.Forms.Button();
			this.fontBtn = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.transparencyUpDown = new System.Windows.Forms.NumericUpDown();
			this.renderHintcombo = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.rotateUpDown = new System.Windows.Forms.NumericUpDown();
			this.shadowedCheck = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.trimmingCombo = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.transparencyUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rotateUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// closeBtn
			// 
			this.closeBtn.Location = new System.Drawing.Point(92, 208);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.TabIndex = 7;
			this.closeBtn.Text = "&Close";
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// fontBtn
			// 
			this.fontBtn.Location = new System.Drawing.Point(120, 160);
			this.fontBtn.Name = "fontBtn";
			this.fontBtn.TabIndex = 1;
			this.fontBtn.Text = "&Font...";
			this.fontBtn.Click += new System.EventHandler(this.fontBtn_Click);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(32, 76);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(84, 16);
			this.label7.TabIndex = 15;
			this.label7.Text = "&Transparency:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// transparencyUpDown
			// 
			this.transparencyUpDown.Location = new System.Drawing.Point(120, 72);
			this.transparencyUpDown.Name = "transparencyUpDown";
			this.transparencyUpDown.Size = new System.Drawing.Size(52, 20);
			this.transparencyUpDown.TabIndex = 4;
			this.transparencyUpDown.ValueChanged += new System.EventHandler(this.transparencyUpDown_ValueChanged);
			this.transparencyUpDown.Leave += new System.EventHandler(this.transparencyUpDown_Leave);
			// 
			// renderHintcombo
			// 
			this.renderHintcombo.Location = new System.Drawing.Point(120, 12);
			this.renderHintcombo.Name = "renderHintcombo";
			this.renderHintcombo.Size = new System.Drawing.Size(121, 21);
			this.renderHintcombo.TabIndex = 5;
			this.renderHintcombo.SelectedIndexChanged += new System.EventHandler(this.renderHintcombo_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 16);
			this.label1.TabIndex = 17;
			this.label1.Text = "R&endering Option:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(68, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 16);
			this.label2.TabIndex = 19;
			this.label2.Text = "&Rotate:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// rotateUpDown
			// 
			this.rotateUpDown.Location = new System.Drawing.Point(120, 100);
			this.rotateUpDown.Maximum = new System.Decimal(new int[] {
																				 360,
																				 0,
																				 0,
																				 0});
			this.rotateUpDown.Name = "rotateUpDown";
			this.rotateUpDown.Size = new System.Drawing.Size(52, 20);
			this.rotateUpDown.TabIndex = 3;
			this.rotateUpDown.ValueChanged += new System.EventHandler(this.rotateUpDown_ValueChanged);
			this.rotateUpDown.Leave += new System.EventHandler(this.rotateUpDown_Leave);
			// 
			// shadowedCheck
			// 
			this.shadowedCheck.Location = new System.Drawing.Point(120, 128);
			this.shadowedCheck.Name = "shadowedCheck";
			this.shadowedCheck.Size = new System.Drawing.Size(112, 24);
			this.shadowedCheck.TabIndex = 2;
			this.shadowedCheck.Text = "&Shadowed Text";
			this.shadowedCheck.CheckedChanged += new System.EventHandler(this.shadowedCheck_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(20, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 22;
			this.label3.Text = "Tri&mming Options:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// trimmingCombo
			// 
			this.trimmingCombo.Location = new System.Drawing.Point(120, 44);
			this.trimmingCombo.Name = "trimmingCombo";
			this.trimmingCombo.Size = new System.Drawing.Size(121, 21);
			this.trimmingCombo.TabIndex = 6;
			this.trimmingCombo.SelectedIndexChanged += new System.EventHandler(this.trimmingCombo_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(36, 164);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(76, 16);
			this.label4.TabIndex = 23;
			this.label4.Text = "Font Settings:";
			// 
			// TextFormatDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(256, 242);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label4,
																		  this.label3,
																		  this.trimmingCombo,
																		  this.shadowedCheck,
																		  this.label2,
																		  this.rotateUpDown,
																		  this.label1,
																		  this.renderHintcombo,
																		  this.label7,
																		  this.transparencyUpDown,
																		  this.fontBtn,
																		  this.closeBtn});
			this.Name = "TextFormatDlg";
			this.Text = "Text Format Editor";
			((System.ComponentModel.ISupportInitialize)(this.transparencyUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rotateUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handling
		private void fontBtn_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.FontDialog fontDialog = new System.Windows.Forms.FontDialog();
			// Preloads the dialog with the current font and colour, so cancelling leaves both
			// unchanged.
			fontDialog.Font = textPainter.Font;
			fontDialog.Color = textPainter.Color;

			// Need to set this property to true to show the color
			fontDialog.ShowColor = true;
			if (DialogResult.OK == fontDialog.ShowDialog()) 
			{
				textPainter.Font = fontDialog.Font; 
				textPainter.Color = fontDialog.Color;
			}
		}

		private void shadowedCheck_CheckedChanged(object sender, System.EventArgs e) 
		{
			// Not guarded by disableUpdates, so it also runs when InitControls sets Checked and
			// stores the same value again.
			textPainter.DrawShadow = shadowedCheck.Checked;
		}

		private void rotateUpDown_ValueChanged(object sender, System.EventArgs e) 
		{
			if (!disableUpdates)
				textPainter.RotateAngle = (int) rotateUpDown.Value;
		}

		/// <summary>
		/// Reapplies the current value whenever focus leaves the control, regardless of
		/// disableUpdates; with no decimal places set, the float cast carries the same whole number
		/// as the int cast above.
		/// </summary>
		private void rotateUpDown_Leave(object sender, System.EventArgs e) 
		{
			textPainter.RotateAngle = (float) rotateUpDown.Value;
		}

		private void transparencyUpDown_ValueChanged(object sender, System.EventArgs e) 
		{
			if (!disableUpdates)
				textPainter.TextTransparency = (int) transparencyUpDown.Value;
		}

		private void transparencyUpDown_Leave(object sender, System.EventArgs e)
		{
			// Reapplies the value on focus loss in the same way as the rotate control.
			textPainter.TextTransparency = (int) transparencyUpDown.Value;
		}

		private void renderHintcombo_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			// -1 means no selection, which happens when the painter's mode matched none of the
			// listed items; otherwise the cast reads back the enum stored as the item.
			if (renderHintcombo.SelectedIndex != -1) 
			{
				textPainter.TextRenderingMode = (TextRenderingHint) renderHintcombo.Items[renderHintcombo.SelectedIndex];
				EnableControls();
			}
		}

		private void trimmingCombo_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			// Reads back the StringTrimming value stored as the item itself, so the list order
			// needs no second mapping.
			if (trimmingCombo.SelectedIndex != -1) 
			{
				textPainter.TextTrimmingMode = (StringTrimming) trimmingCombo.Items[trimmingCombo.SelectedIndex];
				EnableControls();
			}
		}

		private void closeBtn_Click(object sender, System.EventArgs e) 
		{
			// Setting DialogResult closes the form when it was shown with ShowDialog and returns
			// OK to the caller.
			this.DialogResult = DialogResult.OK;
		}
		#endregion

        private void label2_Click(object sender, EventArgs e)
        {
            
        }
	}
}
