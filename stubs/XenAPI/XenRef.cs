// Stand-in for the hypervisor's management API (XenAPI): a typed reference to a server object.
using System;

namespace XenAPI
{
    [Serializable]
    public class XenRef<T>
    {
        private readonly string opaqueRef;

        public XenRef(string opaqueRef)
        {
            this.opaqueRef = opaqueRef;
        }

        public static XenRef<T> Create(string opaqueRef)
        {
            return new XenRef<T>(opaqueRef);
        }

        /// <summary>Null for the server's empty reference ("OpaqueRef:NULL"), else Object.</summary>
        public XenRefKind Kind
        {
            get { return opaqueRef == null || opaqueRef == "OpaqueRef:NULL" ? XenRefKind.Null : XenRefKind.Object; }
        }

        public string opaque_ref
        {
            get { return opaqueRef; }
        }

        public string ServerOpaqueRef
        {
            get { return opaqueRef; }
        }

        public static implicit operator string(XenRef<T> xenRef)
        {
            return xenRef == null ? null : xenRef.opaqueRef;
        }

        public override bool Equals(object obj)
        {
            XenRef<T> other = obj as XenRef<T>;
            return other != null && other.opaqueRef == opaqueRef;
        }

        public override int GetHashCode()
        {
            return opaqueRef == null ? 0 : opaqueRef.GetHashCode();
        }

        public override string ToString()
        {
            return opaqueRef;
        }
    }

    public enum XenRefKind { Null, Object }
}
