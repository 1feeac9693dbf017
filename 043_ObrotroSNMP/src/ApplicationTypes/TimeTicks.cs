/*
 * Represents an SNMP value stored under the application time-ticks tag. It reuses the integer
 * storage and encoding, but reads the bytes back as an unsigned 32-bit number.
 */
using System;
using Obrotro.SNMP.SNMPCommon;
using Obrotro.SNMP.BasicTypes;

namespace Obrotro.SNMP.ApplicationTypes
{
    public class TimeTicks : SNMPInt
    {
        public TimeTicks()
        {
            tag = Convert.ToByte(applicationType.timeTicks);
        }
        public override object getValue()
        {
            byte[] temp = new byte[4];
            if (value.Length > 4)
            {
                Array.Copy(value, value.Length - 4, temp, 0, 4);
            }
            else
            {
                // Shorter values are right-aligned with zero fill and no sign extension, so a
                // single FF byte reads as 255 rather than -1.
                Array.Copy(value, 0, temp, 4 - value.Length, value.Length);
            }

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(temp);
            }
            return BitConverter.ToUInt32(temp, 0);
        }
    }
}
