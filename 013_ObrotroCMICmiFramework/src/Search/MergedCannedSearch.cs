using System;
using System.Collections;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiFramework.Search
{
	/// <summary>
	/// One entry of the console's search menu: the canned searches of the same name that several
	/// extensions (or the console itself, with no extension) offer, run together.
	/// </summary>
	public class MergedCannedSearch : IComparable
	{
		private readonly string m_name;
		private readonly ArrayList m_searches = new ArrayList();
		private readonly ArrayList m_extensions = new ArrayList();
		private int m_priority = int.MinValue;

		public MergedCannedSearch(string name)
		{
			m_name = name;
		}

		public string Name
		{
			get { return m_name; }
		}

		/// <summary>The highest priority of the merged searches.</summary>
		public int Priority
		{
			get { return m_priority; }
		}

		public int Count
		{
			get { return m_searches.Count; }
		}

		public ICannedSearch SearchAt(int index)
		{
			return (ICannedSearch)m_searches[index];
		}

		/// <summary>The extension that offers the search at the index; null for the console's own.</summary>
		public ICmiExtension ExtensionAt(int index)
		{
			return (ICmiExtension)m_extensions[index];
		}

		public void Add(ICmiExtension extension, ICannedSearch search)
		{
			m_searches.Add(search);
			m_extensions.Add(extension);
			m_priority = Math.Max(m_priority, search.Priority);
		}

		/// <summary>Higher priorities first, then by name.</summary>
		public int CompareTo(object obj)
		{
			MergedCannedSearch other = (MergedCannedSearch)obj;
			int byPriority = other.m_priority.CompareTo(m_priority);
			return byPriority != 0 ? byPriority : string.Compare(m_name, other.m_name, StringComparison.CurrentCulture);
		}

		public override string ToString()
		{
			return m_name;
		}
	}
}
