using System;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Server
{
    // This class implements the ICboType interface fully.  Once loaded, each CBO will hold onto an
    // instance of this class.  Once an installation has no more Discovery-Based snapins employing
    // Discovery-Based Snapin Services, the .Net remoting services will automatically unload this
    // appdomaim and the extension code.  The next usage of the discovery-based snapin will cause this
    // assembly to be loaded into an appdomain created by the services run-time container.
    [Serializable]
    public class CmoType : IKbCboType, ISerializable
    {
        /// <summary>
        /// The one shared instance. The constructor is private and SerialisationHelper resolves
        /// every deserialised copy back to this object, so each appdomain holds exactly one server
        /// type.
        /// </summary>
        static private CmoType c_instance = new CmoType();
        static public CmoType Instance
        {
            get { return c_instance; }
        }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // No fields are written, only the helper's type. On deserialisation, GetRealObject
            // returns the receiving appdomain's Instance, so the localised name and task lists are
            // never sent across.
            info.SetType(typeof(SerialisationHelper));
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        //  Implements ICboType
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////

        // The globally unique identifier for this type.
        
        public string Name
        {
            // This is the type identifier, not display text. It is not localised and must stay
            // "SERVER" for lookups by type name to keep matching.
            get { return "SERVER"; }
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
            // The setter keeps the reference it is given, so whoever assigns it replaces the whole
            // task list for every object of this type.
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
            // This runs once, while the static c_instance is being initialised. The name is fixed
            // in whatever language is current at that moment, and later language changes are not
            // picked up.
            m_localisedName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Server");
            // Nothing in this class adds to this list, so Tasks returns an empty collection unless
            // a caller fills the object it hands out.
            m_allTasks = new CollectionOfICmiTask();

        }

        private string m_localisedName;

        // This is cached so we don't process Localisation.LocalisedString.Load every time a server is discovered 
        private CollectionOfICmiTask m_allTasks;

        // Make sure the correct instance of the object is retrieved when the .Net services auto-unload this appdomain
        // and then auto-load it again.
        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            public object GetRealObject(StreamingContext ctx)
            {
                // Returning the existing singleton rather than a new object keeps reference
                // comparisons against Instance valid after a round trip.
                return CmoType.Instance;
            }
        }
    }
}
