using System;
using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.ComInterop
{
    /// <summary>
    /// Custom marshaler named on return values handed to COM callers: an SDK object that has a
    /// COM wrapper (IComWrappable) crosses as its wrapper's IDispatch; anything else as itself.
    /// </summary>
    public class WrapperMarshaler : ICustomMarshaler
    {
        private static readonly WrapperMarshaler c_instance = new WrapperMarshaler();

        public static ICustomMarshaler GetInstance(string cookie)
        {
            return c_instance;
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
                return null;
            return Marshal.GetObjectForIUnknown(pNativeData);
        }

        public IntPtr MarshalManagedToNative(object ManagedObj)
        {
            if (ManagedObj == null)
                return IntPtr.Zero;
            IComWrappable wrappable = ManagedObj as IComWrappable;
            object toMarshal = wrappable != null ? wrappable.GetComWrapper() : ManagedObj;
            return Marshal.GetIDispatchForObject(toMarshal);
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
            if (pNativeData != IntPtr.Zero)
                Marshal.Release(pNativeData);
        }

        public void CleanUpManagedData(object ManagedObj)
        {
        }

        public int GetNativeDataSize()
        {
            return -1;
        }
    }
}
