/*
 * Holds one storage setting for a performance metric: whether its data is kept in the summary
 * database. ServerPerformanceMetric creates one per metric and sets the flag in Load from the
 * configuration, and both getter and setter report to the PropertyObject base.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Base;

using SMACOMPIA;

using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Monitoring
{
    [Serializable]
    public class Storage : PropertyObject, ISerializable
    {
        /// <summary>
        /// Starts false until Load or a caller sets it.
        /// </summary>
        private bool m_storedInSdb;

        #region Ctors

        /// <summary>
        /// Default Ctor.
        /// </summary>
        internal Storage()
        {
        }

        #endregion
        
        protected Storage( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }

        /// <summary>
        /// The setter reports an access, stores the value, then reports the modification, in that
        /// order.
        /// </summary>
        public bool StoreInSummaryDatabase
        {
            get
            {
                OnPropertyAccessed("StoreInSummaryDatabase");
                return m_storedInSdb;
            }

            set
            {
                OnPropertyAccessed("StoreInSummaryDatabase");
                m_storedInSdb = value;
                OnPropertyModified("StoreInSummaryDatabase");
            }
        }

        /// <summary>
        /// Callers need SerializationFormatter permission; only base class data is written.
        /// </summary>
        [ComVisible( false )]
        [System.Security.Permissions.SecurityPermissionAttribute( System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true )]
        [System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter )]
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            base.GetObjectData( info, context );
        }
    }
}
