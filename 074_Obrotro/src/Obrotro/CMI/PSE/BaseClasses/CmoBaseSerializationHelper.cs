/*
 * Rebuilds a CMO reference during .NET deserialization instead of restoring the helper itself. The
 * serialization constructor reads a global object ID ("GOID") and an extension ID ("EXID") from
 * the stream. It resolves that extension's framework and global object and stores a CmoBase from
 * the object's CMOs. The formatter then calls GetRealObject, which returns the stored CMO in place
 * of the helper.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;

using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.BaseClasses
{
    [Serializable()]
    internal class CmoBaseSerializationHelper : ISerializable, IObjectReference
    {
        private CmoBaseSerializationHelper()
        { }

        [SecurityPermissionAttribute(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //This method should not be called...
        }

        public CmoBaseSerializationHelper(SerializationInfo info, StreamingContext context)
        {
            //Retrieve the Global Object ID
            string goId = (string) info.GetValue("GOID", typeof(string));

            //Retrieve the Extension Id
            int extensionId = (int) info.GetValue("EXID", typeof(int));

            //Retrieve the CMI Framework
            ICmiFramework cmiFramework = CMIExtension.GetInstance(extensionId).Framework;

            //Retrieve the Global Object
            IGlobalObject go = cmiFramework.GetGlobalObject(goId);

            // When several CMOs of the global object are CmoBase instances, the last one in
            // enumeration order wins; when none is, m_cmo stays null and GetRealObject returns
            // null.
            foreach (ICmo cmo in go.Cmos)
            {
                if (cmo is CmoBase)
                {
                    m_cmo = cmo;
                }
            }
        }

        ICmo m_cmo;

        #region IObjectReference Members

        object IObjectReference.GetRealObject(StreamingContext ctx)
        {
            return m_cmo;
        }

        #endregion
    }
}
