using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Localisation;

namespace Obrotro.CMI.HotfixExtension.Cmos.SuiteConfiguration
{
	/// <summary>
	/// Represents the collection of IBOs
	/// </summary>
	public class SuiteConfigurationCmoType : ICboType
	{
		#region construction
		/// <summary>
		/// SuiteConfigurationCmo.CboType always returns Instance, so tasks added to Instance are
		/// the ones every SuiteConfigurationCmo exposes. Tasks added to any other instance made
		/// through this constructor are not seen by it. Name "CMIEXT" matches the prefix of the
		/// suite object's GlobalObjectIdentifier.
		/// </summary>
		public SuiteConfigurationCmoType()
		{
		}


        /// <remarks>
        /// Single instance of this CDO
        /// </remarks>
        private static SuiteConfigurationCmoType s_instance = new SuiteConfigurationCmoType();

            
        /// <summary>
        /// Returns the static instance of this CDO type
        /// </summary>
        public static SuiteConfigurationCmoType Instance { get { return s_instance; } }
		#endregion

        #region Icbo
        /// <summary>
        /// Returns the localisted, user-friendly name of the CDO.
        /// </summary>
        public string LocalisedName{ get{ return LocalisedString.Load("Framework_", "$ObrotroProduct"); } }

        /// <summary>
        /// Tells whether this CDO is a collection
        /// </summary>
        public bool IsCollection{ get{ return true; } }

        /// <summary>
        /// Returns a collection of tasks that may be performed on this object, or nominally
        /// on the containing object.
        /// </summary>
        public CollectionOfICmiTask Tasks{ get{ return m_tasks; } }

        /// <remarks>
        /// Collection of tasks that may be performed on this object, or on the
        /// containing object, or nominally on this object.
        /// </remarks>
        private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

        /// <summary>
        /// Returns the name of this cbo (i.e. IBO).
        /// </summary>
        public string Name { get { return "CMIEXT"; } }
        
        /// <summary>
        /// Returns the type of CDO object represented.
        /// </summary>
        public Type Type { get { return typeof( SuiteConfigurationCmo ); } }
        #endregion

    }
}
