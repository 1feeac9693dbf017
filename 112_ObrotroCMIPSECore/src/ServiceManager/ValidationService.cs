/*
 * Checks UNC paths and URIs by parsing them with Uri, IP addresses with IPAddress.Parse, and
 * subnet masks by their bit pattern. IP ranges are checked for overlap by comparing addresses byte
 * by byte. Parse failures are passed to the exception service's DumpException and give false
 * instead of throwing; null paths and URIs throw. One overload also shows an error through the
 * string and message box services.
 */
using System;
using System.Collections;
using System.Net;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    public class ValidationService : ServiceBase
    {
        public ValidationService()
        {
        }

        #region ServiceBase Methods

        protected override bool InitializeServiceImp()
        {
            return true;
        }

        protected override void UnloadServiceImp()
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// For example, \\server\share\a.txt parses with IsUnc true, while C:\a.txt parses as a
        /// file URI with IsUnc false. A relative path fails to parse, so it returns false.
        /// </summary>
        public bool IsValidUncFile(String path)
        {
            if (null == path)
            {
                throw new ArgumentNullException("path");
            }
            try
            {
                Uri uri = new Uri(path);
                return uri.IsUnc;
            }
            catch (UriFormatException e)
            {
                Services.Exception.DumpException(e);
                return false;
            }
        }

        /// <summary>
        /// Any absolute URI counts, including a local path such as C:\a; relative text fails to
        /// parse, so it returns false.
        /// </summary>
        public bool IsValidUri(String location)
        {
            if (null == location)
            {
                throw new ArgumentNullException("location");
            }
            try
            {
                Uri uri = new Uri(location);
                return true;
            }
            catch (UriFormatException e)
            {
                Services.Exception.DumpException(e);
                return false;
            }
        }

        /// <summary>
        /// Checks whether the IP address string is valid
        /// </summary>
        /// <param name="ipStr"></param>
        /// <returns></returns>
        public bool IsValidIP(String ipStr)
        {
            // Parse also accepts short and IPv6 forms; for example, "10" reads as 0.0.0.10. A null
            // string throws ArgumentNullException, which is not caught.
            try
            {
                IPAddress.Parse(ipStr);
            }
            catch (FormatException e)
            {
                Services.Exception.DumpException(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks whether the subnet mask is valid
        /// VALID        -> "255.255.240.0" 11111111.11111111.11110000.00000000
        /// NOT VALID    -> "255.255.170.0" 11111111.11111111.10101010.00000000
        /// </summary>
        /// <param name="maskStr">subet mask as a string</param>
        /// <returns>
        /// true if it's a valid subnet mask format, otherwise false.
        /// </returns>
        public bool IsValidSubnetMask(String maskStr)
        {
            IPAddress mask = null;
            // TryParse also returns false for null, so no exception escapes here.
            if (false == IPAddress.TryParse(maskStr, out mask))
            {
                return false;
            }

            //Store the mask as 4 bytes in a reverse order(Litte Endien)
            Byte[] octet = mask.GetAddressBytes();
            Array.Reverse(octet);
            BitArray bits = new BitArray(octet);

            // This is 31 for an IPv4 mask and 127 for an IPv6 mask.
            int nBit = bits.Length - 1;

            //Make sure the first bit is 1
            if (false == bits[nBit])
            {
                return false;
            }

            //Starting again from the previous last index
            bool foundBinaryZero = false;
            for (int i = nBit; i >= 0; --i)
            {
                //If we already found a binary zero, then make a sure
                //remaining bits are all binary zero
                if (true == foundBinaryZero && true == bits[i])
                {
                    return false;
                }

                //Look for a binary zero and if we found one, set the flag
                if (false == foundBinaryZero && false == bits[i])
                {
                    foundBinaryZero = true;
                }
            }

            if (false == foundBinaryZero)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null path throws before any message. Otherwise, on failure the text id is looked up
        /// under the subsystem with the path as its argument, and the title id is passed to
        /// ShowError as it is.
        /// </summary>
        public bool IsValidUncFile(Control parent, String path,
            PSESubsystem subsystem, String textId, String titleId)
        {
            if (!IsValidUncFile(path))
            {
                String text = Services.ResString.Get(subsystem, textId, path);
                Services.Message.ShowError(parent, subsystem, text, titleId);
                return false;
            }
            return true;
        }

        public bool IPRangesOverlap(IPRange range1, IPRange range2)
        {
            if (range1 == null)
            {
                throw new ArgumentNullException("range1");
            }

            if (range2 == null)
            {
                throw new ArgumentNullException("range2");
            }

            if (CompareIPAddresses(range1.Start, range2.Start) <= 0 &&
                CompareIPAddresses(range1.End, range2.Start) >= 0)
            {
                return true;
            }

            if (CompareIPAddresses(range1.Start, range2.End) <= 0 &&
                CompareIPAddresses(range1.End, range2.End) >= 0)
            {
                return true;
            }

            if (CompareIPAddresses(range1.Start, range2.Start) > 0 &&
                CompareIPAddresses(range1.End, range2.End) < 0)
            {
                return true;
            }

            return false;
        }

        public int CompareIPAddresses(IPAddress left, IPAddress right)
        {
            if (left == null)
            {
                throw new ArgumentNullException("left");
            }

            if (right == null)
            {
                throw new ArgumentNullException("right");
            }

            Byte[] leftBytes = left.GetAddressBytes();
            Byte[] rightBytes = right.GetAddressBytes();

            int length = rightBytes.Length;
            if (leftBytes.Length > rightBytes.Length)
            {
                length = leftBytes.Length;
            }

            for (int i = 0; i < length; i++)
            {
                // Aligns the arrays to the right: with length 16 and a 4-byte left address,
                // leftCounter is -12 at i = 0 and reaches 0 at i = 12, so the first twelve left
                // octets read as 0.
                int leftCounter = leftBytes.Length - length + i;
                int rightCounter = rightBytes.Length - length + i;

                Byte leftOctet = (leftCounter >= 0 ? leftBytes[leftCounter] : (Byte)0);
                Byte rightOctet = (rightCounter >= 0 ? rightBytes[rightCounter] : (Byte)0);
                // The first octet that differs decides the result; later octets are not examined.
                if (leftOctet < rightOctet)
                {
                    return -1;
                }
                else if (leftOctet > rightOctet)
                {
                    return 1;
                }
            }
            return 0;
        }
        #endregion
    }
}
