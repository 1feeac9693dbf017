/*
 * Holds surface-chart display settings, shown as an expandable group in a property grid, and saves
 * and loads them as XML. Every setter, and the reset methods for the two colors, calls
 * FireRecalcLayoutEvent. Changes inside the side-wall fill object are passed up through
 * PropertyChangedHandler, so owners hear of both kinds of change. There are two XML forms: a
 * streamed element form, and a DOM form that can skip default values and accepts missing elements.
 * SurfaceChartConverter makes the object expandable and shows blank text beside it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;

namespace SolvoTro.IxsaVex.Charting
{
	[TypeConverterAttribute(typeof(SurfaceChartConverter)), 
		DescriptionAttribute("Expand to see 3D properties"),
		BrowsableAttribute(true)]
	public class SurfaceChart : PropertyObject
	{			

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		DefaultValueAttribute(false),
		DescriptionAttribute("Determines if side walls are rendered for surface charts."),
		BrowsableAttribute (true),
		NotifyParentPropertyAttribute (true)]
		public bool SideWalls
		{
			get
			{
				return propSideWalls;
			}
			set
			{
				propSideWalls = value;
				FireRecalcLayoutEvent();
			}
		}

		/// <summary>
		/// Has no setter: the fill object is created once in the constructor and edited through its
		/// own properties, whose change events this class forwards.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentPropertyAttribute (true),
		PersistenceMode(PersistenceMode.InnerProperty),
		DescriptionAttribute("Expand to see properties for the side walls of surface chart."),
		BrowsableAttribute (true), 
		ReadOnlyAttribute(true)]
		public Background SideWallsFill
		{
			get 
			{
				return propSideWallsFill;
			}
		}

		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible),
		DefaultValueAttribute(true),
		DescriptionAttribute("Determines if surface chart panels have boundary lines."),
		BrowsableAttribute (true),
		NotifyParentPropertyAttribute (true)]
		public bool BoundaryLines
		{
			get
			{
				return propBoundaryLines;
			}
			set
			{
				propBoundaryLines = value;
				FireRecalcLayoutEvent();
			}
		}

		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible),
		DefaultValueAttribute(true),
		DescriptionAttribute("Determines if the background for surface chart panels are filled."),
		BrowsableAttribute (true),
		NotifyParentPropertyAttribute (true)]
		public bool FilledPanels
		{
			get
			{
				return propFilledPanels;
			}
			set
			{
				propFilledPanels = value;
				FireRecalcLayoutEvent();
			}
		}
		[NotifyParentPropertyAttribute(true),
		DefaultValueAttribute(false),
		DescriptionAttribute("Determines if the colors for surface chart panels are based on their value."),
		BrowsableAttribute (true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool ScaledColor
		{
			get
			{
				return propUseScaledColor;
			}
			set
			{
				propUseScaledColor = value;
				FireRecalcLayoutEvent();
			}
		}
		/// <summary>
		/// Carries no DefaultValueAttribute; the designer instead finds ShouldSerializeMinColor and
		/// ResetMinColor by name, with White as the default.
		/// </summary>
		[NotifyParentPropertyAttribute (true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		DescriptionAttribute("Specifies the color to use for the panel with the lowest value."),
		BrowsableAttribute (true)]
		public System.Drawing.Color MinColor
		{
			get
			{
				return propMinColor;
			}
			set
			{
				propMinColor = value;
				FireRecalcLayoutEvent();
			}
		}

		/// <summary>
		/// Returns false only for White, the initial value, so the designer persists the color only
		/// after it has been changed.
		/// </summary>
		private bool ShouldSerializeMinColor()
		{
			return propMinColor != Color.White;
		}

		/// <summary>
		/// Used for the designer's reset action; it also triggers a layout recalculation like the
		/// setter.
		/// </summary>
		private void ResetMinColor()
		{
			propMinColor = Color.White;
			FireRecalcLayoutEvent();
		}

		/// <summary>
		/// Same pattern as MinColor, with Black as the default.
		/// </summary>
		[NotifyParentPropertyAttribute (true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		DescriptionAttribute("Specifies the color to use for the panel with the highest value."),
		BrowsableAttribute (true)]
		public System.Drawing.Color MaxColor
		{
			get
			{
				return propMaxColor;
			}
			set
			{
				propMaxColor = value;
				FireRecalcLayoutEvent();
			}
		}

		private bool ShouldSerializeMaxColor()
		{
			return propMaxColor != Color.Black;
		}

		private void ResetMaxColor()
		{
			propMaxColor = Color.Black;
			FireRecalcLayoutEvent();
		}

		/// <summary>
		/// The initial boolean values match the DefaultValueAttribute declared on each property, so
		/// a new object counts as all-default.
		/// </summary>
		bool propSideWalls = false;
		Background propSideWallsFill = null;
		bool propBoundaryLines = true;
		bool propFilledPanels = true;
		bool propUseScaledColor = false;
		System.Drawing.Color propMinColor = Color.White;
		System.Drawing.Color propMaxColor = Color.Black;

		public SurfaceChart()
		{
			// Subscribing here is what lets edits to the fill reach this object's listeners.
			propSideWallsFill = new Background(0, Color.PaleGoldenrod);
			propSideWallsFill.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
		}

		/// <summary>
		/// Removes the handler added in the constructor; the removal matches because delegates for
		/// the same method and target compare equal.
		/// </summary>
		~SurfaceChart()
		{
			propSideWallsFill.PropertyChangedEvent -= new PropertyObject.PropertyChangedEventHandler(PropertyChangedHandler);
		}

		/// <summary>
		/// Re-raises the fill's change event as this object's own, passing the same arguments on.
		/// </summary>
		protected void PropertyChangedHandler(object sender, PropertyEventArgs e)
		{
			FirePropertyChangedEvent(e);
		}

		/// <summary>
		/// Writes sideWalls, boundaryLines and filledPanels in that fixed order, then the fill
		/// under sideWallsFill. SerializeFromElement reads in the same order, so the two methods
		/// must change together. Any exception ends writing silently and leaves what was already
		/// written.
		/// </summary>
		protected override void SerializeToElement(System.Xml.XmlTextWriter writer, TemplateFlags flags)
		{
			try
			{
				writer.WriteElementString("sideWalls", SideWalls.ToString());
				writer.WriteElementString("boundaryLines", BoundaryLines.ToString());
				writer.WriteElementString("filledPanels", FilledPanels.ToString());
				SideWallsFill.SerializeToTemplate(writer, flags, "sideWallsFill");
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// ReadElementString expects the named element at the reader's current position, so the
		/// order must match SerializeToElement. A parse or order failure stops reading silently,
		/// and properties set before it keep their new values.
		/// </summary>
		protected override void SerializeFromElement(System.Xml.XmlTextReader reader, TemplateFlags flags)
		{
			try
			{
				SideWalls = Convert.ToBoolean(reader.ReadElementString("sideWalls"));
				BoundaryLines = Convert.ToBoolean(reader.ReadElementString("boundaryLines"));
				FilledPanels = Convert.ToBoolean(reader.ReadElementString("filledPanels"));
				SideWallsFill.SerializeFromTemplate(reader, flags, "sideWallsFill");
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Each scalar is written only when IgnoreDefaultValue returns false for these flags and
		/// this property name. Colors are stored as ToArgb integers: Black becomes -16777216 and
		/// White becomes -1. The fill builds its own node, which is appended only when non-null.
		/// </summary>
		protected override void WriteToXmlNode(System.Xml.XmlDocument doc, TemplateFlags flags, System.Xml.XmlElement element)
		{
			try
			{
				if(!XmlHelper.IgnoreDefaultValue(flags, this, "SideWalls"))
					XmlHelper.WriteElementString(doc, element, "sideWalls", SideWalls.ToString());

				if(!XmlHelper.IgnoreDefaultValue(flags, this, "BoundaryLines"))
					XmlHelper.WriteElementString(doc, element, "boundaryLines", BoundaryLines.ToString());

				if(!XmlHelper.IgnoreDefaultValue(flags, this, "FilledPanels"))
					XmlHelper.WriteElementString(doc, element, "filledPanels", FilledPanels.ToString());

				if(!XmlHelper.IgnoreDefaultValue(flags, this, "ScaledColor"))
					XmlHelper.WriteElementString(doc, element, "scaledColor", ScaledColor.ToString());

				if(!XmlHelper.IgnoreDefaultValue(flags, this, "MinColor"))
					XmlHelper.WriteElementString(doc, element, "minColor", MinColor.ToArgb().ToString());

				if(!XmlHelper.IgnoreDefaultValue(flags, this, "MaxColor"))
					XmlHelper.WriteElementString(doc, element, "maxColor", MaxColor.ToArgb().ToString());

				System.Xml.XmlNode sideWallsFillNode = SideWallsFill.WriteProperties(doc, flags, "sideWallsFill");

				if(sideWallsFillNode != null)
					element.AppendChild(sideWallsFillNode);

			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Every element is optional. A missing element leaves the current value unchanged, so
		/// partial XML overlays the existing settings. Each assignment goes through the setter and
		/// fires a recalculation. The fill reads from its own child node and is not replaced.
		/// </summary>
		protected override void ReadFromXmlNode(System.Xml.XmlNode node, TemplateFlags flags)
		{
			try
			{
				if(XmlHelper.DoesElementExist(node, "sideWalls"))
					SideWalls = XmlHelper.ReadElementBoolean(node, "sideWalls");
				if(XmlHelper.DoesElementExist(node, "boundaryLines"))
					BoundaryLines = XmlHelper.ReadElementBoolean(node, "boundaryLines");
				if(XmlHelper.DoesElementExist(node, "filledPanels"))
					FilledPanels = XmlHelper.ReadElementBoolean(node, "filledPanels");
				if(XmlHelper.DoesElementExist(node, "scaledColor"))
					ScaledColor = XmlHelper.ReadElementBoolean(node, "scaledColor");
				if(XmlHelper.DoesElementExist(node, "minColor"))
					MinColor = XmlHelper.ReadElementColor(node, "minColor");
				if(XmlHelper.DoesElementExist(node, "maxColor"))
					MaxColor = XmlHelper.ReadElementColor(node, "maxColor");
				if(XmlHelper.DoesElementExist(node, "sideWallsFill"))
					SideWallsFill.ReadProperties(XmlHelper.GetChildNode(node, "sideWallsFill"), flags);
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// Makes SurfaceChart expandable in a property grid and shows an empty string in its collapsed
	/// row.
	/// </summary>
	public class SurfaceChartConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Returns false for InstanceDescriptor, so this converter never turns the object into one,
		/// and returns true for SurfaceChart itself.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(SurfaceChart))
				return true;
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return false;
			return base.CanConvertTo(context, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// The blank text keeps the collapsed row empty; the child properties carry the
			// content.
			if (destinationType == typeof(string) && value is SurfaceChart)
			{
				return "";
			}
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Passes every value, strings included, to the base converter; nothing is parsed here.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context,  System.Globalization.CultureInfo culture, object value)
		{
			return base.ConvertFrom(context, culture, value);
		}
	}
}
