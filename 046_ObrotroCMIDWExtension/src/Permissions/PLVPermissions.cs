/*
 * Holds the minimum server and farm versions and the privileges needed to view or edit an item,
 * read by PLVCheck through IPLVPermissions. Its values are set only in the constructor.
 */
namespace Obrotro.CMI.DWExtension.Permissions
{
    /// <summary>
    /// holds the versions and permissions needed to view or edit things
    /// </summary>
    public class PLVPermissions : IPLVPermissions
    {
        /// <summary>
        /// Shared default with Unknown versions and None for both privileges; with None,
        /// CheckPermission lets ordinary users through without a privilege lookup.
        /// </summary>
        public static PLVPermissions DefaultPLVPermissions = new PLVPermissions(CpsVersion.Unknown, CpsVersion.Unknown, DWPermissions.None, DWPermissions.None);

        /// <summary>
        /// Constructor
        /// </summary>
        public PLVPermissions(CpsVersion serverVersionRequired, CpsVersion farmVersionRequired, DWPermissions permissionsRequiredToView, DWPermissions permissionsRequiredToEdit)
        {
            // The server version comes before the farm version in the argument list. Both have
            // type CpsVersion, so swapping them would still compile.
            m_serverVersionRequired = serverVersionRequired;
            m_farmVersionRequired = farmVersionRequired;
            m_permissionsRequiredToView = permissionsRequiredToView;
            m_permissionsRequiredToEdit = permissionsRequiredToEdit;
        }

        public CpsVersion ServerVersionRequired { get { return m_serverVersionRequired; } }

        public CpsVersion FarmVersionRequired { get { return m_farmVersionRequired; } }

        public DWPermissions PermissionsRequiredToView { get { return m_permissionsRequiredToView; } }

        public DWPermissions PermissionsRequiredToEdit { get { return m_permissionsRequiredToEdit; } }

        CpsVersion m_serverVersionRequired;
        CpsVersion m_farmVersionRequired;
        DWPermissions m_permissionsRequiredToView;
        DWPermissions m_permissionsRequiredToEdit;
    }
}
