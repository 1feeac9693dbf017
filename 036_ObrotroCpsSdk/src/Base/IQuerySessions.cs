namespace Obrotro.CpsSdk.Base {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface indicating whether the current object can be used to query for session
    /// information.
    /// </summary>
    [ComVisible( false )]
    public interface IQuerySessions {
        /// <summary>
        /// Returns session information associated with the object.
        /// </summary>
        /// <returns>a SessionCollection containing a list of associated sessions.</returns>
        SessionCollection QuerySessions();

        /// <summary>
        /// Returns the number of sessions associated with the object.
        /// </summary>
        /// <returns>the number of associated sessions</returns>
        int QuerySessionCount();
    }
}
