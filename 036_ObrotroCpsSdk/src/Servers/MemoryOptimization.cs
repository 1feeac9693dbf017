using System;
using System.Security.Permissions;
using System.Runtime.Serialization;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// The class that represents the Memory Optimization setting.
    /// </summary>
    [ Serializable ]
    public class MemoryOptimization : PropertyObject
    {
        //-----------------------------------------------------------------------
        protected internal MemoryOptimization()	
        {
        }

        /// <summary>
        /// Deserialization constructor. All state restoring is left to PropertyObject, and m_obj is
        /// not assigned here.
        /// </summary>
        protected MemoryOptimization( 
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        //-----------------------------------------------------------------------
        #region PropertyGroup Implementation

        internal void InitPropertyGroup(int groupId, XmlDataObj obj) 
        {
            // Only group 1 is kept and any other id is ignored. Enabled reads m_obj, so group 1
            // must be initialized before the property is used.
            switch(groupId) 
            {
                case 1 : m_obj = obj; break;
            }
        }

        #endregion
        //-----------------------------------------------------------------------
        #region Property Definition

        private XmlDataObj m_obj;

        /// <summary>
        /// Gets or sets a value indicating whether memory optiminization is enabled. If memory optimization is enabled, then every new process created is shaped in a memory optimized way. 
        /// Changing memory optimization requires a restart of the server.
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual bool Enabled
        {
            get 
            {
                OnPropertyAccessed("Enabled");
                return m_obj.GetBooleanProperty("EnableMemOpt");
            }
            set 
            {
                // The access is recorded before the store and the modification only after it, so a
                // store call that throws reports no change.
                OnPropertyAccessed("Enabled");
                m_obj.SetBooleanProperty("EnableMemOpt", value);
                OnPropertyModified("Enabled");
            }
        }

        #endregion
        //--------------------------------------------------------------------------
        #region ISerializable Members

        // For Serialization with .NET Remoting
		[ SecurityPermission(SecurityAction.LinkDemand, 
            Flags=SecurityPermissionFlag.SerializationFormatter) ]
        [ SecurityPermission(SecurityAction.Demand, 
            SerializationFormatter=true) ]
        [ System.Runtime.InteropServices.ComVisible(false) ]
        public override void GetObjectData(SerializationInfo info, 
            StreamingContext context)
        {
            // Adds no fields of its own; whatever is serialized comes from PropertyObject.
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
