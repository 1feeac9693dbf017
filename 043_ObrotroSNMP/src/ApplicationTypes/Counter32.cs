// =========================================================================
// Class containing the attributes and methods of Counter32 simple type.
//
using System;
using Obrotro.SNMP.SNMPCommon;
using Obrotro.SNMP.BasicTypes;

namespace Obrotro.SNMP.ApplicationTypes
{
    /// <summary>
    /// Definition of the Counter32 type
    /// </summary>
    public class Counter32 : SNMPInt
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Counter32()
            : base()
        {
            this.tag = Convert.ToByte(applicationType.counter32);
        }

        /// <summary>
        /// Obtains the value of the object 
        /// </summary>
        /// <returns>UInt</returns>
        public override object getValue()
        {
            byte[] placeHolder = new byte[4];

            // A five-byte {0x00,0xFF,0xFF,0xFF,0xFF} keeps its last four bytes and yields
            // 4294967295.
            if (this.value.Length > 4)
            {
                Array.Copy(this.value, this.value.Length - 4, placeHolder, 0, 4);
            }
            else
            {
                // Right-aligns short values. For example, {0x7F} becomes {0,0,0,0x7F}, which is
                // 127.
                Array.Copy(this.value, 0, placeHolder, 4 - this.value.Length, this.value.Length);

            }

            // The bytes are big-endian, so they are reversed where BitConverter expects
            // little-endian.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(placeHolder);
            }

            return BitConverter.ToUInt32(placeHolder, 0);
        }
    }
}
