/*
 * Renders a chart as an img element by painting it into a bitmap, saving the bitmap as a file on
 * the server and pointing src at that file. Each render runs ConstructImageFileName to choose the
 * path, then ExportChart to paint and save, then writes the src, border and usemap attributes and
 * the chart's image map. At design time the file is a single fixed file in a folder read from the
 * registry; at run time each render gets a fresh name under a site-relative folder. OnInit applies
 * default sizing and seeds a new chart, and the Width and Height setters rescale chart objects
 * only after that has run. OnUnload prunes old files from the run-time folder, and the designer
 * sets InDesignTime and controlDesigner to switch between the two modes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Security;
using System.Security.Permissions;
using System.IO;
using System.ComponentModel.Design.Serialization;
using Microsoft.Win32;


namespace SolvoTro.IxsaVex.Charting
{
	#region IxsaVexWebChart Control Class
	
	[ToolboxData("<{0}:IxsaVexWebChart runat=server></{0}:IxsaVexWebChart>")]
	[DefaultProperty("Text")]
	[Designer(typeof(SolvoTro.IxsaVex.Charting.WebChartControlDesigner))]
	[LicenseProvider(typeof(LANROREXLicenseProvider))]
	[ControlBuilder(typeof(SolvoTro.IxsaVex.Charting.WebChartControlBuilder))]
	[DesignerSerializer(typeof(SolvoTro.IxsaVex.Charting.WebChartSerializer), typeof(CodeDomSerializer))]
	public class IxsaVexWebChart : WebControl
	{
		internal bool propAutoSizeChartObjects = true;
		internal ImageFormat propImageFormat = ImageFormat.Png;
		/// <summary>
		/// Chart being drawn. It is set to null when license validation throws in the constructor;
		/// ExportChart then draws warning text instead, and no image map is rendered.
		/// </summary>
		internal Chart theChart = new Chart();
		internal bool propInDesignTime = false;
		private LANROREXLicense license = null;

		/// <summary>
		/// Site-relative run-time folder ending in a backslash. GetRunTimeDirectory fills it once;
		/// while it is empty, OnUnload skips cleanup.
		/// </summary>
		private String runTimeImageDir = "";
		/// <summary>
		/// Absolute design-time folder that ends in a slash or backslash once
		/// GetDesignTimeDirectory succeeds.
		/// </summary>
		private String designTimeImageDir = "";
		private String imageFilename = "";
		/// <summary>
		/// Temp-file stem for the current run-time image, used to give each rendered image its own
		/// map name of the form stem_map.
		/// </summary>
		private String uniqueFilename = "";
		private String designTimeFileName = "dsgtime.img";

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set by WebChartControlDesigner.Initialize. When it is non-null, resizes and default
		/// sizing mark it dirty so the host persists the change.
		/// </summary>
		internal System.Web.UI.Design.ControlDesigner controlDesigner = null;
		/// <summary>
		/// Becomes true in OnInit. Until then the Width and Height setters only store values, so
		/// sizes assigned from markup do not rescale chart objects.
		/// </summary>
		internal bool HasBeenInitialized = false;
		/// <summary>
		/// OnUnload deletes at most filesToDelete files older than minutesOld minutes per unload.
		/// The FilesToDelete and MinutesOld registry values override these defaults, and a
		/// filesToDelete of 0 or less turns cleanup off.
		/// </summary>
		internal int filesToDelete = 20;
		internal int minutesOld = 30;
		/// <summary>
		/// Cleared for the duration of OnInit so that the default sizes it assigns do not call
		/// ResizeAndRepositionChartObjects.
		/// </summary>
		internal bool allowAutoSizeToOccur = true;
		
		/// <summary>
		/// Hides an inherited style property from the property grid, with a getter that only
		/// forwards to the base; the designer also strips this name in PostFilterProperties.
		/// </summary>
		[Browsable(false)]
		[Category("Appearance")]
		public override Color BackColor 
		{
			get
			{
				return base.BackColor;
			}
		}
		
		[Browsable(false)]
		[Category("Appearance")]
		public override Color BorderColor 
		{
			get
			{
				return base.BorderColor;
			}
		}

		[Browsable(false)]
		[Category("Appearance")]
		public override Unit BorderWidth 
		{
			get
			{
				return base.BorderWidth;
			}
		}
		
		[Browsable(false)]
		[Category("Appearance")]
		public override FontInfo Font 
		{
			get
			{
				return base.Font;
			}
		}

		[Browsable(false)]
		[Category("Appearance")]
		public override string CssClass 
		{
			get
			{
				return base.CssClass;
			}
		}

		[Browsable(false)]
		[Category("Appearance")]
		public override Color ForeColor 
		{
			get
			{
				return base.ForeColor;
			}
		}

		public override Unit Height 
		{
			get
			{
				return base.Height;
			}
			// Captures the old size before storing the new height so the chart can scale its
			// objects from the old size to the new one. Scaling happens only after OnInit, with
			// auto-size on and a positive width; for example, 600x400 to 600x200 passes (600,400)
			// and (600,200).
			set
			{
				Size originalSize = new Size((int)base.Width.Value, (int)base.Height.Value);
				base.Height = value;
				
				if( allowAutoSizeToOccur && HasBeenInitialized && AutoSizeChartObjects)
				{
					if( Width.Value > 0)
					{
						Size newSize = new Size((int)base.Width.Value, (int)base.Height.Value);
						theChart.ResizeAndRepositionChartObjects(originalSize, newSize);

						if( controlDesigner != null)
							controlDesigner.IsDirty = true;
					}
				}
			}
		}



		public override Unit Width 
		{
			get
			{
				return base.Width;
			}
			// Mirrors the Height setter with the roles of width and height swapped.
			set
			{
                System.Drawing.Size originalSize = new System.Drawing.Size((int)base.Width.Value, (int)base.Height.Value);
				base.Width = value;

				if( allowAutoSizeToOccur && HasBeenInitialized && AutoSizeChartObjects)
				{
					if( Height.Value > 0)
					{
						Size newSize = new Size((int)base.Width.Value, (int)base.Height.Value);
						theChart.ResizeAndRepositionChartObjects(originalSize, newSize);
						if( controlDesigner != null)
							controlDesigner.IsDirty = true;
					}
				}
			}
		}

		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Set to false to turn off auto resizing of internal chart objects.")]
		[Category("Chart")]
		public bool AutoSizeChartObjects 
		{
			get
			{
				return propAutoSizeChartObjects;
			}
			set
			{
				propAutoSizeChartObjects = value;
			}
		}

		[Browsable(true)]
		[Category("Storage")]
		public ImageFormat ImageFormat 
		{
			get
			{
				return propImageFormat;
			}
			set
			{
				propImageFormat = value;
			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Editor(typeof(SolvoTro.IxsaVex.Charting.PropertyGridUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Chart")]
		[Description("Expand to see all of the Graphic Server Chart options")]
		[TypeConverter(typeof(SolvoTro.IxsaVex.Charting.PropertyGridTypeConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public Chart Chart
		{
			get
			{
				return theChart;
			}
		}


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool InDesignTime
		{
			get
			{
				return propInDesignTime;
			}
			// Chart AutoInvalidate follows design mode. The null check covers an unlicensed
			// control, whose chart is null.
			set
			{
				propInDesignTime = value;
				if(theChart != null)
					Chart.AutoInvalidate = propInDesignTime;
			}
		}

		/// <summary>
		/// A LicenseException drops the chart instead of failing construction, so the control still
		/// renders a warning image. The design-time folder is resolved here because it needs no
		/// HTTP context.
		/// </summary>
		public IxsaVexWebChart() : base(HtmlTextWriterTag.Img)
		{
			try
			{
				license = (LANROREXLicense)LicenseManager.Validate(typeof(IxsaVexWebChart),this);
			}
			catch(LicenseException)
			{
				theChart = null;
			}

			GetDesignTimeDirectory();
		}

		/// <summary>
		/// Reads a named value under a fixed HKEY_LOCAL_MACHINE key. Any failure yields null,
		/// including a missing key, where OpenSubKey returns null and the GetValue call then throws
		/// into the catch.
		/// </summary>
		protected Object GetRegValue(String valName)
		{
			try
			{
				RegistryKey regkey = Registry.LocalMachine; 
				regkey = regkey.OpenSubKey("SOFTWARE\\SolvoTro Technologies\\IxsaVex\\1.0");
				return regkey.GetValue(valName);
			}
			catch(Exception)
			{
			}

			return null;
		}

		protected void GetDesignTimeDirectory()
		{
			try
			{
				Object regVal = GetRegValue("DesignTimeDir");

				if( regVal == null )
				{
					designTimeImageDir = "c:\\IxsaVexDsgTimeImages";
				}
				else
				{
					designTimeImageDir = regVal.ToString();
					if( designTimeImageDir.Length == 0 )
						designTimeImageDir = "c:\\IxsaVexDsgTimeImages";
				}
				// Appends a backslash unless the folder already ends in either kind of slash, so
				// C:\Images becomes C:\Images\ while D:/x/ is left alone. An empty value cannot
				// reach here because both empty cases fall back to the default folder.
				String tmpString = "";
				tmpString += designTimeImageDir[designTimeImageDir.Length-1];
				if( tmpString.CompareTo("\\") != 0 && tmpString.CompareTo("/") != 0)
				{
					designTimeImageDir += "\\";
				}
			}
			catch(Exception) 
			{ 
			}
		}
		
		protected void GetRunTimeDirectory()
		{
			// Once the folder has been resolved, later calls return at once, so the registry is
			// read at most once per control.
			if( runTimeImageDir.Length > 0 )
				return;

			try
			{
				// Without an HTTP context the folder stays empty, so a later call tries again.
				if( Context == null )
					return;

				Object regVal = GetRegValue("RunTimeDir");

				String val = "";
				if( regVal == null )
				{
					val = "IxsaVexImages";
				}
				else
				{
					val = regVal.ToString();
					if( val.Length == 0 )
						val = "IxsaVexImages";
				}
				// The folder stays site-relative; ExportChart and OnUnload join it to
				// MapPath("/"), and the img src uses it as well.
				runTimeImageDir += val;
				runTimeImageDir += "\\";

				regVal = GetRegValue("FilesToDelete");
				if( regVal != null )
				{
					// The (int) cast needs a DWORD registry value. Any other type throws, and the
					// catch keeps the default counts while the folder string is already set.
					filesToDelete = (int)regVal;
				}

				regVal = GetRegValue("MinutesOld");
				if( regVal != null )
				{
					minutesOld = (int)regVal;

					// A MinutesOld of 0 or below is raised to 1, so OnUnload never deletes an
					// image created within the last minute.
					if( minutesOld < 1 )
						minutesOld = 1;
				}

			}
			catch(Exception)
			{ 
			}
		}

		public override void Dispose() 
		{
			if (components != null) {
				components.Dispose();
			}  
			if( license != null) 
			{
				license.Dispose(); 
				license = null;
			}
			base.Dispose();
		}

		
		/// <summary>
		/// Sets imageFilename before each export. At design time every render overwrites one file,
		/// so the designer shows the latest image. At run time GetTempFileName creates an empty
		/// file whose name serves as a unique stem: tmpA1B2.tmp gives uniqueFilename tmpA1B2 and,
		/// for PNG, imageFilename IxsaVexImages\tmpA1B2.png. The temp file is then deleted.
		/// </summary>
		private void ConstructImageFileName()
		{
			try
			{
				if( InDesignTime )
				{
					imageFilename = designTimeImageDir+designTimeFileName;
				}
				else
				{
					GetRunTimeDirectory();

					String tempFile = System.IO.Path.GetTempFileName();
					System.IO.FileInfo fi = new System.IO.FileInfo(tempFile);
					uniqueFilename = fi.Name.Replace(".tmp","");
					imageFilename = runTimeImageDir+System.IO.Path.GetFileNameWithoutExtension(tempFile);

					// Maps each well-known format to its extension and falls back to .tmp for any
					// other format.
					if( ImageFormat.Png == ImageFormat )
						imageFilename += ".png";
					else if( ImageFormat.Emf == ImageFormat )
						imageFilename += ".emf";
					else if( ImageFormat.Bmp == ImageFormat )
						imageFilename += ".bmp";
					else if( ImageFormat.Gif == ImageFormat )
						imageFilename += ".gif";
					else if( ImageFormat.Jpeg == ImageFormat )
						imageFilename += ".jpg";
					else if( ImageFormat.Tiff == ImageFormat )
						imageFilename += ".tif";
					else if( ImageFormat.Wmf == ImageFormat )
						imageFilename += ".wmf";
					else
						imageFilename += ".tmp";

					System.IO.File.Delete(tempFile);
				}
			}
			catch(Exception) 
			{ 
			}

			try 
			{
				// Only the absolute design-time folder is created here; the run-time folder is
				// assumed to exist under the site root.
				if( InDesignTime )
					System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(imageFilename));
			}
			catch(Exception)
			{
			}
			
		}

		/// <summary>
		/// Paints the chart into a bitmap of the given size and saves it in ImageFormat. With an
		/// HTTP context the path is placed under the site root through MapPath("/"); without one,
		/// imageFilename is used as is, which at design time is already absolute. Write permission
		/// on the target folder is asserted only around the save. All failures are swallowed, so
		/// the caller still emits a src attribute.
		/// </summary>
		private void ExportChart(int iWidth, int iHeight)
		{
			try
			{
				Bitmap bm = new System.Drawing.Bitmap(iWidth, iHeight);
				System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bm);

				if( theChart != null )
				{
                    // The chart is sized to the bitmap before painting so that its layout fills
                    // the output image exactly.
                    theChart.Size = new Size(iWidth, iHeight);
                    System.Windows.Forms.PaintEventArgs p = new PaintEventArgs(g, new Rectangle(0, 0, iWidth, iHeight));
                    theChart.Paint(p, true);
				}
				else
				{
					Font f = new Font("Ariel", 12);
					SolidBrush b = new SolidBrush(Color.Red);
					PointF pt = new PointF(0,0);
					System.Windows.Forms.PaintEventArgs p = new PaintEventArgs(g, new Rectangle(0, 0, iWidth, iHeight));
					p.Graphics.DrawString("Unlicensed copy of \nIxsaVexWebChart!",f,b,pt);
				}

				String fullPath = "";
				if( Context != null)
				{
					fullPath = Context.Server.MapPath("/");
					fullPath += imageFilename;
				}
				else
				{
					fullPath = imageFilename;
				}

				try
				{
					PermissionSet ps = new PermissionSet(PermissionState.None);
					String dirString = System.IO.Path.GetDirectoryName(fullPath);
					ps.AddPermission(new FileIOPermission(FileIOPermissionAccess.Write, dirString));
					ps.Assert();

					bm.Save(fullPath, ImageFormat);

					ps.Deny();
				}
				catch(Exception)
				{
				}

				g.Dispose();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// At run time each render writes a new image file, so every request adds one file to the
		/// folder that OnUnload later prunes.
		/// </summary>
		protected override void AddAttributesToRender(HtmlTextWriter output)
		{
			try
			{
				ConstructImageFileName();

				ExportChart((int)Width.Value, (int)Height.Value);
				
				String fileWithRightPath = "";
				if( InDesignTime )
				{
					fileWithRightPath = imageFilename;
				}
				else
				{
					// Builds a src relative to the page, with one "..\\" for each folder between
					// the page and the site root. The request path already includes the
					// application folders, so "/app/sub/page.aspx" has 3 slashes, and 3 - 1 = 2,
					// giving "..\\..\\IxsaVexImages\\x.png".
					String serverPath = Context.Server.MapPath("/");
					String appPath = Context.Request.PhysicalApplicationPath;
					String relativeAppPath = appPath.Remove( 0, serverPath.Length );

					int appNesting = 0;
					for( int i=0; i<relativeAppPath.Length; ++i )
					{
						if( relativeAppPath[i] == '\\' || relativeAppPath[i] == '/' )
							appNesting++;
					}

					String path = Context.Request.Path;
					int pathNesting = 0;
					for( int i=0; i<path.Length; ++i )
					{
						if( path[i] == '\\' || path[i] == '/' )
							pathNesting++;
					}

					//subtract 1, since always have at least file name in directory.
					pathNesting -= 1;

					appNesting = pathNesting;

					for( int i=0; i<appNesting; ++i )
						fileWithRightPath += "..\\";

					fileWithRightPath += imageFilename;
				}

				// The third argument false writes the src value without HTML encoding.
				output.AddAttribute(HtmlTextWriterAttribute.Src, fileWithRightPath, false);
				output.AddAttribute("BORDER","0", false);
				// The usemap name must match the map name passed to RenderImageMap below; a stem
				// of tmpA1B2 gives #tmpA1B2_map for both.
				if( uniqueFilename == null )
					output.AddAttribute("USEMAP","#chartmap", false);
				else
					output.AddAttribute("USEMAP","#"+uniqueFilename+"_map", false);

				// The image map is written only at run time and only for a licensed chart; the
				// design surface gets just the image.
				if( theChart != null && !InDesignTime )
					theChart.RenderImageMap(output, uniqueFilename+"_map");

			}
			catch(Exception)
			{
			}

			// Base attributes are added after src and usemap, and this call runs even when
			// building the path throws.
			base.AddAttributesToRender(output);
		}

		protected override void Render(HtmlTextWriter output)
		{
			base.Render(output);
		}

		protected override void RenderContents(HtmlTextWriter output) 
		{ 
			base.RenderContents(output);
		}

		/// <summary>
		/// Auto-size is suspended so that the assignments below do not rescale chart objects. An
		/// unset dimension takes 600 or 400 only when the chart already has that size. If both are
		/// still 0, the control becomes 600x400, the chart fits its controls to that size and is
		/// seeded. A chart sized -1 by -1 is treated as new and seeded without changing the
		/// control's size.
		/// </summary>
		protected override void OnInit(System.EventArgs e) 
		{
			allowAutoSizeToOccur = false;

			HasBeenInitialized = true;

			if( Width.Value == 0 )
			{
				if( theChart != null && 600 == theChart.Size.Width )
				{
					Width = 600;
				}
			}

			if( Height.Value == 0 )
			{
				if( theChart != null && 400 == theChart.Size.Height )
				{
					Height = 400;
				}
			}

			if( Width.Value == 0 && Height.Value == 0 )
			{
				Width = 600;
				Height = 400;
				if( theChart != null )
				{
					theChart.BestFitControlsInChart(new System.Drawing.Size((int)Width.Value,(int)Height.Value));
					FirstTimeChartInit();
				}

				if( controlDesigner != null)
					controlDesigner.IsDirty = true;
			}
			else if( theChart != null && theChart.Size.Width == -1 )
			{
				if( theChart.Size.Height == -1 )
				{
					FirstTimeChartInit();
				}
			}

			base.OnInit(e);
			allowAutoSizeToOccur = true;
		}

		/// <summary>
		/// Seeds a new chart with two named series, a simple legend border, five major Y ticks with
		/// a whole-number label mask, and cage walls that are white inside and light gray with
		/// Transparency 65 outside. It needs a non-null chart, which OnInit checks before calling.
		/// ReconcileDataAndRecalc runs last, after every setting is in place.
		/// </summary>
		internal void FirstTimeChartInit()
		{
			theChart.AddSeries();
			theChart.AddSeries();

			theChart.GetSeriesDrawing(0).SeriesName = "Series 1";
			theChart.GetSeriesDrawing(1).SeriesName = "Series 2";
            theChart.Legend.Border.BorderType = BorderType.Simple;

            theChart.Grid.AxisY.MajorTickCount = 5;
			theChart.Grid.AxisY.LabelFormatMask = "#0.";
			theChart.Grid.AxisX.majorTickInterval = 1;

			theChart.Grid.Axis3DX.majorTickInterval = 1;
			theChart.Grid.Axis3DY.MajorTickCount = 5;
			theChart.Grid.Axis3DY.LabelFormatMask = "#0.";

			theChart.Grid.Cage.Outline.Color = Color.FromArgb(228,228,228);

			theChart.Grid.Cage.WallBottom.InteriorBackground.Color = Color.White;
			theChart.Grid.Cage.WallBottom.InteriorBackground.Transparency = 0;
			theChart.Grid.Cage.WallBottom.ExteriorBackground.Color = Color.LightGray;
			theChart.Grid.Cage.WallBottom.ExteriorBackground.Transparency = 65;

			theChart.Grid.Cage.WallBack.InteriorBackground.Color = Color.White;
			theChart.Grid.Cage.WallBack.InteriorBackground.Transparency = 0;
			theChart.Grid.Cage.WallBack.ExteriorBackground.Color = Color.LightGray;
			theChart.Grid.Cage.WallBack.ExteriorBackground.Transparency = 65;

			theChart.Grid.Cage.WallRight.InteriorBackground.Color = Color.White;
			theChart.Grid.Cage.WallRight.InteriorBackground.Transparency = 0;
			theChart.Grid.Cage.WallRight.ExteriorBackground.Color = Color.LightGray;
			theChart.Grid.Cage.WallRight.ExteriorBackground.Transparency = 65;

			theChart.Grid.Cage.WallFront.InteriorBackground.Color = Color.White;
			theChart.Grid.Cage.WallFront.InteriorBackground.Transparency = 0;
			theChart.Grid.Cage.WallFront.ExteriorBackground.Color = Color.LightGray;
			theChart.Grid.Cage.WallFront.ExteriorBackground.Transparency = 65;

			theChart.Grid.Cage.WallLeft.InteriorBackground.Color = Color.White;
			theChart.Grid.Cage.WallLeft.InteriorBackground.Transparency = 0;
			theChart.Grid.Cage.WallLeft.ExteriorBackground.Color = Color.LightGray;
			theChart.Grid.Cage.WallLeft.ExteriorBackground.Transparency = 65;

			theChart.Grid.Cage.WallTop.InteriorBackground.Color = Color.White;
			theChart.Grid.Cage.WallTop.InteriorBackground.Transparency = 0;
			theChart.Grid.Cage.WallTop.ExteriorBackground.Color = Color.LightGray;
			theChart.Grid.Cage.WallTop.ExteriorBackground.Transparency = 65;

			theChart.ReconcileDataAndRecalc();
		}

		/// <summary>
		/// Asks the designer to redraw the design-time HTML; it does nothing at run time or before
		/// a designer is attached.
		/// </summary>
		public void RegenDesignTimeHtml()
		{
			if( InDesignTime && controlDesigner != null)
				controlDesigner.UpdateDesignTimeHtml();
		}

		/// <summary>
		/// Prunes the shared run-time folder, deleting files created more than minutesOld minutes
		/// ago, up to filesToDelete files per unload. With the defaults of 20 and 30, one unload
		/// removes at most 20 files older than 30 minutes, whichever request created them. Files
		/// that fail to delete are not counted. Cleanup is skipped at design time and when the
		/// folder was never resolved.
		/// </summary>
		protected override void OnUnload(System.EventArgs e) 
		{ 
			if( filesToDelete <= 0 )
				return;

			try
			{
				if( !InDesignTime && runTimeImageDir.Length > 0 )
				{
					String imgDir = Context.Server.MapPath("/");
					imgDir += runTimeImageDir;

					String[] fileList = Directory.GetFiles(imgDir);
					int count = 0;
					
					PermissionSet ps = new PermissionSet(PermissionState.None);
					ps.AddPermission(new FileIOPermission(FileIOPermissionAccess.AllAccess, imgDir));
					ps.Assert();

					foreach( String file in fileList )
					{
						DateTime d = File.GetCreationTime(file);
						DateTime now = DateTime.Now;
						DateTime testDateTime = now.AddMinutes(minutesOld * -1);
						if( d < testDateTime )
						{
							try
							{
								File.Delete(file);
								count++;
							}
							catch(Exception)
							{ //can't delete for some reason
							}
						}
						if( count >= filesToDelete )
							break;
					}

					ps.Deny();
				}
			}
			catch(Exception) 
			{ 
			}

			base.OnUnload(e);
		} 
	}
	#endregion //IxsaVexWebChart
	

}
