namespace Obrotro.CMI.WIExt.Forms.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;

    /// <summary>
    /// Encapsulates a size, defined by a min and a max value.
    /// </summary>
    [Serializable, TypeConverter(typeof(OctetRangeConverter))]
    public struct OctetRange
    {

        /// <summary>
        /// An OctetRange with both values set to zero
        /// </summary>
        public static readonly OctetRange Empty;

        /// <summary>
        /// The default value of this struct is (0, 0), which equals Empty and reports IsEmpty. The
        /// constructor and setters accept any pair of ints, in either order.
        /// </summary>
        private int min;
        private int max;

        /// <summary>
        /// Constructor of OctetRange
        /// </summary>
        /// <param name="min">minimum octets</param>
        /// <param name="max">maximum octets</param>
        public OctetRange(int min, int max)
        {
            this.min = min;
            this.max = max;
        }

        #region == operator

        /// <summary>
        /// == operator accepting two OctetRange
        /// </summary>
        /// <param name="sz1">OctetRange object 1</param>
        /// <param name="sz2">OctetRange object 2</param>
        public static bool operator ==(OctetRange sz1, OctetRange sz2)
        {
            // Compares the same two fields as Equals, so == and Equals always agree.
            return (sz1.Min == sz2.Min) && (sz1.Max == sz2.Max);
        }

        #endregion

        #region != operator

        /// <summary>
        /// != operator accepting two OctetRange
        /// </summary>
        /// <param name="sz1">OctetRange object 1</param>
        /// <param name="sz2">OctetRange object 2</param>
        public static bool operator !=(OctetRange sz1, OctetRange sz2)
        {
            return (sz1.Min != sz2.Min) || (sz1.Max != sz2.Max);
        }

        #endregion

        #region IsEmpty read only property

        /// <summary>
        /// Property to evaluate an octetRange object is empty
        /// </summary>
        [Browsable(false)]
        public bool IsEmpty
        {
            get
            {
                // True only for (0, 0). A range such as (0, 5) is not empty.
                return (this.Min == 0) && (this.Max == 0);
            }
        }

        #endregion

        #region Min property

        /// <summary>
        /// Property to get and set minimum octets
        /// </summary>
        public int Min
        {
            get
            {
                return this.min;
            }
            set
            {
                this.min = value;
            }
        }

        #endregion

        #region Max property

        /// <summary>
        /// Property to get and set maximum octets
        /// </summary>
        public int Max
        {
            get
            {
                return this.max;
            }
            set
            {
                this.max = value;
            }
        }

        #endregion

        #region Equals(object) method

        /// <summary>
        /// method to indicate whether this instance of OctetRange and another OctetRange 
        /// represent the same octetRange
        /// </summary>
        /// <returns>true or false</returns>
        public override bool Equals(object obj)
        {
            // return false if the input parameter is not type OctetRange
            if (!(obj is OctetRange))
            {
                // Also reached for null and for any boxed value that is not an OctetRange.
                return false;
            }
            OctetRange octetRange = (OctetRange)obj;
            return (octetRange.min == this.min) && (octetRange.max == this.max);
        }

        #endregion

        #region GetHasCode() method

        /// <summary>
        /// method to return the hash code for the OctetRange
        /// </summary>
        public override int GetHashCode()
        {
            // Equal ranges always give equal hashes, but different ranges can collide. For
            // example, (3, 5) and (5, 3) both give 6, and every (n, n) gives 0.
            return this.min ^ this.max;
        }

        #endregion

        #region ToString() method

        /// <summary>
        /// method to provide a human-readable string representation of this OctetRange
        /// </summary>
        public override string ToString()
        {
            // Always uses ", " whatever the culture, so (1, 8) gives "1, 8". OctetRangeConverter
            // uses the culture's list separator instead.
            return this.min.ToString() + ", " + this.max.ToString();
        }

        #endregion
    }

    #region OctetRangeConverter class

    /// <summary>
    /// Converts OctetRange structures between one data type and another
    /// </summary>
    public class OctetRangeConverter : TypeConverter
    {
        #region == CanConvertFrom() method

        /// <summary>
        /// Indicates whether this converter can convert an object of 
        /// the given type to an OctetRange object
        /// </summary>
        /// <returns>true or false</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // String input lets the property grid parse text typed into the collapsed OctetRange
            // row.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        #endregion

        #region CanConvertTo() method

        /// <summary>
        /// Indicates whether this converter can convert an OctetRange object to a 
        /// specified data type
        /// </summary>
        /// <returns>true or false</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor support lets the designer serializer write a call to the (int,
            // int) constructor into generated code.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        #endregion

        #region ConvertFrom() method

        /// <summary>
        /// Converts the given object to an object of the type represented by this converter
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string text = ((string)value).Trim();
                if (text.Length == 0)
                {
                    // Blank or whitespace-only text gives null, not OctetRange.Empty.
                    return null;
                }

                if (culture == null)
                {
                    culture = CultureInfo.CurrentCulture;
                }

                // Only the first character of the culture's list separator is used to split. With
                // "," the text "1, 8" splits into "1" and " 8", and each part is parsed by the
                // Int32 converter in the same culture.
                char sep = culture.TextInfo.ListSeparator[0];
                string[] strArray = text.Split(new char[] { sep });
                int[] array = new int[strArray.Length];
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));

                for (int i = 0; i < array.Length; i++)
                {
                    // A part that is not a number throws here, before the count check below.
                    array[i] = (int)converter.ConvertFromString(context, culture, strArray[i]);
                }

                // Exactly two parts are required, so "5" or "1, 2, 3" ends in ArgumentException.
                if (array.Length == 2)
                {
                    return new OctetRange(array[0], array[1]);
                }

                throw new ArgumentException("Invalid OctetRange string format.");
            }

            return base.ConvertFrom(context, culture, value);
        }

        #endregion

        #region ConvertTo() method

        /// <summary>
        /// Converts the given OctetRange object to the specified type
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }

            if ((destinationType == typeof(string)) && (value is OctetRange))
            {
                OctetRange octetRange = (OctetRange)value;

                if (culture == null)
                {
                    culture = CultureInfo.CurrentCulture;
                }

                // Joins with the list separator plus a space. For example, (1, 8) gives "1, 8"
                // when the separator is ",", and ConvertFrom reads that back.
                string sep = String.Concat(culture.TextInfo.ListSeparator, " ");
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));
                int i = 0;
                string[] stringArray = new string[2];
                stringArray[i++] = converter.ConvertToString(context, culture, octetRange.Min);
                stringArray[i++] = converter.ConvertToString(context, culture, octetRange.Max);
                return String.Join(sep, stringArray);
            }
            else if ((destinationType == typeof(InstanceDescriptor)) && (value is OctetRange))
            {
                OctetRange octetRange = (OctetRange)value;
                // The lookup is by the (int, int) signature. If that constructor changed, the call
                // would fall through to base.ConvertTo, which cannot produce an
                // InstanceDescriptor.
                ConstructorInfo constructor = typeof(OctetRange).GetConstructor(new Type[] { typeof(int), typeof(int) });
                if (constructor != null)
                {
                    return new InstanceDescriptor(
                        constructor, new Object[] { octetRange.Min, octetRange.Max });
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion

        #region CreateInstance() method

        /// <summary>
        /// Creates an instance of an OctetRange using the specified values
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // The grid rebuilds the struct from its edited Min and Max rather than changing a
            // boxed copy. The keys must match the property names, and the casts throw if either is
            // missing or not an int.
            return new OctetRange((int)propertyValues["Min"], (int)propertyValues["Max"]);
        }

        #endregion

        #region GetCreateInstanceSupported() method

        /// <summary>
        /// Indicates whether changing a value on this object requires a call to 
        /// CreateInstance to create a new value
        /// </summary>
        /// <returns>true or false</returns>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            // Telling the grid that CreateInstance is supported makes it call CreateInstance after
            // each Min or Max edit.
            return true;
        }

        #endregion

        #region GetProperties() method
        /// <summary>
        /// Returns a collection of properties for the type of array specified by
        /// the value parameter using the specified context and attributes
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(typeof(OctetRange), attributes);
            // Sorting by this explicit order shows Min before Max rather than alphabetically.
            return descriptors.Sort(new string[] { "Min", "Max" });
        }

        #endregion

        #region GetPropertiesSupported() method

        /// <summary>
        /// Indicates whether this object supports properties using the specified context
        /// </summary>
        /// <returns>true or false</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        #endregion

    }

    #endregion
}
