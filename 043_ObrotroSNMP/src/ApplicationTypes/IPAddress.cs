// ==========================================================================
// Class containing the attributes and methods of IPAddress simple type.
// ==========================================================================
using System;
using System.Text;

using Obrotro.SNMP.SNMPCommon;

using Obrotro.SNMP.Properties;
using Obrotro.SNMP.BasicTypes;

namespace Obrotro.SNMP.ApplicationTypes
{
    /// <summary>
    /// Definition of the IPAddress type
    /// </summary>
    public class IPAddress : SNMPOctetString
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IPAddress()
            : base()
        {
            // Keeps the base octet storage; only the tag and the text format differ.
            this.tag = Convert.ToByte(applicationType.ipAddress);
        }
                       
        /// <summary>
        /// Obtains the value of the IP Address in a string representation (dot.dot.dot.dot)
        /// </summary>
        /// <returns>String</returns>
        public override object getValue()
        {
            if (null == octetString)
            {
                throw new Exception(Resource.ERR_IPAddress_NULL);
            }

            StringBuilder ipAddress = new StringBuilder(Convert.ToString(octetString[0]));

            for (int i = 1; i < 4; i++)
            {
                ipAddress.Append("." + Convert.ToString(octetString[i]));
            }

            return ipAddress.ToString();
        }
        
        /// <summary>
        /// Sets the value of the IP Address from a string representation (dot.dot.dot.dot)
        /// </summary>
        /// <param name="value">String</param>
        public override void setValue(object value)
        {
            if (value.GetType() != typeof(string))
            {
                throw new Exception(string.Format(Obrotro.SNMP.Properties.Resource.ERR_InvalidInput0_Object, "SNMPIPAddress"));
            }

            string address = (string)value;
            string[] bytes = address.Split('.');

            // Exactly four dot-separated parts are required, so "10.0.0" is rejected.
            if (bytes.Length != 4)
            {
                throw new Exception(Resource.ERR_InvalidIP_Address + address);
            }

            octetString = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                // Convert.ToByte throws for text that is not a number and for values above 255,
                // such as "256".
                octetString[i] = Convert.ToByte(bytes[i]);
            }
        }
    }
}
