/*
 * Models the SNMP null value, which has no content. build and setValue reject anything non-empty,
 * getValue returns null, and the encoding is the tag followed by a zero length byte.
 */
using System;
using Obrotro.SNMP.SNMPCommon;

namespace Obrotro.SNMP.BasicTypes
{
    public class SNMPNull : SNMPObject
    {
        protected Byte tag = Convert.ToByte(primitiveType.snmpNull);

        #region SNMPObject Implementation
        public void build(byte[] value)
        {
            if (value.Length != 0)
                throw new Exception(Properties.Resource.ERR_NULLObject_Invalid);
        }
        public byte[] getBERencoding()
        {
            return TLV.getEncoding(tag, new Byte[] {});
        }
        public int getLength()
        {
            return 0;
        }
        public object getValue()
        {
            return null;
        }
        public void setValue(object value)
        {
            if (value != null)
                throw new Exception(Properties.Resource.ERR_NULLObject_Invalid);
        }
        #endregion
    }
}
