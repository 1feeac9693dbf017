/*
 * Groups the offline notification switch with four alert formats, one for each state transition:
 * up to yellow, up to red, down to yellow and down to green. The formats are created with the
 * object and exposed through read-only getters, so callers change their flags in place rather than
 * replacing them. Only Enabled reports accesses and changes to the PropertyObject base; the
 * transition getters do not.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Base;

using SMACOMPIA;

using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Monitoring
{
	#region Class : OfflineAlerts

    /// <summary> 
	/// Class to represent the offline alert object.
	/// </summary>
    [Serializable]
    public class OfflineAlerts : PropertyObject, ISerializable
	{
        private bool m_enabled;
        /// <summary>
        /// Created with the object, so the transition getters return a format for an object built
        /// by the default constructor.
        /// </summary>
        private OfflineAlertFormat m_upToYellow = new OfflineAlertFormat();
        private OfflineAlertFormat m_upToRed = new OfflineAlertFormat();
        private OfflineAlertFormat m_downToYellow = new OfflineAlertFormat();
        private OfflineAlertFormat m_downToGreen = new OfflineAlertFormat();

        #region Ctors

		/// <summary> 
		/// Default Ctor.
		/// </summary>
		internal OfflineAlerts()
		{
        }

		#endregion

		protected OfflineAlerts( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		#region SFarmAlertingExtensions

		#region Helpers

        /// <summary>
        /// Settings for a rise to yellow; ServerPerformanceMetric.Load fills them from the
        /// UpToYellow configuration flags.
        /// </summary>
        public OfflineAlertFormat TransitionUpToYellow
        {
            get
            {
                return m_upToYellow;
            }
        }

        public OfflineAlertFormat TransitionUpToRed
        {
            get
            {
                return m_upToRed;
            }
        }

        public OfflineAlertFormat TransitionDownToYellow
        {
            get
            {
                return m_downToYellow;
            }
        }

        public OfflineAlertFormat TransitionDownToGreen
        {
            get
            {
                return m_downToGreen;
            }
        }

        /// <summary>
		/// Whether offline notification is enabled.
		/// </summary>
		/// <value>True indicates that offline notification is enabled</value>
		public bool Enabled
		{
			get
			{
				OnPropertyAccessed( "Enabled" );
				return m_enabled;
			}

			// Set by ServerPerformanceMetric.Load from the configuration's offline notification
			// flag; the four transition formats keep their own values whichever way this is set.
			set
			{
				OnPropertyAccessed( "Enabled" );
				m_enabled = value;
				OnPropertyModified( "Enabled" );
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Only the base class's data is written; the four formats and Enabled get no entries here.
		/// </summary>
		[ComVisible( false )]
		[SecurityPermission( System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true )]
		[SecurityPermission( System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter )]
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
		}
	}
	#endregion
}
