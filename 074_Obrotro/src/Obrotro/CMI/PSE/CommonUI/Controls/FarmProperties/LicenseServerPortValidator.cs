using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
    /// <summary>
    /// A simple utility class with static methods. Parse() and Format() can be used when you want to convert between a string and
    /// decimal. Validate() allows you to validate a license server port number.
    /// </summary>
    public static class LicenseServerPortValidator
    {
        /// <summary>
        /// Default license server port
        /// </summary>
        public const int DefaultLicenseServerPortNumber = 27000;
        /// <summary>
        /// default port for back end
        /// </summary>
        public const int BackendDefaultPortNumber = 0;

        /// <summary>
        /// Format the decimal value of the port as an int.
        /// </summary>
        /// <param name="sender">reserved for future use.</param>
        /// <param name="args">A ConvertEventArgs containing the event data.</param>
        public static void Format(object sender, ConvertEventArgs args)
        {
            // Format and Parse run the same conversion, so both directions turn 0 into 27000.
            Convert(args);
        }

        /// <summary>
        /// Parse the string value of the port and convert it to a decimal.
        /// </summary>
        /// <param name="sender">reserved for future use.</param>
        /// <param name="args">A ConvertEventArgs containing the event data.</param>
        public static void Parse(object sender, ConvertEventArgs args)
        {
            Convert(args);
        }

        /// <summary>
        /// Validates port number values.
        /// </summary>
        /// <param name="sender">reserved for future use.</param>
        /// <param name="args">The input arguments to validate.</param>
        public static void Validate(object sender, ValidateEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            // args.Value must be a boxed int. Unboxing a boxed decimal to int throws
            // InvalidCastException.
            int value = (int)args.Value;
            // Valid ports are 1 through 65535 inclusive, so 0 and negative values fail.
            args.IsValid = (value >= 1 && value <= 65535);
            if (!args.IsValid)
            {
                args.ErrorMessage = ResString.Get(PSESubsystem.FARMPROPERTIES, "$InvalidPortNumber");
            }
        }

        /// <summary>
        /// The value is parsed with the current culture. 0 becomes DefaultLicenseServerPortNumber,
        /// so a back-end 0 is shown and saved as 27000. Text that does not parse throws
        /// InvalidOperationException.
        /// </summary>
        private static void Convert(ConvertEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            decimal actualValue;
            if (decimal.TryParse(args.Value.ToString(), out actualValue))
            {
                if (actualValue == 0)
                {
                    actualValue = DefaultLicenseServerPortNumber;
                }
            }
            else
            {
                throw new System.InvalidOperationException("Can't parse '" + args.Value.ToString() + "' to a decimal.");
            }

            // Any other DesiredType leaves args.Value as it came in.
            if (args.DesiredType == typeof(decimal))
            {
                args.Value = actualValue;
            }
            else if (args.DesiredType == typeof(int))
            {
                // The explicit cast truncates toward zero, so 27000.9 becomes 27000. Values
                // outside the int range throw OverflowException.
                args.Value = (int) actualValue;
            }
        }
    }
}
