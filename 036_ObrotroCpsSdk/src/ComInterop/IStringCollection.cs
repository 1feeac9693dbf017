/*
 * Declares a COM-visible list of strings with IsReadOnly, a get/set indexer, and list-style add,
 * insert, search and removal; items are plain strings, so no IDispatch marshaling is involved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Diagnostics;
using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk.ComInterop
{
    [ComVisible(true), Guid("fad79306-b668-11d9-ad97-005056c00008")]
    public interface IStringCollection
    {
        bool IsReadOnly { get; }
        int Count { get; }
        string this[int index] { get; set; }

        void Add(string item);
        void Clear();
        bool Contains(string item);
        int IndexOf(string item);

        void Insert(int index, string item);

        bool Remove(string item);

        void RemoveAt(int index);

        [DispId(-4)]
        IEnumerator GetEnumerator();
    }
}
