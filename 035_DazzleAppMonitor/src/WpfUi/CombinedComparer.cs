/*
 * Orders objects by running a list of comparison functions in turn, and the first non-zero result
 * decides, so later functions only break ties left by earlier ones. The untyped overload lets it
 * serve where a non-generic IComparer is needed, and it forwards to the typed one with x still
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Dazzle.Model;
using System.Windows.Controls.Primitives;


namespace Dazzle.AppMonitor.WpfUi
{
    public class CombinedComparer<T> : IComparer, IComparer<T> where T : class
    {
        private IEnumerable<Func<T, T, int>> compareFuncs;
        public CombinedComparer(IEnumerable<Func<T, T, int>> compareFuncs) 
        {
            this.compareFuncs = compareFuncs; 
        }

        /// <summary>
        /// Anything that is not a T is treated as null. Two such values compare equal, a null x
        /// returns 1 so it sorts after a non-null y, and a null y returns -1.
        /// </summary>
        public int Compare(object x, object y)
        {
            T rhsRes = x as T;
            T lhsRes = y as T;
            if (rhsRes != null && lhsRes != null)
            {
                return Compare(rhsRes, lhsRes);
            }

            if (rhsRes == lhsRes)
            {
                return 0;
            }

            if (rhsRes == null)
            {
                return 1;
            }

            return -1;                     
        }
        
        /// <summary>
        /// The functions are enumerated again on each call. With no functions, or when all return
        /// 0, the two items compare equal.
        /// </summary>
        public int Compare( T lhsRes, T rhsRes )
        {
            foreach( Func<T, T, int> f in compareFuncs )
            {
                int retVal = f( lhsRes, rhsRes );
                if ( retVal != 0 )
                {
                    return retVal;
                }
            }            
            return 0;
        }
    }
}
