/*
 * Base for the sequence-shaped types here: an ordered list of child objects, encoded as one
 * tag-length-value whose content is the children's encodings back to back. build walks received
 * content one TLV at a time, asks SNMPObjectFactory for an object matching each tag, and lets that
 * object decode its value. Subclasses address children by position through insertSNMPObject and
 * getSNMPObject, which check each child's exact runtime type.
 */
using System;
using System.Collections.Generic;
using Obrotro.SNMP.SNMPCommon;
using Obrotro.SNMP.BasicTypes;

namespace Obrotro.SNMP.ComplexTypes
{
    public class SNMPSequence : SNMPObject
    {
        protected byte tag = Convert.ToByte(primitiveType.snmpSequence);
        /// <summary>
        /// setValue replaces this reference with the caller's list, so one list can be shared by
        /// several objects.
        /// </summary>
        protected List<SNMPObject> list = new List<SNMPObject>();
        
        #region SNMPObject Implementation
        public void build(byte[] value)
        {
            int pos = 0;
            while (pos < value.Length)
            {
                // createObject moves pos past the whole element and throws if its declared length
                // runs past the end.
                TLV tlv = TLV.createObject(value, ref pos);
                SNMPObject item = SNMPObjectFactory.createObject(tlv.TAG);
                item.build(tlv.VALUE);
                list.Add(item);
            }
        }

        /// <summary>
        /// Concatenates child encodings in order; for example, [02 01 05] and [05 00] become 02 01
        /// 05 05 00.
        /// </summary>
        private Byte[] transformDoubleToSingleArray(Byte[][] source)
        {
            int iLength = 0;
            foreach (Byte[] arr in source)
            {
                iLength = iLength + arr.Length;
            }
            Byte[] val = new Byte[iLength];

            int iIndex = 0;
            foreach (Byte[] arr in source)
            {
                Array.Copy(arr, 0, val, iIndex, arr.Length);
                iIndex = iIndex + arr.Length;
            }

            return val;
        }
        public Byte[] getBERencoding()
        {
            List<Byte[]> listData = new List<byte[]>();
            for (int index = 0; index < list.Count; index++)
            {
                // encode each value in the sequence
                listData.Add(list[index].getBERencoding());
            }
            
            return TLV.getEncoding(tag, transformDoubleToSingleArray(listData.ToArray()));
        }
        
        public object getValue()
        {
            return list;
        }
        public void setValue(object value)
        {
            if (value.GetType() != typeof(List<SNMPObject>))
                throw new Exception(string.Format(Properties.Resource.ERR_InvalidInput0_Object, "SNMPSequence"));
            // The list is stored as given, with no copy.
            list = (List<SNMPObject>)value;
        }
        #endregion
        /// <summary>
        /// The comparison is exact, so a subclass instance does not match its base type. An index
        /// past the end throws here, and a negative one throws from the list indexer.
        /// </summary>
        public bool isSNMPObject(int index, Type objectType)
        {
            if (index >= list.Count)
                throw new Exception(Properties.Resource.ERR_FieldIndex_Invalid);

            if (list[index].GetType() == objectType)
                return true;
            else
                return false;
        }
        /// <summary>
        /// An index inside the list overwrites that child's value after the type check. Any other
        /// index appends, so index 5 on a two-element list lands at position 2. Fields must
        /// therefore be inserted in ascending order from 0.
        /// </summary>
        public void insertSNMPObject(int index, Type objectType, object value)
        {
            if (index < list.Count)
            {
                if (!isSNMPObject(index, objectType))
                    throw new Exception(Properties.Resource.ERR_ExpectedObject_NotAvailable);
                list[index].setValue(value);
            }
            else
            {
                // objectType must implement SNMPObject and have a parameterless constructor.
                SNMPObject field = (SNMPObject)Activator.CreateInstance(objectType);
                field.setValue(value);
                list.Add(field);
            }
        }
        public object getSNMPObject(int index, Type objectType)
        {
            if (!isSNMPObject(index, objectType))
                throw new Exception(Properties.Resource.ERR_ExpectedObject_NotAvailable);

            return list[index].getValue();
        }
    }
}
