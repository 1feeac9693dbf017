using System;
using System.Collections;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework.Search;

namespace Obrotro.CMI.CmiFramework.Types
{
	/// <summary>
	/// The console's search results node: runs a search of the search menu over the objects below a
	/// node, and shows what it found.
	/// </summary>
	public class ViewTreeSearchNode : ExplorerNode
	{
		public enum SearchNodeState
		{
			NOSEARCH,
			SEARCHING,
			SEARCHCOMPLETED,
			SEARCHTERMINATED,
			ADVANCEDSEARCHCOMPLETED
		}

		private readonly CmiFramework m_framework;
		private CollectionOfICmo m_results = new CollectionOfICmo();
		private SearchNodeState m_state = SearchNodeState.NOSEARCH;

		public ViewTreeSearchNode(CmiFramework framework, string localisedName) : base(localisedName)
		{
			m_framework = framework;
		}

		public SearchNodeState State
		{
			get { return m_state; }
			set { m_state = value; }
		}

		/// <summary>The objects the last search found.</summary>
		public override CollectionOfICmo ContentCmos
		{
			get { return m_results; }
		}

		/// <summary>
		/// Runs each search merged in the entry over the objects below the root, with the text to match,
		/// until one reports that it terminated.
		/// </summary>
		public void StartNewSearch(ViewTreeNode root, MergedCannedSearch search, string matchString)
		{
			Search(new SearchRoots(m_framework, root), search, matchString);
		}

		/// <summary>Runs an extension's search (a view task's) over the given objects alone.</summary>
		public void StartNewSearch(CollectionOfICmo roots, ICannedSearch search, ICmiExtension extension, string matchString)
		{
			MergedCannedSearch merged = new MergedCannedSearch(search.Name);
			merged.Add(extension, search);
			SearchRoots searchRoots = new SearchRoots(m_framework, null);
			searchRoots.AddRange(roots);
			Search(searchRoots, merged, matchString);
		}

		private void Search(SearchRoots roots, MergedCannedSearch search, string matchString)
		{
			m_results = new CollectionOfICmo();
			m_state = SearchNodeState.SEARCHING;
			LocalisedName = search.Name;
			for (int i = 0; i < search.Count; i++)
			{
				ICannedSearch cannedSearch = search.SearchAt(i);
				ICmiExtension extension = search.ExtensionAt(i);
				SearchContext context = new SearchContext(cannedSearch, matchString, roots, this);
				ISearch extensionSearch = extension as ISearch;
				SearchStatus status = extensionSearch != null
					? extensionSearch.Search(context)
					: cannedSearch.Search(context, extension);
				if (status == SearchStatus.Terminated)
				{
					m_state = SearchNodeState.SEARCHTERMINATED;
					return;
				}
			}
			m_state = SearchNodeState.SEARCHCOMPLETED;
		}

		/// <summary>
		/// Takes found objects, each once (the objects of several extensions that stand for one global object are
		/// one); true once the search has been set to terminated.
		/// </summary>
		private bool AddResults(CollectionOfICmo cmos)
		{
			foreach (ICmo cmo in cmos)
			{
				bool found = false;
				foreach (ICmo result in m_results)
				{
					found |= result == cmo || (cmo.GlobalObjectIdentifier != null && cmo.GlobalObjectIdentifier == result.GlobalObjectIdentifier);
				}
				if (!found)
				{
					m_results.Add(cmo);
				}
			}
			return m_state == SearchNodeState.SEARCHTERMINATED;
		}

		/// <summary>The objects of the root's tree, each once, and for each the extension that found it.</summary>
		private class SearchRoots : ArrayList, ISearchRoots
		{
			private readonly CmiFramework m_framework;

			internal SearchRoots(CmiFramework framework, ViewTreeNode root)
			{
				m_framework = framework;
				if (root != null)
				{
					AddTree(root);
				}
			}

			private void AddTree(ViewTreeNode node)
			{
				CollectionOfICmo cmos = node.ScopeCmos;
				if (cmos != null)
				{
					foreach (ICmo cmo in cmos)
					{
						if (!Contains(cmo))
						{
							Add(cmo);
						}
					}
				}
				node.OnExpand();
				foreach (ViewTreeNode child in node.Children)
				{
					AddTree(child);
				}
			}

			public ICollection GetRoots()
			{
				CollectionOfICmo roots = new CollectionOfICmo();
				foreach (ICmo cmo in this)
				{
					roots.Add(cmo);
				}
				return roots;
			}

			public ICollection GetRoots(ICmiExtension extension)
			{
				CollectionOfICmo roots = new CollectionOfICmo();
				foreach (ICmo cmo in this)
				{
					if (m_framework.GetExtensionInfoForCmo(cmo) == extension)
					{
						roots.Add(cmo);
					}
				}
				return roots;
			}
		}

		private class SearchContext : ISearchContext2, ISearchProgressService
		{
			private readonly object m_search;
			private readonly string m_matchString;
			private readonly ISearchRoots m_roots;
			private readonly ViewTreeSearchNode m_node;

			internal SearchContext(object search, string matchString, ISearchRoots roots, ViewTreeSearchNode node)
			{
				m_search = search;
				m_matchString = matchString;
				m_roots = roots;
				m_node = node;
			}

			public object TheSearch { get { return m_search; } }
			public string TheMatchString { get { return m_matchString; } }
			public ISearchRoots Roots { get { return m_roots; } }

			public object GetService(Type serviceType)
			{
				return serviceType.IsInstanceOfType(this) ? this : null;
			}

			public bool Update(CollectionOfICmo cmos)
			{
				return m_node.AddResults(cmos);
			}

			/// <summary>The columns the console shows by default (the same for every type).</summary>
			public System.Collections.Specialized.StringCollection GetVisibleColumnsFor(string cmoTypeName)
			{
				System.Collections.Specialized.StringCollection columns = new System.Collections.Specialized.StringCollection();
				IColumnConfigSettings settings = m_node.m_framework.GlobalColMerger.DefaultColumnConfig as IColumnConfigSettings;
				if (settings != null)
				{
					foreach (IColumnConfigItem item in settings.Items)
					{
						if (item.Default)
						{
							columns.Add(item.PropertyName);
						}
					}
				}
				return columns;
			}
		}
	}
}
