/*
 * Lets the property grid expand a PropertyPageEnabler into its own properties while the collapsed
 * row shows empty text. Other conversions fall through to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Globalization;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>
	/// Shows a PropertyPageEnabler as an expandable object in the property grid.
	/// </summary>
	public class PropertyPageEnablerConverter:ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
		{
			if (destinationType == typeof(PropertyPageEnabler)) {
				return true;
			}
			// Returning false means designer code generation cannot ask this converter for a
			// constructor description of the object.
			if (destinationType == typeof(InstanceDescriptor)) {
				return false;
			}

			return base.CanConvertTo(context,destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
		{
			if (sourceType == typeof(string)) {
				return true;
			}

			return base.CanConvertFrom(context,sourceType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
		{
			// An empty string keeps the parent row blank; the sub-properties carry all the values.
			if (destinationType == typeof(string) && value is PropertyPageEnabler) {
				return "";
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			return base.ConvertFrom(context, culture, value);
		}
	}
}
