using System;

using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.OfflineSession
{
    /// <summary>
    /// Summary description for OfflineSessionCmoIdentifier.
    /// </summary>
    public class OfflineSessionCmoIdentifier : CmoIdentifier
    {
        private string m_sessionId;

        /// <summary>
        /// Constructor
        /// </summary>
		public OfflineSessionCmoIdentifier(OfflineSessionCmo cmo)
            : base(CmoTypeName.OFFLINESESSION, (cmo == null) ? null : cmo.Farm.Name)
        {
            // The base call runs before this body, so it tests cmo for null itself. The null is
            // rejected only here.
            if (cmo == null)
                throw new ArgumentNullException("cmo");

            // The suffix is the user name. Two licenses for the same user in the same farm get
            // equal identifiers.
            this.m_sessionId = cmo.Session.UserName;
        }
        
        /// <summary>
        /// UniqueSuffix (Same as the user name)
        /// </summary>
        public override string UniqueSuffix
        {
            get { return m_sessionId; }
        }
    }
}
