using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

using System.ComponentModel;

namespace SolvoTro.IxsaVex.Charting
{
	//Create a class of FieldSource to represent the data source
	[TypeConverterAttribute(typeof(SolvoTro.IxsaVex.Charting.FieldSourceTypeConverter))]
	public class FieldSource
	{
		//Store series data into this object
		private SeriesDrawingCollection propSeriesDrawingList = null;
		/// <summary>
		/// Null until SetSeriesDrawingList or the setter assigns it; the constructor leaves it
		/// unset.
		/// </summary>
		public SeriesDrawingCollection SeriesDrawingList
		{
			get {return propSeriesDrawingList;}
			set {propSeriesDrawingList = value;}
		}

		private OleDBConnect propOleDBConnect = null;
		public OleDBConnect OleDBConnect
		{
			get {return propOleDBConnect;}
			set {propOleDBConnect = value;}
		}

		/// <summary>
		/// Stores the connection as given; null is accepted.
		/// </summary>
		public FieldSource(OleDBConnect db)
		{
			this.propOleDBConnect	= db;
		}

		internal void SetSeriesDrawingList(SeriesDrawingCollection swl)
		{
			this.SeriesDrawingList = swl;
		}

	}

	//Create a TypeConverter to display this object
	public class FieldSourceTypeConverter : TypeConverter
    {
        // Overrides the ConvertTo method of TypeConverter.
        public override object ConvertTo(ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture, object pValue, Type pDestinationType)
        {
            //Return a fixed display string when converting to string
            if (pDestinationType == typeof(string))
            {
                // The property grid shows this fixed prompt for every value rather than the type
                // name; other target types fall to the base conversion.
                return "Click here to edit";
            }

            return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
        }
    }

}
