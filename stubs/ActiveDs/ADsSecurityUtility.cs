// Stand-in for ActiveDs.ADsSecurityUtilityClass (ADSI IADsSecurityUtility): converts a security
// descriptor from its object form (ADS_SD_FORMAT_IID), a .NET GenericSecurityDescriptor here, to
// its raw form (ADS_SD_FORMAT_RAW), a self-relative byte array.
using System;
using System.Security.AccessControl;

namespace ActiveDs
{
    public class ADsSecurityUtilityClass
    {
        private const int FormatIid = 1;
        private const int FormatRaw = 2;

        public object ConvertSecurityDescriptor(object varSD, int lDataFormat, int lOutFormat)
        {
            if (lDataFormat != FormatIid || !(varSD is GenericSecurityDescriptor))
            {
                throw new ArgumentException("The security descriptor does not have the given format.", "varSD");
            }
            if (lOutFormat != FormatRaw)
            {
                throw new ArgumentOutOfRangeException("lOutFormat");
            }
            GenericSecurityDescriptor descriptor = (GenericSecurityDescriptor)varSD;
            byte[] raw = new byte[descriptor.BinaryLength];
            descriptor.GetBinaryForm(raw, 0);
            return raw;
        }
    }
}
