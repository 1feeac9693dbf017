using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Xml;


namespace SolvoTro.IxsaVex.Charting
{
    #region Doc IGNORE

    /// <summary>
    /// A <c>Border</c> specifies how to display the border of a <see cref="Chart"/>, <see cref="Plot"/>, or other <see cref="Element"/>.
    /// 
    /// </summary>
    
    #endregion

    [TypeConverter(typeof(BorderConverter))]
    [Description("Expand to see Border Options")]
    [CLSCompliant(true)]
    [Browsable(true)]

    public class Border : PropertyObject
    {
        #region Properties

        #region Common Properties

        /// <summary>
        /// Every setting is kept and saved regardless of BorderType and EdgeEffectType. Only those
        /// matching the current types are used when painting.
        /// </summary>
        private BorderType propBorderType = BorderType.NoBorder;
        /// <summary>
        /// Specifies the type border to use.
        /// 
        /// Use the EdgeEffect property to modify the look of the border even more.
        /// </summary>
        /// <value>The type of border as a <see cref="BorderType"/> enumeration value.
        ///
        /// The default value is BorderType.NoBorder.<br/>  
        /// <b>Valid Values:</b> NoBorder, Simple, Texture<br/>
        /// <b>Design-Time:</b> Via the AxisBorder, PlotBorder, or ChartBorder property sheet accessed via the Chart property sheet;
        /// or via Border Options in the Common Tasks list accessed via the Chart Designer for the axis, plot or chart border.
        /// </value>
        /// <remarks>
        /// 
        ///  </remarks>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.BorderType = BorderType.Texture;
        /// Chart1.PlotBorder.TextureImageFile = @"C:\ColorWood.gif";
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.BorderType = BorderType.Texture
        /// Chart1.PlotBorder.TextureImageFile = "C:\ColorWood.gif"
        /// </code>
        /// </example>
        /// 
        [DefaultValue(BorderType.NoBorder)]
        [Category("Border")]
        [Description("Specifies the type border to use.")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(true)]
        [NotifyParentProperty(true)]

        public BorderType BorderType
        {
            get
            {
                return propBorderType;
            }
            set
            {
                propBorderType = value;
                // Fires on every assignment, including assigning the current value.
                // RefreshProperties.All makes the property grid re-query all properties after a
                // change.
                FireChangedEvent();
            }
        }

        private EdgeEffectType propEdgeEffectType = EdgeEffectType.NoEdgeEffect;
        /// <summary>
        /// Specifies the border edge effect to use.
        /// 
        /// This property is used to specify one of the special border edge effects to use (such as faded edge, drop shadow,
        /// 3D edge and so forth).  Use the BorderType property to specify simple texture or textured borders.
        /// </summary>
        /// <value>The type of border edge effect to use as an <see cref="EdgeEffectType"/> enumeration value.
        /// 
        /// The default value is <c>NoEdgeEffect</c>.<br/>  
        /// <b>Valid Values:</b> NoEdgeEffect, DropShadow, GradientDropShadow, Raised, Lowered, Fade<br/>
        /// <b>Design-Time:</b> Via the AxisBorder.EdgeEffect, PlotBorder.EdgeEffect, or ChartBorder.EdgeEffect property sheets 
        /// accessed via the Chart property sheet. 
        /// - or -
        /// By clicking on Border Options in the Common Tasks list accessed via the Chart Designer for the Axis.Border, 
        /// Plot.Border or Chart.Border properties.</value>
        /// <remarks>
        /// 
        /// </remarks>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.DropShadow;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.DropShadow
        /// </code>
        /// </example>
        /// 
        [RefreshProperties(RefreshProperties.All)]
        [Description("Specifies the border edge effect to use.")]
        [DefaultValue(EdgeEffectType.NoEdgeEffect)]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [Category("Border")]

        public EdgeEffectType EdgeEffectType
        {
            get
            {
                return propEdgeEffectType;
            }
            set
            {
                propEdgeEffectType = value;
                // EdgeEffectType and the four distance properties are exactly the inputs to
                // GetBorderExtent. All of them raise FireRedrawChartEvent rather than
                // FireChangedEvent.
                FireRedrawChartEvent();
            }
        }

        #endregion

        #region Simple Properties

        private Color propSimpleColor = Color.Black;

        /// <summary>
        /// Specifies the color of the border.
        /// 
        /// This property is only used when the BorderType is Simple.
        /// </summary>
        /// <value>The color to use as a *<see cref="Color"/> type.
        /// 
        /// The default value is <i>Black</i>.
        /// 
        /// <b>Design-Time:</b> <c>SimpleColor</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.SimpleColor = Color.Blue;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.SimpleColor = Color.Blue
        /// </code>
        /// </example>
        /// 
        [NotifyParentProperty(true)]
        [Category("Simple")]
        [Description("Specifies the color of the border.")]
        [Browsable(true)]

        public Color SimpleColor
        {
            get
            {
                return propSimpleColor;
            }
            set
            {
                if (propSimpleColor != value)
                {
                    propSimpleColor = value;
                    FireChangedEvent();
                }
            }
        }

        
        /// <summary>
        /// Private ShouldSerialize and Reset methods are found by name by the designer's property
        /// descriptors. They stand in for a DefaultValue attribute on the Color properties, so the
        /// colour tested here must match the field initializer.
        /// </summary>
        private bool ShouldSerializeSimpleColor()
        {
            // Must have a non-default color to be serialized.
            bool ret = false;
            
            // Color's != compares more than ARGB: Color.Black and Color.FromArgb(255, 0, 0, 0) are
            // unequal. Only the named default counts as the default here.
            if (propSimpleColor != Color.Black)
            {
                ret = true;
            }
            
            return ret;
        }
        

        /// <summary>
        /// Unlike the setter, Reset fires the change event even when the colour is already Black.
        /// </summary>
        private void ResetSimpleColor()
        {
            propSimpleColor = Color.Black;
            FireChangedEvent();
        } // ReSetSimpleColor()

        private int propSimpleWidth = 1;
        /// <summary>
        /// Determines the width of the border.
        /// 
        /// This property is only used when the <see cref="BorderType"/> is Simple.
        /// </summary>
        /// <value>The width or thickness of the border as an <see cref="Integer"/> *type.
        /// 
        /// The default value is 1.
        /// 
        /// <b>Design-Time:</b> <c>SimpleWidth</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.SimpleWidth = 3;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.SimpleWidth = 3
        /// </code>
        /// </example>
        ///
        [Description("Determines the width of the border.")]
        [DefaultValue(1)]
        [Category("Simple")]
        [NotifyParentProperty(true)]
        [Browsable(true)]

        public int SimpleWidth
        {
            get
            {
                return propSimpleWidth;
            }
            set
            {
                // Only changes fire an event. The width is not range-checked, and with width 0 the
                // inset rectangle is the full area less 0.5.
                if (propSimpleWidth != value)
                {
                    propSimpleWidth = value;
                    FireChangedEvent();
                }
            }
        }

        private int propSimpleTransparency = 0;
        /// <summary>
        /// Specifies the transparency of the border (0-100%) where 0 is opaque and 100 is completely transparent.
        ///
        /// This property is only used when the BorderType is Simple.
        /// </summary>
        /// <value>The amount of transparency to use as an *<see cref="Integer"/> type.
        /// 
        /// The default value is 0.
        /// 
        /// <b>Design-Time:</b> <c>SimpleTransparency</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.SimpleTransparency = 20;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.SimpleTransparency = 20
        /// </code>
        /// </example>
        /// 
        [DefaultValue(0)]
        [Category("Simple")]
        [Description("Specifies the transparency of the border (0-100%) where 0 is opaque and 100 is completely transparent.")]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public int SimpleTransparency
        {
            get
            {
                return propSimpleTransparency;
            }
            set
            {
                // 0 and 100 are both accepted. An out-of-range value throws before anything is
                // assigned, so the previous value and the chart stay unchanged.
                if ((value >= 0) && (value <= 100))
                {
                    if (propSimpleTransparency != value)
                    {
                        propSimpleTransparency = value;
                        FireChangedEvent();
                    }
                }
                else
                {
                    throw (new ArgumentOutOfRangeException("Invalid Transparency value passed to Border's set transparency."));
                }
            }
        }

        #endregion

        #region Texture Properties

        private string propTextureImageFile = "";

        /// <summary>
        /// Specifies the border texture image file.
        /// 
        /// This property is used to specify an image file to use for the border when the BorderType
        /// is Texture.  The image file will be 'tiled' to create the look of the border.
        /// </summary>
        /// <value>The bitmap image file to use for the border as a String *type.
        /// 
        /// The default value is Nothing (no image file specified).
        /// 
        /// <b>Design-Time:</b> Via the AxisBorder, Plot.Border, or ChartBorder property sheet accessed via the Chart property sheet, 
        /// or via Border Options in the Common Tasks list accessed via the Chart Designer for the Axis.Border, Plot.Border
        /// and Chart.Border properties.
        /// </value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.BorderType = BorderType.Texture;
        /// Chart1.PlotBorder.TextureImageFile = @"C:\ColorWood.gif";
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.BorderType = BorderType.Texture
        /// Chart1.PlotBorder.TextureImageFile = "C:\ColorWood.gif"
        /// </code>
        /// </example>
        /// 
        [DefaultValue("")]
        [Description("Specifies the border texture image file.")]
        [Category("Texture")]
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [Browsable(true)]

        public string TextureImageFile
        {
            get
            {
                return propTextureImageFile;
            }
            set
            {
                if (propTextureImageFile != value)
                {
                    // The path is stored before the bitmap is loaded. If new Bitmap throws, for
                    // example on a missing file, the exception reaches the caller, no change event
                    // fires, and textureImage keeps its previous image.
                    propTextureImageFile = value;
                    if (string.IsNullOrEmpty(propTextureImageFile))
                    {
                        textureImage = null;
                    }
                    else
                    {
                        textureImage = new Bitmap(propTextureImageFile);
                    }
                    FireChangedEvent();
                }
            }
        }

        // <summary>Returns true if chart image file property is not equal to "" empty string.</summary> (Hidden in Doc)
        private bool ShouldSerializeTextureImage()
        {
            // Return false if property is empty string.
            if (propTextureImageFile.Length == 0)
            {
                return false;
            }

            // Return true if property is not empty string.
            return true;
        }

        // <summary>Sets the chart image file property to empty string.</summary> (Hidden in Doc)
        private void ResetTextureImage()
        {
            // Set property back to empty string.
            propTextureImageFile = "";

            // Clear out existing image.
            textureImage = null;

            // Fire redraw event.
            FireChangedEvent();

        } // ResetTextureImage()

        private int propTextureWidth = 3;
        /// <summary>
        /// Determines the width used for texture borders.
        /// 
        /// This property is used to specify the width of a texture border.  This property is only used
        /// when the BorderType is Texture.
        /// </summary>
        /// <value>The width to use for texture borders as an *<see cref="Integer"/> type.
        /// 
        /// The default value is 3.
        /// 
        /// <b>Design-Time:</b> <c>TextureWidth</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.BorderType = BorderType.Texture;
        /// Chart1.PlotBorder.TextureImageFile = @"C:\ColorWood.gif";
        /// Chart1.PlotBorder.TextureWidth = 5;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.BorderType = BorderType.Texture
        /// Chart1.PlotBorder.TextureImageFile = "C:\ColorWood.gif"
        /// Chart1.PlotBorder.TextureWidth = 5
        /// </code>
        /// </example>
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [Description("Determines the width used for texture borders.")]
        [Category("Texture")]
        [DefaultValue(3)]
        public int TextureWidth
        {
            get
            {
                return propTextureWidth;
            }
            set
            {
                if (propTextureWidth != value)
                {
                    propTextureWidth = value;
                    FireChangedEvent();
                }
            }
        }
        

        #endregion

        #region DropShadow Properties

        private Color propDropShadowColor = Color.DimGray;
        /// <summary>
        /// Determines the color used for the drop shadow.
        /// 
        /// This property specifies what color to use when drawing the drop shadow edge effect.
        /// </summary>
        /// <value>The color to use as a *<see cref="Color"/> type.
        /// 
        /// The default value is DimGray.
        /// 
        /// <b>Design-Time:</b> <c>DropShadowColor</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.DropShadow;
        /// Chart1.PlotBorder.DropShadowColor = Color.Blue;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.DropShadow
        /// Chart1.PlotBorder.DropShadowColor = Color.Blue
        /// </code>
        /// </example>
        ///
        [Category("DropShadow")]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        [Description("Determines the color used for the drop shadow.")]

        public Color DropShadowColor
        {
            get
            {
                return propDropShadowColor;
            }
            set
            {
                propDropShadowColor = value;
                FireChangedEvent();
            }
        }

        
        private bool ShouldSerializeDropShadowColor()
        {
            // Must have a non-default color to be serialized.
            bool ret = false;
            
            if (propDropShadowColor != Color.DimGray)
            {
                ret = true;
            }
            
            return ret;
        }
        

        private void ResetDropShadowColor()
        {
            propDropShadowColor = Color.DimGray;
            FireChangedEvent();
        } // ReSetDropShadowColor()

        private int propShadowTransparency = 60;
        /// <summary>
        /// Specifies the amount of transparency to use for the drop shadow, where 0 is opaque and 100 is completely transparent.
        /// 
        /// This property specifies the amount of transparency to use when drawing the drop shadow edge effect.
        /// </summary>
        /// <value>The amount of transparency to use as an *<see cref="Integer"/> type.
        /// 
        /// The default value is 60.
        /// 
        /// <b>Design-Time:</b> <c>DropShadowTransparency</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.DropShadow;
        /// Chart1.PlotBorder.ShadowTransparency = 20;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.DropShadow
        /// Chart1.PlotBorder.ShadowTransparency = 20
        /// </code>
        /// </example>
        ///
        [DefaultValue(60)]
        [Category("DropShadow")]
        [Browsable(true)]
        [Description("Specifies the amount of transparency to use for the drop shadow, where 0 is opaque and 100 is completely transparent..")]
        [NotifyParentProperty(true)]

        public int ShadowTransparency
        {
            get
            {
                return propShadowTransparency;
            }
            set
            {
                if ((value >= 0) && (value <= 100))
                {
                    if (propShadowTransparency != value)
                    {
                        propShadowTransparency = value;
                        FireChangedEvent();
                    }
                }
                else
                {
                    throw (new ArgumentOutOfRangeException("Invalid Transparency value passed to Border's DropShadow set transparency."));
                }
            }
        }

        private int propShadowDistance = 10;
        /// <summary>
        /// Specifies how far the shadow extends from the visual element it is associated with.
        /// 
        /// This property specifies how far the drop shadow extends when drawing the drop shadow edge effect.
        /// </summary>
        /// <value>The distance that the drop shadow extends as an *<see cref="Integer"/> type.
        /// 
        /// The default value is 10.
        /// 
        /// <b>Design-Time:</b> <c>DropShadowDistance</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.DropShadow;
        /// Chart1.PlotBorder.ShadowDistance = 20;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.DropShadow
        /// Chart1.PlotBorder.ShadowDistance = 20
        /// </code>
        /// </example>
        ///
        [Description("Specifies how far the shadow extends from the visual element it is associated with.")]
        [Category("DropShadow")]
        [Browsable(true)]
        [DefaultValue(10)]
        [NotifyParentProperty(true)]
        public int ShadowDistance
        {
            get
            {
                return propShadowDistance;
            }
            set
            {
                propShadowDistance = value;
                // No range check and no equality test. Every assignment raises a redraw, and any
                // integer is accepted, including 0 and negative values.
                FireRedrawChartEvent();
            }
        } 

        #endregion

        #region GradientDropShadow Properties

        private Color propGradientDropShadowColor = Color.Black;
        /// <summary>
        /// Specifies the color to use for the gradient drop shadow.
        ///
        /// This property specifies what color to use when drawing the gradient drop shadow edge effect.
        /// </summary>
        /// <value>The color to use as a *<see cref="Color"/> type.
        /// 
        /// The default value is Black.
        /// 
        /// <b>Design-Time:</b> <c>GradientDropShadowColor</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.GradientDropShadow;
        /// Chart1.PlotBorder.GradientDropShadowColor = Color.Blue;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.GradientDropShadow
        /// Chart1.PlotBorder.GradientDropShadowColor = Color.Blue
        /// </code>
        /// </example>
        ///
        [Category("GradientDropShadow")]
        [Description("Specifies the color to use for the gradient drop shadow.")]
        [NotifyParentProperty(true)]
        [Browsable(true)]

        public Color GradientDropShadowColor
        {
            get
            {
                return propGradientDropShadowColor;
            }
            set
            {
                propGradientDropShadowColor = value;
                FireChangedEvent();
            }
        }

        
        private bool ShouldSerializeGradientDropShadowColor()
        {
            // Must have a non-default color to be serialized.
            bool ret = false;
            
            if (propGradientDropShadowColor != Color.Black)
            {
                ret = true;
            }
            
            return ret;
        }
        

        private void ResetGradientDropShadowColor()
        {
            propGradientDropShadowColor = Color.Black;
            FireChangedEvent();
        } // ReSetGradientDropShadowColor()

        private int propGradientShadowDistance = 10;
        /// <summary>
        /// Specifies how far the gradient shadow extends from the visual element it is associated with.
        /// 
        /// This property specifies how far the gradient drop shadow extends when drawing the gradient drop shadow edge effect.
        /// </summary>
        /// <value>The distance that the gradient drop shadow extends as an *<see cref="Integer"/> type.
        /// 
        /// The default value is 10.
        /// 
        /// <b>Design-Time:</b> <c>GradientShadowDistance</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.GradientDropShadow;
        /// Chart1.PlotBorder.GradientShadowDistance = 20;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.GradientDropShadow
        /// Chart1.PlotBorder.GradientShadowDistance = 20
        /// </code>
        /// </example>
        ///
        [DefaultValue(10)]
        [Category("GradientDropShadow")]
        [Description("Specifies how far the gradient shadow extends from the visual element it is associated with.")]
        [NotifyParentProperty(true)]
        [Browsable(true)]

        public int GradientShadowDistance
        {
            get
            {
                return propGradientShadowDistance;
            }
            set
            {
                propGradientShadowDistance = value;
                FireRedrawChartEvent();
            }
        } 

        #endregion

        #region RaisedLowered Properties

        private int propRaisedLoweredEdgeAmount = 5;
        /// <summary>
        /// Specifies the amount to raise (or lower) the edge.
        /// 
        /// This property specifies how far to extend when drawing the raised (or lowered) edge effect.
        /// </summary>
        /// <value>The distance to extend when drawing a raised (or lowered) edge effect as an *<see cref="Integer"/> type.
        /// 
        /// The default value is 5.
        /// 
        /// <b>Design-Time:</b> <c>RaisedLoweredEdgeAmount</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.Raised;
        /// Chart1.PlotBorder.RaisedLoweredEdgeAmount = 10;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.Raised
        /// Chart1.PlotBorder.RaisedLoweredEdgeAmount = 10
        /// </code>
        /// </example>
        ///
        [DefaultValue(5)]
        [Category("Raised/Lowered")]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        [Description("Specifies the amount to raise (or lower) the edge.")]

        public int RaisedLoweredEdgeAmount
        {
            get
            {
                return propRaisedLoweredEdgeAmount;
            }
            set
            {
                propRaisedLoweredEdgeAmount = value;
                FireRedrawChartEvent();
            }
        }

        private Color propRaisedLoweredColor = Color.Gray;
        /// <summary>
        /// Specifies the color to lighten and darken for the edge.
        /// 
        /// This property specifies what color to use when drawing the raised or lowered edge effect.  The color is lightened
        /// or darkened to create the raised or lowered effect.
        /// </summary>
        /// <value>The color to use as a *<see cref="Color"/> type.
        /// 
        /// The default value is Gray.
        /// 
        /// <b>Design-Time:</b> <c>RaisedLoweredColor</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.Raised;
        /// Chart1.PlotBorder.RaisedLoweredColor = Color.Blue;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.Raised
        /// Chart1.PlotBorder.RaisedLoweredColor = Color.Blue
        /// </code>
        /// </example>
        ///
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [Category("Raised/Lowered")]
        [Description("Specifies the color to lighten and darken for the edge.")]

        public Color RaisedLoweredColor
        {
            get
            {
                return propRaisedLoweredColor;
            }
            set
            {
                propRaisedLoweredColor = value;
                FireChangedEvent();
            }
        }

        
        private bool ShouldSerializeRaisedLoweredColor()
        {
            // Must have a non-default color to be serialized.
            bool ret = false;
            
            if (propRaisedLoweredColor != Color.Gray)
            {
                ret = true;
            }
            
            return ret;
        }
        

        private void ResetRaisedLoweredColor()
        {
            propRaisedLoweredColor = Color.Gray;
            FireChangedEvent();
        } // ReSetRaisedLoweredColor()

        private int propRaisedLoweredTransparency = 0;
        /// <summary>
        /// Specifies the amount of transparency to use for the raised/lowered effect, where 0 is opaque and 100 is completely transparent.
        /// 
        /// This property specifies the amount of transparency to use for the raised or lowered effect.
        /// </summary>
        /// <value>The amount of transparency to use as an *<see cref="Integer"/> type.
        /// 
        /// The default value is 0.
        /// 
        /// <b>Design-Time:</b> <c>RaisedLoweredTransparency</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.Raised;
        /// Chart1.PlotBorder.RaisedLoweredTransparency = 20;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.Raised
        /// Chart1.PlotBorder.RaisedLoweredTransparency = 20
        /// </code>
        /// </example>
        /// 
        [DefaultValue(0)]
        [Browsable(true)]
        [Description("Specifies the amount of transparency to use for the raised/lowered effect, where 0 is opaque and 100 is completely transparent..")]
        [NotifyParentProperty(true)]
        [Category("Raised/Lowered")]

        public int RaisedLoweredTransparency
        {
            get
            {
                return propRaisedLoweredTransparency;
            }
            set
            {
                if ((value >= 0) && (value <= 100))
                {
                    if (propRaisedLoweredTransparency != value)
                    {
                        propRaisedLoweredTransparency = value;
                        FireChangedEvent();
                    }
                }
                else
                {
                    throw (new ArgumentOutOfRangeException("Invalid Transparency value passed to Border's RaisedLowered set transparency."));
                }
            }
        }

        #endregion

        #region Faded Edge Properties

        private int propFadedEdgeDistance = 25;
        /// <summary>
        /// Specifies the distance to fade the edge.
        /// 
        /// This property specifies how far to extend when drawing the faded edge effect.
        /// </summary>
        /// <value>The distance to extend when drawing the edge effect as an *<see cref="Integer"/> type.
        /// 
        /// The default value is 25.
        /// 
        /// <b>Design-Time:</b> <c>FadedEdgeDistance</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.Fade;
        /// Chart1.PlotBorder.FadedEdgeDistance = 10;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.Fade
        /// Chart1.PlotBorder.FadedEdgeDistance = 10
        /// </code>
        /// </example>
        ///
        [NotifyParentProperty(true)]
        [DefaultValue(25)]
        [Category("Faded")]
        [Browsable(true)]
        [Description("Specifies the distance to fade the edge.")]

        public int FadedEdgeDistance
        {
            get
            {
                return propFadedEdgeDistance;
            }
            set
            {
                propFadedEdgeDistance = value;
                FireRedrawChartEvent();
            }
        }

        private Color propFadedEdgeColor = Color.White;
        /// <summary>
        /// Specifies the color to fade from.
        /// </summary>
        /// <value>The color to use as a *<see cref="Color"/> type.
        /// 
        /// The default value is White.
        /// 
        /// <b>Design-Time:</b> <c>FadedEdgeColor</c> can ONLY be set via code.</value>
        /// <example>
        /// 
        /// <code>[C#]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.Fade;
        /// Chart1.PlotBorder.FadedEdgeColor = Color.Blue;
        /// </code>
        /// <code>[Visual Basic .NET]
        /// Chart1.PlotBorder.EdgeEffect = EdgeEffectType.Fade
        /// Chart1.PlotBorder.FadedEdgeColor = Color.Blue
        /// </code>
        /// </example>
        ///  
        [Category("Faded")]
        [Browsable(true)]
        [Description("Specifies the color to fade from.")]
        [NotifyParentProperty(true)]

        public Color FadedEdgeColor
        {
            get
            {
                return propFadedEdgeColor;
            }
            set
            {
                propFadedEdgeColor = value;
                FireChangedEvent();
            }
        }

        
        private bool ShouldSerializeFadedEdgeColor()
        {
            // Must have a non-default color to be serialized.
            bool ret = false;
            
            if (propFadedEdgeColor != Color.White)
            {
                ret = true;
            }
            
            return ret;
        }
        

        private void ResetFadedEdgeColor()
        {
            propFadedEdgeColor = Color.White;
            FireChangedEvent();
        } // ReSetFadedEdgeColor() 

        #endregion

        #endregion

        #region Cached Objects

        /// <summary>
        /// Set only by the TextureImageFile setter and ResetTextureImage. A null value selects the
        /// black fallback in DrawTextureBorder.
        /// </summary>
        internal Bitmap textureImage = null;

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Border"></see> class.  
        /// </summary>

        public Border()
            : base()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Draws the border on the <see cref="Graphics"/> object using the specified pen, location and size.
        ///
        /// This method is used by the Chart to draw the border around the Plot and Axis elements.
        /// You will generally never need to call this method.
        /// </summary>
        /// <param name="e">A PaintEventArgs that enable the user to draw to the panel's client rectangle.</param>
        /// <param name="location">The PointF to draw the border from.</param>
        /// <param name="size">The SizeF to draw the border to.</param>

        public void Paint(System.Windows.Forms.PaintEventArgs e, PointF location, SizeF size)
        {
            // Draw border (if not NoBorder).
            switch (BorderType)
            {
                // The border is drawn first and the edge effect second, so where they overlap the
                // effect paints over the border. Each Draw method catches its own exceptions, so a
                // failure in one leaves the other drawn.
                case BorderType.Simple:
                    {
                        this.DrawSimpleBorder(e, location, size);

                        break;
                    }

                case BorderType.Texture:
                    {
                        this.DrawTextureBorder(e, location, size);

                        break;
                    }

                // NoBorder draws nothing, but any edge effect below is still painted.
                case BorderType.NoBorder:
                    {
                        // Don't draw anything
                        break;
                    }
            }

            // Add edge effect, if any.
            switch (propEdgeEffectType)
            {
                // Uses the field directly, which holds the same value as the EdgeEffectType
                // property. Values outside the named cases draw nothing.
                case EdgeEffectType.DropShadow:
                    {
                        this.DrawDropShadow(e, location, size);

                        break;
                    }

                case EdgeEffectType.GradientDropShadow:
                    {
                        this.DrawGradientDropShadow(e, location, size);

                        break;
                    }

                case EdgeEffectType.Raised:
                    {
                        this.DrawRaised(e, location, size);

                        break;
                    }

                case EdgeEffectType.Lowered:
                    {
                        this.DrawLowered(e, location, size);

                        break;
                    }

                case EdgeEffectType.Fade:
                    {
                        this.DrawFade(e, location, size);

                        break;
                    }

                case EdgeEffectType.NoEdgeEffect:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Draws the simple (non-textured) border.
        /// 
        /// This method is used by the <see cref="Paint"/> routine
        /// to draw a simple border around the Plot and Axis elements.
        /// </summary>
        /// <param name="e">A PaintEventArgs that enable the user to draw to the panel's client rectangle.</param>
        /// <param name="location">The PointF to draw the border from.</param>
        /// <param name="size">The SizeF to draw the border to.</param>

        protected void DrawSimpleBorder(System.Windows.Forms.PaintEventArgs e, PointF location, SizeF size)
        {
            try
            {
                Graphics g = e.Graphics;

                // Converts 0-100 transparency into an alpha of 255-0 using integer division. 0
                // gives 255, 20 gives 204, 33 gives 170 (170.85 truncated), and 100 gives 0. The
                // setter's range check keeps the result inside 0-255. FromArgb keeps SimpleColor's
                // RGB and replaces its own alpha.
                int tempA = ((100 - propSimpleTransparency) * 255) / 100;
                Color tempColor = Color.FromArgb(tempA, propSimpleColor);
                // The pen is centred on the rectangle's outline, so the outline is inset by half
                // the width to keep the whole stroke inside location/size. Width 3 at (0,0) with
                // size 100x50 draws (1.5, 1.5, 96.5, 46.5), and the stroke covers x 0 to 99.5 and
                // y 0 to 49.5.
                using (Pen tempPen = new Pen(tempColor, propSimpleWidth))
                {
                    // Must subtract 0.5 to see the last line.
                    g.DrawRectangle(tempPen,
                        (location.X + (propSimpleWidth / 2f)),
                        (location.Y + (propSimpleWidth / 2f)),
                        (size.Width - propSimpleWidth - 0.5f),
                        (size.Height - propSimpleWidth - 0.5f));
                }
            }

            catch (Exception)
            {
            }

        } // DrawSimpleBorder() 

        /// <summary>
        /// Draws the textured border.
        /// 
        /// This method is used by the <see cref="Paint"/> routine
        /// to draw a textured border around the Plot and Axis elements.
        /// </summary>
        /// <param name="e">A PaintEventArgs that enable the user to draw to the panel's client rectangle.</param>
        /// <param name="location">The PointF to draw the border from.</param>
        /// <param name="size">The SizeF to draw the border to.</param>

        protected void DrawTextureBorder(System.Windows.Forms.PaintEventArgs e, PointF location, SizeF size)
        {
            try
            {
                Graphics g = e.Graphics;

                // With no loaded image, a texture border falls back to a black stroke of
                // TextureWidth, inset the same way as a simple border.
                if (textureImage == null)
                {
                    // Borders without a texture image will just draw as black
                    using (Pen tempPen = new Pen(Color.Black, propTextureWidth))
                    {
                        {
                            g.DrawRectangle(tempPen,
                                (location.X + (propTextureWidth / 2f)),
                                (location.Y + (propTextureWidth / 2f)),
                                (size.Width - propTextureWidth - 0.5f),
                                (size.Height - propTextureWidth - 0.5f));
                        }
                    }
                    return;
                }

                // TextureBrush tiles the image from the Graphics origin, not from the border's
                // corner. Moving the border shifts where the pattern falls on it.
                using (TextureBrush tempBrush = new TextureBrush(textureImage))
                {
                    using (Pen tempPen = new Pen(tempBrush, propTextureWidth))
                    {
                        {
                            // Must subtract 0.5 to see the last line.
                            g.DrawRectangle(tempPen,
                                (location.X + (propTextureWidth / 2f)),
                                (location.Y + (propTextureWidth / 2f)),
                                (size.Width - propTextureWidth - 0.5f),
                                (size.Height - propTextureWidth - 0.5f));
                        }
                    }
                }
            }

            catch (Exception)
            {
            }

        } // DrawTextureBorder()

        /// <summary>
        /// Draws the Drop Shadow.
        /// 
        /// This method is used by the <see cref="Paint"/> routine
        /// to draw the drop shadow effect around the outside of the specified location.
        /// </summary>
        /// <param name="e">A PaintEventArgs that enable the user to draw to the panel's client rectangle.</param>
        /// <param name="location">The PointF to draw the border from.</param>
        /// <param name="size">The SizeF to draw the border to.</param>

        protected void DrawDropShadow(System.Windows.Forms.PaintEventArgs e, PointF location, SizeF size)
        {
            try
            {
                // The shadow consists of two rectangles, calculate them here along with the brushes
                RectangleF rcRight = new RectangleF(location.X + size.Width, location.Y + propShadowDistance, propShadowDistance, size.Height);
                // The two rectangles meet without overlapping. With location (0,0), size 100x50
                // and distance 10, rcRight is (100,10,10,50) and rcBelow is (10,50,90,10). The
                // corner square from (100,50) to (110,60) belongs only to rcRight, so a
                // semi-transparent shadow is not painted twice there. The result looks like the
                // element offset by (distance, distance).
                RectangleF rcBelow = new RectangleF(location.X + propShadowDistance, location.Y + size.Height, size.Width - propShadowDistance, propShadowDistance);


                Graphics g = e.Graphics;
                int tempA = ((100 - propShadowTransparency) * 255) / 100;
                Color tempColor = Color.FromArgb(tempA, propDropShadowColor);

                using (SolidBrush tempBrush = new SolidBrush(tempColor))
                {
                    g.FillRectangle(tempBrush, rcRight);
                    g.FillRectangle(tempBrush, rcBelow);
                }
            }

            catch (Exception)
            {
            }

        } // DrawDropShadow()


        /// <summary>
        /// Draws the Gradient Drop Shadow.
        /// 
        /// This method is used by the <see cref="Paint"/> routine
        /// to draw a gradient drop shadow around the Plot and Axis elements.
        /// </summary>
        /// <param name="e">A PaintEventArgs that enable the user to draw to the panel's client rectangle.</param>
        /// <param name="location">The PointF to draw the border from.</param>
        /// <param name="size">The SizeF to draw the border to.</param>

        protected void DrawGradientDropShadow(System.Windows.Forms.PaintEventArgs e, PointF location, SizeF size)
        {
            try
            {
                Graphics g = e.Graphics;
                // One path is reset and reused for all four figures. Each fill uses
                // GradientDropShadowColor's own alpha, and ShadowTransparency does not apply to
                // this effect.
                GraphicsPath tempGpath = new GraphicsPath();


                // Draw top-right shadow (NE wedge)
                tempGpath.StartFigure();
                // Triangle at the top of the right-hand shadow strip, from Y + d to Y + 2d, filled
                // with a vertical fade so the strip's upper end softens.
                tempGpath.AddLine(location.X + size.Width, location.Y + propGradientShadowDistance, location.X + size.Width + propGradientShadowDistance, location.Y + propGradientShadowDistance);
                tempGpath.AddLine(location.X + size.Width + propGradientShadowDistance, location.Y + propGradientShadowDistance, location.X + size.Width, location.Y + (2 * propGradientShadowDistance));
                tempGpath.CloseFigure();

                PointF tempStart = new PointF(location.X + size.Width, location.Y + (2 * propGradientShadowDistance));
                // The transparent end sits one pixel beyond the wedge's top edge. The gradient
                // span therefore covers the whole figure, and its two points stay distinct even
                // when GradientShadowDistance is 0 (Y + 0 against Y - 1). LinearGradientBrush
                // rejects a start and end point that coincide.
                PointF tempEnd = new PointF(location.X + size.Width, location.Y + propGradientShadowDistance - 1);
                using (LinearGradientBrush tempBrush = new LinearGradientBrush(tempStart, tempEnd, propGradientDropShadowColor, Color.Transparent))
                {
                    g.FillPath(tempBrush, tempGpath);
                }

                // Redo brush and draw right shadow (E wedge)
                tempGpath.Reset();
                tempGpath.StartFigure();
                // Main right band, from below the top wedge down to the bottom-right corner
                // diagonal. It shares the diagonal from (X + W, Y + 2d) to (X + W + d, Y + d) with
                // the wedge above.
                tempGpath.AddLine(location.X + size.Width, location.Y + (2 * propGradientShadowDistance), location.X + size.Width + propGradientShadowDistance, location.Y + propGradientShadowDistance);
                tempGpath.AddLine(location.X + size.Width + propGradientShadowDistance, location.Y + propGradientShadowDistance, location.X + size.Width + propGradientShadowDistance, location.Y + size.Height + propGradientShadowDistance);
                tempGpath.AddLine(location.X + size.Width + propGradientShadowDistance, location.Y + size.Height + propGradientShadowDistance, location.X + size.Width, location.Y + size.Height);
                tempGpath.CloseFigure();

                // The full colour starts one pixel inside the element's right edge and reaches
                // transparent at the outer edge of the band. With X = 0, Width = 100 and distance
                // 10, the colour is solid at x = 99, about half faded near x = 105 and gone at x =
                // 110. The one-pixel offset also keeps the points apart when the distance is 0.
                tempStart.X = location.X + size.Width - 1;
                tempStart.Y = location.Y;
                tempEnd.X = location.X + size.Width + propGradientShadowDistance;
                tempEnd.Y = location.Y;
                using (LinearGradientBrush tempBrush = new LinearGradientBrush(tempStart, tempEnd, propGradientDropShadowColor, Color.Transparent))
                {
                    g.FillPath(tempBrush, tempGpath);
                }

                // Redo brush and draw bottom shadow (SE wedge)
                tempGpath.Reset();
                tempGpath.StartFigure();
                // Bottom band, from X + 2d to the bottom-right corner. It shares the corner
                // diagonal with the right band, so the shadow keeps the plain drop shadow's
                // footprint.
                tempGpath.AddLine(location.X + (2 * propGradientShadowDistance), location.Y + size.Height, location.X + size.Width, location.Y + size.Height);
                tempGpath.AddLine(location.X + size.Width, location.Y + size.Height, location.X + size.Width + propGradientShadowDistance, location.Y + size.Height + propGradientShadowDistance);
                tempGpath.AddLine(location.X + size.Width + propGradientShadowDistance, location.Y + size.Height + propGradientShadowDistance, location.X + propGradientShadowDistance, location.Y + size.Height + propGradientShadowDistance);
                tempGpath.CloseFigure();

                tempStart.X = location.X + size.Width;
                // Same one-pixel inset as the right band, turned vertical. With Y = 0, Height = 50
                // and distance 10, the colour is solid at y = 49 and transparent at y = 60.
                tempStart.Y = location.Y + size.Height - 1;
                tempEnd.X = location.X + size.Width;
                tempEnd.Y = location.Y + size.Height + propGradientShadowDistance;
                using (LinearGradientBrush tempBrush = new LinearGradientBrush(tempStart, tempEnd, propGradientDropShadowColor, Color.Transparent))
                {
                    g.FillPath(tempBrush, tempGpath);
                }

                // Redo brush and draw bottom-left shadow (S wedge)
                tempGpath.Reset();
                tempGpath.StartFigure();
                // Triangle at the left end of the bottom strip, from X + d to X + 2d, filled with
                // a horizontal fade.
                tempGpath.AddLine(location.X + propGradientShadowDistance, location.Y + size.Height, location.X + (2 * propGradientShadowDistance), location.Y + size.Height);
                tempGpath.AddLine(location.X + (2 * propGradientShadowDistance), location.Y + size.Height, location.X + propGradientShadowDistance, location.Y + size.Height + propGradientShadowDistance);
                tempGpath.CloseFigure();

                tempStart.X = location.X + (2 * propGradientShadowDistance);
                tempStart.Y = location.Y + size.Height;
                // This wedge fades leftward, toward the shadow's left end. The transparent point
                // lies one pixel past the wedge's left edge at X + distance, so the span stays
                // nonzero at distance 0.
                tempEnd.X = location.X + propGradientShadowDistance - 1;
                tempEnd.Y = location.Y + size.Height;
                using (LinearGradientBrush tempBrush = new LinearGradientBrush(tempStart, tempEnd, propGradientDropShadowColor, Color.Transparent))
                {
                    g.FillPath(tempBrush, tempGpath);
                }
            }

            catch (Exception)
            {
            }

        } // DrawGradientDropShadow() 

        /// <summary>
        /// Draws the Raised edge effect.
        /// 
        /// This method is used by the <see cref="Paint"/> routine
        /// to draw a 3D raised border around the Plot and Axis elements.
        /// </summary>
        /// <param name="e">A PaintEventArgs that enable the user to draw to the panel's client rectangle.</param>
        /// <param name="location">The PointF to draw the border from.</param>
        /// <param name="size">The SizeF to draw the border to.</param>

        protected void DrawRaised(System.Windows.Forms.PaintEventArgs e, PointF location, SizeF size)
        {
            try
            {
                Graphics g = e.Graphics;
                // Raised: the lighter shade goes on the upper-left band and the shadow shade on
                // the lower-right. Both use the transparency-derived alpha and discard
                // RaisedLoweredColor's own alpha.
                int tempA = ((100 - propRaisedLoweredTransparency) * 255) / 100;
                Color tempLighterColor = Color.FromArgb(tempA, DefaultColors.GetLighterColor(propRaisedLoweredColor));
                Color tempColor = Color.FromArgb(tempA, DefaultColors.GetShadowColor(propRaisedLoweredColor));
                this.DrawRaisedLoweredEffect(g, location, size, tempLighterColor, tempColor);
            }

            catch (Exception)
            {
            }

        } // DrawRaised()

        /// <summary>
        /// Draws the Lowered edge effect.
        /// 
        /// This method is used by the <see cref="Paint"/> routine
        /// to draw a 3D lowered border around the Plot and Axis elements.
        /// </summary>
        /// <param name="e">A PaintEventArgs that enable the user to draw to the panel's client rectangle.</param>
        /// <param name="location">The PointF to draw the border from.</param>
        /// <param name="size">The SizeF to draw the border to.</param>

        protected void DrawLowered(System.Windows.Forms.PaintEventArgs e, PointF location, SizeF size)
        {
            try
            {
                Graphics g = e.Graphics;
                int tempA = ((100 - propRaisedLoweredTransparency) * 255) / 100;
                // Lowered passes the same two shades as Raised, swapped, so the darker one lands
                // on the upper-left band.
                Color tempDarkerColor = Color.FromArgb(tempA, DefaultColors.GetShadowColor(propRaisedLoweredColor));
                Color tempColor = Color.FromArgb(tempA, DefaultColors.GetLighterColor(propRaisedLoweredColor));

                // Reverse the colors
                this.DrawRaisedLoweredEffect(g, location, size, tempDarkerColor, tempColor);
            }

            catch (Exception)
            {
            }

        } // DrawLowered()

        /// <summary>
        /// Draws the edge effect for Raised and Lowered.
        /// 
        /// This method is used by the <see cref="DrawRaised"/> and <see cref="DrawLowered"/> method to draw 
        /// the 3D edge effect effect around the plot and axis elements.
        /// </summary>
        /// <param name="g">The Graphics object to use to draw onto.</param>
        /// <param name="location">The PointF to draw the border from.</param>
        /// <param name="size">The SizeF to draw the border to.</param>
        /// <param name="upperLeftColor">The Color to use for the upper left edge.</param>
        /// <param name="lowerRightColor">The Color to use for the lower right edge.</param>  

        protected void DrawRaisedLoweredEffect(Graphics g, PointF location, SizeF size,
            Color upperLeftColor, Color lowerRightColor)
        {
            // No try/catch here. DrawRaised and DrawLowered wrap this call, so any exception from
            // it ends in their catch blocks.
            using (GraphicsPath tempGpath = new GraphicsPath())
            {
                // Determine upper left polygon
                tempGpath.StartFigure();
                // The upper-left figure is the band left of and above the element, out to the edge
                // amount. Its ends are cut diagonally at the bottom-left and top-right corners.
                // With amount 5 at (10,10) and size 100x50, the outer frame runs from (5,5) to
                // (115,65). The diagonals run from (10,60) to (5,65) and from (110,10) to (115,5).
                tempGpath.AddLine(location.X, location.Y,
                    location.X, location.Y + size.Height);
                tempGpath.AddLine(location.X, location.Y + size.Height,
                    location.X - propRaisedLoweredEdgeAmount, location.Y + size.Height + propRaisedLoweredEdgeAmount);
                tempGpath.AddLine(location.X - propRaisedLoweredEdgeAmount, location.Y + size.Height + propRaisedLoweredEdgeAmount,
                    location.X - propRaisedLoweredEdgeAmount, location.Y - propRaisedLoweredEdgeAmount);
                tempGpath.AddLine(location.X - propRaisedLoweredEdgeAmount, location.Y - propRaisedLoweredEdgeAmount,
                    location.X + size.Width + propRaisedLoweredEdgeAmount, location.Y - propRaisedLoweredEdgeAmount);
                tempGpath.AddLine(location.X + size.Width + propRaisedLoweredEdgeAmount, location.Y - propRaisedLoweredEdgeAmount,
                    location.X + size.Width, location.Y);
                tempGpath.CloseFigure();

                // Draw it
                using (SolidBrush tempBrush = new SolidBrush(upperLeftColor))
                {
                    g.FillPath(tempBrush, tempGpath);
                }

                // Determine lower right polygon
                tempGpath.Reset();
                tempGpath.StartFigure();
                // The lower-right figure is the band right of and below the element. It shares the
                // two diagonal seams with the upper-left figure, so the pair tiles the frame like
                // a bevel without overlapping.
                tempGpath.AddLine(location.X + size.Width, location.Y,
                    location.X + size.Width, location.Y + size.Height);
                tempGpath.AddLine(location.X + size.Width, location.Y + size.Height,
                    location.X, location.Y + size.Height);
                tempGpath.AddLine(location.X, location.Y + size.Height,
                    location.X - propRaisedLoweredEdgeAmount, location.Y + size.Height + propRaisedLoweredEdgeAmount);
                tempGpath.AddLine(location.X - propRaisedLoweredEdgeAmount, location.Y + size.Height + propRaisedLoweredEdgeAmount,
                    location.X + size.Width + propRaisedLoweredEdgeAmount, location.Y + size.Height + propRaisedLoweredEdgeAmount);
                tempGpath.AddLine(location.X + size.Width + propRaisedLoweredEdgeAmount, location.Y + size.Height + propRaisedLoweredEdgeAmount,
                    location.X + size.Width + propRaisedLoweredEdgeAmount, location.Y - propRaisedLoweredEdgeAmount);
                tempGpath.CloseFigure();

                // Draw it
                using (SolidBrush tempBrush = new SolidBrush(lowerRightColor))
                {
                    g.FillPath(tempBrush, tempGpath);
                }
            } // using GraphicsPath()
        } // DrawRaisedLoweredEffect() 

        /// <summary>
        /// Draws the faded edge effect.
        /// 
        /// This method is used by the <see cref="Paint"/> routine
        /// to draw a faded border around the Plot and Axis elements.
        /// </summary>
        /// <param name="e">A PaintEventArgs that enable the user to draw to the panel's client rectangle.</param>
        /// <param name="location">The PointF to draw the border from.</param>
        /// <param name="size">The SizeF to draw the border to.</param>

        protected void DrawFade(System.Windows.Forms.PaintEventArgs e, PointF location, SizeF size)
        {
            try
            {
                Graphics g = e.Graphics;

                GraphicsPath tempGpath = new GraphicsPath();

                // Draw top gradient
                tempGpath.StartFigure();
                // Top band, a trapezoid from the element's top edge out to FadedEdgeDistance. Each
                // of the four figures shares its diagonal corner seams with its neighbours, so
                // together they cover the frame once.
                tempGpath.AddLine(location.X + size.Width, location.Y,
                    location.X + size.Width + propFadedEdgeDistance, location.Y - propFadedEdgeDistance);
                tempGpath.AddLine(location.X + size.Width + propFadedEdgeDistance, location.Y - propFadedEdgeDistance,
                    location.X - propFadedEdgeDistance, location.Y - propFadedEdgeDistance);
                tempGpath.AddLine(location.X - propFadedEdgeDistance, location.Y - propFadedEdgeDistance,
                    location.X, location.Y);
                tempGpath.CloseFigure();

                PointF tempStart = new PointF(location.X, location.Y);
                // The fade runs outward from the top edge. The end point reaches one pixel beyond
                // the figure's outer edge, so the whole trapezoid lies inside one gradient span
                // and the two points differ even when FadedEdgeDistance is 0.
                PointF tempEnd = new PointF(location.X, location.Y - propFadedEdgeDistance - 1);
                using (LinearGradientBrush tempBrush = new LinearGradientBrush(tempStart, tempEnd,
                           propFadedEdgeColor, Color.Transparent))
                {
                    g.FillPath(tempBrush, tempGpath);
                }

                // Draw right gradient
                tempGpath.Reset();
                tempGpath.StartFigure();
                tempGpath.AddLine(location.X + size.Width, location.Y,
                    location.X + size.Width + propFadedEdgeDistance, location.Y - propFadedEdgeDistance);
                tempGpath.AddLine(location.X + size.Width + propFadedEdgeDistance, location.Y - propFadedEdgeDistance,
                    location.X + size.Width + propFadedEdgeDistance, location.Y + size.Height + propFadedEdgeDistance);
                tempGpath.AddLine(location.X + size.Width + propFadedEdgeDistance, location.Y + size.Height + propFadedEdgeDistance,
                    location.X + size.Width, location.Y + size.Height);
                tempGpath.CloseFigure();

                // Starting one pixel inside the right edge keeps full FadedEdgeColor at the
                // element boundary. With distance 25 the span is 26 pixels wide.
                tempStart.X = location.X + size.Width - 1;
                tempStart.Y = location.Y;
                tempEnd.X = location.X + size.Width + propFadedEdgeDistance;
                tempEnd.Y = location.Y;
                using (LinearGradientBrush tempBrush = new LinearGradientBrush(tempStart, tempEnd,
                           propFadedEdgeColor, Color.Transparent))
                {
                    g.FillPath(tempBrush, tempGpath);
                }

                // Draw bottom-right gradient
                tempGpath.Reset();
                tempGpath.StartFigure();
                tempGpath.AddLine(location.X + size.Width, location.Y + size.Height,
                    location.X + size.Width + propFadedEdgeDistance, location.Y + size.Height + propFadedEdgeDistance);
                tempGpath.AddLine(location.X + size.Width + propFadedEdgeDistance, location.Y + size.Height + propFadedEdgeDistance,
                    location.X - propFadedEdgeDistance, location.Y + size.Height + propFadedEdgeDistance);
                tempGpath.AddLine(location.X - propFadedEdgeDistance, location.Y + size.Height + propFadedEdgeDistance,
                    location.X, location.Y + size.Height);
                tempGpath.CloseFigure();

                tempStart.X = location.X + size.Width;
                // Same one-pixel inset as the right band, applied to the bottom edge.
                tempStart.Y = location.Y + size.Height - 1;
                tempEnd.X = location.X + size.Width;
                tempEnd.Y = location.Y + size.Height + propFadedEdgeDistance;
                using (LinearGradientBrush tempBrush = new LinearGradientBrush(tempStart, tempEnd,
                           propFadedEdgeColor, Color.Transparent))
                {
                    g.FillPath(tempBrush, tempGpath);
                }

                // Draw bottom-left gradient
                tempGpath.Reset();
                tempGpath.StartFigure();
                // This figure is the band on the element's left side. It shares the (X - d, Y - d)
                // to (X, Y) seam with the top band and the (X, Y + H) to (X - d, Y + H + d) seam
                // with the bottom band.
                tempGpath.AddLine(location.X, location.Y,
                    location.X, location.Y + size.Height);
                tempGpath.AddLine(location.X, location.Y + size.Height,
                    location.X - propFadedEdgeDistance, location.Y + size.Height + propFadedEdgeDistance);
                tempGpath.AddLine(location.X - propFadedEdgeDistance, location.Y + size.Height + propFadedEdgeDistance,
                    location.X - propFadedEdgeDistance, location.Y - propFadedEdgeDistance);
                tempGpath.CloseFigure();

                // Both ends are pushed out by one pixel here, one inside the element and one past
                // the outer edge. The span for the left band is distance + 2 pixels, e.g. 27 for
                // the default 25.
                tempStart.X = location.X + 1;
                tempStart.Y = location.Y + size.Height;
                tempEnd.X = location.X - propFadedEdgeDistance - 1;
                tempEnd.Y = location.Y + size.Height;
                using (LinearGradientBrush tempBrush = new LinearGradientBrush(tempStart, tempEnd,
                           propFadedEdgeColor, Color.Transparent))
                {
                    g.FillPath(tempBrush, tempGpath);
                }
            }

            catch (Exception)
            {
            }

        } // DrawFade()

        #endregion

        #region Utility Methods

            /// <summary>
            /// Returns how far the current edge effect paints outside the rectangle passed to
            /// Paint. Simple and texture border widths are not included, because those strokes are
            /// inset inside the rectangle. Drop shadows extend only to the right and below. Raised,
            /// Lowered and Fade extend on all four sides by this amount. NoEdgeEffect, and any
            /// value outside the named cases, gives 0.
            /// </summary>
            internal int GetBorderExtent()
        {
            // extract the extent of the borders based on the type
            int borderExtent = 0;
            switch (propEdgeEffectType)
            {
                case EdgeEffectType.DropShadow:
                    {
                        borderExtent = propShadowDistance;
                        break;
                    }
                case EdgeEffectType.GradientDropShadow:
                    {
                        borderExtent = propGradientShadowDistance;
                        break;
                    }

                case EdgeEffectType.Raised:
                case EdgeEffectType.Lowered:
                    {
                        borderExtent = propRaisedLoweredEdgeAmount;
                        break;
                    }

                case EdgeEffectType.Fade:
                    {
                        borderExtent = propFadedEdgeDistance;
                        break;
                    }

                case EdgeEffectType.NoEdgeEffect:
                    {
                        break;
                    }
            }
            return borderExtent;
        }

        /// <summary>
        /// Returns the Border's properties as a String.
        /// </summary>

        public override String ToString()
        {
            // Produces an XML-like tag. It lists only the settings that apply to the current
            // BorderType and EdgeEffectType, unlike the template writers, which cover all
            // settings.
            String msg = "<Border> <";

            msg = msg + "BorderType=\"" + BorderType + "\" ";
            msg = msg + "EdgeEffectType=\"" + EdgeEffectType + "\" ";

            switch (BorderType)
            {
                case BorderType.Simple:
                    {
                        // Color.Name gives the colour name for known colours and a hex ARGB string
                        // for others.
                        msg = msg + "SimpleColor=\"" + SimpleColor.Name + "\" ";
                        msg = msg + "SimpleWidth=\"" + SimpleWidth + "\" ";
                        msg = msg + "SimpleTransparency=\"" + SimpleTransparency + "\" ";

                        break;
                    }

                case BorderType.Texture:
                    {
                         msg = msg + "TextureImageFile=\"" + TextureImageFile + "\" ";
                        msg = msg + "TextureWidth=\"" + TextureWidth + "\" ";

                        break;
                    }

                case BorderType.NoBorder:
                    {
                        break;
                    }

                default:
                    {
                        // Reached only for a value outside BorderType's named members, such as an
                        // integer cast to the enum. Paint draws nothing for such a value, but this
                        // method throws.
                        throw (new ArgumentException("Unknown border type property value in Border.ToString()."));
                    }
            }

            switch (EdgeEffectType)
            {
                case EdgeEffectType.DropShadow:
                    {
                        msg = msg + "DropShadowColor=\"" + DropShadowColor.Name + "\" ";
                        msg = msg + "ShadowTransparency=\"" + ShadowTransparency + "\" ";
                        msg = msg + "ShadowDistance=\"" + ShadowDistance + "\" ";

                        break;
                    }

                case EdgeEffectType.GradientDropShadow:
                    {
                        msg = msg + "GradientDropShadowColor=\"" + GradientDropShadowColor.Name + "\" ";
                        msg = msg + "GradientShadowDistance=\"" + GradientShadowDistance + "\" ";

                        break;
                    }

                case EdgeEffectType.Raised:
                case EdgeEffectType.Lowered:
                    {
                        msg = msg + "RaisedLoweredEdgeAmount=\"" + RaisedLoweredEdgeAmount + "\" ";
                        msg = msg + "RaisedLoweredColor=\"" + RaisedLoweredColor.Name + "\" ";

                        break;
                    }

                case EdgeEffectType.Fade:
                    {
                        msg = msg + "FadedEdgeDistance=\"" + FadedEdgeDistance + "\" ";
                        msg = msg + "FadedEdgeColor=\"" + FadedEdgeColor.Name + "\" ";

                        break;
                    }

                case EdgeEffectType.NoEdgeEffect:
                    {
                        break; // don't add any parameters
                    }

                default:
                    {
                        throw (new ArgumentException("Unknown EdgeEffectType type property value in Border.ToString()."));
                    }
            } // switch EdgeEffectType

            msg = msg + "/> </Border>";
            return msg;

        } // ToString()

        #region Serialize / De-Serialize

        /// <summary>
        /// SOAP Serializes this instance of Border to an XML node hierarchy.
        /// 
        /// Chart/IxsaVex's internal method to serialize a Border element and its child elements
        /// to an XmlElement.  This is used to serialize a Border element when saving a
        /// chart template file.  To serialize a Border to a text string you can use the
        /// Border's <see cref="ToString"/> method.
        /// </summary>
        /// <param name="writer">An XmlTextWriter for the serialization.</param>
        /// <param name="flags">The TemplateFlags to control which child element properties get written.</param>
        
        protected override void SerializeToElement(XmlTextWriter writer, TemplateFlags flags)
        {
            try
            {
                // All settings are written unconditionally, including those the current border and
                // edge types do not use. The order here is the order SerializeFromElement reads
                // them back.
                writer.WriteElementString("borderType", BorderType.ToString());
                writer.WriteElementString("edgeEffectType", EdgeEffectType.ToString());
                // Colours are written as signed 32-bit ARGB integers: Color.Black is -16777216 and
                // Color.White is -1. The reader turns them back with Color.FromArgb(int).
                writer.WriteElementString("simpleColor", SimpleColor.ToArgb().ToString());
                writer.WriteElementString("simpleWidth", SimpleWidth.ToString());
                writer.WriteElementString("simpleTransparency", SimpleTransparency.ToString());
                writer.WriteElementString("textureImageFile", TextureImageFile);
                writer.WriteElementString("textureWidth", TextureWidth.ToString());
                writer.WriteElementString("dropShadowColor", DropShadowColor.ToArgb().ToString());
                writer.WriteElementString("shadowTransparency", ShadowTransparency.ToString());
                writer.WriteElementString("shadowDistance", ShadowDistance.ToString());
                writer.WriteElementString("gradientDropShadowColor", GradientDropShadowColor.ToArgb().ToString());
                writer.WriteElementString("gradientShadowDistance", GradientShadowDistance.ToString());
                writer.WriteElementString("raisedLoweredEdgeAmount", RaisedLoweredEdgeAmount.ToString());
                writer.WriteElementString("raisedLoweredColor", RaisedLoweredColor.ToArgb().ToString());
                writer.WriteElementString("raisedLoweredTransparency", RaisedLoweredTransparency.ToString());
                writer.WriteElementString("fadedEdgeDistance", FadedEdgeDistance.ToString());
                writer.WriteElementString("fadedEdgeColor", FadedEdgeColor.ToArgb().ToString());
            }

            catch (Exception)
            {
            }

        } // SerializeToElement()

        /// <summary>
        /// SOAP DeSerializes this instance of Border from an XML node hierarchy.
        /// 
        /// Chart/IxsaVex's internal method to de-serialize a Border element and its child elements
        /// from an XmlNode.  This is used to de-serialize a Border element when loading a
        /// chart template file.  To de-serialize from a text string you can use the
        /// Border's <see cref="ToString"/> method.
        /// </summary>
        /// <param name="reader">An XmlTextReader for the serialization.</param>
        /// <param name="flags">The TemplateFlags to control which child element properties get read.</param>
        
        protected override void SerializeFromElement(XmlTextReader reader, TemplateFlags flags)
        {
            try
            {
                // ReadElementString expects the current element to carry this exact name and then
                // moves past it. Elements must therefore be read in the same order
                // SerializeToElement writes them. A missing, renamed or reordered element throws.
                // The catch below swallows that, leaving this property and every later one at its
                // previous value.
                BorderType = (BorderType)System.Enum.Parse(typeof(BorderType), reader.ReadElementString("borderType"), true);
                EdgeEffectType = (EdgeEffectType)System.Enum.Parse(typeof(EdgeEffectType), reader.ReadElementString("edgeEffectType"), true);
                // A colour built by FromArgb(int) is not a known colour. After a round trip, black
                // therefore no longer equals Color.Black, and ShouldSerializeSimpleColor reports
                // it as changed. The same holds for the other colour properties.
                SimpleColor = Color.FromArgb(Convert.ToInt32(reader.ReadElementString("simpleColor")));
                SimpleWidth = Convert.ToInt32(reader.ReadElementString("simpleWidth"));
                SimpleTransparency = Convert.ToInt32(reader.ReadElementString("simpleTransparency"));
                TextureImageFile = reader.ReadElementString("textureImageFile");
                TextureWidth = Convert.ToInt32(reader.ReadElementString("textureWidth"));
                DropShadowColor = Color.FromArgb(Convert.ToInt32(reader.ReadElementString("dropShadowColor")));
                ShadowTransparency = Convert.ToInt32(reader.ReadElementString("shadowTransparency"));
                ShadowDistance = Convert.ToInt32(reader.ReadElementString("shadowDistance"));
                GradientDropShadowColor = Color.FromArgb(Convert.ToInt32(reader.ReadElementString("gradientDropShadowColor")));
                GradientShadowDistance = Convert.ToInt32(reader.ReadElementString("gradientShadowDistance"));
                RaisedLoweredEdgeAmount = Convert.ToInt32(reader.ReadElementString("raisedLoweredEdgeAmount"));
                RaisedLoweredColor = Color.FromArgb(Convert.ToInt32(reader.ReadElementString("raisedLoweredColor")));
                RaisedLoweredTransparency = Convert.ToInt32(reader.ReadElementString("raisedLoweredTransparency"));
                FadedEdgeDistance = Convert.ToInt32(reader.ReadElementString("fadedEdgeDistance"));
                FadedEdgeColor = Color.FromArgb(Convert.ToInt32(reader.ReadElementString("fadedEdgeColor")));
            }

            catch (Exception)
            {
            }

        } // SerializeFromElement()

        /// <summary>
        /// Only useful for template files.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="flags"></param>
        /// <param name="element"></param>
        protected override void WriteToXmlNode(XmlDocument doc, TemplateFlags flags, XmlElement element)
        {
            try
            {
                // Note: we don't want to write out the enum's ordinal value, instead we need to write the text descriptin of the value.
                // that way if we insert a new value into the enum in the middle of the list somewhere, we don't break all saved template files.

                if (!XmlHelper.IgnoreDefaultValue(flags, this, "BorderType"))
                {
                    XmlHelper.WriteElementString(doc, element, "borderType", BorderType.ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "EdgeEffectType"))
                {
                    XmlHelper.WriteElementString(doc, element, "edgeEffectType", EdgeEffectType.ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "SimpleColor"))
                {
                    XmlHelper.WriteElementString(doc, element, "simpleColor", SimpleColor.ToArgb().ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "SimpleWidth"))
                {
                    XmlHelper.WriteElementString(doc, element, "simpleWidth", SimpleWidth.ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "SimpleTransparency"))
                {
                    XmlHelper.WriteElementString(doc, element, "simpleTransparency", SimpleTransparency.ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "TextureImageFile"))
                {
                    XmlHelper.WriteElementString(doc, element, "textureImageFile", TextureImageFile);
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "TextureWidth"))
                {
                    XmlHelper.WriteElementString(doc, element, "textureWidth", TextureWidth.ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "DropShadowColor"))
                {
                    XmlHelper.WriteElementString(doc, element, "dropShadowColor", DropShadowColor.ToArgb().ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "ShadowTransparency"))
                {
                    XmlHelper.WriteElementString(doc, element, "shadowTransparency", ShadowTransparency.ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "ShadowDistance"))
                {
                    XmlHelper.WriteElementString(doc, element, "shadowDistance", ShadowDistance.ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "GradientDropShadowColor"))
                {
                    XmlHelper.WriteElementString(doc, element, "gradientDropShadowColor", GradientDropShadowColor.ToArgb().ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "GradientShadowDistance"))
                {
                    XmlHelper.WriteElementString(doc, element, "gradientShadowDistance", GradientShadowDistance.ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "RaisedLoweredEdgeAmount"))
                {
                    XmlHelper.WriteElementString(doc, element, "raisedLoweredEdgeAmount", RaisedLoweredEdgeAmount.ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "RaisedLoweredColor"))
                {
                    XmlHelper.WriteElementString(doc, element, "raisedLoweredColor", RaisedLoweredColor.ToArgb().ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "RaisedLoweredTransparency"))
                {
                    XmlHelper.WriteElementString(doc, element, "raisedLoweredTransparency", RaisedLoweredTransparency.ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "FadedEdgeDistance"))
                {
                    XmlHelper.WriteElementString(doc, element, "fadedEdgeDistance", FadedEdgeDistance.ToString());
                }
                if (!XmlHelper.IgnoreDefaultValue(flags, this, "FadedEdgeColor"))
                {
                    XmlHelper.WriteElementString(doc, element, "fadedEdgeColor", FadedEdgeColor.ToArgb().ToString());
                }
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only useful for template files.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="flags"></param>
        protected override void ReadFromXmlNode(XmlNode node, TemplateFlags flags)
        {
            try
            {
                // Each element is optional, and an absent one leaves the property unchanged.
                // Values go through the public setters, so each one fires its change or redraw
                // event. An out-of-range transparency or an unknown enum name throws, which the
                // catch swallows, so that property and the rest are not read.
                if (XmlHelper.DoesElementExist(node, "borderType"))
                {
                    // Enum names are matched case-insensitively. Text names rather than ordinals
                    // are stored, so reordering the enum does not change saved files.
                    BorderType = (BorderType)System.Enum.Parse(typeof(BorderType),
                        XmlHelper.ReadElementString(node, "borderType"),true);
                }
                if (XmlHelper.DoesElementExist(node, "edgeEffectType"))
                {
                    EdgeEffectType = (EdgeEffectType)System.Enum.Parse(typeof(EdgeEffectType),
                        XmlHelper.ReadElementString(node, "edgeEffectType"), true);
                }
                if (XmlHelper.DoesElementExist(node, "simpleColor"))
                {
                    SimpleColor = XmlHelper.ReadElementColor(node, "simpleColor");
                }
                if (XmlHelper.DoesElementExist(node, "simpleWidth"))
                {
                    SimpleWidth = XmlHelper.ReadElementInt(node, "simpleWidth");
                }
                if (XmlHelper.DoesElementExist(node, "simpleTransparency"))
                {
                    SimpleTransparency = XmlHelper.ReadElementInt(node, "simpleTransparency");
                }
                if (XmlHelper.DoesElementExist(node, "textureImageFile"))
                {
                    // Setting the path loads the bitmap at once. If the file cannot be opened, the
                    // exception is swallowed below, and TextureWidth and every edge-effect setting
                    // after it are not read.
                    TextureImageFile = XmlHelper.ReadElementString(node, "textureImageFile");
                }
                if (XmlHelper.DoesElementExist(node, "textureWidth"))
                {
                    TextureWidth = XmlHelper.ReadElementInt(node, "textureWidth");
                }
                if (XmlHelper.DoesElementExist(node, "dropShadowColor"))
                {
                    DropShadowColor = XmlHelper.ReadElementColor(node, "dropShadowColor");
                }
                if (XmlHelper.DoesElementExist(node, "shadowTransparency"))
                {
                    ShadowTransparency = XmlHelper.ReadElementInt(node, "shadowTransparency");
                }
                if (XmlHelper.DoesElementExist(node, "shadowDistance"))
                {
                    ShadowDistance = XmlHelper.ReadElementInt(node, "shadowDistance");
                }
                if (XmlHelper.DoesElementExist(node, "gradientDropShadowColor"))
                {
                    GradientDropShadowColor = XmlHelper.ReadElementColor(node, "gradientDropShadowColor");
                }
                if (XmlHelper.DoesElementExist(node, "gradientShadowDistance"))
                {
                    GradientShadowDistance = XmlHelper.ReadElementInt(node, "gradientShadowDistance");
                }
                if (XmlHelper.DoesElementExist(node, "raisedLoweredEdgeAmount"))
                {
                    RaisedLoweredEdgeAmount = XmlHelper.ReadElementInt(node, "raisedLoweredEdgeAmount");
                }
                if (XmlHelper.DoesElementExist(node, "raisedLoweredColor"))
                {
                    RaisedLoweredColor = XmlHelper.ReadElementColor(node, "raisedLoweredColor");
                }
                if (XmlHelper.DoesElementExist(node, "raisedLoweredTransparency"))
                {
                    RaisedLoweredTransparency = XmlHelper.ReadElementInt(node, "raisedLoweredTransparency");
                }
                if (XmlHelper.DoesElementExist(node, "fadedEdgeDistance"))
                {
                    FadedEdgeDistance = XmlHelper.ReadElementInt(node, "fadedEdgeDistance");
                }
                if (XmlHelper.DoesElementExist(node, "fadedEdgeColor"))
                {
                    FadedEdgeColor = XmlHelper.ReadElementColor(node, "fadedEdgeColor");
                }
            }

            catch (Exception)
            {
            }

        } // ReadFromXmlNode()
           #endregion

        #endregion
    }
}
