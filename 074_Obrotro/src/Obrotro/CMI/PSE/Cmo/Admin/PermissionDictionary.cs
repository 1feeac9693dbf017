using System;
using System.Collections.Generic;
using Obrotro.CpsSdk.Common;
using CPSCommon = Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Cmo.Admin
{
    /// <summary>
    /// Maps a folder name to the tasks granted in it. The overloads without a folder use the ""
    /// key. Collections track changes against a baseline.
    /// </summary>
    public class PermissionDictionary : Dictionary<string, ChangeTrackingCollection<AdminTask>>
    {
        /// <summary>
        /// Makes this dictionary hold the same permissions as other
        /// </summary>
        public void MakeEquivalent(PermissionDictionary other)
        {
            // Keys missing from other are emptied rather than removed, so the key and its
            // collection object remain.
            foreach (string key in this.Keys)
            {
                if (!other.ContainsKey(key))
                {
                    this[key].Clear();
                }
            }

            foreach (KeyValuePair<string, ChangeTrackingCollection<AdminTask>> kvp in other)
            {
                if (!this.ContainsKey(kvp.Key))
                {
                    // A folder new to this dictionary gets a fresh collection, which then takes
                    // other's tasks.
                    this[kvp.Key] = new ChangeTrackingCollection<AdminTask>();
                }
                this[kvp.Key].MakeEquivalent(kvp.Value);
            }
        }

        public void AddRange(PermissionDictionary tasks)
        {
            foreach (string key in tasks.Keys)
            {
                this.AddRange(key, tasks[key]);
            }
        }

        /// <summary>
        /// Remove all permissions
        /// </summary>
        public void RemoveAll()
        {
            foreach (ICollection<AdminTask> c in this.Values)
            {
                c.Clear();
            }
        }

        /// <summary>
        /// Use this function for the base-line permissions
        /// </summary>
        public void SetAsBaseline()
        {
            // Clearing each change log makes the current contents the reference point for later
            // edits.
            foreach (ChangeTrackingCollection<AdminTask> c in this.Values)
            {
                c.ChangeLog.Clear();
            }
        }

        /// <summary>
        /// Adds an AdminTask to the empty ("") folder
        /// </summary>
        public void Add(AdminTask item)
        {
            this.Add("", item);
        }

        /// <summary>
        /// Removes an AdminTask from the empty ("") folder
        /// </summary>
        public bool Remove(AdminTask item)
        {
            return this.Remove("", item);
        }

        /// <summary>
        /// Tests if an AdminTask exists in the empty ("") folder
        /// </summary>
        public bool Contains(AdminTask item)
        {
            return this.Contains("", item);
        }

		public void AddRange(String folder, ICollection<AdminTask> tasks) {
			foreach(AdminTask t in tasks) {
				this.Add(folder, t);
			}
		}

        /// <summary>
        /// Adds an AdminTask to a given folder
        /// </summary>
		public void Add(String folder, AdminTask item) {
			// A missing folder gets a collection on first add. A task already in the folder is not
			// added again.
			if(!this.ContainsKey(folder)) {
                this[folder] = new ChangeTrackingCollection<CPSCommon.AdminTask>();
			}

            ICollection<AdminTask> col = this[folder];
			if(!col.Contains(item)) {
				col.Add(item);
			}
		}

        /// <summary>
        /// Removes an AdminTask from a given folder
        /// </summary>
        public bool Remove(String folder, AdminTask item)
        {
            // An unknown folder returns false without creating an entry.
            if (!this.ContainsKey(folder))
            {
                return false;
            }

            return this[folder].Remove(item);
        }

        /// <summary>
        /// Tests if an AdminTask exists in a given folder
        /// </summary>
        public bool Contains(String folder, AdminTask item)
        {
            if (!this.ContainsKey(folder))
            {
                return false;
            }

            return this[folder].Contains(item);
        }
	}
}
