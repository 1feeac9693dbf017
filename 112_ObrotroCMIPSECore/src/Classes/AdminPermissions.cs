using System;
using System.Collections;
using System.Collections.Specialized;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// Represents the set administrative permissions.
    /// </summary>
    public class AdminPermissions
    {
        /// <summary>
        /// Used as a set. The keys are the AdminTask values and the stored value is always true, so
        /// only key presence matters.
        /// </summary>
        private IDictionary m_permissions;

        /// <summary>
        /// Creates an empty set of permissions
        /// </summary>
        public AdminPermissions()
        {
            // HybridDictionary keeps small sets in a list and switches to a hash table as it
            // grows.
            m_permissions = new HybridDictionary();
        }

        /// <summary>
        /// Creates a set of permissions given a collection of permission values
        /// </summary>
        /// <param name="permissions"></param>
        public AdminPermissions(ValueCollection<AdminTask> permissions)
        {
            InitPermissionsDictionary(permissions);
        }

        /// <summary>
        /// Checks to see if the set of permissions has the given permission
        /// </summary>
        /// <param name="permission">The permission to check for.</param>
        /// <returns>True is the set contains the given permission.</returns>
        public bool HasPermission(AdminTask permission)
        {
            return m_permissions.Contains(permission);
        }

        /// <summary>
        /// Given a collection of permissions, this method detertmines if this set of permission is equal
        /// to the given collection.
        /// </summary>
        /// <param name="permissionsCollection">The permission collection to compare against.</param>
        /// <returns>True if this set of permission is equal to the given collection.</returns>
        public bool PermissionsEquals(ValueCollection<AdminTask> permissionsCollection)
        {
            if (permissionsCollection == null)
            {
                // A null collection counts as empty, matching InitPermissionsDictionary, which
                // builds an empty set from null.
                return m_permissions.Count == 0;
            }

            // If this set holds more permissions than the collection lists then they cannot be equal.
            if (m_permissions.Count > permissionsCollection.Count)
            {
                return false;
            }

            IDictionary distinctPermissions = new HybridDictionary();

            // If any permission isn't the same then they are not equal
            foreach (AdminTask permission in permissionsCollection)
            {
                if(! m_permissions.Contains(permission))
                {
                    return false;
                }
                distinctPermissions[permission] = true;
            }

            return distinctPermissions.Count == m_permissions.Count;
        }

        private void InitPermissionsDictionary(ValueCollection<AdminTask> permissionsCollection)
        {
            // Null input gives an empty set instead of an exception.
            m_permissions = new HybridDictionary();
            if (permissionsCollection != null)
            {
                foreach (AdminTask tmpValue in permissionsCollection)
                {
                    // Indexer assignment rather than Add, so a task listed twice is stored once
                    // instead of throwing.
                    m_permissions[tmpValue] = true;
                }
            }
        }
    }
}
