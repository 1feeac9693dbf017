using System;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
 
namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application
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
        /// Singleton for published applications. Deserialisation always resolves back to this
        /// instance.
        /// </summary>
        static private CmoType c_instance = new CmoType();
        static public CmoType Instance
        {
           get { return c_instance; }
        }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // Writes only the helper's type. The receiving side substitutes its own Instance, so
            // the localised name is whatever that appdomain loaded.
            info.SetType(typeof(SerialisationHelper));
        }
        
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        //  Implements ICboType
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////

        // The globally unique identifier for this type.
        
        public string Name
        {
            // This is the fixed type identifier "APP". It is not localised and must stay stable
            // for type-name matching.
            get { return "APP"; }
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
            // Replaces the list for all applications at once, since they share this type object.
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
            // Runs once during static initialisation of c_instance, so the display name keeps the
            // language in effect at that time.
            m_localisedName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Application");

            // The list starts empty, and nothing in this class fills it.
            m_allTasks = new CollectionOfICmiTask();
        }

        // This is cached so we don't process Localisation.LocalisedString.Load every time an application is discovered 
        private string m_localisedName;

        private CollectionOfICmiTask m_allTasks;
 
        // Make sure the correct instance of the object is retrieved when the .Net services auto-unload this appdomain
        // and then auto-load it again.
        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            public object GetRealObject(StreamingContext ctx)
            {
                // Returns the shared instance, so only one application type exists per appdomain
                // after any number of round trips.
                return CmoType.Instance;
            }
        }
    }
}
