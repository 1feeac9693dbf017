/*
 * Provides the single shared type descriptor for the MAPI farm alert cmo. The static constructor
 * creates the one instance, and Instance returns it. Its task list is built once and holds just
 * the legacy task. Serialization stores only the nested helper type, whose GetRealObject returns
 * Instance. Deserialized references therefore land on the existing descriptor rather than a second
 * copy.
 */
using System;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.Tasks.Server;
using Obrotro.CMI.DWExtension.Tasks.Legacy;

namespace Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertMAPI
{
    #region cmo type

    [Serializable()]
    public class CmoType : ICboType, ISerializable 
    {
        #region member data

        static CmoType c_instance;

        /// <summary>
        /// Set only in the private constructor and returned directly by Tasks, so any change to it
        /// is seen by every user of Instance.
        /// </summary>
        readonly CollectionOfICmiTask m_allTasks;

        #endregion

        #region construction

        static CmoType()
        {
            c_instance = new CmoType();
        }

        #endregion

        #region properties

        public static CmoType Instance 
        {
            get { return c_instance; }
        }

        #endregion
        
        #region ISerializable members

        void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctx)
		{
            // No fields are written. The helper type alone lets deserialization substitute the
            // singleton.
            info.SetType(typeof (SerialisationHelper));
		}
        #endregion


        #region ICboType members

        #region properties

        public string Name 
        {
            // Matches the "RMMAPIALERT_" prefix the alert Cmo uses for its global object
            // identifier.
            get { return "RMMAPIALERT"; }
        }
        
        public string LocalisedName 
        {
            get { return ""; }		
        }
        
        public bool IsCollection 
        {
            get { return false; }
        }
        
        public CollectionOfICmiTask Tasks 
        {
            get { return m_allTasks; }
        }

        public Type Type
		{
			get 
			{
				return typeof(Cmo);
			}
		}        

        #endregion

        private CmoType() : base () 
        {
			// Unlike the DCS error type, no RMServerLog task is added here.
			m_allTasks = new CollectionOfICmiTask();
			// <XA> Legacy task has been unhidden for non-WMI based farms in XenApp
			m_allTasks.Add( LegacyTask.Instance);
            //</XA>
		}
        #endregion

        #region SerialisationHelper

        [Serializable]
        class SerialisationHelper : IObjectReference 
        {
            object IObjectReference.GetRealObject(StreamingContext ctx)
			{
                return CmoType.Instance;
			}
        }
        #endregion
    }

    #endregion
}
