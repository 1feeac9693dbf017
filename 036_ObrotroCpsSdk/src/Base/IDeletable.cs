namespace Obrotro.CpsSdk.Base {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface indicating that an object can be deleted (and thus can appear in
    /// a PropertyObjectCollection, be notified of deletion, etc.).
    /// </summary>
    [ComVisible( false )]
    public interface IDeletable {
        /// <summary>
        /// Deletes the object.
        /// </summary>
        void Delete();
    }
}
