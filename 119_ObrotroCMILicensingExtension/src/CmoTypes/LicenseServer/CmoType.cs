/*
 * Serves as the single type descriptor for license server CMOs: it names the type "LICSRVR",
 * points at Cmo as its class and holds the launch and remove tasks offered for it. Serialisation
 * never copies its state. GetObjectData swaps in a helper whose GetRealObject hands back the
 * existing singleton, so any deserialised reference resolves to Instance.
 */
using System;
using Obrotro.CMI.CmiInterface;
using System.Security.Permissions;
using System.Runtime.Serialization;
using Obrotro.CMI.LicensingExtension.Localisation;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.LicensingExtension.CmoTypes;

namespace Obrotro.CMI.LicensingExtension.CmoTypes.LicenseServer
{
    /// <summary>
    /// Helper class for LicensingServer Cmo
    /// </summary>
    [Serializable]
    public sealed class CmoType : ICboType, ISerializable
    {
        /// <summary>
        /// Built once in the private constructor and returned unchanged by Tasks.
        /// </summary>
        CollectionOfICmiTask m_allTasks;

        /// <summary>
        /// The single instance of this type
        /// </summary>
        public static CmoType Instance { get { return c_instance; } }

        #region ISerializable Members
        [Serializable]
        class SerialisationHelper : IObjectReference
        {
            public object GetRealObject(StreamingContext ctx)
            {
                // Called by the formatter after deserialisation; the returned singleton replaces
                // the helper in the object graph.
                return CmoType.Instance;
            }
        }
        /// <summary>
        /// Initialised once when the type is first used; Cmo constructors pass it to their base
        /// class.
        /// </summary>
        private static CmoType c_instance = new CmoType();

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the helper type is written, with no fields, so the stream carries nothing of
            // this instance.
            info.SetType(typeof(SerialisationHelper));
        }

        private CmoType(SerializationInfo info, StreamingContext context)
        {
            // Not reached when the stream was written by GetObjectData, since the helper type is
            // recreated instead.
            throw new SerializationException();
        }
        #endregion

        #region ICboType Members

        /// <summary>
        /// the name - LICSRVR
        /// </summary>
        public string Name { get { return "LICSRVR"; } }

        /// <summary>
        /// the localised name
        /// </summary>
        public string LocalisedName { get { return LocalisedString.Load("$LicenseServerShortcut"); } }

        /// <summary>
        /// This is a collection of one or more other Cmos. 
        /// This only applies to Cmo Types that have been provided by this Extension.
        /// </summary>
        public bool IsCollection { get { return false; } }

        /// <summary>
        /// Tasks applicable to Cmos of this type.
        /// </summary>
        public CollectionOfICmiTask Tasks { get { return m_allTasks; } }

        /// <summary>
        /// The class type
        /// </summary>
        public Type Type { get { return typeof(Cmo); } }
        #endregion
        private CmoType()
        {
            m_allTasks = new CollectionOfICmiTask();
            m_allTasks.Add(new LaunchLSTask());
            m_allTasks.Add(new RemoveLSTask());
        }
    }
}
