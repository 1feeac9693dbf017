// =========================================================================
// Class containing the attributes and methods of SNMP OctectString simple type.
// =========================================================================
using System;
using System.Text;

using Obrotro.SNMP.SNMPCommon;

using Obrotro.SNMP.Properties;

namespace Obrotro.SNMP.BasicTypes
{
    /// <summary>
    /// Definition of the SNMPOctetString type
    /// </summary>
    public class SNMPOctetString : SNMPObject
    {
        /// <summary>
        /// Definition of the OctetString type
        /// </summary>
        protected byte[] octetString;

        /// <summary>
        /// Definition of the tag to distinguish this object
        /// </summary>
        protected byte tag = Convert.ToByte(SNMPCommon.primitiveType.snmpStr);

        /// <summary>
        /// Builds the SimpleType object using the specific value
        /// </summary>
        /// <param name="value">Value to be assigned</param>
        public void build(byte[] value)
        {
            // Copies the input, so later changes to the caller's array do not reach this object.
            this.octetString = new byte[value.Length];
            Array.Copy(value, this.octetString, value.Length);
        }
        
        /// <summary>
        /// Generates the basic encoding rules for the object
        /// </summary>
        /// <returns>Encoding of the object</returns>
        public byte[] getBERencoding()
        {
            // Subclasses overwrite this tag in their constructors, so the same bytes encode as
            // their own type.
            byte[] valueEncoded = TLV.getEncoding(this.tag, this.octetString);            

            return valueEncoded;
        }

        /// <summary>
        /// Obtains the value of the octect-string of the object 
        /// </summary>
        /// <returns>String</returns>
        public virtual object getValue()
        {
            // ASCII decoding turns any byte above 0x7F into '?'. Throws if no value has been built
            // or set.
            return System.Text.Encoding.ASCII.GetString(octetString);
        }

        /// <summary>
        /// Sets the value of the octect string of the object 
        /// </summary>
        /// <param name="value">String</param>
        public virtual void setValue(object value)
        {
            // Exact type check, so subclasses of string would fail. A null value throws before the
            // check.
            if (value.GetType() != typeof(string))
            {
                throw new Exception(string.Format(Obrotro.SNMP.Properties.Resource.ERR_InvalidInput0_Object, "SNMPOctetString"));
            }           

            // Characters outside ASCII are stored as '?'.
            this.octetString = System.Text.Encoding.ASCII.GetBytes(value.ToString());
        }
    }
}
