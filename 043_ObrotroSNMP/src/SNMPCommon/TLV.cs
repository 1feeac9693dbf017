/*
 * Splits BER data into tag, length and value, and builds the reverse encoding. createObject reads
 * one element at pos and moves pos past it. getEncoding prefixes content with a tag and a short or
 * long length form. 0xFF marks an unset tag and is refused when encoding.
 */
using System;
using System.Text;

namespace Obrotro.SNMP.SNMPCommon
{
	public class TLV
	{
		private Byte tag = 0xFF;
		private Byte[] value;	
		private int length = -1;

		public byte TAG
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}

		public byte[] VALUE
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}
		
		private TLV()
		{}

		/// <summary>
		/// Every call returns a new instance, so TAG and VALUE stay valid after the next
		/// call.
		/// </summary>
		public static TLV createObject(Byte[] data, ref int pos)
		{
			TLV tlv = new TLV();

			tlv.buildTLV(data, ref pos);
			return tlv;
		}

		private void buildTLV(Byte[] data, ref int pos)
		{
			this.tag = data[pos++]; // tag
			length = getLength(data, ref pos); // length
			// Rejects a negative length or one longer than the bytes left, so the copy never reads
			// past data.
			if (length < 0 || length > data.Length - pos)
				throw new Exception(Properties.Resource.ERR_LengthOctet_Invalid);
			value = new Byte[length]; // value
			Array.Copy(data, pos, value, 0, length);
			pos = pos + length;
		}

		/// <summary>
		/// Short form is one byte below 0x80. Long form is 0x80 plus a count of up to four
		/// following big-endian bytes, right-aligned in a four-byte buffer; for example, 82 01 2C
		/// gives 300. Four bytes with the top bit set give a negative result, which buildTLV
		/// rejects.
		/// </summary>
		public int getLength(Byte[] data, ref int pos)
		{
			int iLenByte = -1;
			byte[] bytebuffer = new byte[4];

			if (data[pos] > 0x7F)
			{
				iLenByte = data[pos] - 0x80;
				if (iLenByte > 4)
					throw new Exception(Properties.Resource.ERR_LengthOctet_Invalid);

				Array.Copy(data, ++pos, bytebuffer, (4 - iLenByte), iLenByte);
				pos = pos + (byte)iLenByte;
			}
			else
                bytebuffer[3] = data[pos++];

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytebuffer);
            }

			return BitConverter.ToInt32(bytebuffer, 0);
		}

		
		public static Byte[] getEncoding(Byte tag, Byte[] value)
		{
			if (tag == 0xFF)
				throw new Exception(Properties.Resource.ERR_TLV_Empty);

			int lengthVal = value.Length;
			Byte[] length = null;
			int noOfBytes = -1;

			// Long form always writes four length bytes, so 300 becomes 84 00 00 01 2C.
			if (lengthVal > 127)
			{
				noOfBytes = BitConverter.GetBytes(lengthVal).Length;
				length = new Byte[noOfBytes];
				Array.Copy(BitConverter.GetBytes(lengthVal), length, noOfBytes);
				if (BitConverter.IsLittleEndian)
				{
					Array.Reverse(length);
				}
			}
			else
			{
				noOfBytes = 1;
				length = new Byte[noOfBytes];
				length[0] = Convert.ToByte(lengthVal);
			}

			// total length of the SNMPObject
			int totalLength = 2 + value.Length;
			// The base of 2 counts the tag and the first length byte; long form adds the four
			// bytes after it.
			if (noOfBytes > 1)
				totalLength += noOfBytes;
			
			// form the snmp encoding
			Byte[] val = new Byte[totalLength];
			int iIndex = 0;
			val[iIndex++] = Convert.ToByte(tag);
			if (lengthVal > 127)
			{
				val[iIndex++] = Convert.ToByte(0x80 + noOfBytes);
				Array.Copy(length, 0, val, iIndex, noOfBytes);
				iIndex += noOfBytes;
			}
			else
			{
				val[iIndex++] = Convert.ToByte(value.Length);
			}
			Array.Copy(value, 0, val, iIndex, lengthVal);

			return val;
		}
	}
}
