// =========================================================================
// Class containing the attributes and methods of Gauge32 simple type.
//

using System;
using Obrotro.SNMP.SNMPCommon;
using Obrotro.SNMP.BasicTypes;

namespace Obrotro.SNMP.ApplicationTypes
{
    /// <summary>
    /// Definition of the Gauge32 type
    /// </summary>
    public class Gauge32 : SNMPInt
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Gauge32()
            : base()
        {
            this.tag = Convert.ToByte(applicationType.gauge32);
        }

        /// <summary>
        /// Obtains the value of the object 
        /// </summary>
        /// <returns>UInt</returns>
        public override object getValue()
        {
            byte[] placeHolder = new byte[4];

            // Longer encodings keep only the last four bytes, which drops a leading 0x00 sign
            // byte.
            if (this.value.Length > 4)
            {
                Array.Copy(this.value, this.value.Length - 4, placeHolder, 0, 4);
            }
            else
            {
                // Shorter values are right-aligned and zero-padded. For example, {0x01,0x00}
                // becomes {0,0,1,0}, which is 256.
                Array.Copy(this.value, 0, placeHolder, 4 - this.value.Length, this.value.Length);

            }

            // The encoding is big-endian, so it is reversed on little-endian machines before
            // BitConverter reads it.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(placeHolder);
            }

            return BitConverter.ToUInt32(placeHolder, 0);
        }
    }
}
