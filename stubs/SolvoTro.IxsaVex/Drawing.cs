// Stand-in for the fill, line and text styles of the SolvoTro.IxsaVex charting library (Background,
// Line, TextPainter, Rotation) and for its Title and Annotation chart objects, drawing with System.Drawing.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using SolvoTro.IxsaVex.TextureFill;

namespace SolvoTro.IxsaVex.Charting
{
	public enum PositionEffect { Center, Stretch, Tile }

	/// <summary>Converts a transparency percentage (0 opaque .. 100 invisible) into the colour's alpha.</summary>
	internal sealed class Alpha
	{
		internal static Color Apply(Color c, int transparency)
		{
			int alpha = c.A * (100 - Math.Max(0, Math.Min(100, transparency))) / 100;
			return Color.FromArgb(alpha, c);
		}
	}

	/// <summary>How an area is filled: a solid colour, a gradient, a hatch pattern, an image or a texture.</summary>
	public class Background : PropertyObject
	{
		private BackgroundType type = BackgroundType.Simple;
		private Color color = Color.White;
		private int transparency;
		private Color gradientStartColor = Color.White, gradientEndColor = Color.Gray;
		private GradientType gradientStyle = GradientType.HorizontalLeftRight;
		private Color patternForegroundColor = Color.Black, patternBackgroundColor = Color.White;
		private HatchStyle patternStyle = HatchStyle.Cross;
		private string imageFile = "", textureImageFile = "";
		private PositionEffect position = PositionEffect.Stretch;
		private Color transparentColor = Color.Empty;
		private int shade3DAmount;

		/// <summary>Another version's name of the fill types, with the one 082 names.</summary>
		public sealed class BackgroundTypeEnum { public const Charting.BackgroundType Solid = Charting.BackgroundType.Simple; }

		public Background() { }
		public Background(BackgroundType backgroundType, Color color) { this.type = backgroundType; this.color = color; }

		public BackgroundType BackgroundType { get { return type; } set { type = value; FireChangedEvent(); } }
		public Color Color { get { return color; } set { color = value; FireChangedEvent(); } }
		public int Transparency { get { return transparency; } set { transparency = value; FireChangedEvent(); } }
		public Color GradientStartColor { get { return gradientStartColor; } set { gradientStartColor = value; FireChangedEvent(); } }
		public Color GradientEndColor { get { return gradientEndColor; } set { gradientEndColor = value; FireChangedEvent(); } }
		public GradientType GradientStyle { get { return gradientStyle; } set { gradientStyle = value; FireChangedEvent(); } }
		public Color PatternForegroundColor { get { return patternForegroundColor; } set { patternForegroundColor = value; FireChangedEvent(); } }
		public Color PatternBackgroundColor { get { return patternBackgroundColor; } set { patternBackgroundColor = value; FireChangedEvent(); } }
		public HatchStyle PatternStyle { get { return patternStyle; } set { patternStyle = value; FireChangedEvent(); } }
		public string ImageFile { get { return imageFile; } set { imageFile = value; FireChangedEvent(); } }
		public string TextureImageFile { get { return textureImageFile; } set { textureImageFile = value; FireChangedEvent(); } }
		public PositionEffect Position { get { return position; } set { position = value; FireChangedEvent(); } }
		public Color TransparentColor { get { return transparentColor; } set { transparentColor = value; FireChangedEvent(); } }
		public int Shade3DAmount { get { return shade3DAmount; } set { shade3DAmount = value; FireChangedEvent(); } }

		/// <summary>A brush for the area; images and textures fall back to the solid colour when their file cannot be read.</summary>
		internal Brush CreateBrush(RectangleF r)
		{
			switch (type)
			{
				case BackgroundType.Gradient:
					if (r.Width > 0 && r.Height > 0)
					{
						return new LinearGradientBrush(r, Alpha.Apply(gradientStartColor, transparency), Alpha.Apply(gradientEndColor, transparency), (float)GradientAngle());
					}
					break;
				case BackgroundType.Pattern:
					return new HatchBrush(patternStyle, Alpha.Apply(patternForegroundColor, transparency), Alpha.Apply(patternBackgroundColor, transparency));
				case BackgroundType.Image:
				case BackgroundType.Texture:
					Brush texture = TextureFillBrush.FromFile(type == BackgroundType.Image ? imageFile : textureImageFile);
					if (texture != null) { return texture; }
					break;
			}
			return new SolidBrush(Alpha.Apply(color, transparency));
		}

		private int GradientAngle()
		{
			string name = gradientStyle.ToString();
			if (name.StartsWith("Vertical")) { return 90; }
			if (name.StartsWith("DiagonalTopLeft")) { return 45; }
			if (name.StartsWith("DiagonalBottomLeft")) { return 315; }
			return gradientStyle == GradientType.HorizontalRightLeft ? 180 : 0;
		}

		public void FillRect(PaintEventArgs e, RectangleF r)
		{
			using (Brush b = CreateBrush(r)) { e.Graphics.FillRectangle(b, r); }
		}
		public void FillRect(Graphics g, RectangleF r)
		{
			using (Brush b = CreateBrush(r)) { g.FillRectangle(b, r); }
		}
		public void FillPath(Graphics g, GraphicsPath path)
		{
			using (Brush b = CreateBrush(path.GetBounds())) { g.FillPath(b, path); }
		}
		public void FillEllipse(Graphics g, RectangleF r)
		{
			using (Brush b = CreateBrush(r)) { g.FillEllipse(b, r); }
		}

		protected override void SerializeToElement(XmlTextWriter writer, TemplateFlags flags)
		{
			writer.WriteElementString("backgroundType", type.ToString());
			writer.WriteElementString("color", color.ToArgb().ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("transparency", transparency.ToString(CultureInfo.InvariantCulture));
		}
		protected override void SerializeFromElement(XmlTextReader reader, TemplateFlags flags)
		{
			type = (BackgroundType)Enum.Parse(typeof(BackgroundType), reader.ReadElementString("backgroundType"), true);
			color = Color.FromArgb(int.Parse(reader.ReadElementString("color"), CultureInfo.InvariantCulture));
			transparency = int.Parse(reader.ReadElementString("transparency"), CultureInfo.InvariantCulture);
		}
		protected override void WriteToXmlNode(XmlDocument doc, TemplateFlags flags, XmlElement element)
		{
			XmlHelper.WriteElementString(doc, element, "backgroundType", type.ToString());
			XmlHelper.WriteElementString(doc, element, "color", color.ToArgb().ToString(CultureInfo.InvariantCulture));
			XmlHelper.WriteElementString(doc, element, "transparency", transparency.ToString(CultureInfo.InvariantCulture));
		}
		protected override void ReadFromXmlNode(XmlNode node, TemplateFlags flags)
		{
			if (XmlHelper.DoesElementExist(node, "backgroundType")) { type = (BackgroundType)Enum.Parse(typeof(BackgroundType), XmlHelper.ReadElementString(node, "backgroundType"), true); }
			if (XmlHelper.DoesElementExist(node, "color")) { color = XmlHelper.ReadElementColor(node, "color"); }
			if (XmlHelper.DoesElementExist(node, "transparency")) { transparency = XmlHelper.ReadElementInt(node, "transparency"); }
		}
		public override string ToString() { return "<Background Type=\"" + type + "\" Color=\"" + color + "\">"; }
	}

	/// <summary>A line style: colour, thickness, transparency and dash style.</summary>
	public class Line : PropertyObject
	{
		private Color color = Color.Black;
		private int thickness = 1;
		private int transparency;
		private DashStyle dashStyle = DashStyle.Solid;

		public Color Color { get { return color; } set { color = value; FireChangedEvent(); } }
		public int Thickness { get { return thickness; } set { thickness = value; FireChangedEvent(); } }
		public int Transparency { get { return transparency; } set { transparency = value; FireChangedEvent(); } }
		public DashStyle DashStyle { get { return dashStyle; } set { dashStyle = value; FireChangedEvent(); } }

		internal Pen CreatePen()
		{
			Pen pen = new Pen(Alpha.Apply(color, transparency), Math.Max(1, thickness));
			pen.DashStyle = dashStyle;
			return pen;
		}
		public void PaintPath(Graphics g, GraphicsPath path)
		{
			using (Pen pen = CreatePen()) { g.DrawPath(pen, path); }
		}

		protected override void SerializeToElement(XmlTextWriter writer, TemplateFlags flags)
		{
			writer.WriteElementString("color", color.ToArgb().ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("thickness", thickness.ToString(CultureInfo.InvariantCulture));
		}
		protected override void SerializeFromElement(XmlTextReader reader, TemplateFlags flags)
		{
			color = Color.FromArgb(int.Parse(reader.ReadElementString("color"), CultureInfo.InvariantCulture));
			thickness = int.Parse(reader.ReadElementString("thickness"), CultureInfo.InvariantCulture);
		}
		protected override void WriteToXmlNode(XmlDocument doc, TemplateFlags flags, XmlElement element)
		{
			XmlHelper.WriteElementString(doc, element, "color", color.ToArgb().ToString(CultureInfo.InvariantCulture));
			XmlHelper.WriteElementString(doc, element, "thickness", thickness.ToString(CultureInfo.InvariantCulture));
		}
		protected override void ReadFromXmlNode(XmlNode node, TemplateFlags flags)
		{
			if (XmlHelper.DoesElementExist(node, "color")) { color = XmlHelper.ReadElementColor(node, "color"); }
			if (XmlHelper.DoesElementExist(node, "thickness")) { thickness = XmlHelper.ReadElementInt(node, "thickness"); }
		}
	}

	/// <summary>A text style: font, colour, alignment, rotation and rendering.</summary>
	public class TextPainter : PropertyObject
	{
		private Font font = new Font("Arial", 10f);
		private Color color = Color.Black;
		private StringAlignment horizontalAlignment = StringAlignment.Center, verticalAlignment = StringAlignment.Center;
		private float rotateAngle;
		private int textTransparency;
		private bool drawShadow;
		private TextRenderingHint textRenderingMode = TextRenderingHint.SystemDefault;
		private StringTrimming textTrimmingMode = StringTrimming.None;

		public Font Font { get { return font; } set { font = value; FireChangedEvent(); } }
		public Color Color { get { return color; } set { color = value; FireChangedEvent(); } }
		public StringAlignment HorizontalAlignment { get { return horizontalAlignment; } set { horizontalAlignment = value; FireChangedEvent(); } }
		public StringAlignment VerticalAlignment { get { return verticalAlignment; } set { verticalAlignment = value; FireChangedEvent(); } }
		public float RotateAngle { get { return rotateAngle; } set { rotateAngle = value; FireChangedEvent(); } }
		public int TextTransparency { get { return textTransparency; } set { textTransparency = value; FireChangedEvent(); } }
		public bool DrawShadow { get { return drawShadow; } set { drawShadow = value; FireChangedEvent(); } }
		public TextRenderingHint TextRenderingMode { get { return textRenderingMode; } set { textRenderingMode = value; FireChangedEvent(); } }
		public StringTrimming TextTrimmingMode { get { return textTrimmingMode; } set { textTrimmingMode = value; FireChangedEvent(); } }

		/// <summary>Draws text in a rectangle with the alignments.</summary>
		internal void DrawText(Graphics g, string text, RectangleF r)
		{
			using (StringFormat sf = new StringFormat())
			using (Brush brush = new SolidBrush(Alpha.Apply(color, textTransparency)))
			{
				sf.Alignment = horizontalAlignment;
				sf.LineAlignment = verticalAlignment;
				sf.Trimming = textTrimmingMode;
				g.TextRenderingHint = textRenderingMode;
				g.DrawString(text, font, brush, r, sf);
			}
		}

		/// <summary>Draws text anchored at a point: the alignments say which side of the text the point is on; rotation turns it about the point.</summary>
		internal void DrawText(Graphics g, string text, PointF p, StringAlignment horizontal, StringAlignment vertical)
		{
			GraphicsState state = g.Save();
			g.TranslateTransform(p.X, p.Y);
			if (rotateAngle != 0f) { g.RotateTransform(-rotateAngle); horizontal = StringAlignment.Far; }
			using (StringFormat sf = new StringFormat())
			using (Brush brush = new SolidBrush(Alpha.Apply(color, textTransparency)))
			{
				sf.Alignment = horizontal;
				sf.LineAlignment = vertical;
				g.TextRenderingHint = textRenderingMode;
				g.DrawString(text, font, brush, 0f, 0f, sf);
			}
			g.Restore(state);
		}

		protected override void SerializeToElement(XmlTextWriter writer, TemplateFlags flags)
		{
			writer.WriteElementString("font", new FontConverter().ConvertToInvariantString(font));
			writer.WriteElementString("color", color.ToArgb().ToString(CultureInfo.InvariantCulture));
		}
		protected override void SerializeFromElement(XmlTextReader reader, TemplateFlags flags)
		{
			font = (Font)new FontConverter().ConvertFromInvariantString(reader.ReadElementString("font"));
			color = Color.FromArgb(int.Parse(reader.ReadElementString("color"), CultureInfo.InvariantCulture));
		}
		protected override void WriteToXmlNode(XmlDocument doc, TemplateFlags flags, XmlElement element)
		{
			XmlHelper.WriteElementString(doc, element, "font", new FontConverter().ConvertToInvariantString(font));
			XmlHelper.WriteElementString(doc, element, "color", color.ToArgb().ToString(CultureInfo.InvariantCulture));
		}
		protected override void ReadFromXmlNode(XmlNode node, TemplateFlags flags)
		{
			if (XmlHelper.DoesElementExist(node, "font")) { font = (Font)new FontConverter().ConvertFromInvariantString(XmlHelper.ReadElementString(node, "font")); }
			if (XmlHelper.DoesElementExist(node, "color")) { color = XmlHelper.ReadElementColor(node, "color"); }
		}
	}

	/// <summary>The text style of the labels drawn at markers.</summary>
	public class TextPainterMarkerLabel : TextPainter
	{
	}

	/// <summary>The 3D view rotation about each axis, in degrees.</summary>
	public class Rotation : PropertyObject
	{
		private float x, y, z;
		public float XAxisRotation { get { return x; } set { x = value; FireRecalcLayoutEvent(); } }
		public float YAxisRotation { get { return y; } set { y = value; FireRecalcLayoutEvent(); } }
		public float ZAxisRotation { get { return z; } set { z = value; FireRecalcLayoutEvent(); } }
	}

	/// <summary>A text box on the chart: the base of the chart title and of annotations.</summary>
	public class Title : VisualChartObject
	{
		private string text = "";
		private TextPainter textFormat = new TextPainter();
		private bool autoSizeText = true;
		private string tooltipText = "";

		public Title()
		{
			textFormat.PropertyChangedEvent += new PropertyChangedEventHandler(PropertyChangedHandler);
		}

		public string Text { get { return text; } set { text = value; FireRedrawChartEvent(); } }
		public TextPainter TextFormat { get { return textFormat; } }
		public bool AutoSizeText { get { return autoSizeText; } set { autoSizeText = value; FireRedrawChartEvent(); } }
		public string TooltipText { get { return tooltipText; } set { tooltipText = value; } }

		public override string WriteImageMapString()
		{
			return IsVisible ? WriteImageMapRectString(Rectangle, ImageMapUrl, tooltipText, ImageMapExtraString) : "";
		}

		public override void Paint(PaintEventArgs e)
		{
			if (!IsVisible) { return; }
			base.Paint(e);
			textFormat.DrawText(e.Graphics, text, new RectangleF(Location, Size));
		}
		public override string ToString() { return "<Title Text=\"" + text + "\">"; }
	}

	/// <summary>
	/// Background as the library version that nests its fill types in it names it
	/// (Background.BackgroundType.Solid), where this version has the fill's property of that name;
	/// 082's alert pie names it so, and its file maps Background to this class.
	/// </summary>
	public class NestedTypeBackground : Background
	{
		public new sealed class BackgroundType { public const Charting.BackgroundType Solid = Charting.BackgroundType.Simple; }

		public NestedTypeBackground(Charting.BackgroundType backgroundType, Color color) : base(backgroundType, color) { }
	}

	/// <summary>A free text box the program places on the chart.</summary>
	public class Annotation : Title
	{
	}
}
