using System;
using System.Diagnostics;
using System.Text;

namespace Obrotro.CpsSdk.Events
{
    /// <summary>
    /// This class provides the ability to read IMA event data as if it was a stream.
    /// The stream buffer is supplied to the contructor and methods are defined to obtain various base types.
    /// </summary>
    internal class ImaEvent
    {
        /// <summary>
        /// The buffer is read in place. All multi-byte values are little-endian.
        /// </summary>
        private byte[] m_data;
        private int m_curOffset;
        private int m_startByte;
        private byte m_majorVer, m_minorVer;

        /// <summary>
        /// Construct an instance and initialise it with the event data
        /// </summary>
        /// <param name="data">Event data</param>
        public ImaEvent(byte[] data)
        {
            m_data = data;

            // By default events include a version for major and minor events
            // which we will want to record at somepoint.
            if (data.Length >= 2)
            {
                // The minor version comes first, then the major. With fewer than two bytes nothing
                // is consumed and reading starts at offset 0.
                m_minorVer = ReadByte();
                m_majorVer = ReadByte();

                m_startByte = m_curOffset;
            }
        }

        /// <summary>
        /// Resets the stream to the buffer start (after reading version data).
        /// </summary>
        public void ResetReader()
        {
            // Rewinds to just after the version bytes, or to 0 if there were none.
            m_curOffset = m_startByte;
        }

        /// <summary>
        /// read next 8-bits from the stream
        /// </summary>
        /// <returns>next 8-bits</returns>
        public byte ReadByte()
        {
            // Reading past the end throws IndexOutOfRangeException after the offset has already
            // moved.
            return m_data[m_curOffset++];
        }

        /// <summary>
        /// read boolean from the stream
        /// </summary>
        /// <returns>the boolean</returns>
        public bool ReadBool()
        {
            return (ReadByte() != 0);
        }

        /// <summary>
        /// read next short (16-bits) from the stream
        /// </summary>
        /// <returns>16-bit integer</returns>
        public short ReadShort()
        {
            short val;

            // Read low byte
            val = (short)(m_data[m_curOffset++] & 0xff);

            // Read high
            val |= (short)((m_data[m_curOffset++] & 0xff) << 8);

            return val;
        }

        /// <summary>
        /// read next 32-bits from the stream
        /// </summary>
        /// <returns>next integer</returns>
        public int ReadInt()
        {
            // Low byte first: 01 00 00 00 reads as 1.
            int val;

            // Read lowest
            val = m_data[m_curOffset++] & 0xff;

            // Read lower
            val |= (m_data[m_curOffset++] & 0xff) << 8;

            // Read upper
            val |= (m_data[m_curOffset++] & 0xff) << 16;

            // Read highest
            val |= (m_data[m_curOffset++] & 0xff) << 24;

            return val;
        }

        /// <summary>
        /// read next 64-bits from the stream
        /// </summary>
        /// <returns>next long value</returns>
        public Int64 ReadLong()
        {
            int lowInt = this.ReadInt();
            int hiInt = this.ReadInt();

            Int64 val = (Int64)hiInt << 32;
            // The unsigned cast keeps a negative low half from sign-extending into the top 32
            // bits. Low -1 with high 0 gives 0xFFFFFFFF, not -1.
            val |= (uint)lowInt & 0xFFFFFFFFL;
            return val;
        }

        /// <summary>
        /// read unique id from the stream (effectively read long)
        /// </summary>
        /// <returns>the unique id</returns>
        public Int64 ReadUid()
        {
            return this.ReadLong();
        }

        /// <summary>
        /// read imaresult from the stream (effectively read integer)
        /// </summary>
        /// <returns>the result</returns>
        public Int32 ReadImaResult()
        {
            return this.ReadInt();
        }

        /// <summary>
        /// Read a UNICODE string from the event buffer
        /// </summary>
        /// <returns>string if it exists, else null</returns>
        public string ReadString()
        {
            // The start is kept so the characters can be decoded after the length scan.
            int index = m_curOffset;

            // We don't know how long the string is, so 
            // enumerate until we find the null
            ushort count = 0;
            // Counts 16-bit units up to the zero terminator and consumes it. For 41 00 42 00 00 00
            // the count is 2 and the offset moves by 6.
            while (this.ReadShort() != 0)
            {
                count++;
            }

            // A string that is only a terminator comes back as null, not "".
            if (count == 0)
            {
                // Null string so return empty
                return null;
            }

            char[] chars = new char[count];
            for (int i = 0; i < count; i++)
            {
                int ch1 = (int)(m_data[index++] & 0xff);	// get the low
                int ch2 = (int)((m_data[index++] & 0xff) << 8); //get the hightr
                chars[i] = (char)(ch1 | ch2);
            }

            return new string(chars);
        }

        /// <summary>
        /// Read a UNICODE string from the event buffer
        /// </summary>
        /// <remarks>Slower, but safer than ReadString</remarks>
        /// <returns>Always returns a string, empty if nothing is there</returns>
        public string ReadSafeString()
        {
            String res = ReadString();
            if (null == res)
            {
                res = "";
            }

            return res;
        }

        /// <summary>
        /// read next 64-bits from the stream, convert it to DateTime structure
        /// </summary>
        /// <returns>next DateTime value</returns>
        public DateTime ReadDateTime()
        {
            Int64 uiTime = this.ReadLong();

            return Obrotro.CpsSdk.Connections.ImaUtil.ConvertToDateTime(uiTime);
        }

        /// <summary>
        /// Convert a pair contained as low and high double words ( 32-bits)
        /// to a double
        /// </summary>
        /// <returns>the double</returns>
        public static Double ConvertToDouble(Int64 a, Int64 b)
        {
            // b is the whole part and a is in ten-thousandths: a = 2500, b = 3 gives 3.25.
            Double dTemp = (b + (a / 10000.0));

            return dTemp;
        }

        public void dumpBuffer()
        {
        }

        /// <summary>
        /// Dump the contents of the buffer
        /// </summary>
        [Conditional("DEBUG")]
        public void dumpBuffer(int numBytes)
        {
            // The offset is saved and restored so dumping does not disturb reading.
            int curOffset = this.m_curOffset;

            this.m_curOffset = this.m_startByte;
            numBytes += this.m_startByte;

            if (numBytes > m_data.Length)
                numBytes = m_data.Length;

            try
            {
                while (this.m_curOffset < numBytes)
                {
                    // Need room for 2 chars per byte, 3 for spacing
                    StringBuilder sb = new StringBuilder(50);
                    StringBuilder san = new StringBuilder();

                    for (int i = 0; i < 16 && m_curOffset < numBytes; i++)
                    {
                        byte b = this.ReadByte();
                        sb.AppendFormat("{0:x2} ", b);

                        char c = Convert.ToChar(b);
                        if (Char.IsControl(c))
                        {
                            san.Append(".");
                        }
                        else
                        {
                            san.Append(c);
                        }
                    }

                    Obrotro.CpsSdk.Diagnostics.Tracer.Instance.TraceMsg9(sb.ToString().PadRight(50) + san.ToString());
                }
            }
            catch
            {
            }

            this.m_curOffset = curOffset;
        }
    }

    internal class UidImaEvent : ImaEvent
    {
        private Int64 m_uid;

        internal UidImaEvent(byte[] data)
            : base(data)
        {
            this.dumpBuffer();
            try
            {
                // Exceptions from a short buffer are traced and swallowed, and Uid stays 0.
                m_uid = ReadUid();
            }
            catch (Exception e)
            {
                Obrotro.CpsSdk.Diagnostics.Tracer.Instance.TraceErr("Caught exception decoding event: " + e);
            }
        }

        internal Int64 Uid
        {
            get
            {
                return m_uid;
            }
        }
    }
}
