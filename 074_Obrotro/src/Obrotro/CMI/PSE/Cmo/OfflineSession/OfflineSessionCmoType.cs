using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.OfflineSession
{
    /// <summary>
    /// Singleton instance of the OfflineSession CmoType
    /// </summary>
    public sealed class OfflineSessionCmoType : CmoTypeBase
    {
        /// <summary>
        /// Initialised eagerly by the static field. No tasks are added, so offline-session rows
        /// offer none of their own.
        /// </summary>
        private static OfflineSessionCmoType s_instance = new OfflineSessionCmoType();

        /// <summary>
        /// Instance as singleton pattern
        /// </summary>
        public static OfflineSessionCmoType Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Dangerous: This constructor should ONLY be called by the s_instance member variable.
        /// </summary>
        private OfflineSessionCmoType()
            : base(typeof(OfflineSessionCmo), CmoTypeName.OFFLINESESSION, "$OfflineSessionCmoType")
        {
        }
    }
}
