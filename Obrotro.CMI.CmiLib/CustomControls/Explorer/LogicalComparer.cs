/*
 * Compares two objects by their ToString text. Runs of digits are read as whole numbers, and every
 * other character is compared one at a time under the current culture, ignoring case.
 */
using System;
using System.Collections;

namespace Obrotro.CMI.CmiLib.CustomControls.Explorer
{
    /// <summary>
    /// Orders objects by their text as a person reads it: runs of digits compare as numbers,
    /// so "Server2" comes before "Server10"; the rest compares without case.
    /// </summary>
    public class LogicalComparer : IComparer
    {
        public LogicalComparer()
        {
        }

        public int Compare(object x, object y)
        {
            // A null sorts before any object, and two nulls are equal.
            if (x == null || y == null)
            {
                return x == null ? (y == null ? 0 : -1) : 1;
            }

            string a = x.ToString();
            string b = y.ToString();
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int si = i, sj = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    // Leading zeros are dropped, so a longer run is a larger number and runs of
                    // equal length compare digit by digit; "007" and "7" are equal, and the
                    // comparison goes on past them.
                    string na = a.Substring(si, i - si).TrimStart('0');
                    string nb = b.Substring(sj, j - sj).TrimStart('0');
                    if (na.Length != nb.Length)
                    {
                        return na.Length < nb.Length ? -1 : 1;
                    }
                    int n = string.CompareOrdinal(na, nb);
                    if (n != 0)
                    {
                        return n;
                    }
                }
                else
                {
                    // Also reached when only one side is a digit; that digit then compares as a
                    // single character.
                    int c = string.Compare(a, i, b, j, 1, StringComparison.CurrentCultureIgnoreCase);
                    if (c != 0)
                    {
                        return c;
                    }
                    i++;
                    j++;
                }
            }
            // When one string is used up, the one with text left sorts after: "ab" against "abc"
            // compares 0 with 1, giving -1.
            return (a.Length - i).CompareTo(b.Length - j);
        }
    }
}
