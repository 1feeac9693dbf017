/*
 * Converts object identifiers between dotted strings such as .1.3.6.1, a list of unsigned
 * sub-identifiers, and BER content bytes. build appends to the list without clearing it, while
 * setValue clears and refills it. Both directions accept only identifiers beginning 1.3, packed
 * into the single byte 0x2B, or the lone identifier 0, and throw on anything else. After that
 * first byte, each sub-identifier is a base-128 number with the high bit set on every byte but its
 * last.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obrotro.SNMP.SNMPCommon;


namespace Obrotro.SNMP.BasicTypes
{
    public class SNMPOID : SNMPObject
    {
        protected Byte tag = Convert.ToByte(primitiveType.snmpOID);
        protected List<uint> oid = new List<uint>();



        /// <summary>
        /// Reads one sub-identifier starting at pos and leaves pos on the byte after it. Bytes
        /// above 0x7F continue the number and keep their low seven bits, and the first byte at or
        /// below 0x7F ends it. Example: 86 48 gives 6*128 + 72 = 840. If the last byte still has
        /// its high bit set, reading runs off the array and throws IndexOutOfRangeException.
        /// </summary>
        private uint getSubOID(ref byte[] value, ref int pos)
        {
            List<byte> lstSubOIDBytes = new List<byte>();
            while (value[pos] > 0x7F)
            {
                lstSubOIDBytes.Add(Convert.ToByte(value[pos++] - 0x80));
            }
            lstSubOIDBytes.Add(Convert.ToByte(value[pos++]));
            byte[] subOIDBytes = new byte[lstSubOIDBytes.Count];
            lstSubOIDBytes.CopyTo(subOIDBytes, 0);
           
            uint subOID = 0;
            // Weight of the most significant group, 128 raised to one less than the byte count;
            // for two bytes it is 128.
            uint iIndex = (uint)Math.Pow(128, lstSubOIDBytes.Count - 1);
            for (int i = 0; i < lstSubOIDBytes.Count; i++)
            {
                subOID = subOID + lstSubOIDBytes[i] * iIndex;
                iIndex = iIndex / 128;
            }
            return subOID;
        }

        #region SNMPObject Implementation
        public void build(byte[] value)
        {
            // An empty value throws IndexOutOfRangeException at the first byte read.
            int pos = 0;

            // build the first 2 suboids
            if (value[pos] == 0x2B)
            {
                oid.Add(1);
                oid.Add(3);
            }
            else if (value.Length == 1 && value[pos] == 0)
            {
                // A single 00 byte decodes to identifier 0, while 00 followed by more bytes is
                // rejected.
                oid.Add(0);
            }
            else
            {
                throw new Exception(Properties.Resource.ERR_OID_Invalid + " " + Properties.Resource.ERR_OID_No_1_3);
            }
            // Skips the packed 1.3 byte so the loop starts at the third sub-identifier.
            pos++;

            while (pos < value.Length)
            {
                uint subOID = getSubOID(ref value, ref pos);

                oid.Add(subOID);
            }
        }
        public byte[] getBERencoding()
        {
            // The list needs at least two entries unless it is just 0; a list holding only 1
            // throws ArgumentOutOfRangeException at oid[1].
            List<byte> value = new List<byte>();
            
            // build the first 2 suboids
            if (oid[0] == 1 && oid[1] == 3)
            {
                value.Add(0x2B);
                // Sub-identifiers up to 0x7F take one byte and up to 0x3FFF take two. Larger ones
                // take more base-128 bytes, e.g. 840 encodes as 86 48.
                for (int i = 2, len = oid.Count; i < len; )
                {
                    if (oid[i] > 0x7F)
                    {
                        List<byte> subBytes = new List<byte>();
                        uint rest = oid[i];
                        subBytes.Add(Convert.ToByte(rest & 0x7F));
                        rest >>= 7;
                        while (rest > 0)
                        {
                            // Higher groups are prepended with the continuation bit set, so only
                            // the final byte of each sub-identifier is below 0x80.
                            subBytes.Insert(0, Convert.ToByte(0x80 | (rest & 0x7F)));
                            rest >>= 7;
                        }
                        value.AddRange(subBytes);
                        i++;
                    }
                    else
                    {
                        value.Add(Convert.ToByte(oid[i++]));
                    }
                }
            }
            else if (oid[0] == 0 && oid.Count == 1)
            {
                value.Add(0);
            }
            else
            {
                throw new Exception(Properties.Resource.ERR_OID_EncodingInvalidOID + " " + Properties.Resource.ERR_OID_No_1_3);
            }
            return TLV.getEncoding(tag, value.ToArray());
        }
        public object getValue()
        {
            // Identifier 0 comes back as "0" without a dot, the same form setValue accepts.
            if (oid.Count == 1 && oid[0] == 0)
                return Convert.ToString(0);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < oid.Count; i++)
            {
                // Every sub-identifier gets a leading dot, so 1, 3, 6 becomes .1.3.6.
                sb.Append("." + oid[i]);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Any numeric sequence is stored; the 1.3 prefix is only enforced later, by
        /// getBERencoding.
        /// </summary>
        public void setValue(object value)
        {
            if (value.GetType() != typeof(string))
                throw new Exception(string.Format(Properties.Resource.ERR_InvalidInput0_Object, "SNMPOID"));

            string val = (string)value;
            if (val.Equals("0"))
            {
                oid.Clear();
                oid.Add(0);
                return;
            }
            else
            {
                // Apart from "0", the string must start with a dot and must not end with one.
                if (!val.StartsWith("."))
                    throw new Exception(Properties.Resource.ERR_OID_CannotSet_InvalidOID);
                if (val.EndsWith("."))
                    throw new Exception(Properties.Resource.ERR_OID_CannotSet_IncompleteOID);

                string[] values = val.Substring(1).Split('.');
                // The list is cleared only after the format checks, but a bad segment part way
                // through leaves it partly refilled.
                oid.Clear();
                foreach (string item in values)
                {
                    try
                    {
                        // A negative or too-large number raises OverflowException, which is
                        // rethrown with the offending text. An empty or non-numeric segment, as in
                        // .1..3, raises FormatException, which passes through uncaught.
                        oid.Add(Convert.ToUInt32(item));
                    }
                    catch (OverflowException)
                    {
                        throw new Exception(Properties.Resource.ERR_OID_Invalid + " " + Properties.Resource.ERR_OID_SubOID_Invalid + ":" + item);
                    }
                }
            }
        }
        #endregion
    }
}
