using System;

namespace ZalmeLio
{
    static internal class Utility
    {
        /// <summary>
        /// Validates that the value of an argument is not null.
        /// </summary>
        public static void CheckArgument(object paramValue, string paramName)
        {
            if (paramValue == null)
                throw new ArgumentNullException(paramName);
        }

        /// <summary>
        /// Validates that the value of a string argument is not null or empty.
        /// </summary>
        public static void CheckArgument(string paramValue, string paramName)
        {
            // A string argument binds to this overload at compile time, so empty text throws
            // ArgumentOutOfRangeException. A string typed as object reaches the null-only check
            // instead.
            if (paramValue == null)
                throw new ArgumentNullException(paramName);
            if (paramValue.Length == 0)
                throw new ArgumentOutOfRangeException(paramName);
        }

        /// <summary>
        /// Validates that the value of a string argument is not null.
        /// </summary>
        public static void CheckArgumentAllowEmpty(string paramValue, string paramName)
        {
            // Unlike CheckArgument(string), an empty string passes.
            if (paramValue == null)
                throw new ArgumentNullException(paramName);
        }
    }
}
