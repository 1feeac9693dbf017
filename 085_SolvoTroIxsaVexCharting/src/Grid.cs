/*
 * Holds one chart plot area: its position, margins and clip flags, an AxisTypes-keyed map with ten
 * axis kinds, cage, surface-chart, limit-line and error-bar settings, and three lists of drawing
 * objects that it paints and hit-tests. The lists start empty and are refilled by
 * GenerateGridDrawingObjects. That method first prepares error values, then collects drawing
 * objects from the series trends, the chart type helper, the active axes and the limit lines.
 * Paint draws those lists inside clip regions built from the margins, with the origin moved to the
 * grid's Location, and the mouse and image map methods walk the same lists. Settings persist in
 * two formats: a fixed-order element stream, and an XML node form whose children are looked up by
 * name.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using SolvoTro.IxsaVex.SeriesData;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>
	/// Grid
	/// </summary>
	[BrowsableAttribute( true )]
	[DescriptionAttribute("Expand to see the Grid Options")]
	[TypeConverter( typeof( GridConverter ) )]
	public class Grid : VisualChartObject
	{
		#region Internal Fields
		/// <summary>
		/// Text for the grid's own area in the image map output; its setter fires no change or
		/// layout event.
		/// </summary>
		internal String propTooltipText = "Grid";

        /// <summary>
        /// Pixel gaps between the grid's edges and the axis rectangle. GetAxisRectangle uses them
        /// for axis layout and Paint uses them for the margin clip; changing one through its
        /// property triggers a layout recalculation.
        /// </summary>
        internal int propMarginAxisLeft = 40;
        internal int propMarginAxisRight = 40;
        internal int propMarginAxisTop = 40;
        internal int propMarginAxisBottom = 40;
        /// <summary>
        /// When true, Paint shrinks the margin clip rectangle on that side by the matching margin,
        /// so series are cut off at the axis edge; when false, that side of the clip reaches the
        /// grid edge. These flags only affect painting, so their setters fire a change event rather
        /// than a layout recalculation.
        /// </summary>
        internal bool propClipToLeftMargin = true;
        internal bool propClipToRightMargin = true;
        internal bool propClipToTopMargin = true;
        internal bool propClipToBottomMargin = true;

        /// <summary>
        /// These instances are created here and never replaced in this class, so the constructor
        /// subscribes to their change events once.
        /// </summary>
        internal Cage propCage = new Cage();
        internal SurfaceChart propSurfaceChart = new SurfaceChart();

        internal LimitLine propLimitLines = new LimitLine();

        /// <summary>
        /// Created in the constructor rather than here, because each error bar takes the X and X
        /// prime or the Y and Y prime axes, which exist only after the axes are added to the map.
        /// </summary>
        internal ErrorBarX propErrorBarX;
        internal ErrorBarY propErrorBarY;

        /// <summary>
        /// Graphics transform captured by PrepareCoordinateSystem before the grid translation;
        /// ResetCoordinateSystem puts it back, and Paint hands it to every child drawing object.
        /// </summary>
        internal Matrix matrixSaved;
		#endregion

		#region Internal Variables
		/// <summary>
		/// Axis instances keyed by AxisTypes. The constructor creates all ten supported kinds, and
		/// lookups through ActivateAxis, ActivateRequiredAxis or GetAxis add missing ones through
		/// AddAxisToMap.
		/// </summary>
		private AxisList axisList = new AxisList();

        /// <summary>
        /// Emptied and refilled by GenerateGridDrawingObjects and empty at construction, so nothing
        /// is painted or hit-tested before that runs. Paint draws the clip list first, then the
        /// trend list, then the axis list, so later lists appear on top.
        /// </summary>
        internal ArrayList visualGridObjListClip = new ArrayList(); 
        internal ArrayList visualAxisList = new ArrayList(); 
        internal ArrayList visualGridObjListTrend = new ArrayList(); 

        /// <summary>
        /// Data point range, -1 by default, handed unchanged to the axes, series and chart type
        /// helper. How -1 or an out-of-range value is treated is left to those callees, and nothing
        /// here checks that start does not exceed end.
        /// </summary>
        private int startDataPoint = -1;
        private int endDataPoint = -1;

        /// <summary>
        /// Read by WantsMouseEvent and PaintSelectionGraphics; within this class it is only ever
        /// reset to false, by the single-argument IsPointInObject.
        /// </summary>
        internal bool internalObjectSelected = false;

        /// <summary>
        /// Hold the grid and margin clip regions only while Paint draws its children; Paint sets
        /// both before the child loops and sets both to null afterwards, including when painting
        /// threw.
        /// </summary>
        internal Region curGridClipRegion = null;
        internal Region curMarginClipRegion = null;
        #endregion Internal Variables

        #region Public Properties

        /// <summary>
        /// Setting the start or end data point triggers a layout recalculation so axes and drawing
        /// objects pick up the new range; values are stored as given with no range check.
        /// </summary>
        [DefaultValue(-1)]
        [Category("Grid")]
		[Browsable(true)]
        [DescriptionAttribute("Specify the start data point for the data point range to display.")]
        [NotifyParentProperty(true)]
        public int StartDataPoint 
		{
			get
			{
                return this.startDataPoint; 
			}
			set
			{
                // The value is stored before the event fires, so any relayout triggered by the
                // event sees the new value.
                this.startDataPoint = value; 
                this.FireRecalcLayoutEvent();
			}
		}

		[DefaultValue(-1)]
		[Category("Grid")]
		[Browsable(true)]
		[DescriptionAttribute("Specify the end data point for the data point range to display.")]
		[NotifyParentProperty(true)]
		public int EndDataPoint
		{
			get
			{
				return this.endDataPoint; 
			}
			set
			{
				this.endDataPoint = value; 
				this.FireRecalcLayoutEvent();
			}
		}

        /// <summary>
        /// Margins are stored without clamping. GetAxisRectangle keeps the axis size at least 2
        /// pixels even when margins exceed the grid size, but Paint subtracts the margins from the
        /// clip rectangle as given.
        /// </summary>
        [DefaultValue(40)]
        [Category("Grid")]
		[Browsable(true)]
        [DescriptionAttribute("Defines the left axis margin.")]
        [NotifyParentProperty(true)]
        public int MarginAxisLeft 
		{
			get
			{
                return this.propMarginAxisLeft; 
			}
			set
			{
                this.propMarginAxisLeft = value; 
                this.FireRecalcLayoutEvent();
			}
		}

        [DefaultValue(40)]
        [Category("Grid")]
		[Browsable(true)]
        [DescriptionAttribute("Defines the right axis margin.")]
        [NotifyParentProperty(true)]
        public int MarginAxisRight
        {
			get
			{
                return this.propMarginAxisRight; 
			}
			set
			{
                this.propMarginAxisRight = value; 
                this.FireRecalcLayoutEvent();
			}
		}

        [DefaultValue(40)]
        [Category("Grid")]
		[Browsable(true)]
        [DescriptionAttribute("Defines the top axis margin.")]
        [NotifyParentProperty(true)]
        public int MarginAxisTop 
		{
			get
			{
                return this.propMarginAxisTop; 
			}
			set
			{
                this.propMarginAxisTop = value; 
                this.FireRecalcLayoutEvent();
			}
		}

        [DefaultValue(40)]
        [Category("Grid")]
		[Browsable(true)]
        [DescriptionAttribute("Defines the bottom axis margin.")]
        [NotifyParentProperty(true)]
        public int MarginAxisBottom 
		{
			get
			{
                return this.propMarginAxisBottom; 
			}
			set
			{
                this.propMarginAxisBottom = value; 
                this.FireRecalcLayoutEvent();
			}
		}

        [DefaultValue(true)]
        [Category("Grid")]
		[Browsable(true)]
        [DescriptionAttribute("Set to true to clip series at left margin.")]
        [NotifyParentProperty(true)]
        public bool ClipToLeftMargin 
		{
			get
			{
                return this.propClipToLeftMargin; 
			}
			set
			{
                // Only a change event, because clipping alters what is painted but not the axis
                // rectangle.
                this.propClipToLeftMargin = value;
                this.FireChangedEvent();
			}
		}

        [DefaultValue(true)]
        [Category("Grid")]
		[Browsable(true)]
        [DescriptionAttribute("Set to true to clip series at right margin.")]
        [NotifyParentProperty(true)]
        public bool ClipToRightMargin 
		{
			get
			{
                return this.propClipToRightMargin; 
			}
			set
			{
                this.propClipToRightMargin = value; 
                this.FireChangedEvent();
			}
		}

        [DefaultValue(true)]
        [Category("Grid")]
		[Browsable(true)]
        [DescriptionAttribute("Set to true to clip series at top margin.")]
        [NotifyParentProperty(true)]
        public bool ClipToTopMargin 
		{
			get
			{
                return this.propClipToTopMargin; 
			}
			set
			{
                this.propClipToTopMargin = value; 
                this.FireChangedEvent();
			}
		}

        [DefaultValue(true)]
        [Category("Grid")]
		[Browsable(true)]
        [DescriptionAttribute("Set to true to clip series at bottom margin.")]
        [NotifyParentProperty(true)]
        public bool ClipToBottomMargin 
		{
			get
			{
                return this.propClipToBottomMargin; 
			}
			set
			{
                this.propClipToBottomMargin = value; 
                this.FireChangedEvent();
			}
		}

        /// <summary>
        /// X Axis
        /// </summary>
		[Category("Axis")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see x axis properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public AxisX AxisX
        {
            get
            {
                // Each axis property casts the entry stored under its AxisTypes key. The
                // constructor adds every one of these keys through AddAxisToMap, which stores an
                // instance of the matching class.
                return (AxisX)this.axisList[AxisTypes.X];
            }
        }

        /// <summary>
        /// X Prime Axis
        /// </summary>
		[Category("Axis")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see x prime axis properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public AxisXPrime AxisXPrime
        {
            get
            {
                return (AxisXPrime)this.axisList[AxisTypes.XPrime];
            }
        }

        /// <summary>
        /// Y Axis
        /// </summary>
		[Category("Axis")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see y axis properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public AxisY AxisY
        {
            get
            {
                return (AxisY)this.axisList[AxisTypes.Y];
            }
        }

        /// <summary>
        /// Y Prime Axis
        /// </summary>
		[Category("Axis")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see y prime axis properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public AxisYPrime AxisYPrime
        {
            get
            {
                return (AxisYPrime)this.axisList[AxisTypes.YPrime];
            }
        }

        /// <summary>
        /// Radial Axis
        /// </summary>
		[Category("Axis")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see radial axis properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public AxisRadial AxisRadial
        {
            get
            {
                return (AxisRadial)this.axisList[AxisTypes.Radius];
            }
        }

        /// <summary>
        /// Angular Axis
        /// </summary>
		[Category("Axis")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see angular axis properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public AxisAngular AxisAngular
        {
            get
            {
                return (AxisAngular)this.axisList[AxisTypes.Angle];
            }
        }

        /// <summary>
        /// Pie Axis
        /// </summary>
		[Category("Axis")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see pie axis properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public AxisPie AxisPie
        {
            get
            {
                return (AxisPie)this.axisList[AxisTypes.Pie];
            }
        }

        /// <summary>
        /// X 3D Axis
        /// </summary>
		[Category("Axis")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see 3D x axis properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public Axis3DX Axis3DX
        {
            get
            {
                return (Axis3DX)this.axisList[AxisTypes.X3D];
            }
        }

        /// <summary>
        /// Y 3D Axis
        /// </summary>
		[Category("Axis")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see 3D y axis properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public Axis3DY Axis3DY
        {
            get
            {
                return (Axis3DY)this.axisList[AxisTypes.Y3D];
            }
        }

        /// <summary>
        /// Z 3D Axis
        /// </summary>
		[Category("Axis")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see 3D z axis properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public Axis3DZ Axis3DZ
        {
            get
            {
                return (Axis3DZ)this.axisList[AxisTypes.Z3D];
            }
        }

        /// <summary>
        /// Cage
        /// </summary>
		[Category("Cage")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see cage and related 3D properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public Cage Cage
        {
            get
            {
                // Cage, SurfaceChart and LimitLines expose the instances the grid subscribed to;
                // callers change their settings in place, because no setter exists to replace
                // them.
                return this.propCage; 
            }
        }

        /// <summary>
        /// SurfaceChart
        /// </summary>
		[Category("SurfaceChart")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see properties specific to 3D surface charts.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public SurfaceChart SurfaceChart
        {
            get
            {
                return this.propSurfaceChart; 
            }
        }

        /// <summary>
        /// LimitLines
        /// </summary>
		[Category("LimitLines")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see limit line properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public LimitLine LimitLines
        {
            get
            {
                return this.propLimitLines; 
            }
        }
        
        /// <summary>
        /// X error bar
        /// </summary>
		[Category("ErrorBar")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see x error bar properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public ErrorBarX ErrorBarX
        {
            get
            {
                return this.propErrorBarX; 
            }
        }

        /// <summary>
        /// Y error bar
        /// </summary>
        [Category("ErrorBar")]
		[Browsable(true)]
        [DescriptionAttribute("Expand to see y error bar properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [ReadOnly(true)]
        public ErrorBarY ErrorBarY
        {
            get
            {
                return this.propErrorBarY; 
            }
        }
        
        /// <summary>
        /// TooltipText
        /// Specifies the text that appears in the image map tooltip
        /// </summary>
		[Category("Data")]
		[Browsable(true)]
		[DescriptionAttribute("Indicates the text to display in the popup tooltip.")]
        [DefaultValue("Grid")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [NotifyParentProperty(true)]
        public String TooltipText 
		{
			get
			{
                return this.propTooltipText; 
			}
			set
			{
                this.propTooltipText = value; 
			}
		}
        #endregion Public Properties

		#region Constructors & Destructors
		public Grid()
		{
			// Default placement is 50,60 with a size of 475 by 300 in chart coordinates. With the
			// 40-pixel default margins, this gives an axis rectangle of 395 by 220 starting at
			// grid point 40,40.
			Location = new Point(50, 60);
			Size = new Size( 475, 300 );

            // All ten axis kinds are created up front and each is switched off right after, so the
            // grid begins with no active axis until ActivateAxis or ActivateRequiredAxis turns
            // some on. Each property getter used here relies on the AddAxisToMap call just before
            // it having stored that axis.
            this.AddAxisToMap(AxisTypes.X);
            this.AxisX.IsActive = false;
            this.AddAxisToMap(AxisTypes.Y);
            this.AxisY.IsActive = false;
            this.AddAxisToMap(AxisTypes.XPrime);
            this.AxisXPrime.IsActive = false;
            this.AddAxisToMap(AxisTypes.YPrime);
            this.AxisYPrime.IsActive = false;
            this.AddAxisToMap(AxisTypes.Radius);
            this.AxisRadial.IsActive = false;
            this.AddAxisToMap(AxisTypes.Angle);
            this.AxisAngular.IsActive = false;
            this.AddAxisToMap(AxisTypes.Pie);
            this.AxisPie.IsActive = false;
            this.AddAxisToMap(AxisTypes.X3D);
            this.Axis3DX.IsActive = false;
            this.AddAxisToMap(AxisTypes.Y3D);
            this.Axis3DY.IsActive = false;
            this.AddAxisToMap(AxisTypes.Z3D);
            this.Axis3DZ.IsActive = false;

            // PropertyChangedHandler is attached to every child settings object, so a change
            // inside any axis, the cage, the surface chart, the limit lines or an error bar
            // reaches the grid's handler.
            this.AxisX.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.AxisXPrime.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.AxisY.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.AxisYPrime.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.AxisRadial.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.AxisAngular.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.AxisPie.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.Axis3DX.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.Axis3DY.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.Axis3DZ.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.propCage.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.propSurfaceChart.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            this.propLimitLines.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
            
            // Built only after the axes exist; each error bar gets the primary and prime axis of
            // its own direction, and is subscribed like the other children.
            this.propErrorBarX = new ErrorBarX( this.AxisX, this.AxisXPrime);
            this.propErrorBarX.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);

            this.propErrorBarY = new ErrorBarY( this.AxisY, this.AxisYPrime);
            this.propErrorBarY.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
		}
		#endregion Constructors

        #region PrepareCoordinateSystem
        /// <summary>
        /// Saves the current transform, then moves the origin to the grid's Location, so children
        /// draw in the grid-relative coordinates that ChartToGridCoords produces. It must be paired
        /// with ResetCoordinateSystem. Any exception is swallowed, and matrixSaved then keeps
        /// whatever it held before.
        /// </summary>
        private void PrepareCoordinateSystem(Graphics g)
        {
            try
            {
                this.matrixSaved = g.Transform;

                // With Location 50,60, a child drawing at grid point 10,10 lands at chart point
                // 60,70.
                g.TranslateTransform((float)this.Location.X, (float)this.Location.Y); 
            }
			catch(Exception)
			{
			}
        }
        #endregion PrepareCoordinateSystem

        #region ResetCoordinateSystem
        /// <summary>
        /// Restores the transform saved by PrepareCoordinateSystem; calling it without a matching
        /// prepare applies whatever matrixSaved last held.
        /// </summary>
        private void ResetCoordinateSystem( Graphics g)
        {
            try
            {
                g.Transform = this.matrixSaved;
            }
			catch(Exception)
			{
			}
        }
        #endregion ResetCoordinateSystem

		#region Paint
		/// <summary>
		/// Paints the base object, then, when visible, the grid's children inside two clip regions
		/// and under the grid translation, restoring the caller's clip and transform at the end.
		/// Any exception is swallowed and ends the grid's painting at that point.
		/// </summary>
		public override void Paint(PaintEventArgs e)
		{
			try
			{
				Graphics g = e.Graphics;

				base.Paint(e);

				if( this.IsVisible )
				{
                    // The caller's clip is kept so it can be restored after the temporary
                    // intersections. Graphics.Clip returns a copy, so later SetClip calls do not
                    // alter this saved region.
                    Region origClipRegion = g.Clip;
					// The grid clip is the caller's clip intersected with the grid rectangle. It
					// is read back and the caller's clip is restored at once, so the margin
					// rectangle below is intersected with the caller's clip, not with this region.
					g.SetClip( this.Rectangle, CombineMode.Intersect );
					Region curGridClipRegion = g.Clip;
                    g.SetClip( origClipRegion, CombineMode.Replace );

                    // Starts as the grid rectangle in chart coordinates and is shrunk only on
                    // sides whose clip flag is set. With the default 50,60,475,300 and all four
                    // 40-pixel margins clipped, the result is 90,100,395,220; with right clipping
                    // off, it is 90,100,435,220.
                    Rectangle curGridMarginClipRect = this.Rectangle;

                    if( this.ClipToLeftMargin )
                    {
                        // Left and top move the origin and shorten the size together, while right
                        // and bottom only shorten the size.
                        curGridMarginClipRect.X += this.MarginAxisLeft; 
                        curGridMarginClipRect.Width -= this.MarginAxisLeft; 
                    }

                    if( this.ClipToRightMargin )
                    {
                        curGridMarginClipRect.Width -= this.MarginAxisRight; 
                    }

                    if( this.ClipToTopMargin )
                    {
                        curGridMarginClipRect.Y += this.MarginAxisTop;
                        curGridMarginClipRect.Height -= this.MarginAxisTop;
                    }

                    if( this.ClipToBottomMargin )
                    {
                        curGridMarginClipRect.Height -= this.MarginAxisBottom;
                    }

					// The intersection stays active on the Graphics while children paint, and the
					// copy read back is the margin region passed to each child.
					g.SetClip( curGridMarginClipRect, CombineMode.Intersect  );
					Region curGridMarginClipRegion = g.Clip;

                    // Both clip regions were captured before this translation, so they stay in
                    // chart coordinates while children draw in grid coordinates.
                    this.PrepareCoordinateSystem( g);

                    // The locals shadow these fields, so they are copied out to make the regions
                    // visible through the fields for the duration of the child loops.
                    this.curGridClipRegion = curGridClipRegion;
                    this.curMarginClipRegion = curGridMarginClipRegion;

					// Loop order sets the stacking: clip-list objects first, trend objects over
					// them, axis-list objects last and on top.
					foreach( VisualGridObject v in this.visualGridObjListClip )
					{
						v.Paint( e, curGridClipRegion, curGridMarginClipRegion, this.matrixSaved);
					}

					foreach( VisualGridObject v in this.visualGridObjListTrend )
					{
						v.Paint( e, curGridClipRegion, curGridMarginClipRegion, this.matrixSaved);
					}

					foreach( VisualGridObject v in this.visualAxisList )
					{
						v.Paint( e, curGridClipRegion, curGridMarginClipRegion, this.matrixSaved);
					}

					// The transform is restored before the clip, so the caller's region is
					// reapplied under the same transform it was captured with.
					this.ResetCoordinateSystem( g);
					g.SetClip( origClipRegion, CombineMode.Replace );

				} //IsVisible

			}
			catch(Exception)
			{
			}

            // Cleared outside the try, so no region survives past a paint, whether it finished,
            // threw or the grid was hidden.
            this.curGridClipRegion = null;
            this.curMarginClipRegion = null;
		}
        #endregion Paint

        #region DeactivateAllAxis
        /// <summary>
        /// Switches off every axis currently in the map without removing any, so each keeps its
        /// settings for a later activation.
        /// </summary>
        internal void DeactivateAllAxis()
        {
            foreach( AxisBase a in this.axisList.GetAxisMap().Values )
            {
                a.IsActive = false;
            }
        }
        #endregion DeactivateAllAxis

        #region ActivateRequiredAxis
        /// <summary>
        /// Turns on each listed axis kind, creating it first if it is absent. The list must hold
        /// AxisTypes values, since the foreach casts each element. Axes not listed keep their
        /// current state, so ending with only these axes active requires DeactivateAllAxis first.
        /// </summary>
        internal void ActivateRequiredAxis( ArrayList axisTypeList)
        {
            AxisBase axisBase;

            foreach( AxisTypes axes in axisTypeList)
            {
                if( !this.axisList.GetAxisMap().Contains( axes) )
                {
                    this.AddAxisToMap( axes);
                }

                // Null when AddAxisToMap has no case for the kind, and then nothing is activated.
                axisBase = (AxisBase)this.axisList.GetAxisMap()[axes];
                if( axisBase != null )
                {
                    axisBase.IsActive = true;
                }
            }
        }
        #endregion ActivateRequiredAxis

        #region ActivateAxis
        /// <summary>
        /// Single-axis form of ActivateRequiredAxis, with the same create-if-missing behaviour.
        /// </summary>
        internal void ActivateAxis( AxisTypes axisType)
        {
            if( !this.axisList.GetAxisMap().Contains( axisType) )
            {
                this.AddAxisToMap( axisType);
            }

            AxisBase axisBase = (AxisBase)this.axisList.GetAxisMap()[axisType];

            if( axisBase != null )
            {
                axisBase.IsActive = true;
            }
        }
        #endregion ActivateAxis

        #region DectivateAxis
        /// <summary>
        /// Unlike activation, this does not create a missing axis; a Hashtable lookup of an absent
        /// key yields null, so the call then does nothing.
        /// </summary>
        internal void DectivateAxis( AxisTypes axisType)
        {
            AxisBase axisBase = (AxisBase)this.axisList.GetAxisMap()[axisType];

            if( axisBase != null )
            {
                axisBase.IsActive = false;
            }
        }
        #endregion DectivateAxis

        #region AddAxisToMap
        /// <summary>
        /// Creates the axis class matching the kind and stores it under that key. An existing entry
        /// is never replaced, so repeated calls keep the first instance and any event subscriptions
        /// made on it. A kind with no case here leaves the map unchanged.
        /// </summary>
        internal void AddAxisToMap( AxisTypes axisType)
        {
            if( !this.axisList.GetAxisMap().Contains( axisType) )
            {
                AxisBase axisBase = null;

                switch( axisType)
                {
                    case AxisTypes.X:
                    {
                        axisBase = new AxisX();
                        break;
                    }
                    case AxisTypes.Y:
                    {
                        axisBase = new AxisY();
                        break;
                    }
                    case AxisTypes.XPrime:
                    {
                        axisBase = new AxisXPrime();
                        break;
                    }
                    case AxisTypes.YPrime:
                    {
                        axisBase = new AxisYPrime();
                        break;
                    }
                    case AxisTypes.Radius:
                    {
                        axisBase = new AxisRadial();
                        break;
                    }
                    case AxisTypes.Angle:
                    {
                        axisBase = new AxisAngular();
                        break;
                    }
                    case AxisTypes.Pie:
                    {
                        axisBase = new AxisPie();
                        break;
                    }
                    case AxisTypes.X3D:
                    {
                        axisBase = new Axis3DX();
                        break;
                    }
                    case AxisTypes.Y3D:
                    {
                        axisBase = new Axis3DY();
                        break;
                    }
                    case AxisTypes.Z3D:
                    {
                        axisBase = new Axis3DZ();
                        break;
                    }
                }

                if( axisBase != null )
                {
                    this.axisList.GetAxisMap().Add( axisType, axisBase);
                }
            }
        }
        #endregion AddAxisToMap

        #region Axis prep and gen methods
        /// <summary>
        /// Computes the axis rectangle once and passes it to each active axis; inactive axes keep
        /// whatever layout they had. The try wraps the whole loop, so an exception from one axis
        /// silently skips the remaining axes.
        /// </summary>
        internal void PrepareActiveAxisCoordinateSystem()
        {
            try
            {
                Rectangle axisRectangle = GetAxisRectangle();

                foreach( AxisBase a in this.axisList.GetAxisMap().Values)
                {
                    if( a.IsActive )
                    {
                        a.PrepareAxisCoordinateSystem( axisRectangle);
                    }
                }
                
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Lets each active axis adjust to the series data within the grid's start and end data
        /// points. As in the previous method, an exception silently ends the loop.
        /// </summary>
        internal void ReconcileActiveAxisToData(SeriesDrawingCollection seriesDrawingList, ChartTypeBase chartTypeHelper)
        {
            try
            {
                foreach( AxisBase a in this.axisList.GetAxisMap().Values)
                {
                    if( a.IsActive )
                    {
                        a.ReconcileAxisToData(seriesDrawingList, chartTypeHelper, startDataPoint, endDataPoint);
                    }
                }
                
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds all three drawing lists from scratch. PrepareErrorValues runs before any
        /// drawing object is generated, and the fill order afterwards decides both paint stacking
        /// and hit-test priority.
        /// </summary>
        internal void GenerateGridDrawingObjects(SeriesDrawingCollection seriesDrawingList, ChartTypeBase chartTypeHelper)
        {
            this.PrepareErrorValues(seriesDrawingList, chartTypeHelper);

            // The lists are emptied in place rather than replaced, so every holder of these list
            // references sees the new contents.
            this.visualGridObjListClip.RemoveRange( 0, this.visualGridObjListClip.Count);
            this.visualGridObjListTrend.RemoveRange( 0, this.visualGridObjListTrend.Count);
            this.visualAxisList.RemoveRange( 0, this.visualAxisList.Count);

            // Only series marked reconciled have their trend calculations checked against the data
            // point range. They then add trend objects, which are always tied to the primary X and
            // Y axes.
            foreach( SeriesDrawing sd in seriesDrawingList)
            {
                if( sd.IsReconciled)
                {
                    sd.VerifyTrendObjCalulations( this.StartDataPoint, this.EndDataPoint, this.AxisX.AxisMode);
                    sd.GenerateTrendDrawingObjects( this.visualGridObjListTrend, (AxisX)this.axisList[AxisTypes.X], (AxisY)this.axisList[AxisTypes.Y] ); 
                }
            }

            // The chart type helper gets the whole axis map and the clip list, so whatever it adds
            // comes before the axis objects appended next.
            chartTypeHelper.GenerateGridDrawingObjects( this, seriesDrawingList, this.axisList.GetAxisMap(), this.visualGridObjListClip, this.StartDataPoint, this.EndDataPoint);

            // Hashtable enumeration order is unspecified, so the relative order of different axes'
            // objects within a list is not fixed.
            foreach( AxisBase a in this.axisList.GetAxisMap().Values)
            {
                if( a.IsActive )
                {
                    a.GenerateDrawingObjects( this.visualGridObjListClip, this.visualAxisList, this.axisList.GetAxisMap());
                }
            }

            // Limit lines come last, after the axes, and also use the primary X and Y axes.
            this.LimitLines.GenerateDrawingObjects( this.visualGridObjListTrend, this.visualGridObjListClip, (AxisX)this.axisList[AxisTypes.X], (AxisY)this.axisList[AxisTypes.Y] ); 
        }
        #endregion Axis prep and gen methods

        #region error bar methods
        /// <summary>
        /// Clears every series' error values. Then, for each direction whose error bar is enabled,
        /// it computes either standard error or standard deviation per series over the data point
        /// range. Each direction yields at most one kind, and with both bars disabled, the series
        /// stay cleared.
        /// </summary>
        internal void PrepareErrorValues(SeriesDrawingCollection seriesDrawingList, ChartTypeBase chartTypeHelper)
        {
            foreach( SeriesDrawing s in seriesDrawingList)
            {
                s.ClearAllErrorValues();
            }

            bool doErrorBarXStd = false;
            bool doErrorBarYStd = false;

            bool doErrorBarYStdDev = false;
            bool doErrorBarXStdDev = false;

            // An error bar type other than these two leaves both flags false, so that direction
            // gets no values.
            if( this.ErrorBarX.IsEnabled() )
            {
                if( ErrorBarType.Standard == this.ErrorBarX.ErrorBarType )
                {
                    doErrorBarXStd = true;
                }
                else if( ErrorBarType.StandardDeviation == this.ErrorBarX.ErrorBarType )
                {
                    doErrorBarXStdDev = true;
                }
            }

            if( this.ErrorBarY.IsEnabled() )
            {
                if( ErrorBarType.Standard == this.ErrorBarY.ErrorBarType )
                {
                    doErrorBarYStd = true;
                }
                else if( ErrorBarType.StandardDeviation == this.ErrorBarY.ErrorBarType )
                {
                    doErrorBarYStdDev = true;
                }
            }

            // Generation runs X standard error, Y standard error, Y deviation and X deviation in
            // that order; at most two of these four blocks run, one per direction.
            if( doErrorBarXStd)
            {
                foreach( SeriesDrawing s in seriesDrawingList)
                {
                    s.GenerateStandardError( SeriesComponent.X, chartTypeHelper, this.StartDataPoint, this.EndDataPoint);
                }
            }

            if( doErrorBarYStd)
            {
                foreach( SeriesDrawing s in seriesDrawingList)
                {
                    s.GenerateStandardError( SeriesComponent.Y, chartTypeHelper, this.StartDataPoint, this.EndDataPoint);
                }
            }

            if( doErrorBarYStdDev)
            {
                foreach( SeriesDrawing s in seriesDrawingList)
                {
                    s.GenerateStandardDeviationError( SeriesComponent.Y, chartTypeHelper, this.StartDataPoint, this.EndDataPoint);
                }
            }

            if( doErrorBarXStdDev)
            {
                foreach( SeriesDrawing s in seriesDrawingList)
                {
                    s.GenerateStandardDeviationError( SeriesComponent.X, chartTypeHelper, this.StartDataPoint, this.EndDataPoint);
                }
            }
        }
        #endregion error bar method

        #region Misc Methods
        /// <summary>
        /// Axis rectangle in grid coordinates, with its origin at the left and top margins. Its
        /// size is the grid size minus the opposite margins, never below 2. For 475 by 300 with
        /// 40-pixel margins, this is 40,40,395,220; left plus right margins of 500 on that width
        /// give -25, which is clamped to 2.
        /// </summary>
        internal Rectangle GetAxisRectangle()
        {
            Point origin = new Point( this.MarginAxisLeft, this.MarginAxisTop);
            Size size = new Size( Math.Max( 2, this.Size.Width - this.MarginAxisLeft - this.MarginAxisRight), Math.Max( 2, this.Size.Height - this.MarginAxisBottom - this.MarginAxisTop));

            Rectangle axisRect = new Rectangle( origin, size);

            return axisRect;
        }

        /// <summary>
        /// Returns the axis of that kind, creating it on demand. A newly created axis is explicitly
        /// left inactive, while an existing one keeps its state. Returns null for a kind
        /// AddAxisToMap does not handle.
        /// </summary>
        internal AxisBase GetAxis( AxisTypes axisType)
        {
            bool addToAxisList = false;
            if( !this.axisList.GetAxisMap().Contains( axisType ) )
            {
                this.AddAxisToMap( axisType);
                addToAxisList = true;
            }

            AxisBase axisBase = (AxisBase)this.axisList.GetAxisMap()[axisType];
            if( axisBase != null )
            {
                if( addToAxisList )
                {
                    axisBase.IsActive = false;
                }
            }

            return axisBase;
        }

        /// <summary>
        /// Returns the same map that AddAxisToMap fills, so callers see and change the grid's live
        /// axes rather than a copy.
        /// </summary>
        internal Hashtable GetAxisMap()
        {
            return this.axisList.GetAxisMap();
        }
        #endregion Misc Methods

        #region Event state handling
        protected override void PostHandleSizeChanged()
        {
            // A size change alters the axis rectangle, so it triggers a layout recalculation.
            this.FireRecalcLayoutEvent();
        }

        /// <summary>
        /// Plain hit test against the grid bounds. It clears internalObjectSelected first, so each
        /// test starts with no internal selection.
        /// </summary>
        public override bool IsPointInObject(Point p)
        {
            this.internalObjectSelected = false;
            bool isInObject = base.IsPointInObject( p);
            return isInObject;
        }

        /// <summary>
        /// Checks the clip list, then the axis list, each from last to first so the object painted
        /// on top is found first, and stops at the first hit. The point is passed as given, with no
        /// chart-to-grid conversion.
        /// </summary>
        internal bool IsPointInInternalObject(Point p)
        {
            bool isInInternalObject = false;
            for (int i = (this.visualGridObjListClip.Count - 1); i >= 0; i--)
            {
                VisualGridObject visualObject = (VisualGridObject)this.visualGridObjListClip[i];
                if (visualObject.IsPointInObject(p))
                {
                    isInInternalObject = true;
                    break;
                }
            }

            if (!isInInternalObject)
            {
                for (int i = (this.visualAxisList.Count - 1); i >= 0; i--)
                {
                    VisualGridObject visualObject = (VisualGridObject)this.visualAxisList[i];
                    if (visualObject.IsPointInObject(p))
                    {
                        isInInternalObject = true;
                        break;
                    }
                }
            }

            return isInInternalObject;
        }

        /// <summary>
        /// Returns true whenever the point is inside the grid, whether or not a child was hit. Axis
        /// objects are tested first, then one 3D object. If neither reports a hit, the grid itself
        /// becomes the sender and the axis values at that point are filled in.
        /// </summary>
        public override bool IsPointInObject(Point p, ChartMouseEventArgs chartArgs)
        {
            bool selectedObject = false;

            if (base.IsPointInObject(p))
            {
                selectedObject = true;

                bool foundObject = false;
                // Grid-relative point: chart point 150,100 with Location 50,60 gives 100,40. It is
                // stored in chartArgs and used for the 3D and axis-value steps.
                Point curGridPoint = ChartToGridCoords(p);
                chartArgs.GridPoint = curGridPoint;
                ChartMouseEventArgs origArgs = new ChartMouseEventArgs();
                Point origPoint = new Point(1, 1);

                #region check 2D object hit first
                // Axis objects are tested with the chart point, not the grid point. The loop does
                // not stop at a hit, so every axis object is handed chartArgs.
                foreach (VisualGridObject visualObject in this.visualAxisList)
                {
                    if (visualObject.IsPointInObject(p, chartArgs))
                    {
                        foundObject = true;
                        origArgs = chartArgs;
                        origPoint = p;
                    }
                }

                if (foundObject)
                {
                    chartArgs = origArgs;
                    p = origPoint;
                }
                #endregion check 2D object hit first

                #region Check 3D object
                if (!foundObject)
                {
                    // Only the first 3D object in the clip list is tested; the break runs whether
                    // it hit or not.
                    foreach (VisualGridObject visualObject in this.visualGridObjListClip)
                    {
                        if (visualObject is VisualGridObject3D)
                        {
                            if (visualObject.IsPointInObject(curGridPoint, chartArgs))
                            {
                                foundObject = true;
                            }
                            break;
                        }
                    }
                }
                #endregion Check 3D object

                #region no object hit just return axis values
                if (!foundObject)
                {
                    chartArgs.Sender = this;
                    chartArgs.SenderType = this.GetType();
                    // A null series lets the primary X and Y axes report values while the prime
                    // axes report none, as GetAxisValues shows.
                    this.GetAxisValues(curGridPoint, chartArgs.AxisValues, null);
                }
                #endregion no object hit just return axis values
            }

            return selectedObject;
        }

        /// <summary>
        /// Unlike the chart overload, this returns true only when a clip-list object reports a hit
        /// at the grid-relative point; a point inside the grid but on no object returns false.
        /// Every clip-list object is tested and handed markerArgs.
        /// </summary>
        public override bool IsPointInObject(Point p, MarkerMouseEventArgs markerArgs)
        {
            bool selectedObject = base.IsPointInObject(p);
            bool foundObject = false;
            Point curGridPoint = ChartToGridCoords(p);

            #region check 2D object hit first 
            if (selectedObject)
            {
                MarkerMouseEventArgs origArgs = new MarkerMouseEventArgs();
                Point origPoint = new Point(1, 1);

                foreach (VisualGridObject visualObject in this.visualGridObjListClip)
                {
                    if (visualObject.IsPointInObject(curGridPoint, markerArgs))
                    {
                        foundObject = true;
                        origArgs = markerArgs;
                        origPoint = curGridPoint;
                    }
                }

                if (foundObject)
                {
                    markerArgs = origArgs;
                    p = origPoint;
                }
            }
            #endregion check 2D object hit first

            return foundObject;
        }

        /// <summary>
        /// Converts a grid point into axis values for every active axis. Primary X and Y apply when
        /// no series is given or the series belongs to them; prime X and Y apply only for a given
        /// series that belongs to them. Radius and angle fill their own fields, pie writes YValue,
        /// and the 3D axes have no case and add nothing.
        /// </summary>
        internal void GetAxisValues( Point pt, EventAxisValues axisValues, SeriesDrawing seriesDrawing)
        {
            foreach( AxisBase axis in this.axisList.GetAxisMap().Values)
            {
                if( axis.IsActive )
                {
                    // X and X prime share XValue, while Y, Y prime and pie share YValue. Since
                    // Hashtable order is unspecified, when more than one of these applies, the
                    // value left depends on enumeration order.
                    switch( axis.GetAxisType() )
                    {
                        case AxisTypes.X:
                        {
                            if( null == seriesDrawing || axis.DoesSeriesBelongToAxis(seriesDrawing) )
                            {
                                axisValues.XValue = axis.TransformToValue( pt);
                            }

                            break;
                        }
                        case AxisTypes.XPrime:
                        {
                            if( null != seriesDrawing && axis.DoesSeriesBelongToAxis(seriesDrawing))
                            {
                                axisValues.XValue = axis.TransformToValue( pt);
                            }

                            break;
                        }
                        case AxisTypes.Y:
                        {
                            if( null == seriesDrawing || axis.DoesSeriesBelongToAxis(seriesDrawing) )
                            {
                                axisValues.YValue = axis.TransformToValue( pt);
                            }

                            break;
                        }
                        case AxisTypes.YPrime:
                        {
                            if( null != seriesDrawing && axis.DoesSeriesBelongToAxis(seriesDrawing))
                            {
                                axisValues.YValue = axis.TransformToValue( pt);
                            }

                            break;
                        }
                        case AxisTypes.Radius:
                        {
                            axisValues.RadValue = axis.TransformToValue( pt);
                            break;
                        }
                        case AxisTypes.Angle:
                        {
                            axisValues.AngValue = axis.TransformToValue( pt);
                            break;
                        }
                        case AxisTypes.Pie:
                        {
                            axisValues.YValue = axis.TransformToValue( pt);
                            break;
                        }
                    }
                }
            }
        }

        public override bool WantsMouseEvent(MouseEventArgs e, Point p)
        {
            // Claims mouse events only while an internal object is marked selected.
            if( this.internalObjectSelected )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override void PaintSelectionGraphics(PaintEventArgs e)
        {
            // While an internal object is selected, the grid's own selection outline is not drawn.
            if( this.internalObjectSelected )
            {
                return;
            }
            else
            {
                base.PaintSelectionGraphics( e);
            }
        }

        #region Coodinate helper methods
        /// <summary>
        /// Converts chart coordinates to grid coordinates by subtracting Location;
        /// GridToChartCoords adds it back, so a round trip returns the starting point.
        /// </summary>
        internal Point ChartToGridCoords(Point chartPt)
        {
            Point gridPt = new Point();

            gridPt.X = chartPt.X - this.Location.X;
            gridPt.Y = chartPt.Y - this.Location.Y;

            return gridPt;
        }

        /// <summary>
        /// Same shift for floating-point points, which keeps fractions: with Location 50,60, the
        /// point 150.5,100.25 becomes 100.5,40.25.
        /// </summary>
        internal PointF ChartToGridCoords(PointF chartPt)
        {
            PointF gridPt = new PointF();

            gridPt.X = chartPt.X - this.Location.X;
            gridPt.Y = chartPt.Y - this.Location.Y;

            return gridPt;
        }

        /// <summary>
        /// Inverse of ChartToGridCoords: grid point 100,40 with Location 50,60 gives chart point
        /// 150,100.
        /// </summary>
        internal Point GridToChartCoords(Point gridPt)
        {
            Point chartPt = new Point();

            chartPt.X = gridPt.X + this.Location.X;
            chartPt.Y = gridPt.Y + this.Location.Y;

            return chartPt;
        }

        internal PointF GridToChartCoords(PointF gridPt)
        {
            PointF chartPt = new PointF();

            chartPt.X = gridPt.X + this.Location.X;
            chartPt.Y = gridPt.Y + this.Location.Y;

            return chartPt;
        }
        #endregion Coodinate helper methods
        #endregion Event state handling

        #region Serialization methods
        #region Serialization methods
        /// <summary>
        /// Writes the template stream: the base object, then the data point range and margins as
        /// fixed-name elements, then each child under its own element name. The clip flags are not
        /// written in this form. SerializeFromElement reads the same sequence, so the two orders
        /// must stay identical.
        /// </summary>
        protected override void SerializeToElement(XmlTextWriter writer, TemplateFlags flags)
        {
            try
            {
                base.SerializeToElement( writer, flags);
                writer.WriteElementString("startDataPoint", this.StartDataPoint.ToString() );
                writer.WriteElementString("endDataPoint", this.EndDataPoint.ToString() );
                writer.WriteElementString("marginAxisLeft", this.MarginAxisLeft.ToString() );
                writer.WriteElementString("marginAxisRight", this.MarginAxisRight.ToString() );
                writer.WriteElementString("marginAxisTop", this.MarginAxisTop.ToString() );
                writer.WriteElementString("marginAxisBottom", this.MarginAxisBottom.ToString() );

                // Children follow the scalars in a fixed order: error bars, limit lines, the four
                // Cartesian axes, radial, angular, pie, the three 3D axes, cage and surface chart.
                this.ErrorBarX.SerializeToTemplate( writer, flags, "errorBarX");
                this.ErrorBarY.SerializeToTemplate( writer, flags, "errorBarY");
                
                this.LimitLines.SerializeToTemplate( writer, flags, "limitLines");
                
                this.AxisX.SerializeToTemplate( writer, flags, "axisX");
				this.AxisXPrime.SerializeToTemplate( writer, flags, "axisXPrime");
                this.AxisY.SerializeToTemplate( writer, flags, "axisY");
				this.AxisYPrime.SerializeToTemplate( writer, flags, "axisYPrime");

                this.AxisRadial.SerializeToTemplate( writer, flags, "axisRadial");
                this.AxisAngular.SerializeToTemplate( writer, flags, "axisAngular");
                this.AxisPie.SerializeToTemplate( writer, flags, "axisPie");
                this.Axis3DX.SerializeToTemplate( writer, flags, "axis3DX"); 
                this.Axis3DY.SerializeToTemplate( writer, flags, "axis3DY"); 
                this.Axis3DZ.SerializeToTemplate( writer, flags, "axis3DZ"); 

                this.Cage.SerializeToTemplate( writer, flags, "cage");
                this.SurfaceChart.SerializeToTemplate( writer, flags, "surfaceChart");
            }
			catch(Exception)
			{
			}
        }

        /// <summary>
        /// Reads elements in exactly the order SerializeToElement writes them, because
        /// ReadElementString expects the next element to carry the given name. Values go through
        /// the property setters, so each one fires its event. An exception, such as a misnamed
        /// element or a non-numeric value, stops reading there and keeps the values already set.
        /// </summary>
        protected override void SerializeFromElement(XmlTextReader reader, TemplateFlags flags)
        {
            try
            {
                base.SerializeFromElement( reader, flags);
                // Start and end come before the margins, matching the writer.
                this.StartDataPoint = Convert.ToInt32(reader.ReadElementString("startDataPoint"));
                this.EndDataPoint = Convert.ToInt32(reader.ReadElementString("endDataPoint"));
                this.MarginAxisLeft = Convert.ToInt32(reader.ReadElementString("marginAxisLeft"));
                this.MarginAxisRight = Convert.ToInt32(reader.ReadElementString("marginAxisRight"));
                this.MarginAxisTop = Convert.ToInt32(reader.ReadElementString("marginAxisTop"));
                this.MarginAxisBottom = Convert.ToInt32(reader.ReadElementString("marginAxisBottom"));

                this.ErrorBarX.SerializeFromTemplate( reader, flags, "errorBarX");
                this.ErrorBarY.SerializeFromTemplate( reader, flags, "errorBarY");
                
                this.LimitLines.SerializeFromTemplate( reader, flags, "limitLines");
                
                this.AxisX.SerializeFromTemplate( reader, flags, "axisX");
                this.AxisXPrime.SerializeFromTemplate( reader, flags, "axisXPrime");
                this.AxisY.SerializeFromTemplate( reader, flags, "axisY");
                this.AxisYPrime.SerializeFromTemplate( reader, flags, "axisYPrime");
                this.AxisRadial.SerializeFromTemplate( reader, flags, "axisRadial");
                this.AxisAngular.SerializeFromTemplate( reader, flags, "axisAngular");
                this.AxisPie.SerializeFromTemplate( reader, flags, "axisPie");
                this.Axis3DX.SerializeFromTemplate( reader, flags, "axis3DX"); 
                this.Axis3DY.SerializeFromTemplate( reader, flags, "axis3DY"); 
                this.Axis3DZ.SerializeFromTemplate( reader, flags, "axis3DZ"); 

                this.Cage.SerializeFromTemplate( reader, flags, "cage");
                this.SurfaceChart.SerializeFromTemplate( reader, flags, "surfaceChart");
            }
			catch(Exception)
			{
			}
        }
        #endregion Serialization methods

        #region XML methods
        /// <summary>
        /// Writes the grid into an XML element whose children are found by name, not position.
        /// Nothing is written when IgnoreGrid is set, and size and location follow their own ignore
        /// flags in the base call. Each scalar is skipped when XmlHelper.IgnoreDefaultValue says so
        /// for that property name. Each child node is appended only when its WriteProperties
        /// returns one.
        /// </summary>
        protected override void WriteToXmlNode(XmlDocument doc, TemplateFlags flags, XmlElement element)
        {
            try
            {
                 if( flags.IgnoreGrid )
                {
                    return;
                }

                // Size and location can be skipped separately from the rest of the grid through
                // their own flags.
                base.WriteToXmlNodeWithIgnore( doc, flags, element, flags.IgnoreGridSize, flags.IgnoreGridLocation );

                if( !XmlHelper.IgnoreDefaultValue( flags, this, "StartDataPoint"))
                {
                    XmlHelper.WriteElementString( doc, element, "startDataPoint", this.StartDataPoint.ToString() );
                }

                if( !XmlHelper.IgnoreDefaultValue( flags, this, "EndDataPoint"))
                {
                    XmlHelper.WriteElementString( doc, element, "endDataPoint", this.EndDataPoint.ToString() );
                }

                if( !XmlHelper.IgnoreDefaultValue( flags, this, "MarginAxisLeft"))
                {
                    XmlHelper.WriteElementString( doc, element, "marginAxisLeft", this.MarginAxisLeft.ToString() );
                }

                if( !XmlHelper.IgnoreDefaultValue( flags, this, "MarginAxisRight"))
                {
                    XmlHelper.WriteElementString( doc, element, "marginAxisRight", this.MarginAxisRight.ToString() );
                }

                if( !XmlHelper.IgnoreDefaultValue( flags, this, "MarginAxisTop"))
                {
                    XmlHelper.WriteElementString( doc, element, "marginAxisTop", this.MarginAxisTop.ToString() );
                }

                if( !XmlHelper.IgnoreDefaultValue( flags, this, "MarginAxisBottom"))
                {
                    XmlHelper.WriteElementString( doc, element, "marginAxisBottom", this.MarginAxisBottom.ToString() );
                }

                // Unlike SerializeToElement, this form also stores the four clip flags.
                if( !XmlHelper.IgnoreDefaultValue( flags, this, "ClipToLeftMargin"))
                {
                    XmlHelper.WriteElementString( doc, element, "clipToLeftMargin", this.ClipToLeftMargin.ToString() );
                }

                if( !XmlHelper.IgnoreDefaultValue( flags, this, "ClipToRightMargin"))
                {
                    XmlHelper.WriteElementString( doc, element, "clipToRightMargin", this.ClipToRightMargin.ToString() );
                }

                if( !XmlHelper.IgnoreDefaultValue( flags, this, "ClipToTopMargin"))
                {
                    XmlHelper.WriteElementString( doc, element, "clipToTopMargin", this.ClipToTopMargin.ToString() );
                }

                if( !XmlHelper.IgnoreDefaultValue( flags, this, "ClipToBottomMargin"))
                {
                    XmlHelper.WriteElementString( doc, element, "clipToBottomMargin", this.ClipToBottomMargin.ToString() );
                }

                // Child order here differs from SerializeToElement, with pie before radial and the
                // error bars after the axes. This does not matter, because ReadFromXmlNode looks
                // each child up by name.
                XmlNode node = this.AxisX.WriteProperties( doc, flags, "axisX");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.AxisXPrime.WriteProperties( doc, flags, "axisXPrime");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.AxisY.WriteProperties( doc, flags, "axisY");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.AxisYPrime.WriteProperties( doc, flags, "axisYPrime");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.AxisPie.WriteProperties( doc, flags, "axisPie");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.AxisRadial.WriteProperties( doc, flags, "axisRadial");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.AxisAngular.WriteProperties( doc, flags, "axisAngular");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.Axis3DX.WriteProperties( doc, flags, "axis3DX");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.Axis3DY.WriteProperties( doc, flags, "axis3DY");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.Axis3DZ.WriteProperties( doc, flags, "axis3DZ");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.ErrorBarX.WriteProperties( doc, flags, "errorBarX");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.ErrorBarY.WriteProperties( doc, flags, "errorBarY");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.LimitLines.WriteProperties( doc, flags, "limitLines");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.SurfaceChart.WriteProperties( doc, flags, "surfaceChart");
                if( null != node)
                {
                    element.AppendChild( node);
                }

                node = this.Cage.WriteProperties( doc, flags, "cage");
                if( null != node)
                {
                    element.AppendChild( node);
                }
            }
			catch(Exception)
			{
			}
        }

        /// <summary>
        /// Mirror of WriteToXmlNode: every element is optional, and a missing one leaves the
        /// current value untouched, so a node with only some elements changes only those settings.
        /// Values go through the property setters and fire their events. Any exception ends reading
        /// with the settings applied so far.
        /// </summary>
        protected override void ReadFromXmlNode(XmlNode node, TemplateFlags flags)
        {
            try
            {
                if( flags.IgnoreGrid )
                {
                    return;
                }

                // The same size and location ignore flags used when writing apply when reading.
                base.ReadFromXmlNodeWithIgnore( node, flags, flags.IgnoreGridSize, flags.IgnoreGridLocation );

                if( XmlHelper.DoesElementExist( node, "startDataPoint") )
                {
                    this.StartDataPoint = XmlHelper.ReadElementInt( node, "startDataPoint");
                }

                if( XmlHelper.DoesElementExist( node, "endDataPoint") )
                {
                    this.EndDataPoint = XmlHelper.ReadElementInt( node, "endDataPoint");
                }

                if( XmlHelper.DoesElementExist( node, "marginAxisLeft") )
                {
                    this.MarginAxisLeft = XmlHelper.ReadElementInt( node, "marginAxisLeft");
                }

                if( XmlHelper.DoesElementExist( node, "marginAxisRight"))
                {
                    this.MarginAxisRight = XmlHelper.ReadElementInt( node, "marginAxisRight");
                }

                if( XmlHelper.DoesElementExist( node, "marginAxisTop"))
                {
                    this.MarginAxisTop = XmlHelper.ReadElementInt( node, "marginAxisTop");
                }

                if( XmlHelper.DoesElementExist( node, "marginAxisBottom"))
                {
                    this.MarginAxisBottom = XmlHelper.ReadElementInt( node, "marginAxisBottom");
                }

                if( XmlHelper.DoesElementExist( node, "clipToLeftMargin") )
                {
                    this.ClipToLeftMargin = XmlHelper.ReadElementBoolean( node, "clipToLeftMargin");
                }

                if( XmlHelper.DoesElementExist( node, "clipToRightMargin"))
                {
                    this.ClipToRightMargin = XmlHelper.ReadElementBoolean( node, "clipToRightMargin");
                }

                if( XmlHelper.DoesElementExist( node, "clipToTopMargin"))
                {
                    this.ClipToTopMargin = XmlHelper.ReadElementBoolean( node, "clipToTopMargin");
                }

                if( XmlHelper.DoesElementExist( node, "clipToBottomMargin"))
                {
                    this.ClipToBottomMargin = XmlHelper.ReadElementBoolean( node, "clipToBottomMargin");
                }

                // Child settings are read into the existing instances, so the event subscriptions
                // made in the constructor stay attached.
                if( XmlHelper.DoesElementExist( node, "axisX") )
                {
                    this.AxisX.ReadProperties( XmlHelper.GetChildNode( node, "axisX"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "axisXPrime") )
                {
                    this.AxisXPrime.ReadProperties( XmlHelper.GetChildNode( node, "axisXPrime"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "axisY") )
                {
                    this.AxisY.ReadProperties( XmlHelper.GetChildNode( node, "axisY"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "axisYPrime") )
                {
                    this.AxisYPrime.ReadProperties( XmlHelper.GetChildNode( node, "axisYPrime"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "axisPie") )
                {
                    this.AxisPie.ReadProperties( XmlHelper.GetChildNode( node, "axisPie"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "axisRadial") )
                {
                    this.AxisRadial.ReadProperties( XmlHelper.GetChildNode( node, "axisRadial"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "axisAngular") )
                {
                    this.AxisAngular.ReadProperties( XmlHelper.GetChildNode( node, "axisAngular"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "axis3DX") )
                {
                    this.Axis3DX.ReadProperties( XmlHelper.GetChildNode( node, "axis3DX"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "axis3DY") )
                {
                    this.Axis3DY.ReadProperties( XmlHelper.GetChildNode( node, "axis3DY"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "axis3DZ") )
                {
                    this.Axis3DZ.ReadProperties( XmlHelper.GetChildNode( node, "axis3DZ"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "errorBarX") )
                {
                    this.ErrorBarX.ReadProperties( XmlHelper.GetChildNode( node, "errorBarX"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "errorBarY") )
                {
                    this.ErrorBarY.ReadProperties( XmlHelper.GetChildNode( node, "errorBarY"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "limitLines") )
                {
                    this.LimitLines.ReadProperties( XmlHelper.GetChildNode( node, "limitLines"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "cage") )
                {
                    this.Cage.ReadProperties( XmlHelper.GetChildNode( node, "cage"), flags);
                }

                if( XmlHelper.DoesElementExist( node, "surfaceChart") )
                {
                    this.SurfaceChart.ReadProperties( XmlHelper.GetChildNode( node, "surfaceChart"), flags);
                }
            }
			catch(Exception)
			{
			}
        }
        #endregion XML methods

        #region IMAP methods
        /// <summary>
        /// Writes the clip-list objects from last to first, so the topmost painted object comes
        /// first, and the grid's own rectangle last. In an HTML image map, the first matching area
        /// wins, so the grid area only catches points that no child area covers.
        /// </summary>
        public override void WriteImageMapInfo( System.Web.UI.HtmlTextWriter output)
        {
            for (int i = (this.visualGridObjListClip.Count - 1); i >= 0; i--)
            {
                VisualGridObject visualObject = (VisualGridObject)this.visualGridObjListClip[i];
                visualObject.WriteImageMapInfo( output);
            }

            WriteImageMapRect( output, this.Rectangle, this.ImageMapUrl, this.TooltipText, this.ImageMapExtraString);
        }

        /// <summary>
        /// String form of WriteImageMapInfo with the same order; with an empty clip list, it
        /// returns just the grid rectangle string.
        /// </summary>
        public override string WriteImageMapString()
        {
            string str = "";

            for (int i = (this.visualGridObjListClip.Count - 1); i >= 0; i--)
            {
                VisualGridObject visualObject = (VisualGridObject)this.visualGridObjListClip[i];
                str += visualObject.WriteImageMapString();
            }

            str += WriteImageMapRectString(this.Rectangle, this.ImageMapUrl, this.TooltipText, this.ImageMapExtraString);

            return str;
        }
        #endregion IMAP methods
        #endregion Serialization methods
    } //Grid
} //SolvoTro.IxsaVex.Charting
