/*
 * Checks that text or an integer is a port number in the range 1 to 65535.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Local
{
    /// <summary>
    /// Validates
    /// </summary>
    public class Validator
    {
        /// <summary>
        /// Unparsable text leaves portNum at -1 and returns false, so " 80 " gives 80 and true
        /// while "abc" gives false; "70000" returns false but leaves 70000 in portNum, and a null
        /// string throws on Trim before the try.
        /// </summary>
        public static bool IsValidPortNumber(String port, out int portNum)
        {
            port = port.Trim();
            portNum = -1;

            try
            {
                portNum = Int32.Parse(port);
            }
            catch
            {
                // guess what, we don't care about the exception
            }

            return IsValidPortNumber(portNum);
        }

        public static bool IsValidPortNumber(int portNum)
        {
            return ((portNum >= 1) && (portNum <= 65535));
        }
    }
}
