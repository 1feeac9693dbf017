/*
 * Pairs a server name with an expected hotfix configuration that CompareToConfiguration found
 * missing on that server. Both values are fixed at construction and exposed read-only.
 * CollectionOfMissingHotfixConfiguration is a typed CollectionBase wrapper with its own strongly
 * typed enumerator.
 */
using System;
using System.Collections;
namespace Obrotro.CMI.HotfixExtension.HotfixLibraryWorker
{
	public class MissingHotfixConfiguration
	{
		/// <summary>
		/// Keeps a reference to the configuration object, so one configuration can appear in
		/// entries for several servers.
		/// </summary>
		public MissingHotfixConfiguration(string serverName, HotfixConfiguration configuration)
		{
			m_serverName = serverName;
			m_configuration = configuration;
		}

		public string ServerName
		{
			get
			{
				return m_serverName;
			}
		}

		public HotfixConfiguration HotfixConfiguration
		{
			get
			{
				return m_configuration;
			}
		}

		private string m_serverName;
		private HotfixConfiguration m_configuration;
	}

	/// <summary>
	/// Callers receive this as the missingHotfix output of CompareToConfiguration and add one entry
	/// per server and configuration.
	/// </summary>
	[Serializable]
	public class CollectionOfMissingHotfixConfiguration : System.Collections.CollectionBase
	{
		// Default constructor
		public CollectionOfMissingHotfixConfiguration()
		{}

		// construct from another collection
		public CollectionOfMissingHotfixConfiguration(CollectionOfMissingHotfixConfiguration source)
		{
			for (int i=0; i<source.Count; i++) List.Add(source[i]);
		}

		// construct from an ICollection-compatible array
		public CollectionOfMissingHotfixConfiguration(MissingHotfixConfiguration[] source)
		{
			for (int i=0; i<source.Length; i++) List.Add(source[i]);
		}
	
		/// <summary>
		/// The getter casts the stored object back to MissingHotfixConfiguration.
		/// </summary>
		public MissingHotfixConfiguration this[int index]
		{
			get { return ((MissingHotfixConfiguration)(List[index])); }
			set { List[index] = value; }
		}

		public virtual int Add(MissingHotfixConfiguration item)
		{
			return List.Add(item);
		}

		public virtual void AddRange(MissingHotfixConfiguration[] item)
		{
			for (int i=0; i<item.Length; i++) Add(item[i]);
		}

		public virtual void AddRange(CollectionOfMissingHotfixConfiguration item)
		{
			for (int i=0; i<item.Count; i++) Add(item[i]);
		}
	
		public virtual void Insert(int index, MissingHotfixConfiguration item)
		{
			List.Insert(index, item);
		}

		public virtual void Remove(MissingHotfixConfiguration item)
		{
			List.Remove(item);
		}
	
		/// <summary>
		/// MissingHotfixConfiguration does not override Equals, so Contains, IndexOf and Remove
		/// match by reference, not by server and configuration values.
		/// </summary>
		public bool Contains(MissingHotfixConfiguration item)
		{
			return (List.Contains(item));
		}

		public int IndexOf(MissingHotfixConfiguration item)
		{
			return(List.IndexOf(item));
		}

		public void CopyTo(MissingHotfixConfiguration[] array, int index)
		{
			List.CopyTo(array, index);
		}

		// STRONGLY TYPED ENUMERATOR 
		// Visual Basic and C# should use it by default: foreach (MyInt x in myIntCollection)
		// Works but is unnecessary in JScript: for (x in myIntCollection)
		public EnumeratorOfMissingHotfixConfiguration GetEnumerator()
		{
			return new EnumeratorOfMissingHotfixConfiguration(this);
		}

		// IMPLEMENTATION; TYPE-SAFE ENUMERATOR
		public class EnumeratorOfMissingHotfixConfiguration : System.Collections.IEnumerator
		{
			/// <summary>
			/// The base enumerator. Every member below passes straight through to it.
			/// </summary>
			private System.Collections.IEnumerator m_enum;
			
			// construct from a strongly typed collection.
			public EnumeratorOfMissingHotfixConfiguration(CollectionOfMissingHotfixConfiguration coll) 
			{
				m_enum = ((System.Collections.IEnumerable)coll).GetEnumerator();
			}

			public MissingHotfixConfiguration Current
			{
				get { return (MissingHotfixConfiguration)(m_enum.Current); }
			}

			object System.Collections.IEnumerator.Current
			{
				get { return(m_enum.Current); }
			}

			public bool MoveNext()
			{
				return(m_enum.MoveNext());
			}

			bool System.Collections.IEnumerator.MoveNext()
			{
				return(m_enum.MoveNext());
			}

			public void Reset()
			{
				m_enum.Reset();
			}

			void System.Collections.IEnumerator.Reset()
			{
				m_enum.Reset();
			}
		}
	}
}
