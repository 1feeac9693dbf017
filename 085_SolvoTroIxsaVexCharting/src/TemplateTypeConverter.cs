using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Globalization;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>
	/// Shows a Template in the property grid as a clickable entry.
	/// </summary>
	public class TemplateTypeConverter:TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType)
		{
			// Any value, null included, shows this fixed text, so the grid row reads as an action
			// rather than a value.
			if (pDestinationType == typeof(string)) {
				return "Click here to edit";
			}

			return base.ConvertTo(pContext,pCulture,pValue,pDestinationType);
		}
	}
}
