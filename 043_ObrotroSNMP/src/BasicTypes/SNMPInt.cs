/*
 * Holds an integer as raw big-endian content bytes. build copies received bytes, and setValue
 * turns an int into four big-endian bytes. getValue turns the stored bytes back into an int, and
 * getBERencoding wraps a copy in a tag-length-value header. The tag field is protected so
 * subclasses such as TimeTicks can replace it in their constructors.
 */
using System;
using System.Text;
using Obrotro.SNMP.SNMPCommon;

namespace Obrotro.SNMP.BasicTypes
{
    public class SNMPInt : SNMPObject
    {
        protected byte tag = Convert.ToByte(primitiveType.snmpInt);
        /// <summary>
        /// Stays null until build or setValue runs, and getValue and getBERencoding both
        /// dereference it.
        /// </summary>
        protected byte[] value;
        #region SNMPObject Implementation
        public void build(byte[] value)
        {
            // Copies rather than keeps the caller's array, so later changes to that buffer do not
            // alter this object.
            this.value = new byte[value.Length];
            Array.Copy(value, this.value, value.Length);
        }
        public byte[] getBERencoding()
        {
            byte[] encodedValue = new byte[value.Length];
            Array.Copy(value, encodedValue, value.Length);
            
            return TLV.getEncoding(tag, encodedValue);
        }
        public virtual object getValue()
        {
            // Keeps only the last four bytes. Shorter values are right-aligned and sign-extended,
            // e.g. 01 00 reads as 256.
            byte[] temp = new byte[4];
            if (value.Length > 4)
            {
                Array.Copy(value, value.Length - 4, temp, 0, 4);
            }
            else
            {
                if (value.Length > 0 && (value[0] & 0x80) != 0)
                {
                    for (int i = 0; i < 4; i++)
                        temp[i] = 0xFF;
                }
                Array.Copy(value, 0, temp, 4 - value.Length, value.Length);
            }
            
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(temp);
            }
            return BitConverter.ToInt32(temp, 0);
        }
        public void setValue(object value)
        {
            // Only a boxed int passes; a long or short throws even when in range, and null throws
            // NullReferenceException from GetType.
            if (value.GetType() != typeof(int))
                throw new Exception(string.Format(Properties.Resource.ERR_InvalidInput0_Object, "SNMPInt"));

            // Always four bytes, so 5 is stored as 00 00 00 05 rather than a single byte.
            this.value = BitConverter.GetBytes((int)value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(this.value);
            }
        }
        #endregion
    }
}
