using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// A password held as a SecureString, with the dirty state of Dirtyable: a value converted
    /// from a SecureString starts in the Default state.
    /// </summary>
    [Serializable]
    public class DirtyableSecureString : Dirtyable<SecureString>
    {
        public DirtyableSecureString(SecureString value) : base(value)
        {
        }

        public static explicit operator DirtyableSecureString(SecureString value)
        {
            return new DirtyableSecureString(value);
        }

        public static explicit operator SecureString(DirtyableSecureString dirtyable)
        {
            return (dirtyable == null) ? null : dirtyable.Value;
        }

        /// <summary>The password as a plain string (empty when there is none).</summary>
        [Obsolete("The password is copied into an unprotected string.")]
        public string ClearText
        {
            get
            {
                if (Value == null)
                    return string.Empty;

                IntPtr bstr = Marshal.SecureStringToBSTR(Value);
                try
                {
                    return Marshal.PtrToStringBSTR(bstr);
                }
                finally
                {
                    Marshal.ZeroFreeBSTR(bstr);
                }
            }
        }
    }
}
