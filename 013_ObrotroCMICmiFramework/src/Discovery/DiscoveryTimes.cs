/*
 * Records when discovery last ran: one time for a global run plus per-node times for local runs.
 * Each local time is keyed by the identifier of the node's first global object. Lookups walk from
 * a node up through its parents to the nearest node with a local time and fall back to the global
 * time. A new local run drops entries for objects inside its subtree, setting the global time
 * clears every local entry, and DateTime.MinValue marks a global run that has not happened.
 */
using System;
using System.Collections;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiFramework.Discovery
{
	/// <summary>
	/// Summary description for DiscoveryTimes.
	/// </summary>
	[Serializable]
	internal sealed class DiscoveryTimes
	{
		private System.DateTime m_GlobalDiscoveryTime;
		private System.Collections.IDictionary m_LocalDiscoveryNodeTimes;

		public DiscoveryTimes()
		{
			this.m_GlobalDiscoveryTime = DateTime.MinValue;
			this.m_LocalDiscoveryNodeTimes = new System.Collections.Specialized.HybridDictionary();
		}

		public DateTime GetDiscoveryTime(ViewTreeNode vtn)
		{
			DateTime discoveryTime;
			bool isGlobal;
			GetDiscoveryTime(vtn, out discoveryTime, out isGlobal);
			return discoveryTime;
		}

		public void GetDiscoveryTime(ViewTreeNode vtn, out DateTime discoveryTime, out bool isGlobal)
		{
			// With no local entries there is nothing to find, so the tree walk is skipped.
			if(this.m_LocalDiscoveryNodeTimes.Count < 1)
			{
				discoveryTime = this.m_GlobalDiscoveryTime;
				isGlobal = true;
				return;
			}

			// Example: for node C under B under A, with a local time stored only for B's first
			// object, C misses and B matches. B's time comes back with isGlobal false.
			while(vtn != null)
			{
				if(vtn.GlobalObjectsForNode.Count > 0)
				{
					object tmp = this.m_LocalDiscoveryNodeTimes[vtn.GlobalObjectsForNode[0].GlobalObjectIdentifier];
					if(tmp != null)
					{
						discoveryTime = (DateTime)tmp;
						isGlobal = false;
						return;
					}
				}
				vtn = vtn.Parent;
			}
			discoveryTime = this.m_GlobalDiscoveryTime;
			isGlobal = true;
		}

		public void AddLocalDiscoveryTime(ViewTreeNode discoveryNode, DateTime discoveryTime)
		{
			lock(this)
			{
				if(this.m_LocalDiscoveryNodeTimes.Count > 0)
				{
					// The keys are copied first because removing entries while enumerating the
					// dictionary itself would throw.
					ArrayList previousDiscoveryKeys = new ArrayList(this.m_LocalDiscoveryNodeTimes.Keys);
					CollectionOfIGlobalObject discoveredObjects = discoveryNode.GlobalObjectsForTree;
					// An earlier entry for any object in the new node's subtree is superseded by
					// this run and removed.
					foreach(string key in previousDiscoveryKeys)
					{
						foreach(IGlobalObject go in discoveredObjects)
						{
							if(go.GlobalObjectIdentifier == key)
							{
								this.m_LocalDiscoveryNodeTimes.Remove(key);
								break;
							}
						}
					}
				}
				// The node needs at least one object of its own. Its first object's identifier
				// becomes the key, and an existing entry for that key is overwritten.
				this.m_LocalDiscoveryNodeTimes[discoveryNode.GlobalObjectsForNode[0].GlobalObjectIdentifier] = discoveryTime;
			}
		}

		public void UpdateIntegrityOfLocalDiscoveryTimes(CmiFramework framework)
		{
			lock(this)
			{
				if(this.m_LocalDiscoveryNodeTimes.Count > 0)
				{
					ArrayList previousDiscoveryKeys = new ArrayList(this.m_LocalDiscoveryNodeTimes.Keys);
					
					foreach (string key in previousDiscoveryKeys)
					{
						// Entries for objects the framework no longer holds are dropped.
						if (framework.GlobalObjectHash[key] == null)
						{
							this.m_LocalDiscoveryNodeTimes.Remove( key );
						}
					}
				}
			}
		}

		public DateTime GlobalDiscoveryTime
		{
			get
			{
				return m_GlobalDiscoveryTime;
			}
			set
			{
				lock(this)
				{
					this.m_GlobalDiscoveryTime = value;
					// A global run covers every node, so the local times are cleared.
					this.m_LocalDiscoveryNodeTimes.Clear();
				}
			}
		}

		public bool GlobalDiscoveryHasRun
		{
			get
			{
				return m_GlobalDiscoveryTime != System.DateTime.MinValue;
			}
		}

		public bool AnyDiscoveryHasRun
		{
			get
			{
				return this.GlobalDiscoveryHasRun || this.m_LocalDiscoveryNodeTimes.Count > 0;
			}
		}
	}
}
