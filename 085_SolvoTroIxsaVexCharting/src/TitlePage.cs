/*
 * Holds a property-sheet tab for a chart's title and a helper that orders data points by value.
 * The tab follows the other pages: InitPage stores the chart and loads the controls with
 * initializingPage set. Spinner changes reach the title at once and again on focus loss. Text is
 * written only on focus loss. The two buttons open dialogs on the title's own background and
 * text-format objects. UpdatePage re-reads location and size, but not text. DataPointSorter reads
 * one component per point and returns point indices from largest value to smallest.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using SolvoTro.IxsaVex.SeriesData;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>
	/// Summary description for TitlePage.
	/// </summary>
	public class TitlePage : System.Windows.Forms.TabPage, IPropertyPage
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textEdit;
		private System.Windows.Forms.NumericUpDown xLocationEdit;
		private System.Windows.Forms.NumericUpDown yLocationEdit;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown widthEdit;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown heightEdit;
		private System.Windows.Forms.Button backgroundButton;
		private System.Windows.Forms.Button fontButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		internal Chart				chart = null;

		internal IxsaVexPropertySheet	propSheet;
		/// <summary>
		/// Set while InitPage or UpdatePage fills the spinners. Without it, loading X first would
		/// write Point(X, 0) to the title before Y is loaded, because yLocationEdit still holds its
		/// default.
		/// </summary>
		internal bool				initializingPage = false;

		public TitlePage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.Text = "Title";
		}

		internal void InitPage(Chart c, IxsaVexPropertySheet sheet)
		{
			// Assign reference variables
			this.chart		= c;
			this.propSheet	= sheet;

			this.initializingPage = true;

			this.textEdit.Text = chart.ChartTitle.Text;
			// Values outside -10000 to 10000, or a negative width or height (the size spinners
			// keep the default minimum of 0), make these assignments throw
			// ArgumentOutOfRangeException.
			this.xLocationEdit.Value	= (decimal) chart.ChartTitle.Location.X;
			this.yLocationEdit.Value	= (decimal) chart.ChartTitle.Location.Y;
			this.widthEdit.Value		= (decimal) chart.ChartTitle.Size.Width;
			this.heightEdit.Value		= (decimal) chart.ChartTitle.Size.Height;

			this.initializingPage = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            this.textEdit = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.xLocationEdit = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.yLocationEdit = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.widthEdit = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.heightEdit = new System.Windows.Forms.NumericUpDown();
            this.backgroundButton = new System.Windows.Forms.Button();
            this.fontButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.xLocationEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.yLocationEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // textEdit
            // 
            this.textEdit.Location = new System.Drawing.Point(80, 16);
            this.textEdit.Name = "textEdit";
            this.textEdit.Size = new System.Drawing.Size(264, 20);
            this.textEdit.TabIndex = 2;
            this.textEdit.Text = "";
            this.textEdit.Leave += new System.EventHandler(this.textEdit_Leave);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(48, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "&Text:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "&X Location:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // xLocationEdit
            // 
            this.xLocationEdit.Location = new System.Drawing.Point(80, 52);
            this.xLocationEdit.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.xLocationEdit.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.xLocationEdit.Name = "xLocationEdit";
            this.xLocationEdit.Size = new System.Drawing.Size(64, 20);
            this.xLocationEdit.TabIndex = 4;
            this.xLocationEdit.ValueChanged += new System.EventHandler(this.xLocationEdit_ValueChanged);
            this.xLocationEdit.Leave += new System.EventHandler(this.xLocationEdit_Leave);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "&Y Location:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // yLocationEdit
            // 
            this.yLocationEdit.Location = new System.Drawing.Point(80, 80);
            this.yLocationEdit.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.yLocationEdit.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.yLocationEdit.Name = "yLocationEdit";
            this.yLocationEdit.Size = new System.Drawing.Size(64, 20);
            this.yLocationEdit.TabIndex = 6;
            this.yLocationEdit.ValueChanged += new System.EventHandler(this.yLocationEdit_ValueChanged);
            this.yLocationEdit.Leave += new System.EventHandler(this.yLocationEdit_Leave);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(164, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 16);
            this.label4.TabIndex = 7;
            this.label4.Text = "&Width:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // widthEdit
            // 
            this.widthEdit.Location = new System.Drawing.Point(208, 52);
            this.widthEdit.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.widthEdit.Name = "widthEdit";
            this.widthEdit.Size = new System.Drawing.Size(64, 20);
            this.widthEdit.TabIndex = 8;
            this.widthEdit.ValueChanged += new System.EventHandler(this.widthEdit_ValueChanged);
            this.widthEdit.Leave += new System.EventHandler(this.widthEdit_Leave);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(164, 84);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 16);
            this.label5.TabIndex = 9;
            this.label5.Text = "&Height:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // heightEdit
            // 
            this.heightEdit.Location = new System.Drawing.Point(208, 80);
            this.heightEdit.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.heightEdit.Name = "heightEdit";
            this.heightEdit.Size = new System.Drawing.Size(64, 20);
            this.heightEdit.TabIndex = 10;
            this.heightEdit.ValueChanged += new System.EventHandler(this.heightEdit_ValueChanged);
            this.heightEdit.Leave += new System.EventHandler(this.heightEdit_Leave);
            // 
            // backgroundButton
            // 
            this.backgroundButton.Location = new System.Drawing.Point(80, 120);
            this.backgroundButton.Name = "backgroundButton";
            this.backgroundButton.Size = new System.Drawing.Size(88, 23);
            this.backgroundButton.TabIndex = 11;
            this.backgroundButton.Text = "&Background...";
            this.backgroundButton.Click += new System.EventHandler(this.backgroundButton_Click);
            // 
            // fontButton
            // 
            this.fontButton.Location = new System.Drawing.Point(188, 120);
            this.fontButton.Name = "fontButton";
            this.fontButton.Size = new System.Drawing.Size(84, 23);
            this.fontButton.TabIndex = 13;
            this.fontButton.Text = "Text &Format...";
            this.fontButton.Click += new System.EventHandler(this.fontButton_Click);
            // 
            // TitlePage
            // 
            this.Controls.Add(this.fontButton);
            this.Controls.Add(this.backgroundButton);
            this.Controls.Add(this.heightEdit);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.widthEdit);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.yLocationEdit);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.xLocationEdit);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textEdit);
            this.Name = "TitlePage";
            this.Size = new System.Drawing.Size(500, 430);
            ((System.ComponentModel.ISupportInitialize)(this.xLocationEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.yLocationEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightEdit)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Text is committed only when focus leaves the box, not on each keystroke, and UpdatePage
		/// never refreshes it.
		/// </summary>
		private void textEdit_Leave(object sender, System.EventArgs e)
		{
			chart.ChartTitle.Text =  this.textEdit.Text;
		}

		private void xLocationEdit_Leave(object sender, System.EventArgs e)
		{
			// Location is a Point value, so the whole Point is rebuilt from both spinners rather
			// than changing X alone; the size handlers do the same with Size.
			chart.ChartTitle.Location = new Point( (int) this.xLocationEdit.Value, (int) this.yLocationEdit.Value);
		}

		private void yLocationEdit_Leave(object sender, System.EventArgs e)
		{
			chart.ChartTitle.Location = new Point( (int) this.xLocationEdit.Value, (int) this.yLocationEdit.Value);
		}

		private void widthEdit_Leave(object sender, System.EventArgs e)
		{
			chart.ChartTitle.Size = new Size( (int) this.widthEdit.Value, (int) this.heightEdit.Value);
		}

		private void heightEdit_Leave(object sender, System.EventArgs e)
		{
			chart.ChartTitle.Size = new Size( (int) this.widthEdit.Value, (int) this.heightEdit.Value);
		}

		private void xLocationEdit_ValueChanged(object sender, System.EventArgs e)
		{
			if (!this.initializingPage)
			{
				chart.ChartTitle.Location = new Point( (int) this.xLocationEdit.Value, (int) this.yLocationEdit.Value);
			}
		}

		private void yLocationEdit_ValueChanged(object sender, System.EventArgs e)
		{
			if (!this.initializingPage)
			{
				chart.ChartTitle.Location = new Point( (int) this.xLocationEdit.Value, (int) this.yLocationEdit.Value);
			}
		}

		private void widthEdit_ValueChanged(object sender, System.EventArgs e)
		{
			if (!this.initializingPage)
			{
				chart.ChartTitle.Size = new Size( (int) this.widthEdit.Value, (int) this.heightEdit.Value);
			}
		}

		private void heightEdit_ValueChanged(object sender, System.EventArgs e)
		{
			if (!this.initializingPage)
			{
				chart.ChartTitle.Size = new Size( (int) this.widthEdit.Value, (int) this.heightEdit.Value);
			}
		}

		private void backgroundButton_Click(object sender, System.EventArgs e)
		{
			// Passes the title's own Background object, and nothing is done here with ShowDialog's
			// result.
			BackgroundDlg backgroundDlg = new BackgroundDlg(chart.ChartTitle.Background);
			backgroundDlg.ShowDialog(this);
		}

		private void fontButton_Click(object sender, System.EventArgs e)
		{
			TextFormatDlg fontDlg = new TextFormatDlg(chart.ChartTitle.TextFormat);
			fontDlg.ShowDialog(this);
		}

		#region IPropertyPage Members

		public void UpdatePage()
		{
			// Raised around the reload so these four assignments do not trigger the ValueChanged
			// handlers, which would rewrite the title with mixed old and new values.
			this.initializingPage = true;
			this.xLocationEdit.Value	= (decimal) chart.ChartTitle.Location.X;
			this.yLocationEdit.Value	= (decimal) chart.ChartTitle.Location.Y;
			this.widthEdit.Value		= (decimal) chart.ChartTitle.Size.Width;
			this.heightEdit.Value		= (decimal) chart.ChartTitle.Size.Height;
			this.initializingPage = false;
		}
		#endregion
	}

	// Sorter class to set order index for SWL list
	[CLSCompliant(true)]
	public class DataPointSorter
	{
		// Declaration IComparable class to sort SortObjects correctly
		protected class SortObject : IComparable
		{
			// Data members
			internal int index;
			/// <summary>
			/// The compared value; index keeps the data point position it came from, so the order
			/// can be mapped back to points.
			/// </summary>
			internal double val;

			// Methods
			public SortObject(int i, double v)
			{
				index = i;
				val = v;
			}

			/// <summary>
			/// Inverts the usual sign and returns 1 when this value is smaller, so ArrayList.Sort
			/// puts larger values first. obj must be a SortObject or the cast throws.
			/// </summary>
			public int CompareTo(Object obj)
			{
				// Compare 2 values
				// Equal
				if (this.val == ((SortObject) obj).val)
					return 0;
					// Greater than
				else if (this.val < ((SortObject) obj).val)
					return 1;
					// Less than
				else
					return -1;
			}
		}

		// Methods of DataPointSorter
		public DataPointSorter()
		{
		}

		/// <summary>
		/// Returns the indices dpStart through dpEnd ordered by descending value: values 3, 7, 5 at
		/// points 0, 1, 2 give {1, 2, 0}. When dpEnd = dpStart - 1 the result is empty; a smaller
		/// dpEnd makes dpCount negative, and allocating oi_vals throws OverflowException.
		/// </summary>
		public int[] Sort(Series s, SeriesComponent comp, int dpStart, int dpEnd)
		{
			// Collect all the index and value pairs
			int	dpCount = dpEnd - dpStart + 1;
			// ArrayList.Sort is not stable, so points with equal values may come back in any
			// relative order.
			ArrayList	sortares = new ArrayList();
			double		val;
			for (int i = dpStart; i <= dpEnd; i++)
			{		
				// Calls GetValue once per point in the inclusive range, so a range of 10 points
				// means 10 reads.
				val = s.GetValue(comp, i);
				sortares.Add(new SortObject(i, val));
			}

			// Sort
			sortares.Sort();

			// Get results
			int[] oi_vals = new int[dpCount];
			// Position i in the result holds the index of the i-th largest value, not the value
			// itself.
			for (int i = 0; i < dpCount; i++)
				oi_vals[i] = ((SortObject) sortares[i]).index;

			return oi_vals;
		}
	}
}
