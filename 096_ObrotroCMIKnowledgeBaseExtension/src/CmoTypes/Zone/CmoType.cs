using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using System.Runtime.Serialization;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Zone
{
    [Serializable()]
    public class CmoType : IKbCboType, ISerializable
    {
       /// <summary>
       /// Singleton for the zone type. As with the other types, the private constructor and the
       /// serialisation helper keep it to one instance per appdomain.
       /// </summary>
       static private CmoType c_instance = new CmoType();
        static public CmoType Instance
        {
            get { return c_instance; }
        }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // Only the helper type is serialised. The receiver swaps in its own Instance, so no
            // state from the sending side survives.
            info.SetType(typeof(SerialisationHelper));
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        //  Implements ICboType
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////

        // The globally unique identifier for this type.
        
        public string Name
        {
            // This is the fixed type identifier "ZONE". It is compared as data and is not
            // localised.
            get { return "ZONE"; }
        }

        // The name with which administrators will identify objects of this type in the main tree.  Let's be responsible
        // about international accessibility by localizing this.

        public string LocalisedName
        {
            get { return m_localisedName; }
        }

        // The list of tasks that *all* objects of this type can engage in.  This is used by the framework
        // for analyzing task sets for multi-select operations.

        private CollectionOfICmiTask m_pseTasks = new CollectionOfICmiTask();
        public CollectionOfICmiTask PseTasks
        {
            get { return m_pseTasks; }
            // Assigning replaces the list for every zone at once, because all zones share this one
            // type object. Zone.Cmo.ReadPseTasks writes here on each construction.
            set { m_pseTasks = value; }
        }
        // Am I a collection type?
        
        public bool IsCollection
        {
            get { return false; }
        }

        // Discovered tasks...

        public CollectionOfICmiTask Tasks
        {
            get { return m_allTasks ; }
        }

        public Type Type
        {
            get { return typeof (Cmo); }
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // End implementation of ICboType
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////


        
      
        // Construct the type object - the thing that is expected to implement stuff like ICboType.  The tasks that are common
        // to all objects of a type will be applied at this time.  Excessive cost at instantiation can present bottlenecks
        // to startup performance; consider this carefully.

        private CmoType()
        {
            // This is loaded once during static initialisation. A later language change does not
            // update it.
            m_localisedName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Zone");
            // The list starts empty and this class never adds to it.
            m_allTasks = new CollectionOfICmiTask();
        }

        // This is cached so we don't process LocalisedStrings.Load every time a Zone is discovered 
        private string m_localisedName;

        private CollectionOfICmiTask m_allTasks;
        
        // Make sure the correct instance of the object is retrieved when the .Net services auto-unload this appdomain
        // and then auto-load it again.
        [Serializable()]
        private class SerialisationHelper : IObjectReference
        {
            public object GetRealObject(StreamingContext ctx)
            {
                // Every deserialised reference becomes the local singleton.
                return CmoType.Instance;
            }
        }
    }
}
