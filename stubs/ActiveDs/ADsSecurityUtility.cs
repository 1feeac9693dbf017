// Stand-in for ActiveDs.ADsSecurityUtilityClass (ADSI IADsSecurityUtility): converts a security
// descriptor between its forms. The object form (ADS_SD_FORMAT_IID) is a .NET GenericSecurityDescriptor
// here, the raw form a self-relative byte array, the hex string form that array in hex digits.
using System;
using System.Security.AccessControl;
using System.Text;

namespace ActiveDs
{
    public class ADsSecurityUtilityClass
    {
        private const int FormatIid = 1;
        private const int FormatRaw = 2;
        private const int FormatHexString = 3;

        public object ConvertSecurityDescriptor(object varSD, int lDataFormat, int lOutFormat)
        {
            byte[] raw;
            if (lDataFormat == FormatIid && varSD is GenericSecurityDescriptor)
            {
                GenericSecurityDescriptor descriptor = (GenericSecurityDescriptor)varSD;
                raw = new byte[descriptor.BinaryLength];
                descriptor.GetBinaryForm(raw, 0);
            }
            else if (lDataFormat == FormatRaw && varSD is byte[])
            {
                raw = (byte[])varSD;
            }
            else if (lDataFormat == FormatHexString && varSD is string)
            {
                string hex = (string)varSD;
                raw = new byte[hex.Length / 2];
                for (int i = 0; i < raw.Length; i++)
                {
                    raw[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                }
            }
            else
            {
                throw new ArgumentException("The security descriptor does not have the given format.", "varSD");
            }

            switch (lOutFormat)
            {
                case FormatRaw:
                    return raw;
                case FormatHexString:
                    StringBuilder text = new StringBuilder(raw.Length * 2);
                    foreach (byte b in raw)
                    {
                        text.Append(b.ToString("X2"));
                    }
                    return text.ToString();
                case FormatIid:
                    return new RawSecurityDescriptor(raw, 0);
                default:
                    throw new ArgumentOutOfRangeException("lOutFormat");
            }
        }
    }
}
