/*
 * Alert settings for one performance metric: whether console alerts are raised, whether a script
 * runs when the state rises to red and which script, plus the warning thresholds and offline
 * notification settings. The thresholds and offline alerts objects are created with this object
 * and exposed only through getters, so they are edited in place. ServerPerformanceMetric.Load
 * fills all of it from a metric configuration.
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
    [Serializable]
    public class ServerPerformanceAlerting : PropertyObject, ISerializable
    {
        private bool m_consoleAlertsEnabled;
        private bool m_runScript;
        private string m_redScript;
        /// <summary>
        /// Created with the object; Load sets its direction flag and the red and yellow period and
        /// value pairs.
        /// </summary>
        private AlertThresholds m_alertThresholds = new AlertThresholds();
        private OfflineAlerts m_offlineAlerts = new OfflineAlerts();

        #region Ctors

        /// <summary> 
        /// Default Ctor.
        /// </summary>
        internal ServerPerformanceAlerting()
        {
        }

        #endregion

        protected ServerPerformanceAlerting( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }

        #region SFarmAlertingExtensions 

        #region Helpers

        /// <summary>
        /// Copied from the configuration's console alert flag by ServerPerformanceMetric.Load.
        /// </summary>
        public bool ConsoleAlertsEnabled
        {
            get
            {
                OnPropertyAccessed( "ConsoleAlertsEnabled" );
                return m_consoleAlertsEnabled;
            }

            set
            {
                OnPropertyAccessed( "ConsoleAlertsEnabled" );
                m_consoleAlertsEnabled = value;
                OnPropertyModified( "ConsoleAlertsEnabled" );
            }
        }

        /// <summary>
        /// Pairs with RedScript; Load sets both from the same configuration.
        /// </summary>
        public bool RunScriptOnTransitionUpToRed
        {
            get
            {
                OnPropertyAccessed( "RunScriptOnTransitionUpToRed" );
                return m_runScript;
            }

            set
            {
                OnPropertyAccessed( "RunScriptOnTransitionUpToRed" );
                m_runScript = value;
                OnPropertyModified( "RunScriptOnTransitionUpToRed" );
            }
        }

        /// <summary>
        /// Holds the script path as given, and is null until set.
        /// </summary>
        public string RedScript
        {
            get
            {
                OnPropertyAccessed( "RedScript" );
                return m_redScript;
            }

            set
            {
                OnPropertyAccessed("RedScript");
                m_redScript = value;
                OnPropertyModified( "RedScript" );
            }
        }

        /// <summary>
        /// Read-only and reports no access; changes go to the contained OfflineAlerts object
        /// itself.
        /// </summary>
        public OfflineAlerts OfflineAlerts {
            get
            {
                return m_offlineAlerts;
            }
        }

        public AlertThresholds Thresholds {
            get
            {
                return m_alertThresholds;
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Writes only the base class data; none of the fields above get their own entries here.
        /// </summary>
        [ComVisible( false )]
        [SecurityPermission( System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true )]
        [SecurityPermission( System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter )]
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            base.GetObjectData( info, context );
        }
    }
}
