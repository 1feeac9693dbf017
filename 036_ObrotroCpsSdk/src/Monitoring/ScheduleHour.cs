/*
 * One hour slot with a single Active flag; ScheduleDay creates 24 of them and reads and writes
 * them by index. Setting Active reports a modification to the PropertyObject base, while reading
 * it reports nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.ComInterop;

// com direct implementation
using SMACOMPIA;

using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Monitoring
{
	#region Class : ScheduleHour

    /// <summary>
    /// Class to represent a single hours schedule
    ///</summary>
    [Serializable]
	public class ScheduleHour : PropertyObject, ISerializable
	{
        /// <summary>
        /// False by default, so a new hour starts unscheduled.
        /// </summary>
        private bool active;

        #region Ctors
        /// <summary>
		/// Default Ctor.
		/// </summary>
		internal ScheduleHour()
		{
        }

        #endregion
        
        protected ScheduleHour( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

        /// <summary>
        /// Flag to indicate whether this hour should be scheduled.
        /// </summary>
        [PropertyGroup( 32 )]
        public bool Active {
            get
            {
                return active;
            }
            // ScheduleDay.SetRange and FromInt set this one hour at a time, so each hour changed
            // raises its own modification report.
            set
            {
                active = value;
                OnPropertyModified( "Active" );
            }
        }

        /// <summary>
        /// Writes only base class data.
        /// </summary>
        [ComVisible( false )]
        [SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
        [SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            base.GetObjectData( info, context );
        }
	}

	#endregion
}
