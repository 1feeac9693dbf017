/*
 * Three on/off choices for how an offline alert is sent: email, SMS and SNMP. Each setter reports
 * an access, stores the value and then reports a modification to the PropertyObject base, and each
 * getter reports an access. OfflineAlerts holds four of these, one per health-state transition.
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
	#region Class : OfflineAlertFormat

    /// <summary> 
	/// Class to represent the offline alert format object.
	/// </summary>
    [Serializable]
    public class OfflineAlertFormat : PropertyObject, ISerializable
	{
		/// <summary>
		/// All three flags start false, so a new format has no delivery method chosen until one is
		/// set.
		/// </summary>
		private bool m_email;
		private bool m_sms;
		private bool m_snmp;

		#region Ctors

		/// <summary> 
		/// Default Ctor.
		/// </summary>
		internal OfflineAlertFormat()
		{
		}
		#endregion

		protected OfflineAlertFormat( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		#region SFarmAlertingExtensions

        #region Helpers
 
		/// <summary>
		/// Filled from the configuration's email flag for the matching transition by
		/// ServerPerformanceMetric.Load.
		/// </summary>
		public bool SendEmail
		{
			get
			{
				OnPropertyAccessed( "SendEmail" );
				return m_email;
			}

			set
			{
				OnPropertyAccessed( "SendEmail" );
				m_email = value;
				OnPropertyModified( "SendEmail" );
			}
		}

		public bool SendSms
		{
			get
			{
				OnPropertyAccessed( "SendSms" );
				return m_sms;
			}

			set
			{
				OnPropertyAccessed( "SendSms" );
				m_sms = value;
				OnPropertyModified( "SendSms" );
			}
        }

        public bool SendSnmp {
            get {
                OnPropertyAccessed( "SendSnmp" );
                return m_snmp;
            }

            set {
                OnPropertyAccessed( "SendSnmp" );
                m_snmp = value;
                OnPropertyModified( "SendSnmp" );
            }
        }

		#endregion
		#endregion

		/// <summary>
		/// Delegates entirely to the base; the three flags get no entries of their own here.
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
