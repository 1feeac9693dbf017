using System;
using System.Drawing;
using System.Resources;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Localisation;
using System.Runtime.Serialization;

namespace Obrotro.CMI.HotfixExtension.Cmos.SuiteConfiguration
{
	/// <summary>
	/// Represents a root IBO that collects the IBOs that have a server scope
	/// </summary>
	[Serializable]
	public class SuiteConfigurationCmo : ICmo2, ISerializable, IDeserializationCallback
	{
		#region construction
		/// <summary>
		/// Constructor
		/// </summary>
		public SuiteConfigurationCmo()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
        public SuiteConfigurationCmo(bool bUseProductSuiteName)
        {
            // The parameterless constructor leaves this flag false, which gives the common
            // infrastructure name.
            m_bUseProductSuiteName = bUseProductSuiteName;
        }
		#region fields

        /// <remarks>
        /// Determines which name is used to label the Suite (Php versus Mf)
        /// </remarks>
        private bool m_bUseProductSuiteName;
		#endregion
		#endregion

		#region ICmo Members
		/// <summary>
		/// Returns false as this item cannot be renamed.
		/// </summary>
		public bool CanBeRenamed { get { return false; }}
		/// <summary>
		/// Determines whether the local discovery task is shown - always false
		/// </summary>
		public bool ShowLocalDiscoveryTask { get { return false; }}
		/// <summary>
		/// Performs renaming of an item.
		/// </summary>
		public bool OnRename(string newName)
		{
			// This reports success without storing anything. Name is always computed from
			// localised resources, so a new name cannot take effect.
			return true;
		}
		/// <summary>
		/// Not relevant to IBOs.
		/// </summary>
		public void OnRenameRollback()
		{
		}
        /// <summary>
        /// The collection of rollover controls for this CMO (Always null)
        /// </summary>
        public CollectionOfIRollOverControl RollOverControls
        {
            get
            {
                // This returns null rather than an empty collection, so callers reading it must
                // handle null.
                return null;
            }
        }

        /// <summary>
        /// Creates this CMO's rollover control for an extension
        /// </summary>
        /// <param name="extension">The extension for which the rollover should be created</param>
        /// <returns></returns>
        public System.Windows.Forms.UserControl CreateRollOverControl(ICmiExtension extension)
        {
            // This agrees with HasRollOverControl, which always reports false.
            return null;
        }

        /// <summary>
        /// Determines if this CMO has a rollover control - always false
        /// </summary>
        /// <param name="LocalisedName">The localised name to use in the collection of rollover controls</param>
        /// <returns></returns>
        public bool HasRollOverControl(out string LocalisedName)
        {
            // An out parameter must be assigned before returning, even when there is no rollover.
            LocalisedName = null;
            return false;
        }

        /// <summary>
        /// Determines if this CMO has an active content control
        /// </summary>
        public bool HasActiveContentControl { get { return false; } }

        /// <summary>
        /// Creates the active content control for this CMO - Not supported at the moment
        /// </summary>
        /// <param name="iCmiExtension">The extension for which the control needs to be created</param>
        /// <returns></returns>
        public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
        {
            // HasActiveContentControl is false, so this control is never expected to be requested.
            return null;
        }

        /// <summary>
        /// Gets or sets the alarm state for this item.
        /// </summary>
        public AlarmState AlarmState
        {
            // Unlike the [NonSerialized] fields, m_alarmState and m_bUseProductSuiteName are
            // ordinary instance fields and can be persisted by the serialisation utility.
            get { return m_alarmState;}
            set { m_alarmState = value;}
        }
		/// <summary>
		/// Signifies whether the CBO is transient, in other words intended to be removed before serialization.
		/// </summary>
		public bool IsTransient { get { return false ;} }
		/// <summary>
		/// Gets the globally unique identifier (GUID) for this item type.
		/// Not Relevant for IBOs.
		/// </summary>
		public string GlobalObjectIdentifier { get { return "CMIEXT:b7a7d03c-e556-48b6-ae45-e0b877349e4f"; } }
		/// <summary>
		/// Gets the name for this object.
		/// </summary>
		public string Name { get { if (m_bUseProductSuiteName) {
                                        // Both names come from the "Framework_" table. Only the
                                        // key depends on the constructor flag.
                                        return LocalisedString.Load("Framework_", "$MFAccessSuite");                                         
		                                }
                                        return LocalisedString.Load("Framework_", "$CommonInfrastructure_Name"); 
                                    } 
                             } 
        /// <summary>
        /// Gets a localised version of the description.
        /// </summary>
        public string LocalisedDescription { get { return ""; } }
		/// <summary>
		/// Gets a reference to the CDO that represents all instances of this item type.
		/// </summary>
		public ICboType CboType { get { return SuiteConfigurationCmoType.Instance; } }
		/// <summary>
		/// Gets a collection of tasks that may be performed relevant to this item or the collection that contains it.
		/// </summary>
		public CollectionOfICmiTask Tasks { get { return this.CboType.Tasks; } }
		/// <summary>
		/// Gets an object representing the large (23x23) image for this item.
		/// </summary>
		public System.Drawing.Image LargeIcon { get { return null; } }
		/// <summary>
		/// Gets an object representing the small (9x9) image for this item.
		/// </summary>
		public System.Drawing.Image SmallIcon { get { return null; } }
		/// <summary>
		/// Gets an object representing the 16-colour, large (23x23) image for this item.
		/// </summary>
		public System.Drawing.Image LargeIcon16Colors { get { return null; } }
		/// <summary>
		/// Gets an object representing the 16-colour, small (9x9) image for this item.
		/// </summary>
		public System.Drawing.Image SmallIcon16Colors { get { return null; } }
		/// <summary>
		/// Gets an object representing references to additional framework-specific memory-only attributes.
		/// </summary>
		public object FrameworkObject { get { return m_FrameworkObject; } set { m_FrameworkObject = value; }}
		#endregion

		#region ISerializable Members

		/// <remarks>
        /// SerializationInfo reference, used to serialize/deserialize.
        /// </remarks>
        [NonSerialized]
        private SerializationInfo m_serializationInfo;
        /// <remarks>
        /// StreamingContext reference.
        /// </remarks>
        [NonSerialized]
        private StreamingContext m_streamingContext;

		/// <remarks>
		/// Alarm state for this object.
		/// </remarks>
		private AlarmState m_alarmState;
		
        /// <remarks>
        /// Reference to a framework-specific memory-only object.
        /// </remarks>
        [NonSerialized]
		private object m_FrameworkObject;

        /// <summary>
        /// Special Deserialization Constructor.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        protected SuiteConfigurationCmo(SerializationInfo info, StreamingContext context)
        {
            // The fields are not read here. They are filled in OnDeserialization, after the whole
            // object graph has been rebuilt. Until then m_alarmState and m_bUseProductSuiteName
            // keep their default values.
            m_serializationInfo = info;
            m_streamingContext = context;
        }

        /// <summary>
        /// Implements the IDeserializationCallback interface
        /// </summary>
        /// <param name="sender">Object raising the callback (ignored by this method as it is not required)</param>
        public void OnDeserialization(object sender)
        {
            // Call a utility method to populate all of the class fields with
            // deserialized values
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);

            // The info is dropped once it has been applied, so it is not held for the object's
            // lifetime. The streaming context is a struct and stays as it is.
            m_serializationInfo = null;
        }

        /// <summary>
        /// Populates a SerializationInfo object with all of the data needed to recreate
        /// this instance
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Streaming context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This writes through the same utility that OnDeserialization reads with. Both sides
            // must stay paired, or a saved object will not restore.
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
		}

		#endregion
	}
}
