using System;

namespace ZalmeLio.WindowsInstaller
{
    /// <summary>
    /// Argument guards shared by the wrappers. Each throws before any native call is made.
    /// </summary>
    internal static class Utilities
    {
        /// <summary>
        /// Verifies that a passed in argument is non-null.
        /// </summary>
        /// <param name="paramValue">The value of the argument.</param>
        /// <param name="paramName">The name of the argument.</param>
        /// <exception cref="ArgumentNullException">
        /// The method will throw an <see cref="ArgumentNullException"/> if <paramref name="paramValue"/> 
        /// is <see langword="null"/>.
        /// </exception>
        public static void CheckArgument(object paramValue, string paramName)
        {
            // Only null is rejected. Which overload runs depends on the argument's static type, so
            // a string passed as object skips the empty check, as the cast in Record.ReadStream
            // shows.
            if (paramValue == null)
            {
                throw new ArgumentNullException(paramName);
            }
        }

        /// <summary>
        /// Verifies that a passed in string argument is non-empty.
        /// </summary>
        /// <param name="paramValue">The value of the argument.</param>
        /// <param name="paramName">The name of the argument.</param>
        /// <exception cref="ArgumentNullException">
        /// The method will throw an <see cref="ArgumentNullException"/> if <paramref name="paramValue"/> 
        /// is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The method will throw an <see cref="ArgumentOutOfRangeException"/> if <paramref name="paramValue"/>
        /// is <see cref="String.Empty"/>.
        /// </exception>
        public static void CheckArgument(string paramValue, string paramName)
        {
            if (paramValue == null)
            {
                throw new ArgumentNullException(paramName);
            }

            // An empty string is rejected with ArgumentOutOfRangeException, not ArgumentException.
            if (paramValue.Length == 0)
            {
                throw new ArgumentOutOfRangeException(paramName);
            }
        }

        /// <summary>
        /// Verifies that a passed in string argument is non-null and may be empty.
        /// </summary>
        /// <param name="paramValue">The value of the argument.</param>
        /// <param name="paramName">The name of the argument.</param>
        /// <exception cref="ArgumentNullException">
        /// The method will throw an <see cref="ArgumentNullException"/> if <paramref name="paramValue"/> 
        /// is <see langword="null"/>.
        /// </exception>
        public static void CheckArgumentAllowEmpty(string paramValue, string paramName)
        {
            // An empty string is allowed here, as SummaryInformation.SetPropertyValue(string)
            // relies on when it writes an empty value.
            if (paramValue == null)
            {
                throw new ArgumentNullException(paramName);
            }
        }
    }
}
