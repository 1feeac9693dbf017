/*
 * Holds the snap-in's serializable settings, currently a single flag for showing company database
 * information.
 */
using System;

namespace Obrotro.CMI.KnowledgeBaseExtension
{
    /// <summary>
    /// Container to hold (inc. serializing) Snap-In peristent data.
    /// </summary>
	[Serializable]
	public class PersistentData
	{
		/// <summary>
		/// The default is true, so the information is shown until it is switched off.
		/// </summary>
		private bool m_showCompanyDatabaseInformation = true;
        public bool ShowCompanyDatabaseInformation
        {
            get
            {
                return this.m_showCompanyDatabaseInformation;
            }
            set
            {
                this.m_showCompanyDatabaseInformation = value;
            }
        }

        /// <summary>
        /// The internal constructor keeps creation inside this assembly.
        /// </summary>
        internal PersistentData()
        {
        }
	}
}
