namespace Obrotro.CpsSdk.Base {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface indicating that an object is loadable from the farm.
    /// </summary>
    [ComVisible( false )]
    public interface ILoadable {
        /// <summary>
        /// Loads a CPS object with all relevant property group data. 
        /// This function only loads values that are not loaded already. 
        /// Calling this function on an already loaded object is valid but 
        /// will do nothing.
        /// </summary>
        void Load();

        /// <summary>
        /// Loads a CPS object with all relevant property group data, 
        /// optionally overwriting any previously loaded object data.
        /// </summary>
        /// <param name="refresh">If true, forces an overwrite of values on an 
        /// already loaded object. If false, loads values that are not loaded already.</param>
        void Load( bool refresh );

        /// <summary>
        /// Loads the specified property groups for a CPS object.  
        /// This function only loads values that are not loaded already. 
        /// Calling this function on an already loaded object is valid but 
        /// will do nothing.
        /// </summary>
        /// <param name="groupIds">A bit field of one or more predefined group ids. </param>
        void LoadPropertyGroups( int groupIds );

        /// <summary>
        /// Loads the specified property groups for a CPS object, optionally 
        /// overwriting previously existing object data.
        /// </summary>
        /// <param name="groupIds">A bit field of one or more predefined group ids.</param>
        /// <param name="refresh">If true, forces an overwrite of values on an 
        /// already loaded object. If false, loads values that are not loaded already.</param>
        void LoadPropertyGroups( int groupIds, bool refresh );

        /// <summary>
        /// Force a reload of all previously loaded property values.  
        /// Only property groups that have been previously loaded 
        /// are reloaded.  
        /// </summary>
        void Refresh();

        /// <summary>
        /// Unloads a previously loaded CPS object from memory. The object
        /// can be reloaded with a call to Load or LoadPropertyGroups. 
        /// </summary>
        void Unload();
    }
}
