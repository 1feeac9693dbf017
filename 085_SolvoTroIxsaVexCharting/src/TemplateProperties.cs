using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SolvoTro.IxsaVex.Charting 
{
	/// <summary>
	/// Summary description for TemplateDialog.
	/// </summary>
	public class TemplateDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button LoadTemplateBtn;
		private System.Windows.Forms.Button SaveTemplateBtn;
		internal System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button Cancel;
		private Chart theChart = null;
		/// <summary>
		/// A fresh TemplateFlags with default values is created for each dialog, so choices made in
		/// the grid last only as long as this dialog instance.
		/// </summary>
		private TemplateFlags flags = new TemplateFlags();

		public TemplateDialog(Chart c)
		{
			theChart = c;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent, which creates propertyGrid1. The grid edits this
			// flags object directly, so the load and save handlers see the user's current choices.
			propertyGrid1.SelectedObject = flags;
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LoadTemplateBtn = new System.Windows.Forms.Button();
			this.SaveTemplateBtn = new System.Windows.Forms.Button();
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.label2 = new System.Windows.Forms.Label();
			this.Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// LoadTemplateBtn
			// 
			this.LoadTemplateBtn.Location = new System.Drawing.Point(137, 424);
			this.LoadTemplateBtn.Name = "LoadTemplateBtn";
			this.LoadTemplateBtn.Size = new System.Drawing.Size(112, 23);
			this.LoadTemplateBtn.TabIndex = 0;
			this.LoadTemplateBtn.Text = "Load Template...";
			this.LoadTemplateBtn.Click += new System.EventHandler(this.LoadTemplateBtn_Click);
			// 
			// SaveTemplateBtn
			// 
			this.SaveTemplateBtn.Location = new System.Drawing.Point(9, 424);
			this.SaveTemplateBtn.Name = "SaveTemplateBtn";
			this.SaveTemplateBtn.Size = new System.Drawing.Size(112, 23);
			this.SaveTemplateBtn.TabIndex = 1;
			this.SaveTemplateBtn.Text = "Save Template...";
			this.SaveTemplateBtn.Click += new System.EventHandler(this.SaveTemplateBtn_Click);
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.propertyGrid1.CommandsVisibleIfAvailable = true;
			this.propertyGrid1.LargeButtons = false;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = new System.Drawing.Point(9, 48);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(360, 360);
			this.propertyGrid1.TabIndex = 3;
			this.propertyGrid1.Text = "propertyGrid1";
			this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(360, 32);
			this.label2.TabIndex = 5;
			this.label2.Text = "Use the template flags below to control which properties are written to a templat" +
				"e file or read from a template file.";
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(257, 424);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(112, 23);
			this.Cancel.TabIndex = 6;
			this.Cancel.Text = "Cancel";
			// 
			// TemplateDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(378, 456);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.propertyGrid1);
			this.Controls.Add(this.SaveTemplateBtn);
			this.Controls.Add(this.LoadTemplateBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "TemplateDialog";
			this.Text = "Templates";
			this.ResumeLayout(false);

		}
		#endregion

		private void LoadTemplateBtn_Click(object sender, System.EventArgs e)
		{
			// Any exception from the file dialog, the read or the layout pass is reported to the
			// user in a message box. The dialog stays open.
			try 
			{
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.Filter = "All files (*.*)|*.*";
				ofd.FilterIndex = 1;
				// The file dialog itself rejects a missing file or path, so an OK result always
				// carries an existing file name.
				ofd.CheckFileExists = true;
				ofd.CheckPathExists = true;

				if(ofd.ShowDialog() == DialogResult.OK) 
				{
					// Reads with the flags as currently set in the grid. RecalcLayout follows so
					// the chart's layout reflects the loaded properties before the dialog closes.
					theChart.ReadChartProperties(ofd.FileName, flags);
					theChart.RecalcLayout();
					// Setting OK before Close is what tells TemplateEditor.EditValue that the
					// chart changed.
					this.DialogResult = DialogResult.OK;
					Close();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "The template could not be loaded. The chart may be partly changed.\n" + ex.Message,
					"Load Template", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void SaveTemplateBtn_Click(object sender, System.EventArgs e)
		{
			// Exceptions are swallowed as in the load handler, and the dialog stays open.
			try 
			{
				SaveFileDialog sfd = new SaveFileDialog();
				// OverwritePrompt asks before replacing an existing file; RestoreDirectory puts
				// the process's current directory back after the dialog closes.
				sfd.OverwritePrompt = true;
				sfd.Filter = "All files (*.*)|*.*";
				sfd.FilterIndex = 1;
				sfd.RestoreDirectory = true;

				if(sfd.ShowDialog() == DialogResult.OK) 
				{
					theChart.WriteChartProperties(sfd.FileName, flags);
					// DialogResult is not set here. Closing a modal form this way reports Cancel,
					// so the editor raises no change notification after a save.
					Close();
				}
			}
			catch (Exception) {}
			
		}
	}

	
	/// <summary>
  /// Summary description for TemplateEditor.
  /// </summary>
  public class TemplateEditor: UITypeEditor
	{
		public TemplateEditor()
		{
		}
		/// <summary>
		/// Modal, which shows the ellipsis button, only when the grid supplies an instance;
		/// otherwise the base style, None, applies.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{	 
			if(context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal;

			 return base.GetEditStyle (context);
		}

		/// <summary>
		/// Opens TemplateDialog for the chart that owns the Template and always returns the same
		/// value object. Loading changes the chart rather than value, so OnComponentChanged is the
		/// only way the designer learns of it. value must be a Template: another type throws
		/// InvalidCastException, and null throws when Chart is read.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService edSvc = null;
			 
			// Without a context, instance, provider or editor service, no dialog is shown and
			// value is returned unchanged.
			if(context != null && context.Instance != null && provider != null) 
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if(edSvc != null) 
				{
					Template t = (Template)value;
					TemplateDialog f = new TemplateDialog(t.Chart);
					DialogResult r = edSvc.ShowDialog(f);
					// Only OK, which is set after a successful load, counts as a change. Cancel
					// and a completed save both close with Cancel.
					if(r == DialogResult.OK) 
					{
						context.OnComponentChanged();
					}
				}
			}

			return value;
		}
	}

	/// <summary>
	/// Summary description for TemplateFlags.
	/// </summary>
	public class TemplateFlags
	{
		#region Template Flags

		// flag that determines whether or not axis properties are reconciled prior to reading
		internal bool propReconcileAxisBeforeReadingProperties = false;
		/// <summary>
		/// Each DefaultValue attribute mirrors its field's initializer. The property grid uses it
		/// to bold changed values and to reset them, so change both together.
		/// </summary>
		[Browsable(true), DefaultValue(false), Description("Set this value to true if some read in axis properties do not stick.")]
		public  bool ReconcileAxisBeforeReadingProperties 
		{
			get { return propReconcileAxisBeforeReadingProperties; }
			set { propReconcileAxisBeforeReadingProperties = value; }
		}

		// flag that determines whether or not default values are ignored when reading / writing
		internal	bool					propIgnoreDefaults							= true;
		[DefaultValue(true), Description("Will not read or write properties with default values when true.")]
		public bool IgnoreDefaults { get {return propIgnoreDefaults;} set {propIgnoreDefaults = value;} }

		// flag that determines whether or not chart size is ignored when reading / writing
		internal	bool					propIgnoreChartSize							= true;
		[Category("Chart"), DefaultValue(true), Description("Will not read or write chart size when true.")]
		public bool IgnoreChartSize { get {return propIgnoreChartSize;} set {propIgnoreChartSize = value;} }

		// flag that determines whether or not grid properties are ignored when reading / writing
		internal	bool					propIgnoreGrid							= false;
		/// <summary>
		/// RefreshProperties.All makes the property grid re-read every row after this changes, so
		/// the sub-flags forced by the setter show their new values.
		/// </summary>
		[Category("Grid"), DefaultValue(false), RefreshProperties(RefreshProperties.All)]
		[Description("Will not read or write grid properties when true.")]
		public bool IgnoreGrid
		{
			get {return propIgnoreGrid;} 
			// Cascades only on true. Setting false leaves every sub-flag as it was, so turning the
			// group back off does not restore them. Example: with IgnoreXAxis false, setting
			// IgnoreGrid to true and then false leaves IgnoreXAxis true.
			set {
				propIgnoreGrid = value;
				if(propIgnoreGrid) 
				{
					// The grid group covers every axis as well as grid size, location and cage, so
					// ignoring the grid also stops all axis properties from being read or written.
					IgnoreGridSize = true;
					IgnoreGridLocation = true;
					IgnoreCage = true;
					IgnoreXAxis = true;
					IgnoreYAxis = true;
					IgnoreXPrimeAxis = true;
					IgnoreYPrimeAxis = true;
					IgnorePieAxis = true;
					IgnoreRadialAxis = true;
					IgnoreAngularAxis = true;
					Ignore3DXAxis = true;
					Ignore3DYAxis = true;
					Ignore3DZAxis = true;
				}
			} 
		}

		// flag that determines whether or not grid size properties are ignored when reading / writing
		internal	bool					propIgnoreGridSize							=true;
		[Category("Grid"), DefaultValue(true), Description("Will not read or write grid size when true.")]
		public bool IgnoreGridSize { get {return propIgnoreGridSize;} set {propIgnoreGridSize = value;} }

		// flag that determines whether or not grid location properties are ignored when reading / writing
		internal	bool					propIgnoreGridLocation							= true;
		[Category("Grid"), DefaultValue(true), Description("Will not read or write grid location when true.")]
		public bool IgnoreGridLocation { get {return propIgnoreGridLocation;} set {propIgnoreGridLocation = value;} }

		// flag that determines whether or not cage properties are ignored when reading / writing
		internal	bool					propIgnoreCage							= true;
		[Category("Grid"), DefaultValue(true), Description("Will not read or write cage properties when true.")]
		public bool IgnoreCage { get {return propIgnoreCage;} set {propIgnoreCage = value;} }

		// flag that determines whether or not XAxis properties are ignored when reading / writing
		internal	bool					propIgnoreXAxis							= false;
		[Category("Axis"), DefaultValue(false), Description("Will not read or write X Axis properties when true.")]
		public bool IgnoreXAxis { get {return propIgnoreXAxis;} set {propIgnoreXAxis = value;} }

		// flag that determines whether or not YAxis properties are ignored when reading / writing
		internal	bool					propIgnoreYAxis							= false;
		[Category("Axis"), DefaultValue(false), Description("Will not read or write Y Axis properties when true.")]
		public bool IgnoreYAxis { get {return propIgnoreYAxis;} set {propIgnoreYAxis = value;} }

		// flag that determines whether or not XPrimeAxis properties are ignored when reading / writing
		internal	bool					propIgnoreXPrimeAxis							= true;
		[Category("Axis"), DefaultValue(true), Description("Will not read or write XPrime Axis properties when true.")]
		public bool IgnoreXPrimeAxis { get {return propIgnoreXPrimeAxis;} set {propIgnoreXPrimeAxis = value;} }

		// flag that determines whether or not YPrimeAxis properties are ignored when reading / writing
		internal	bool					propIgnoreYPrimeAxis							= true;
		[Category("Axis"), DefaultValue(true), Description("Will not read or write YPrime Axis properties when true.")]
		public bool IgnoreYPrimeAxis { get {return propIgnoreYPrimeAxis;} set {propIgnoreYPrimeAxis = value;} }

		// flag that determines whether or not 3DXAxis properties are ignored when reading / writing
		internal	bool					propIgnore3DXAxis							= true;
		[Category("Axis"), DefaultValue(true), Description("Will not read or write 3D X Axis properties when true.")]
		public bool Ignore3DXAxis { get {return propIgnore3DXAxis;} set {propIgnore3DXAxis = value;} }

		// flag that determines whether or not 3DYAxis properties are ignored when reading / writing
		internal	bool					propIgnore3DYAxis							= true;
		[Category("Axis"), DefaultValue(true), Description("Will not read or write 3D Y Axis properties when true.")]
		public bool Ignore3DYAxis { get {return propIgnore3DYAxis;} set {propIgnore3DYAxis = value;} }

		// flag that determines whether or not 3DZAxis properties are ignored when reading / writing
		internal	bool					propIgnore3DZAxis							= true;
		[Category("Axis"), DefaultValue(true), Description("Will not read or write 3D Z Axis properties when true.")]
		public bool Ignore3DZAxis { get {return propIgnore3DZAxis;} set {propIgnore3DZAxis = value;} }

		// flag that determines whether or not PieAxis properties are ignored when reading / writing
		internal	bool					propIgnorePieAxis							= true;
		[Category("Axis"), DefaultValue(true), Description("Will not read or write Pie Axis properties when true.")]
		public bool IgnorePieAxis { get {return propIgnorePieAxis;} set {propIgnorePieAxis = value;} }

		// flag that determines whether or not AngularAxis properties are ignored when reading / writing
		internal	bool					propIgnoreAngularAxis							= true;
		[Category("Axis"), DefaultValue(true), Description("Will not read or write Angular Axis properties when true.")]
		public bool IgnoreAngularAxis { get {return propIgnoreAngularAxis;} set {propIgnoreAngularAxis = value;} }

		// flag that determines whether or not RadialAxis properties are ignored when reading / writing
		internal	bool					propIgnoreRadialAxis							= true;
		[Category("Axis"), DefaultValue(true), Description("Will not read or write Radial Axis properties when true.")]
		public bool IgnoreRadialAxis { get {return propIgnoreRadialAxis;} set {propIgnoreRadialAxis = value;} }

		// flag that determines whether or not legend properties are ignored when reading / writing
		internal	bool					propIgnoreLegend							= false;
		[Category("Legend"), DefaultValue(false), RefreshProperties(RefreshProperties.All)]
		[Description("Will not read or write legend properties when true.")]
		public bool IgnoreLegend
		{
			get { return propIgnoreLegend; } 
			set 
			{ 
				propIgnoreLegend = value; 
				// Cascades only on true, as IgnoreGrid does; clearing it leaves size and location
				// set.
				if(propIgnoreLegend)
				{
					IgnoreLegendSize = true;
					IgnoreLegendLocation = true;
				}
			} 
		}

		// flag that determines whether or not legend size properties are ignored when reading / writing
		internal	bool					propIgnoreLegendSize							= true;
		[Category("Legend"), DefaultValue(true), Description("Will not read or write legend size when true.")]
		public bool IgnoreLegendSize { get {return propIgnoreLegendSize;} set {propIgnoreLegendSize = value;} }

		// flag that determines whether or not legend location properties are ignored when reading / writing
		internal	bool					propIgnoreLegendLocation							= true;
		[Category("Legend"), DefaultValue(true), Description("Will not read or write legend location when true.")]
		public bool IgnoreLegendLocation { get {return propIgnoreLegendLocation;} set {propIgnoreLegendLocation = value;} }

		// flag that determines whether or not chart title properties are ignored when reading / writing
		internal	bool					propIgnoreChartTitle							= false;
		[Category("Chart Title"), DefaultValue(false), RefreshProperties(RefreshProperties.All)]
		[Description("Will not read or write chart title properties when true.")]
		public bool IgnoreChartTitle
		{
			get { return propIgnoreChartTitle; } 
			set 
			{ 
				propIgnoreChartTitle = value; 
				// Cascades only on true, as IgnoreGrid does.
				if(propIgnoreChartTitle)
				{
					IgnoreChartTitleSize = true;
					IgnoreChartTitleLocation = true;
				}
			} 
		}

		// flag that determines whether or not chart title size properties are ignored when reading / writing
		internal	bool					propIgnoreChartTitleSize							= true;
		[Category("Chart Title"), DefaultValue(true), Description("Will not read or write chart title size when true.")]
		public bool IgnoreChartTitleSize { get {return propIgnoreChartTitleSize;} set {propIgnoreChartTitleSize = value;} }

		// flag that determines whether or not chart title location properties are ignored when reading / writing
		internal	bool					propIgnoreChartTitleLocation							= true;
		[Category("Chart Title"), DefaultValue(true), Description("Will not read or write chart title location when true.")]
		public bool IgnoreChartTitleLocation { get {return propIgnoreChartTitleLocation;} set {propIgnoreChartTitleLocation = value;} }

		// flag that determines whether or not annotation size properties are ignored when reading / writing
		internal	bool					propIgnoreAnnotationSize							= true;
		/// <summary>
		/// Hidden from the property grid, so the dialog cannot change it, but it is still written
		/// and read with the other flags.
		/// </summary>
		[Browsable(false)]
		public bool IgnoreAnnotationSize { get {return propIgnoreAnnotationSize;} set {propIgnoreAnnotationSize = value;} }

		// flag that determines whether or not annotation location properties are ignored when reading / writing
		internal	bool					propIgnoreAnnotationLocation							= true;
		[Browsable(false)]
		public bool IgnoreAnnotationLocation { get {return propIgnoreAnnotationLocation;} set {propIgnoreAnnotationLocation = value;} }

		// flag that determines whether or not series drawing properties are ignored when reading / writing
		internal	bool					propIgnoreSeriesDrawingProperties							= false;
		[Category("Series"), DefaultValue(false), RefreshProperties(RefreshProperties.All)]
		[Description("Will not read or write series drawing properties when true.")]
		public bool IgnoreSeriesDrawingProperties
		{
			get { return propIgnoreSeriesDrawingProperties; } 
			set 
			{ 
				propIgnoreSeriesDrawingProperties = value; 
				// Cascades only on true, as IgnoreGrid does.
				if(propIgnoreSeriesDrawingProperties)
				{
					IgnoreSeriesName = true;
					IgnoreTrends = true;
				}
			} 
		}
		// flag that determines whether or not series name properties are ignored when reading / writing
		internal	bool					propIgnoreSeriesName							= true;
		[Category("Series"), DefaultValue(true), Description("Will not read or write series name when true.")]
		public bool IgnoreSeriesName { get {return propIgnoreSeriesName;} set {propIgnoreSeriesName = value;} }

		// flag that determines whether or not Trend data for Series Drawings is ignored when reading / writing
		internal	bool					propIgnoreTrends							= true;
		[Category("Series"), DefaultValue(true), Description("Will not read or write SeriesDrawing trend data when true.")]
		public bool IgnoreTrends { get {return propIgnoreTrends;} set {propIgnoreTrends = value;} }

		#endregion

		public TemplateFlags() {}

		/// <summary>
		/// Applies only the flags whose elements are present; a flag with no element keeps its
		/// current value, and a null node changes nothing. Any exception stops reading at that
		/// point: flags already read stay applied, later ones keep their prior values, and the
		/// caller is not told.
		/// </summary>
		public void ReadProperties(XmlNode node)
		{
			if(node != null)
			{
				try 
				{
					if(XmlHelper.DoesElementExist(node, "ignoreDefaults"))
						IgnoreDefaults = XmlHelper.ReadElementBoolean(node, "ignoreDefaults");
					if(XmlHelper.DoesElementExist(node, "ignoreChartSize"))
						IgnoreChartSize = XmlHelper.ReadElementBoolean(node, "ignoreChartSize");
					// Each group flag must be read before its own sub-flags. Setting IgnoreGrid to
					// true forces the grid, cage and axis flags to true, and the sub-flag elements
					// read below then overwrite that, so the stored sub-flag values win. Reading a
					// group flag after its sub-flags would let a stored true group value wipe out
					// stored false sub-flags.
					if(XmlHelper.DoesElementExist(node, "ignoreGrid"))
						IgnoreGrid = XmlHelper.ReadElementBoolean(node, "ignoreGrid");
					if(XmlHelper.DoesElementExist(node, "ignoreGridSize"))
						IgnoreGridSize = XmlHelper.ReadElementBoolean(node, "ignoreGridSize");
					if(XmlHelper.DoesElementExist(node, "ignoreGridLocation"))
						IgnoreGridLocation = XmlHelper.ReadElementBoolean(node, "ignoreGridLocation");
					if(XmlHelper.DoesElementExist(node, "ignoreCage"))
						IgnoreCage = XmlHelper.ReadElementBoolean(node, "ignoreCage");
					if(XmlHelper.DoesElementExist(node, "ignoreXAxis"))
						IgnoreXAxis = XmlHelper.ReadElementBoolean(node, "ignoreXAxis");
					if(XmlHelper.DoesElementExist(node, "ignoreYAxis"))
						IgnoreYAxis = XmlHelper.ReadElementBoolean(node, "ignoreYAxis");
					if(XmlHelper.DoesElementExist(node, "ignoreXPrimeAxis"))
						IgnoreXPrimeAxis = XmlHelper.ReadElementBoolean(node, "ignoreXPrimeAxis");
					if(XmlHelper.DoesElementExist(node, "ignoreYPrimeAxis"))
						IgnoreYPrimeAxis = XmlHelper.ReadElementBoolean(node, "ignoreYPrimeAxis");
					if(XmlHelper.DoesElementExist(node, "ignore3DXAxis"))
						Ignore3DXAxis = XmlHelper.ReadElementBoolean(node, "ignore3DXAxis");
					if(XmlHelper.DoesElementExist(node, "ignore3DYAxis"))
						Ignore3DYAxis = XmlHelper.ReadElementBoolean(node, "ignore3DYAxis");
					if(XmlHelper.DoesElementExist(node, "ignore3DZAxis"))
						Ignore3DZAxis = XmlHelper.ReadElementBoolean(node, "ignore3DZAxis");
					if(XmlHelper.DoesElementExist(node, "ignorePieAxis"))
						IgnorePieAxis = XmlHelper.ReadElementBoolean(node, "ignorePieAxis");
					if(XmlHelper.DoesElementExist(node, "ignoreAngularAxis"))
						IgnoreAngularAxis = XmlHelper.ReadElementBoolean(node, "ignoreAngularAxis");
					if(XmlHelper.DoesElementExist(node, "ignoreRadialAxis"))
						IgnoreRadialAxis = XmlHelper.ReadElementBoolean(node, "ignoreRadialAxis");
					// Same ordering rule as the grid group: IgnoreLegend is read before
					// IgnoreLegendSize and IgnoreLegendLocation.
					if(XmlHelper.DoesElementExist(node, "ignoreLegend"))
						IgnoreLegend = XmlHelper.ReadElementBoolean(node, "ignoreLegend");
					if(XmlHelper.DoesElementExist(node, "ignoreLegendSize"))
						IgnoreLegendSize = XmlHelper.ReadElementBoolean(node, "ignoreLegendSize");
					if(XmlHelper.DoesElementExist(node, "ignoreLegendLocation"))
						IgnoreLegendLocation = XmlHelper.ReadElementBoolean(node, "ignoreLegendLocation");
					// The title group flag is read before its size and location flags for the same
					// reason.
					if(XmlHelper.DoesElementExist(node, "ignoreChartTitle"))
						IgnoreChartTitle = XmlHelper.ReadElementBoolean(node, "ignoreChartTitle");
					if(XmlHelper.DoesElementExist(node, "ignoreChartTitleSize"))
						IgnoreChartTitleSize = XmlHelper.ReadElementBoolean(node, "ignoreChartTitleSize");
					if(XmlHelper.DoesElementExist(node, "ignoreChartTitleLocation"))
						IgnoreChartTitleLocation = XmlHelper.ReadElementBoolean(node, "ignoreChartTitleLocation");
					if(XmlHelper.DoesElementExist(node, "ignoreAnnotationSize"))
						IgnoreAnnotationSize = XmlHelper.ReadElementBoolean(node, "ignoreAnnotationSize");
					if(XmlHelper.DoesElementExist(node, "ignoreAnnotationLocation"))
						IgnoreAnnotationLocation = XmlHelper.ReadElementBoolean(node, "ignoreAnnotationLocation");
					// The series group flag is read before IgnoreSeriesName and IgnoreTrends for
					// the same reason.
					if(XmlHelper.DoesElementExist(node, "ignoreSeriesDrawingProperties"))
						IgnoreSeriesDrawingProperties = XmlHelper.ReadElementBoolean(node, "ignoreSeriesDrawingProperties");
					if(XmlHelper.DoesElementExist(node, "ignoreSeriesName"))
						IgnoreSeriesName = XmlHelper.ReadElementBoolean(node, "ignoreSeriesName");
					if(XmlHelper.DoesElementExist(node, "ignoreTrends"))
						IgnoreTrends = XmlHelper.ReadElementBoolean(node, "ignoreTrends");
					if(XmlHelper.DoesElementExist(node, "reconcileAxisBeforeReadingProperties"))
						ReconcileAxisBeforeReadingProperties = XmlHelper.ReadElementBoolean(node, "reconcileAxisBeforeReadingProperties");
				}
				catch (Exception) {}
			}
		}

		/// <summary>
		/// Writes every flag, hidden ones included, as a child element holding bool.ToString(),
		/// that is "True" or "False". Element names must match the ones ReadProperties looks for. A
		/// null doc throws before the try block; an exception inside it returns the element with
		/// only the children written so far.
		/// </summary>
		public XmlElement WriteProperties(XmlDocument doc, string nodeName)
		{
			// create the element
			XmlElement elem = doc.CreateElement(nodeName);
			try 
			{
				XmlHelper.WriteElementString(doc, elem, "ignoreDefaults", IgnoreDefaults.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreChartSize", IgnoreChartSize.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreGrid", IgnoreGrid.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreGridSize", IgnoreGridSize.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreGridLocation", IgnoreGridLocation.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreCage", IgnoreCage.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreXAxis", IgnoreXAxis.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreYAxis", IgnoreYAxis.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreXPrimeAxis", IgnoreXPrimeAxis.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreYPrimeAxis", IgnoreYPrimeAxis.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignore3DXAxis", Ignore3DXAxis.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignore3DYAxis", Ignore3DYAxis.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignore3DZAxis", Ignore3DZAxis.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignorePieAxis", IgnorePieAxis.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreAngularAxis", IgnoreAngularAxis.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreRadialAxis", IgnoreRadialAxis.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreLegend", IgnoreLegend.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreLegendSize", IgnoreLegendSize.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreLegendLocation", IgnoreLegendLocation.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreChartTitle", IgnoreChartTitle.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreChartTitleSize", IgnoreChartTitleSize.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreChartTitleLocation", IgnoreChartTitleLocation.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreAnnotationSize", IgnoreAnnotationSize.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreAnnotationLocation", IgnoreAnnotationLocation.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreSeriesDrawingProperties", IgnoreSeriesDrawingProperties.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreSeriesName", IgnoreSeriesName.ToString());
				XmlHelper.WriteElementString(doc, elem, "ignoreTrends", IgnoreTrends.ToString());
				XmlHelper.WriteElementString(doc, elem, "reconcileAxisBeforeReadingProperties", ReconcileAxisBeforeReadingProperties.ToString());
			}
			catch (Exception) {}

			return elem;
		}
	}
}
