using System.Text;
using System.ComponentModel;

namespace ZalmeLio.WindowsInstaller
{
    /// <summary>
    /// Static wrappers over installer service queries. Any result code other than success becomes a
    /// Win32Exception that carries that code.
    /// </summary>
    public static class Product
    {
        /// <summary>
        /// Returns information about a product.
        /// </summary>
        /// <param name="productCode">The GUID of the product to enumerate.</param>
        /// <param name="propertyName">The name of the property to retrieve.</param>
        /// <returns>The value of the requested property.</returns>
        public static string GetProductInformation(string productCode, string propertyName)
        {
            int length = 0;
            
            // Get the length of the buffer needed.
            int result = NativeMethods.MsiGetProductInfo(productCode, propertyName, null, ref length);
            // The first call passes no buffer, so both 0 and 234 only report the value length in
            // characters, without the terminator.
            switch (result)
            {
                case 0:
                case 234: // ERROR_MORE_DATA
                    if (length == 0)
                    {
                        return string.Empty;
                    }

                    // Example: a value of "2.0" reports 3, so the builder and the length passed in
                    // are both 4.
                    length++; // Increment for the terminating NULL.
                    StringBuilder buffer = new StringBuilder(length);

                    // Get the value for the requested property.
                    result = NativeMethods.MsiGetProductInfo(productCode, propertyName, buffer, ref length);
                    if (result != 0)
                    {
                        throw new Win32Exception(result);
                    }

                    return buffer.ToString();
                default:
                    throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Returns the installation state of a product.
        /// </summary>
        /// <param name="productCode">The GUID of the product.</param>
        /// <returns>The installation state of the product.</returns>
        public static InstallState GetProductState(string productCode)
        {
            // The native result is cast unchanged, so a number with no named member comes back as
            // that bare number.
            return (InstallState)NativeMethods.MsiQueryProductState(productCode);
        }
    }
}
