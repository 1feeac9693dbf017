/*
 * Builds a property-sheet tab that prints the chart, exports it as an image file, writes and reads
 * chart templates, and opens an external tips link. InitPage must run before any button is used,
 * because every handler works on the chart field it sets. Each action is a button click that opens
 * a standard print, save or open dialog and passes the result to the chart's Print, Export,
 * WriteTemplate or ReadTemplate method. Template paths travel through two disabled textboxes that
 * only the browse buttons fill, and the export handler remembers the last chosen format between
 * clicks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>
	/// The SystemPage class holds functionality for the IxsaVex property page allow the user to export images, save templates, and load templates.
	/// </summary>
	public class SystemPage : System.Windows.Forms.TabPage, IPropertyPage
	{
		#region Private Members
		/// <summary>
		/// Disabled in the designer, so its path can be set only through the saveAsBtn browse
		/// dialog; LoadTemplateTextbox works the same way with loadFromBtn.
		/// </summary>
		private System.Windows.Forms.TextBox SaveTemplateTextbox;
		private System.Windows.Forms.TextBox LoadTemplateTextbox;
		private System.Windows.Forms.Button saveAsBtn;
		private System.Windows.Forms.Button loadFromBtn;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button saveTemplateBtn;
		private System.Windows.Forms.Button loadTemplateBtn;
		#endregion
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button printBtn;
		private System.Windows.Forms.Button exportImageBtn;
		private System.Windows.Forms.LinkLabel advancedTipsLink;
		private System.Windows.Forms.GroupBox groupBox4;
		internal IxsaVexPropertySheet propSheet;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Public Members
		
		/// <summary>
		/// Gets or sets the chart whose properties this page is presenting for editing.
		/// </summary>
		internal Chart chart = null;
		
		/// <summary>
		/// Initializes the page if it is being initialized.
		/// </summary>
		internal bool initializingPage = false;

		/// <summary>
		/// One-based filter index of the export dialog, kept between exports so the dialog reopens
		/// on the last format; the starting 7 is the Png entry, matching exportFileExtType.
		/// </summary>
		private int exportFileExtIndex = 7;
		private System.Drawing.Imaging.ImageFormat exportFileExtType = System.Drawing.Imaging.ImageFormat.Png;
		private string exportFilename = "";
		#endregion

		#region Overriden Constructor / Dispose methods
		/// <summary>
		/// Constructs a SystemPage instance.
		/// </summary>
		public SystemPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set the title of the page to System.
			this.Text = "System";
		}
		
		/// <summary>
		/// Initializes the IxsaVex property page before displaying it.
		/// </summary>
		/// <param name="c">The chart instance to tweak.</param>
		/// <param name="sheet">The IxsaVex property sheet adding this page.</param>
		internal void InitPage(Chart c, IxsaVexPropertySheet sheet)
		{
			chart = c;
			propSheet = sheet;
			initializingPage = true;

            // Makes only part of the label text clickable: start 14 and length 13 cover "Advanced
            // Tips", since "Click on this " is 14 characters long. The link data is the string
            // later handed to Process.Start.
            advancedTipsLink.Links.Add(14, 13, @"www.chartvendor.example\dotnet\advancedtips.aspx");

			initializingPage = false;
		}

		/// <summary>
		/// Clean up the resources.
		/// </summary>
		/// <param name="disposing">True if disposal is in progress or if the garbage collector is engaged.</param>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not on the finalizer
			// path.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.SaveTemplateTextbox = new System.Windows.Forms.TextBox();
			this.LoadTemplateTextbox = new System.Windows.Forms.TextBox();
			this.saveAsBtn = new System.Windows.Forms.Button();
			this.loadFromBtn = new System.Windows.Forms.Button();
			this.printBtn = new System.Windows.Forms.Button();
			this.exportImageBtn = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.saveTemplateBtn = new System.Windows.Forms.Button();
			this.loadTemplateBtn = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.advancedTipsLink = new System.Windows.Forms.LinkLabel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// SaveTemplateTextbox
			// 
			this.SaveTemplateTextbox.Enabled = false;
			this.SaveTemplateTextbox.Location = new System.Drawing.Point(96, 188);
			this.SaveTemplateTextbox.Name = "SaveTemplateTextbox";
			this.SaveTemplateTextbox.Size = new System.Drawing.Size(200, 20);
			this.SaveTemplateTextbox.TabIndex = 13;
			this.SaveTemplateTextbox.Text = "";
			// 
			// LoadTemplateTextbox
			// 
			this.LoadTemplateTextbox.Enabled = false;
			this.LoadTemplateTextbox.Location = new System.Drawing.Point(96, 224);
			this.LoadTemplateTextbox.Name = "LoadTemplateTextbox";
			this.LoadTemplateTextbox.Size = new System.Drawing.Size(200, 20);
			this.LoadTemplateTextbox.TabIndex = 17;
			this.LoadTemplateTextbox.Text = "";
			// 
			// saveAsBtn
			// 
			this.saveAsBtn.Location = new System.Drawing.Point(296, 188);
			this.saveAsBtn.Name = "saveAsBtn";
			this.saveAsBtn.Size = new System.Drawing.Size(22, 20);
			this.saveAsBtn.TabIndex = 14;
			this.saveAsBtn.Text = "...";
			this.saveAsBtn.Click += new System.EventHandler(this.saveAsBtn_Click);
			// 
			// loadFromBtn
			// 
			this.loadFromBtn.Location = new System.Drawing.Point(296, 224);
			this.loadFromBtn.Name = "loadFromBtn";
			this.loadFromBtn.Size = new System.Drawing.Size(22, 20);
			this.loadFromBtn.TabIndex = 18;
			this.loadFromBtn.Text = "...";
			this.loadFromBtn.Click += new System.EventHandler(this.loadFromBtn_Click);
			// 
			// printBtn
			// 
			this.printBtn.Location = new System.Drawing.Point(36, 44);
			this.printBtn.Name = "printBtn";
			this.printBtn.Size = new System.Drawing.Size(88, 23);
			this.printBtn.TabIndex = 3;
			this.printBtn.Text = "&Print Chart...";
			this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
			// 
			// exportImageBtn
			// 
			this.exportImageBtn.Location = new System.Drawing.Point(36, 116);
			this.exportImageBtn.Name = "exportImageBtn";
			this.exportImageBtn.Size = new System.Drawing.Size(88, 23);
			this.exportImageBtn.TabIndex = 10;
			this.exportImageBtn.Text = "&Export Image...";
			this.exportImageBtn.Click += new System.EventHandler(this.exportImageBtn_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(40, 192);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(52, 16);
			this.label4.TabIndex = 12;
			this.label4.Text = "Save As:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(28, 228);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 16);
			this.label5.TabIndex = 16;
			this.label5.Text = "Load From:";
			// 
			// saveTemplateBtn
			// 
			this.saveTemplateBtn.Location = new System.Drawing.Point(332, 188);
			this.saveTemplateBtn.Name = "saveTemplateBtn";
			this.saveTemplateBtn.Size = new System.Drawing.Size(92, 23);
			this.saveTemplateBtn.TabIndex = 15;
			this.saveTemplateBtn.Text = "&Save Template";
			this.saveTemplateBtn.Click += new System.EventHandler(this.saveTemplateBtn_Click);
			// 
			// loadTemplateBtn
			// 
			this.loadTemplateBtn.Location = new System.Drawing.Point(332, 224);
			this.loadTemplateBtn.Name = "loadTemplateBtn";
			this.loadTemplateBtn.Size = new System.Drawing.Size(92, 23);
			this.loadTemplateBtn.TabIndex = 19;
			this.loadTemplateBtn.Text = "&Load Template";
			this.loadTemplateBtn.Click += new System.EventHandler(this.loadTemplateBtn_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(20, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(420, 56);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Print:";
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(20, 92);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(420, 60);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Export:";
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point(20, 164);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(420, 92);
			this.groupBox3.TabIndex = 11;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Template:";

			// 
			// advancedTipsLink
			// 
			this.advancedTipsLink.Location = new System.Drawing.Point(32, 292);
			this.advancedTipsLink.Name = "advancedTipsLink";
			this.advancedTipsLink.Size = new System.Drawing.Size(396, 32);
			this.advancedTipsLink.TabIndex = 21;
			this.advancedTipsLink.TabStop = true;
			this.advancedTipsLink.Text = "Click on this Advanced Tips link to view up to date information on the chart\'s m" +
				"ore advanced features.";
            this.advancedTipsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.advancedTipsLink_LinkClicked);
			// 
			// groupBox4
			// 
			this.groupBox4.Location = new System.Drawing.Point(20, 268);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(420, 68);
			this.groupBox4.TabIndex = 20;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Advanced Tips:";
			// 
			// SystemPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.advancedTipsLink,
																		  this.loadTemplateBtn,
																		  this.saveTemplateBtn,
																		  this.label5,
																		  this.label4,
																		  this.exportImageBtn,
																		  this.printBtn,
																		  this.SaveTemplateTextbox,
																		  this.LoadTemplateTextbox,
																		  this.saveAsBtn,
																		  this.loadFromBtn,
																		  this.groupBox1,
																		  this.groupBox3,
																		  this.groupBox2,
																		  this.groupBox4});
			this.Name = "SystemPage";
			this.Size = new System.Drawing.Size(500, 430);
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Members
		private void PrintPageEventHandler(Object obj, System.Drawing.Printing.PrintPageEventArgs ev)
		{
			chart.Print(ev);
			// Reports a single page, so each print job puts the whole chart on one sheet.
			ev.HasMorePages=false;
		}

		private void printBtn_Click(object sender, System.EventArgs e)
		{
			try
			{

				// A new document is built on each click and its PrintPage handler draws the chart;
				// printing starts only if the user confirms the dialog.
				System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
				pd.DefaultPageSettings.Landscape=true;
				pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintPageEventHandler);
				System.Windows.Forms.PrintDialog printDialog1 = new System.Windows.Forms.PrintDialog();
				printDialog1.Document = pd;
				DialogResult result = printDialog1.ShowDialog();
				if(result ==DialogResult.OK)
				{
					pd.Print();
				}

			}
			catch(Exception exp)
			{
				// Any failure while building, showing or printing is reported in a message box and
				// not rethrown.
				MessageBox.Show(exp.Message);
			}
		}

		// Event handler for exporting image to a local file
		private void exportImageBtn_Click(object sender, System.EventArgs e) 
		{
			SaveFileDialog saveFileDlg = new SaveFileDialog();
			// The nine filter entries are in the same order as the ImageFormat array below, so
			// FilterIndex maps straight onto it.
			saveFileDlg.Filter = "Bmp|*.bmp|Emf|*.emf|Exif|*.exif|GIF|*.gif|Ico|*.ico|Jpeg|*.jpeg|Png|*.png|Tiff|*.tiff|Wmf|*.wmf";
			saveFileDlg.FilterIndex = exportFileExtIndex;
			saveFileDlg.RestoreDirectory = true;
			if(saveFileDlg.ShowDialog() == DialogResult.OK) 
			{
				exportFileExtIndex = saveFileDlg.FilterIndex;
				// FilterIndex is one-based, hence the minus one: choosing Jpeg (entry 6) gives
				// array index 5, ImageFormat.Jpeg, and the Ico entry maps to ImageFormat.Icon.
				exportFileExtType = new System.Drawing.Imaging.ImageFormat[] {
					System.Drawing.Imaging.ImageFormat.Bmp, System.Drawing.Imaging.ImageFormat.Emf,
					System.Drawing.Imaging.ImageFormat.Exif, System.Drawing.Imaging.ImageFormat.Gif,
					System.Drawing.Imaging.ImageFormat.Icon, System.Drawing.Imaging.ImageFormat.Jpeg,
					System.Drawing.Imaging.ImageFormat.Png, System.Drawing.Imaging.ImageFormat.Tiff,
					System.Drawing.Imaging.ImageFormat.Wmf }[exportFileExtIndex - 1];
				exportFilename = saveFileDlg.FileName;
				// The page's own Graphics is passed to Export and disposed once Export returns.
				Graphics g = CreateGraphics();
				chart.Export(g, exportFilename, exportFileExtType);
				g.Dispose();
			}
		}

		private void saveAsBtn_Click(object sender, System.EventArgs e) 
		{
			try 
			{
				SaveFileDialog saveFileDlg = new SaveFileDialog();
				saveFileDlg.Filter = "All files (*.*)|*.*";
				saveFileDlg.FilterIndex = 1;
				saveFileDlg.RestoreDirectory = true;
				if(saveFileDlg.ShowDialog() == DialogResult.OK)
				{
					// Only fills the disabled textbox; nothing is written until saveTemplateBtn is
					// clicked.
					SaveTemplateTextbox.Text = saveFileDlg.FileName;
				}
			}
			catch(Exception) 
			{}
		}

		private void saveTemplateBtn_Click(object sender, System.EventArgs e) 
		{
			// Passes whatever path the textbox holds, together with a default TemplateFlags.
			chart.WriteTemplate(SaveTemplateTextbox.Text, new TemplateFlags());
		}

		private void loadFromBtn_Click(object sender, System.EventArgs e) 
		{
			try 
			{
				OpenFileDialog openFileDlg = new OpenFileDialog();
				openFileDlg.Filter = "All files (*.*)|*.*";
				openFileDlg.FilterIndex = 1;
				// The dialog itself refuses missing files and folders, so any path that reaches
				// the textbox existed when it was picked.
				openFileDlg.CheckFileExists = true;
				openFileDlg.CheckPathExists = true;
				if(openFileDlg.ShowDialog() == DialogResult.OK)
				{
					LoadTemplateTextbox.Text = openFileDlg.FileName;
				}
			}
			catch(Exception) 
			{}
		}

		private void loadTemplateBtn_Click(object sender, System.EventArgs e) 
		{
			// Reads the template at the chosen path into the chart, with a default TemplateFlags.
			chart.ReadTemplate(LoadTemplateTextbox.Text, new TemplateFlags());
		}

		private void advancedTipsLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            // Marks the clicked link as visited so the label redraws it in the visited colour,
            // then launches the link data through Process.Start.
            advancedTipsLink.Links[advancedTipsLink.Links.IndexOf(e.Link)].Visited = true;
			System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
		}
		#endregion
		#region Public Members
		/// <summary>
		/// Updates a IxsaVex PropertySheet page to display the chart properties.
		/// </summary>
		public void UpdatePage()
		{
		}
		#endregion
	}
}
