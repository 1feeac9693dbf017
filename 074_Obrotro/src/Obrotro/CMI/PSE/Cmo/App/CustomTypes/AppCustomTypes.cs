/*
 * Pairs a contiguous IP range with an alternate package name and moves that pair to and from a
 * two-column ListViewItem. AlternatePackage trims the package name on every path that stores it,
 * and exposes the range both whole and as its two ends. AlternatePackageTypeConverter writes the
 * range text into the item's first column and the package name into the second. It reads them back
 * by parsing the first column through the IPRange type converter. IsValid applies the same parse
 * plus a two-column check.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Net;

using Obrotro.CMI.PSE.Core.Classes;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    /// <summary>
    /// An alternate package used for a contiguous range of IP addresses
    /// </summary>
    [TypeConverter("Obrotro.CMI.PSE.Cmo.App.CustomTypes.AlternatePackageTypeConverter")]
    public class AlternatePackage : ICloneable
    {
        IPRange ipRange = new IPRange(new IPAddress(0L), new IPAddress(0L));
        string altPackage;

        /// <summary>
        /// Zero-component constructor for XML serialization
        /// </summary>
        public AlternatePackage()
        {
        }

        /// <summary>
        /// Range-based constructor.
        /// </summary>
        /// <param name="ipRange">Range of IP addresses</param>
        /// <param name="altPackage">Alternate package for this range</param>
        public AlternatePackage(IPRange ipRange, string altPackage)
        {
            this.ipRange = ipRange;
            // Null stays null and any other name is trimmed, matching the AltPackage setter; for
            // example " pkg " is stored as "pkg".
            this.altPackage = (altPackage == null ? null : altPackage.Trim());
        }

        [Description("$AlternatePackage_IPRange_Desc")]
        [DisplayName("$AlternatePackage_IPRange_Name")]
        public IPRange IPRange
        {
            get { return ipRange; }
            set { ipRange = value; }
        }

        
        [Description("$AlternatePackage_Package_Desc")]
        [DisplayName("$AlternatePackage_Package_Name")]
        public string AltPackage
        {
            get { return altPackage; }
            set { altPackage = (value == null ? null : value.Trim()); }
        }

        /// <summary>
        /// Marked XmlIgnore because StartIP and EndIP only read and write the ends of ipRange,
        /// which is already serialized through IPRange.
        /// </summary>
        [XmlIgnore]
        public IPAddress StartIP
        {
            get { return ipRange.Start; }
            set { ipRange.Start = value; }
        }

        [XmlIgnore]
        public IPAddress EndIP
        {
            get { return ipRange.End; }
            set { ipRange.End = value; }
        }

        public override string ToString()
        {
            return IPRange.ToString() + " : " + AltPackage;
        }

        #region ICloneable Members

        public object Clone()
        {
            // Builds a new IPRange from the two ends instead of passing the existing one, so edits
            // to the clone's StartIP or EndIP go to its own range. A null range stays null, and
            // the name is trimmed again by the constructor.
            return new AlternatePackage(IPRange == null ? null : new IPRange(IPRange.Start, IPRange.End), AltPackage);
        }

        #endregion
    }

    public class AlternatePackageTypeConverter : System.ComponentModel.ExpandableObjectConverter
    {
        /// <summary>
        /// Fetched once for the type and shared by every conversion and validation call below.
        /// </summary>
        static TypeConverter ipRangeConverter = TypeDescriptor.GetConverter(typeof(IPRange));

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(System.Windows.Forms.ListViewItem)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(System.Windows.Forms.ListViewItem)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            AlternatePackage alt = value as AlternatePackage;
            if (destinationType == typeof(System.Windows.Forms.ListViewItem))
            {
                return new System.Windows.Forms.ListViewItem(new string[]{
                        alt.IPRange.ToString(),
                        alt.AltPackage
                });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            System.Windows.Forms.ListViewItem entry = value as System.Windows.Forms.ListViewItem;
            if (entry != null)
            {
                // The first column (entry.Text) holds the range. If it parses, the second column
                // becomes the package name; otherwise the value is handed to the base converter.
                IPRange range = (IPRange)ipRangeConverter.ConvertFromString(entry.Text);
                if (range != null)
                {
                    return new AlternatePackage(range, entry.SubItems[1].Text);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            System.Windows.Forms.ListViewItem entry = value as System.Windows.Forms.ListViewItem;
            if (entry != null)
            {
                // Valid only with exactly two columns and a first column that parses as a range;
                // for example, an item with one column returns false before any parse.
                if (entry.SubItems.Count != 2)
                    return false;
                IPRange range = (IPRange)ipRangeConverter.ConvertFromString(entry.Text);
                if (range == null)
                    return false;
                return true;
            }
            return base.IsValid(context, value);
        }
    }
}
