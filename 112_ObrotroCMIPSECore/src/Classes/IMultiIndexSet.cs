/*
 * Declares an enumerable collection with the members of ICollection plus Clear, the IsReadOnly and
 * IsFixedSize flags, and ToArray.
 */
using System;
using System.Collections;

namespace Obrotro.CMI.PSE.Core.Classes
{
    public interface IMultiIndexSet : IEnumerable
    {
        void CopyTo(Array array, int index);
        int Count           { get; }
        object SyncRoot     { get; }
        bool IsSynchronized { get; }
        void Clear();
        bool IsReadOnly     { get; }
        bool IsFixedSize    { get; }
        Array ToArray();
    }
}
