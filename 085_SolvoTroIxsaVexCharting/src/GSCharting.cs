/*
 * Represents a chart point marker that is drawn inside a bounding rectangle, either as a filled
 * shape or as lines drawn with a pen. Most property setters raise a change event through
 * FireChangedEvent, and the Size and Center setters also move the shared boundingRect.
 * Paint(PaintEventArgs, RectangleF) replaces that rectangle and the center with the bounds it is
 * given, then hands off to the drawing routine for the current type. Two persistence paths exist:
 * a sequential stream format read back in the order it was written, and an XmlNode format whose
 * elements are optional and can skip defaults. SymbolConverter lets a property grid expand the
 * symbol into its sub-properties.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Windows.Forms;
using System.Xml;

namespace SolvoTro.IxsaVex.Charting
{
	#region Symbols etc.

	//
	//	Symbol
	//

	/// <summary>
	/// Class defines a symbol, in charting terms when drawing a point on a graph you can
	/// specify a symbol like a circle or a $, this class represents that symbol in code.
	/// </summary>
	[CLSCompliant(true)]
	[Browsable(true)]
	[TypeConverter(typeof(SymbolConverter))]
	[Description("Expand to see Symbol properties.")]
	public partial class Symbol : PropertyObject
	{
		//
		// Symbol object members
		//
		internal Line propOutline;
		internal bool propOutlineEnabled;
		/// <summary>
		/// The rectangle every drawing routine reads. Either Paint(PaintEventArgs, RectangleF)
		/// overwrites it, or RecalcBoundingRect rebuilds it from Center and Size.
		/// </summary>
		internal RectangleF boundingRect;
		internal PointF propCenterLocation;
		internal Background propBackground;
		internal SymbolType propSymbolType;
		internal SymbolShape propSymbolShape;
		internal SymbolPattern propSymbolPattern;
		/// <summary>
		/// Used as both the width and the height of the square that RecalcBoundingRect builds.
		/// </summary>
		internal int propSymbolSize;
		internal int propPatternLineThickness;
		internal Color propPatternLineColor;


		//
		// Symbol properites
		//

		[Category("Background")]
		[Browsable(true)]
		[ReadOnly(true)]
		[NotifyParentPropertyAttribute(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
		[Description("Expand to see background properties used to fill shape type symbols.")]
		public Background Background
		{
			get { return propBackground; }
		}

		/// <summary>
		/// Used only for shape symbols, and only when OutlineEnabled is true. The outline traces
		/// the same path that was filled.
		/// </summary>
		[Browsable(true)]
		[ReadOnly(true)]
		[NotifyParentPropertyAttribute(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
		[Description("Expand to see Line properties.")]
		public Line Outline
		{
			get { return propOutline; }
		}

		/// <summary>
		/// Decides whether PaintShape strokes the filled figure. PaintPattern does not use this
		/// setting.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[Description("Set to true to enable outlines to draw around symbols.")]
		public bool OutlineEnabled
		{
			get { return propOutlineEnabled; }
			set
			{
				propOutlineEnabled = value;
				FireChangedEvent();
			}
		}

		[Browsable(true)]
		[Category("Type")]
		[DefaultValue(SymbolType.Shape)]
		[NotifyParentProperty(true)]
		[Description("Specify the symbol type.")]
		public SymbolType Type
		{
			get { return propSymbolType; }
			set
			{
				propSymbolType = value;
				FireChangedEvent();
			}
		}

		[Browsable(true)]
		[Category("Shape")]
		[DefaultValue(SymbolShape.Square)]
		[NotifyParentProperty(true)]
		[Description("If the symbol is a shape type this property specifies the exact shape.")]
		public SymbolShape Shape
		{
			get { return propSymbolShape; }
			set
			{
				propSymbolShape = value;
				FireChangedEvent();
			}
		}

		[Browsable(true)]
		[Category("Pattern")]
		[DefaultValue(SymbolPattern.PlusSign)]
		[NotifyParentProperty(true)]
		[Description("If the symbol is a pattern type this property specifies the exact pattern.")]
		public SymbolPattern Pattern
		{
			get { return propSymbolPattern; }
			set
			{
				propSymbolPattern = value;
				FireChangedEvent();
			}
		}

		/// <summary>
		/// Changing the size keeps the square centered on the current Center, because
		/// RecalcBoundingRect moves the corner as well as the size.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(8)]
		[Category("Size")]
		[NotifyParentProperty(true)]
		[Description("Defines the symbols width and height.")]
		public int Size
		{
			get { return propSymbolSize; }
			set
			{
				propSymbolSize = value;
				RecalcBoundingRect();
				FireChangedEvent();
			}
		}

		[Browsable(true)]
		[Category("Thickness")]
		[DefaultValue(1)]
		[NotifyParentProperty(true)]
		[Description("Defines the line thickness of the pattern Symbol.")]
		public int LineThickness
		{
			get { return propPatternLineThickness; }
			set
			{
				propPatternLineThickness = value;
				FireChangedEvent();
			}
		}

		[Browsable(true)]
		[Category("Color")]
		[NotifyParentProperty(true)]
		[Description("Defines the line color of the pattern Symbol.")]
		public Color PatternColor
		{
			get { return propPatternLineColor; }
			set
			{
				propPatternLineColor = value;
				FireChangedEvent();
			}
		}
		/// <summary>
		/// PatternColor has no DefaultValue attribute. The designer uses this pair of methods
		/// instead to treat Black as its default.
		/// </summary>
		private bool ShouldSerializePatternColor()
		{
			return propPatternLineColor != Color.Black;
		}
		private void ResetPatternColor()
		{
			propPatternLineColor = Color.Black;
			FireChangedEvent();
		}

		/// <summary>
		/// Hidden from the designer and not serialized. Setting it moves the bounding rectangle but
		/// raises no change event.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PointF Center
		{
			get { return propCenterLocation; }
			set
			{
				propCenterLocation = value;
				RecalcBoundingRect();
			}
		}

		/// <summary>
		/// Removes the handlers from Background and Outline. Background is checked for null first,
		/// and Outline is not.
		/// </summary>
		~Symbol()
		{
			if (propBackground != null)
			{
				propBackground.PropertyChangedEvent -= new PropertyChangedEventHandler(PropertyChanged);
			}
			propOutline.PropertyChangedEvent -= new PropertyChangedEventHandler(PropertyChangedHandler);
		}

		/// <summary>
		/// Passes a Background change up to listeners unchanged, with its original event arguments.
		/// </summary>
		private void PropertyChanged(object sender, PropertyEventArgs e)
		{
			FirePropertyChangedEvent(e);
		}


		/// <summary>
		/// Builds a Size-by-Size square around the center. For example, Size 8 with center (20, 30)
		/// gives a rectangle at (16, 26) that is 8 by 8. The integer Size converts implicitly to
		/// SizeF.
		/// </summary>
		protected void RecalcBoundingRect()
		{
			SizeF sizeF = new Size(propSymbolSize, propSymbolSize);
			boundingRect.Size = sizeF;
			PointF point = new PointF(propCenterLocation.X - (sizeF.Width / 2.0F), propCenterLocation.Y - (sizeF.Height / 2.0F));
			boundingRect.Location = point;
		}

		/// <summary>
		/// The rectangle passed in wins over Size. The symbol fills all of bounds, whatever
		/// propSymbolSize holds.
		/// </summary>
		public void Paint(PaintEventArgs e, RectangleF bounds)
		{
			// Only an empty rectangle is rejected here. Zero or negative values inside a non-empty
			// rectangle still go on to drawing.
			if (bounds.IsEmpty)
			{
				throw new ArgumentNullException("Empty boundign rect was passed into Symbol.Paint().");
			}

			boundingRect = bounds;

			// The center becomes the middle of bounds, so a later Size change re-centers on this
			// spot. For example, bounds (10, 10, 20, 20) gives a center of (20, 20).
			propCenterLocation.X = bounds.X + bounds.Width / 2.0F;
			propCenterLocation.Y = bounds.Y + bounds.Height / 2.0F;

			Paint(e.Graphics);
		}

		/// <summary>
		/// Paint the symbol into the current bounding rectangle
		/// </summary>
		/// <param name="g"></param>
		public void Paint(Graphics g)
		{
			// Shape symbols use Background and Outline. Pattern symbols use only the pattern pen
			// settings. Any other enum value throws.
			switch (this.propSymbolType)
			{
				case(SymbolType.Shape):
					PaintShape(g);
					break;
				case(SymbolType.Pattern):
					PaintPattern(g);
					break;
				default:
					throw new ArgumentException("Unknown SymbolType in Symbol.Paint()!");
			}
		}

		protected void PaintShape(PaintEventArgs e)
		{
			PaintShape(e.Graphics);
		}
		/// <summary>
		/// The path holds the same figure that is filled, so that the optional outline can stroke
		/// it afterwards.
		/// </summary>
		protected void PaintShape(Graphics g)
		{
			using (System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath())
			{
				// The shape is within the bounding rectangle,
				// we need to define a PointF[] with the points
				// that make up the shape.

				// Points that make up the bounding rectangle
				PointF ptTopLeft			=	new PointF(this.boundingRect.X, this.boundingRect.Y);
				// All eight reference points come from boundingRect alone. Setting Size or Center,
				// or calling Paint with bounds, must happen first.
				PointF ptTopRight			=	new PointF(this.boundingRect.X + this.boundingRect.Width, this.boundingRect.Y);
				PointF ptBottomLeft			=	new PointF(this.boundingRect.X, this.boundingRect.Y + this.boundingRect.Height);
				PointF ptBottomRight		=	new PointF(this.boundingRect.X + this.boundingRect.Width, this.boundingRect.Y + this.boundingRect.Height);

				// Points at the middles of the sides of the bounding rectangle
				PointF ptLeft				=	new PointF(this.boundingRect.X, this.boundingRect.Y + this.boundingRect.Height / 2.0F);
				PointF ptRight				=	new PointF(this.boundingRect.X + this.boundingRect.Width, this.boundingRect.Y + this.boundingRect.Height / 2.0F);
				PointF ptTop				=	new PointF(this.boundingRect.X + this.boundingRect.Width / 2.0F, this.boundingRect.Y);
				PointF ptBottom				=	new PointF(this.boundingRect.X + this.boundingRect.Width / 2.0F, this.boundingRect.Y + this.boundingRect.Height);

				// This is the only thing we need, this array depicts the shape as a series
				// of points that sit within the bounding rectangle moving from the
				// top left to bottom right.
				PointF[] points;

				switch (this.propSymbolShape)
				{
					case SymbolShape.Sphere:
					case SymbolShape.Circle:
						// A sphere draws as a filled circle. Circle and square fill straight from the rectangle, but they are still
						// added to the path so the outline has something to trace.
						gp.AddEllipse(this.boundingRect);
						this.propBackground.FillEllipse(g, this.boundingRect);
						break;
					// The diamond's vertices are the side midpoints. For a rectangle at (0, 0)
					// that is 8 by 8, they are (0, 4), (4, 0), (8, 4) and (4, 8).
					case SymbolShape.Diamond:
						points = new PointF[]{ptLeft,ptTop,ptRight,ptBottom};
						gp.AddPolygon(points);
						propBackground.FillPath(g, gp);
						break;
					case SymbolShape.Square:
						gp.AddRectangle(this.boundingRect);
						this.propBackground.FillRect(g, boundingRect);
						break;
					// The apex is the top midpoint, and the base runs along the bottom edge.
					// UpsideDownTriangle below mirrors this shape vertically.
					case SymbolShape.Triangle:
						points = new PointF[]{ptBottomLeft, ptTop,ptBottomRight};
						gp.AddPolygon(points);
						this.propBackground.FillPath(g, gp);
						break;
					case SymbolShape.UpsideDownTriangle:
						points = new PointF[]{ptTopLeft, ptBottom,ptTopRight};
						gp.AddPolygon(points);
						this.propBackground.FillPath(g, gp);
						break;
					default:
						throw new ArgumentException("Unknown SymbolShape in Symbol.PaintSimpleShape()!");
				}

				// Now draw the outline if enabled
				if (this.propOutlineEnabled == true)
				{
					// Drawn after the fill, so the outline sits on top of the filled area.
					this.propOutline.PaintPath(g, gp);
				}
			}
		}

		/// <summary>
		/// Pain the symbol using the symbol properties regarded as a pattern type.
		/// </summary>
		/// <param name="g"></param>
		protected void PaintPattern(Graphics g)
		{
            // The pen is built from the pattern color and thickness and is disposed after drawing.
            // Patterns are only stroked, and Background is not used here.
            using (Pen p = new Pen(propPatternLineColor, propPatternLineThickness))
            {

                // The pattern is drawn within the bounding rectangle.

                // Points that make up the bounding rectangle
                PointF ptTopLeft = new PointF(this.boundingRect.X, this.boundingRect.Y);
                PointF ptTopRight = new PointF(this.boundingRect.X + this.boundingRect.Width, this.boundingRect.Y);
                PointF ptBottomLeft = new PointF(this.boundingRect.X, this.boundingRect.Y + this.boundingRect.Height);
                PointF ptBottomRight = new PointF(this.boundingRect.X + this.boundingRect.Width, this.boundingRect.Y + this.boundingRect.Height);

                // Points at the middles of the sides of the bounding rectangle
                PointF ptLeft = new PointF(this.boundingRect.X, this.boundingRect.Y + this.boundingRect.Height / 2.0F);
                PointF ptRight = new PointF(this.boundingRect.X + this.boundingRect.Width, this.boundingRect.Y + this.boundingRect.Height / 2.0F);
                PointF ptTop = new PointF(this.boundingRect.X + this.boundingRect.Width / 2.0F, this.boundingRect.Y);
                PointF ptBottom = new PointF(this.boundingRect.X + this.boundingRect.Width / 2.0F, this.boundingRect.Y + this.boundingRect.Height);

                switch (propSymbolPattern)
                {
                    // The two lines cross at the center of the rectangle.
                    case SymbolPattern.PlusSign:
                        {
                            g.DrawLine(p, ptLeft, ptRight);
                            g.DrawLine(p, ptTop, ptBottom);	
                        } break;
                    // Although the pattern names say filled, these cases only draw outlines with
                    // the pen and cross them with the plus or X lines.
                    case SymbolPattern.PlusFilledCircle:
                        {
                            g.DrawEllipse(p, this.boundingRect);
                            g.DrawLine(p, ptLeft, ptRight);
                            g.DrawLine(p, ptTop, ptBottom);
                        } break;
                    case SymbolPattern.PlusFilledDiamond:
                        {
                            PointF[] points = new PointF[] { ptLeft, ptTop, ptRight, ptBottom };
                            g.DrawPolygon(p, points);
                            g.DrawLine(p, ptLeft, ptRight);
                            g.DrawLine(p, ptTop, ptBottom);
                        } break;
                    case SymbolPattern.XFilledSquared:
                        {
                            g.DrawRectangle(p, this.boundingRect.X, this.boundingRect.Y, this.boundingRect.Width, this.boundingRect.Height);
                            g.DrawLine(p, ptTopLeft, ptBottomRight);
                            g.DrawLine(p, ptBottomLeft, ptTopRight);
                        } break;
                    // The diagonals run from corner to corner, so the X spans the whole rectangle.
                    case SymbolPattern.X:
                        {
                            g.DrawLine(p, ptTopLeft, ptBottomRight);
                            g.DrawLine(p, ptBottomLeft, ptTopRight);
                        } break;
                    default:
                        throw new ArgumentException("Unknown SymbolPattern in Symbol.PaintPattern()!");
                }
            }
		}

		/// <summary>
		/// Convert to xml
		/// </summary>
		public override String ToString()
		{
			// The text holds only the attributes that belong to the current type. CenterLocation
			// and Background are written using their own ToString output.
			string ret = "<Symbol> <";
			ret += "SymbolType=\"" + this.Type + "\" ";
			ret += "CenterLocation=\"" + this.propCenterLocation + "\" ";
			ret += "SymbolSize=\"" + this.Size + "\" ";

			// Only the fields for the current type are added. A pattern symbol's shape, and a
			// shape symbol's pattern settings, are left out.
			switch (this.Type)
			{
				case (SymbolType.Pattern):
					ret += "SymbolPattern=\"" + this.Pattern + "\" ";
					ret += "LineThickness=\"" + this.LineThickness + "\" ";
					ret += "PatternColor=\"" + this.PatternColor.Name + "\" ";
					break;
				case (SymbolType.Shape):
					ret += "SymbolShape=\"" + this.Shape + "\" ";
					ret += "Background=\"" + this.Background + "\" ";
					break;
				default:
					throw new ArgumentException("Unknown symbol type property value in Symbol.ToString().");
			}

			ret += "/> </Symbol>";
			return ret;
		}

		protected void PropertyChangedHandler(object sender, PropertyEventArgs e)
		{
			FireChangedEvent();
		}

		/// <summary>
		/// Method do the dirty work for SerializeToTemplate().
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="flags"></param>
		protected override void SerializeToElement(XmlTextWriter writer, TemplateFlags flags)
		{
			// Any exception stops the writing without notice, so the stream may end after a
			// partial set of elements.
			try
			{
				// Do the sub objects
				this.Background.SerializeToTemplate(writer, flags, "background");
				this.Outline.SerializeToTemplate(writer, flags, "outline");

				// These are our properties
				writer.WriteElementString("type", this.Type.ToString());
				writer.WriteElementString("shape", this.Shape.ToString());
				writer.WriteElementString("pattern", this.Pattern.ToString());
				writer.WriteElementString("size", this.Size.ToString());
				writer.WriteElementString("lineThickness", this.LineThickness.ToString());
				// The color is stored as a signed ARGB integer, so it survives colors that have no
				// name.
				writer.WriteElementString("patternColor", this.PatternColor.ToArgb().ToString());
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Method does the dirty work of SerializeFromTemplate().
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="flags"></param>
		protected override void SerializeFromElement(XmlTextReader reader, TemplateFlags flags)
		{
			// A failure partway through leaves earlier properties already assigned and later ones
			// unchanged. The exception is swallowed.
			try
			{
				// Do the sub objects
				this.Background.SerializeFromTemplate(reader, flags, "background");
				this.Outline.SerializeFromTemplate(reader, flags, "outline");

				// These are our properties
				this.Type = (SymbolType)Enum.Parse(typeof(SymbolType), reader.ReadElementString("type"), true);
				this.Shape = (SymbolShape)Enum.Parse(typeof(SymbolShape), reader.ReadElementString("shape"), true);
				this.Pattern = (SymbolPattern)Enum.Parse(typeof(SymbolPattern), reader.ReadElementString("pattern"), true);
				this.Size = Convert.ToInt32(reader.ReadElementString("size"));
				this.LineThickness = Convert.ToInt32(reader.ReadElementString("lineThickness"));
				this.PatternColor = Color.FromArgb(Convert.ToInt32(reader.ReadElementString("patternColor")));
			}
			catch (Exception)
			{
			}
		}


		protected override void WriteToXmlNode(XmlDocument doc, TemplateFlags flags, XmlElement element)
		{
			// Properties are written before the sub-objects here, which is the opposite of the
			// stream format. Readers find elements by name, so order does not matter in this
			// format.
			try
			{
				// These are our properties
				if (XmlHelper.IgnoreDefaultValue(flags, this, "Type") == false)
					XmlHelper.WriteElementString(doc, element, "type", this.Type.ToString());
				
				if (XmlHelper.IgnoreDefaultValue(flags, this, "Shape") == false)
					XmlHelper.WriteElementString(doc, element, "shape", this.Shape.ToString());

				if (XmlHelper.IgnoreDefaultValue(flags, this, "Pattern") == false)
					XmlHelper.WriteElementString(doc, element, "pattern", this.Pattern.ToString());

				if (XmlHelper.IgnoreDefaultValue(flags, this, "Size") == false)
					XmlHelper.WriteElementString(doc, element, "size", this.Size.ToString());

				if (XmlHelper.IgnoreDefaultValue(flags, this, "LineThickness") == false)
					XmlHelper.WriteElementString(doc, element, "lineThickness", this.LineThickness.ToString());
				
				if (XmlHelper.IgnoreDefaultValue(flags, this, "PatternColor") == false)
					XmlHelper.WriteElementString(doc, element, "patternColor", this.PatternColor.ToArgb().ToString());


				// Do the sub objects
				XmlNode node = this.Background.WriteProperties(doc, flags, "background");
				if (node != null)
					element.AppendChild(node);

				node = this.Outline.WriteProperties(doc, flags, "outline");
				if (node != null)
					element.AppendChild(node);
			}
			catch (Exception)
			{
			}		
		}


		/// <summary>
		/// Every element is optional, and a missing one leaves its property as it is. An enum name
		/// or number that fails to parse stops the rest of the read, and the exception is
		/// swallowed.
		/// </summary>
		protected override void ReadFromXmlNode(XmlNode node, TemplateFlags flags)
		{
			try
			{
				// Do the sub objects
				if (XmlHelper.DoesElementExist(node, "background"))
					this.Background.ReadProperties(XmlHelper.GetChildNode(node, "background"), flags);

				if (XmlHelper.DoesElementExist(node, "outline"))
					this.Outline.ReadProperties(XmlHelper.GetChildNode(node, "outline"), flags);

				// These are our properties
				if (XmlHelper.DoesElementExist(node,"type"))
					this.Type = (SymbolType)Enum.Parse(typeof(SymbolType), XmlHelper.ReadElementString(node, "type"), true);
				if (XmlHelper.DoesElementExist(node,"shape"))
					this.Shape = (SymbolShape)Enum.Parse(typeof(SymbolShape), XmlHelper.ReadElementString(node, "shape"), true);
				if (XmlHelper.DoesElementExist(node,"pattern"))
					this.Pattern = (SymbolPattern)Enum.Parse(typeof(SymbolPattern), XmlHelper.ReadElementString(node, "pattern"), true);
				if (XmlHelper.DoesElementExist(node, "size"))
					this.Size = XmlHelper.ReadElementInt(node, "size");
				if (XmlHelper.DoesElementExist(node, "lineThickness"))
					this.LineThickness = XmlHelper.ReadElementInt(node, "lineThickness");
				if (XmlHelper.DoesElementExist(node, "patternColor"))
					this.PatternColor = XmlHelper.ReadElementColor(node, "patternColor");

			}
			catch (Exception)
			{
			}
		}
	}




	//
	// Type converter for Symbol.
	//
	public class SymbolConverter : System.ComponentModel.ExpandableObjectConverter
	{
		/// <summary>
		/// Reports that it cannot produce an InstanceDescriptor. Every other target type except
		/// Symbol is handed to the base converter.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(Symbol))
			{
				return true;
			}
			if (destinationType == typeof(InstanceDescriptor))
			{
				return false;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// An empty string leaves the grid row blank beside its expand box, while the
		/// sub-properties still come from the expandable base.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is Symbol)
			{
				return "";
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Every source, strings included, is passed unchanged to the base converter, even though
		/// CanConvertFrom accepts strings.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value)
		{
			return base.ConvertFrom(context, culture, value);
		}
	}

	#endregion

}
