using System;
using System.Linq;

namespace UIHelper
{
    /// <summary>
    /// math-based util functions
    /// </summary>
    public static class MathUtil
    {
        /// <summary>
        /// increment or decrement a number and wrap it within a range of numbers specified
        /// </summary>
        /// <param name="num"></param>
        /// <param name="minValue"></param>
        /// <param name="maxVal"></param>
        /// <returns></returns>
        public static int IncrementDecrementNumber(string num, int minValue, int maxVal, bool increment)
        {
            // Unparsable text yields 0 even when 0 lies outside the range, so the step below
            // starts from 0. Parsable text is clamped first.
            var numValue = ValidateNumber(num, minValue, maxVal);
            if (increment)
            {
                numValue++;
                if (numValue > maxVal)
                {
                    // The value wraps rather than clamps. In the range 1..12, "12" incremented
                    // gives 1, and "0" decremented is clamped to 1, then 0, then wrapped to 12.
                    numValue = minValue;
                }
            }
            else
            {
                numValue--;
                if (numValue < minValue)
                {
                    numValue = maxVal;
                }
            }
            return numValue;
        }
        /// <summary>
        /// validate the value to be within the min and max number range - return 0 if the number is found to be invalid
        /// </summary>
        /// <param name="newNum"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static int ValidateNumber(string newNum, int minValue, int maxValue)
        {
            int numValue = 0;
            if (int.TryParse(newNum, out numValue) == false)
            {
                numValue = 0;
            }
            else
            {
                numValue = ValidateNumber(numValue, minValue, maxValue);
            }
            return numValue;
        }

        /// <summary>
        /// validate the value to be within the min and max number range, bounding it to the nearest min or max number
        /// </summary>
        /// <param name="newNum"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static int ValidateNumber(int newNum, int minValue, int maxValue)
        {
            // The minimum is applied before the maximum, so if minValue > maxValue the result is
            // always maxValue. For example, newNum 5 with min 10 and max 3 gives 3.
            newNum = Math.Max(newNum, minValue);
            newNum = Math.Min(newNum, maxValue);
            return newNum;
        }
    }
}
