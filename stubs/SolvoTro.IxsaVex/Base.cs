// Stand-in for the base classes of the SolvoTro.IxsaVex charting library that 085 does not hold:
// PropertyObject (change events and template/property-file serialization), XmlHelper, the visual
// chart objects (title, legend, grid, annotations) and the grid's drawing objects.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>Base of every chart part: raises change events and reads/writes its properties as XML.</summary>
	public class PropertyObject
	{
		public delegate void PropertyChangedEventHandler(object sender, PropertyEventArgs e);
		public event PropertyChangedEventHandler PropertyChangedEvent;

		protected void FirePropertyChangedEvent(PropertyEventArgs e)
		{
			if (PropertyChangedEvent != null) { PropertyChangedEvent(this, e); }
		}
		protected void FireChangedEvent()
		{
			FirePropertyChangedEvent(new PropertyEventArgs());
		}
		protected void FireRedrawChartEvent()
		{
			PropertyEventArgs e = new PropertyEventArgs();
			e.propInvalidateChart = true;
			FirePropertyChangedEvent(e);
		}
		protected void FireRecalcLayoutEvent()
		{
			PropertyEventArgs e = new PropertyEventArgs();
			e.propRecalcLayout = true;
			FirePropertyChangedEvent(e);
		}

		protected virtual void SerializeToElement(XmlTextWriter writer, TemplateFlags flags) { }
		protected virtual void SerializeFromElement(XmlTextReader reader, TemplateFlags flags) { }
		protected virtual void WriteToXmlNode(XmlDocument doc, TemplateFlags flags, XmlElement element) { }
		protected virtual void ReadFromXmlNode(XmlNode node, TemplateFlags flags) { }

		public void SerializeToTemplate(XmlTextWriter writer, TemplateFlags flags, string elementName)
		{
			writer.WriteStartElement(elementName);
			SerializeToElement(writer, flags);
			writer.WriteEndElement();
		}
		public void SerializeFromTemplate(XmlTextReader reader, TemplateFlags flags, string elementName)
		{
			if (reader.IsStartElement(elementName) && reader.IsEmptyElement) { reader.Read(); return; }
			reader.ReadStartElement(elementName);
			SerializeFromElement(reader, flags);
			reader.ReadEndElement();
		}
		/// <summary>Returns null when nothing was written.</summary>
		public XmlElement WriteProperties(XmlDocument doc, TemplateFlags flags, string nodeName)
		{
			XmlElement element = doc.CreateElement(nodeName);
			WriteToXmlNode(doc, flags, element);
			return element.HasChildNodes ? element : null;
		}
		public void ReadProperties(XmlNode node, TemplateFlags flags)
		{
			ReadFromXmlNode(node, flags);
		}
	}

	/// <summary>Reads and writes the child elements of property files.</summary>
	public class XmlHelper
	{
		public static bool DoesElementExist(XmlNode node, string name) { return node != null && node[name] != null; }
		public static XmlNode GetChildNode(XmlNode node, string name) { return node[name]; }
		public static string ReadElementString(XmlNode node, string name) { return node[name].InnerText; }
		public static int ReadElementInt(XmlNode node, string name) { return int.Parse(ReadElementString(node, name), CultureInfo.InvariantCulture); }
		public static float ReadElementSingle(XmlNode node, string name) { return float.Parse(ReadElementString(node, name), CultureInfo.InvariantCulture); }
		public static bool ReadElementBoolean(XmlNode node, string name) { return bool.Parse(ReadElementString(node, name)); }
		public static Color ReadElementColor(XmlNode node, string name) { return Color.FromArgb(ReadElementInt(node, name)); }
		public static void WriteElementString(XmlDocument doc, XmlElement parent, string name, string value)
		{
			XmlElement child = doc.CreateElement(name);
			child.InnerText = value == null ? "" : value;
			parent.AppendChild(child);
		}
		/// <summary>True when the flags skip defaults and the property holds its DefaultValue.</summary>
		public static bool IgnoreDefaultValue(TemplateFlags flags, object obj, string propertyName)
		{
			if (!flags.IgnoreDefaults) { return false; }
			PropertyDescriptor pd = TypeDescriptor.GetProperties(obj)[propertyName];
			if (pd == null) { return false; }
			DefaultValueAttribute dv = (DefaultValueAttribute)pd.Attributes[typeof(DefaultValueAttribute)];
			return dv != null && object.Equals(dv.Value, pd.GetValue(obj));
		}
	}

	/// <summary>A rectangle on the chart that paints itself and can be selected, moved and sized.</summary>
	public class VisualChartObject : PropertyObject
	{
		internal Point propLocation = new Point(0, 0);
		internal Size propSize = new Size(100, 50);
		internal bool propIsVisible = true;
		internal Border propBorder = new Border();
		internal Background propBackground = new Background(BackgroundType.Simple, Color.Transparent);
		private bool selected;

		public VisualChartObject()
		{
			propBorder.PropertyChangedEvent += new PropertyChangedEventHandler(PropertyChangedHandler);
			propBackground.PropertyChangedEvent += new PropertyChangedEventHandler(PropertyChangedHandler);
		}

		public Point Location { get { return propLocation; } set { propLocation = value; FireRedrawChartEvent(); } }
		public Size Size { get { return propSize; } set { propSize = value; PostHandleSizeChanged(); } }
		public bool IsVisible { get { return propIsVisible; } set { propIsVisible = value; FireRedrawChartEvent(); } }
		public Border Border { get { return propBorder; } }
		public Background Background { get { return propBackground; } }
		[Browsable(false)]
		public Rectangle Rectangle { get { return new Rectangle(propLocation, propSize); } }
		[Browsable(false)]
		public virtual bool IsSelectable { get { return propIsVisible; } }
		[Browsable(false)]
		public virtual bool IsResizable { get { return true; } }

		protected void PropertyChangedHandler(object sender, PropertyEventArgs e) { FirePropertyChangedEvent(e); }
		protected virtual void PostHandleSizeChanged() { FireRedrawChartEvent(); }

		/// <summary>Fills the background and draws the border of the object's rectangle.</summary>
		public virtual void Paint(PaintEventArgs e)
		{
			if (!propIsVisible) { return; }
			propBackground.FillRect(e, new RectangleF(propLocation, propSize));
			propBorder.Paint(e, propLocation, propSize);
		}

		public virtual bool IsPointInObject(Point p) { return propIsVisible && Rectangle.Contains(p); }
		public virtual bool IsPointInObject(Point p, ChartMouseEventArgs chartArgs)
		{
			if (!IsPointInObject(p)) { return false; }
			chartArgs.Sender = this;
			chartArgs.SenderType = GetType();
			return true;
		}
		public virtual bool IsPointInObject(Point p, MarkerMouseEventArgs markerArgs) { return false; }
		public virtual bool SelectObject(MouseEventArgs e, Point p) { selected = IsPointInObject(p); return selected; }
		public virtual void UnselectObject() { selected = false; }
		public virtual bool WantsMouseEvent(MouseEventArgs e, Point p) { return false; }
		public virtual Cursor GetCursor(Point p) { return Cursors.SizeAll; }

		public SizeHandle IsPointInSizingHandle(Point p)
		{
			Rectangle r = Rectangle;
			int[] xs = { r.Left, r.Left + r.Width / 2, r.Right };
			int[] ys = { r.Top, r.Top + r.Height / 2, r.Bottom };
			SizeHandle[,] handles = { { SizeHandle.UpperLeft, SizeHandle.Top, SizeHandle.UpperRight }, { SizeHandle.Left, SizeHandle.None, SizeHandle.Right }, { SizeHandle.LowerLeft, SizeHandle.Bottom, SizeHandle.LowerRight } };
			for (int row = 0; row < 3; row++)
				for (int col = 0; col < 3; col++)
					if (Math.Abs(p.X - xs[col]) <= 3 && Math.Abs(p.Y - ys[row]) <= 3) { return handles[row, col]; }
			return SizeHandle.None;
		}
		public virtual void PaintSelectionGraphics(PaintEventArgs e)
		{
			if (!selected) { return; }
			using (Pen pen = new Pen(Color.Black)) { pen.DashStyle = DashStyle.Dot; e.Graphics.DrawRectangle(pen, Rectangle); }
		}
		public virtual void ResizeBegin(SizeHandle s) { }
		public virtual void Resize(Point p) { }
		public virtual void ResizeEnd(Point p) { }
		public virtual void DragBegin(Point p) { }
		public virtual void Drag(Point p) { }
		public virtual void DragEnd(Point p) { }

		public void ResizeAndRepositionProportionally(Size oldSize, Size newSize)
		{
			if (oldSize.Width <= 0 || oldSize.Height <= 0) { return; }
			propLocation = new Point(propLocation.X * newSize.Width / oldSize.Width, propLocation.Y * newSize.Height / oldSize.Height);
			propSize = new Size(propSize.Width * newSize.Width / oldSize.Width, propSize.Height * newSize.Height / oldSize.Height);
		}

		/// <summary>An AREA entry of the chart's image map for this object's rectangle.</summary>
		public virtual string WriteImageMapString()
		{
			if (!propIsVisible) { return ""; }
			return WriteImageMapRectString(Rectangle, imageMapUrl, GetType().Name, imageMapExtraString);
		}
		public virtual void WriteImageMapInfo(System.Web.UI.HtmlTextWriter output) { output.Write(WriteImageMapString()); }

		private string imageMapUrl = "", imageMapExtraString = "";
		public string ImageMapUrl { get { return imageMapUrl; } set { imageMapUrl = value; } }
		public string ImageMapExtraString { get { return imageMapExtraString; } set { imageMapExtraString = value; } }

		protected static string WriteImageMapRectString(Rectangle r, string url, string tooltip, string extra)
		{
			return string.Format("{0}<AREA SHAPE=RECT COORDS=\"{1},{2} {3},{4}\" HREF=\"{5}\" ALT=\"{6}\"{7}>", Environment.NewLine, r.Left, r.Top, r.Right, r.Bottom,
				System.Web.HttpUtility.HtmlAttributeEncode(url), System.Web.HttpUtility.HtmlAttributeEncode(tooltip), extra);
		}
		protected static void WriteImageMapRect(System.Web.UI.HtmlTextWriter output, Rectangle r, string url, string tooltip, string extra)
		{
			output.Write(WriteImageMapRectString(r, url, tooltip, extra));
		}

		protected override void SerializeToElement(XmlTextWriter writer, TemplateFlags flags)
		{
			writer.WriteElementString("x", propLocation.X.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("y", propLocation.Y.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("width", propSize.Width.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("height", propSize.Height.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("isVisible", propIsVisible.ToString());
		}
		protected override void SerializeFromElement(XmlTextReader reader, TemplateFlags flags)
		{
			propLocation = new Point(int.Parse(reader.ReadElementString("x"), CultureInfo.InvariantCulture), int.Parse(reader.ReadElementString("y"), CultureInfo.InvariantCulture));
			propSize = new Size(int.Parse(reader.ReadElementString("width"), CultureInfo.InvariantCulture), int.Parse(reader.ReadElementString("height"), CultureInfo.InvariantCulture));
			propIsVisible = bool.Parse(reader.ReadElementString("isVisible"));
		}
		protected override void WriteToXmlNode(XmlDocument doc, TemplateFlags flags, XmlElement element)
		{
			WriteToXmlNodeWithIgnore(doc, flags, element, false, false);
		}
		protected void WriteToXmlNodeWithIgnore(XmlDocument doc, TemplateFlags flags, XmlElement element, bool ignoreSize, bool ignoreLocation)
		{
			if (!ignoreLocation)
			{
				XmlHelper.WriteElementString(doc, element, "x", propLocation.X.ToString(CultureInfo.InvariantCulture));
				XmlHelper.WriteElementString(doc, element, "y", propLocation.Y.ToString(CultureInfo.InvariantCulture));
			}
			if (!ignoreSize)
			{
				XmlHelper.WriteElementString(doc, element, "width", propSize.Width.ToString(CultureInfo.InvariantCulture));
				XmlHelper.WriteElementString(doc, element, "height", propSize.Height.ToString(CultureInfo.InvariantCulture));
			}
			XmlHelper.WriteElementString(doc, element, "isVisible", propIsVisible.ToString());
		}
		protected override void ReadFromXmlNode(XmlNode node, TemplateFlags flags)
		{
			ReadFromXmlNodeWithIgnore(node, flags, false, false);
		}
		protected void ReadFromXmlNodeWithIgnore(XmlNode node, TemplateFlags flags, bool ignoreSize, bool ignoreLocation)
		{
			if (!ignoreLocation && XmlHelper.DoesElementExist(node, "x") && XmlHelper.DoesElementExist(node, "y"))
			{
				propLocation = new Point(XmlHelper.ReadElementInt(node, "x"), XmlHelper.ReadElementInt(node, "y"));
			}
			if (!ignoreSize && XmlHelper.DoesElementExist(node, "width") && XmlHelper.DoesElementExist(node, "height"))
			{
				propSize = new Size(XmlHelper.ReadElementInt(node, "width"), XmlHelper.ReadElementInt(node, "height"));
			}
			if (XmlHelper.DoesElementExist(node, "isVisible")) { propIsVisible = XmlHelper.ReadElementBoolean(node, "isVisible"); }
		}
	}

	/// <summary>A drawing object built by the chart type or an axis and painted inside the grid.</summary>
	public abstract class VisualGridObject
	{
		/// <summary>Grid-local bounds, for hit testing.</summary>
		protected RectangleF bounds;

		public abstract void Paint(PaintEventArgs e, Region gridClip, Region marginClip, Matrix chartTransform);
		public virtual bool IsPointInObject(Point p) { return bounds.Contains(p); }
		public virtual bool IsPointInObject(Point p, ChartMouseEventArgs chartArgs) { return IsPointInObject(p); }
		public virtual bool IsPointInObject(Point p, MarkerMouseEventArgs markerArgs) { return IsPointInObject(p); }

		/// <summary>Grid objects add no areas of their own to the image map.</summary>
		public virtual string WriteImageMapString() { return ""; }
		public void WriteImageMapInfo(System.Web.UI.HtmlTextWriter output) { output.Write(WriteImageMapString()); }
	}

	/// <summary>A grid drawing object of a 3D chart type.</summary>
	public abstract class VisualGridObject3D : VisualGridObject
	{
	}

	/// <summary>A page of the chart's property sheet.</summary>
	public interface IPropertyPage
	{
		void UpdatePage();
	}
}
