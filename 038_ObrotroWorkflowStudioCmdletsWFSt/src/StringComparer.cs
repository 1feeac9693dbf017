/*
 * Compares strings without regard to case, so hashed collections treat keys differing only in case
 * as one key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    class StringComparer:IEqualityComparer<string>
    {
        #region IEqualityComparer<string> Members

        public bool Equals(string x, string y)
        {
            // The true argument ignores case, so Equals("Abc", "aBC") returns true.
            if (String.Compare(x, y, true, CultureInfo.CurrentUICulture) == 0)
            {
                return true;
            }
            return false;
        }

        public int GetHashCode(string obj)
        {
            // Lowercases under the invariant culture before hashing, so case variants share a hash
            // code. A null argument throws NullReferenceException.
            return obj.ToLower(CultureInfo.InvariantCulture).GetHashCode();
        }
        #endregion
    }
}
