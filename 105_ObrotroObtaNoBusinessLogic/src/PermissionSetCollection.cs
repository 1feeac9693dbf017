/*
 * Typed list of PermissionSet built on CollectionBase; Person keeps its role permissions here.
 * Add, Insert, Contains, IndexOf and Remove pass through to the base List, where equality is by
 * reference since PermissionSet does not override Equals.
 */
using System;
using System.Collections;

namespace Obrotro.ObtaNo.BusinessLogic {
    public class PermissionSetCollection : CollectionBase {
        public PermissionSetCollection() {
        }

        public PermissionSetCollection(PermissionSet[] array) {
            AddRange(array);
        }

        /// <summary>
        /// The indexer is read-only; replace an entry with RemoveAt followed by Insert.
        /// </summary>
        public PermissionSet this[int index] {
            get {
                return (PermissionSet) List[index];
            }
        }

        public int Add(PermissionSet permissionSet) {
            return List.Add(permissionSet);
        }

        /// <summary>
        /// Elements are added one at a time, so a null element partway through throws from
        /// CollectionBase validation after the earlier ones were already added.
        /// </summary>
        public void AddRange(PermissionSet[] array) {
            if (array == null) {
                throw new ArgumentNullException("array");
            }
            for (int i = 0; i < array.Length; i++) {
                Add(array[i]);
            }
        }

        public void AddRange(PermissionSetCollection collection) {
            if (collection == null) {
                throw new ArgumentNullException("collection");
            }
            for (int i = 0; i < collection.Count; i++) {
                Add(collection[i]);
            }
        }

        public bool Contains(PermissionSet permissionSet) {
            return List.Contains(permissionSet);
        }

        public void CopyTo(PermissionSet[] array, int index) {
            List.CopyTo(array, index);
        }

        public int IndexOf(PermissionSet permissionSet) {
            return List.IndexOf(permissionSet);
        }

        public void Insert(int index, PermissionSet permissionSet) {
            List.Insert(index, permissionSet);
        }

        /// <summary>
        /// CollectionBase throws ArgumentException when the item is not in the list.
        /// </summary>
        public void Remove(PermissionSet permissionSet) {
            List.Remove(permissionSet);
        }
    }
}
