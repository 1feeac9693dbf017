/*
 * Holds a scope object together with a selection and a filtered selection of objects under it, and
 * raises ValueChanged with a ChangeTypeArgs that names what changed. Setting a scope with a
 * different FullName empties both selection lists before the new scope is stored, so a selection
 * never outlives a change of scope. The handler field is not serialised, so a deserialised
 * instance raises no events until handlers are added again.
 */
using System;
using System.Collections;

namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector
{
	/// <summary>
	/// Summary description for ObjectSelection.
	/// </summary>
	[Serializable]
	public class ObjectSelection
	{
		[NonSerialized] private ValueChangedHandler m_ChangeHandler;
		ArrayList m_Selection = new ArrayList();
		ArrayList m_FilteredSelection = new ArrayList();
		FilterType m_Filter;
		SelectedObject m_scope;

		/// <summary>
		/// Selected Object
		/// </summary>
		public SelectedObject[] Selection
		{
			get
			{
				// Returns a fresh array on each call, so changing the returned array does not
				// alter the stored list.
				return (SelectedObject[]) m_Selection.ToArray(typeof (SelectedObject));
			}
			set
			{
				if (value != null)
				{
					// Copies the given array into a new list, and null yields an empty list. The
					// event fires in both cases, even when the content is unchanged.
					m_Selection = new ArrayList (value);
				}
				else
				{
					m_Selection = new ArrayList ();
				}
				if (m_ChangeHandler != null)
				{
					m_ChangeHandler (this, new ChangeTypeArgs (ChangeType.Selection));
				}
			}
		}

		/// <summary>
		/// Filtered Object
		/// </summary>
		public SelectedObject[] FilteredSelection
		{
			get
			{
				return (SelectedObject[]) m_FilteredSelection.ToArray(typeof(SelectedObject));
			}
			set
			{
				if (value != null)
				{
					m_FilteredSelection = new ArrayList (value);
				}
				else
				{
					m_FilteredSelection = new ArrayList ();
				}
				if (m_ChangeHandler != null)
				{
					m_ChangeHandler (this, new ChangeTypeArgs (ChangeType.FilteredSelection));
				}
			}
		}

		/// <summary>
		/// Selected Object
		/// </summary>
		public SelectedObject Scope
		{
			get
			{
				return m_scope;
			}
			set
			{
				bool fireChange = false;
				if (value != null)
				{
					// When the new scope has the same FullName as the current one, nothing is
					// cleared, stored or fired.
					if (m_scope == null || (!value.FullName.Equals (m_scope.FullName)))
					{
						fireChange = true;
						//Clear all stored information.
						m_Selection.Clear();
						m_FilteredSelection.Clear();
					}
				}
				else if (m_scope != null)
				{
					fireChange = true;
				}

				if (fireChange)
				{
					m_scope = value;
					if (m_ChangeHandler != null)
					{
						m_ChangeHandler (this, new ChangeTypeArgs (ChangeType.Scope));
					}
				}
			}
		}

		/// <summary>
		/// FilterType
		/// </summary>
		public FilterType FilterType
		{
			get
			{
				return m_Filter;
			}
			set
			{
				// Changing the filter raises no ValueChanged event.
				m_Filter = value;
			}
		}

		public event ValueChangedHandler ValueChanged
		{
			add
			{
				m_ChangeHandler += value;
			}
			remove
			{
				m_ChangeHandler -= value;
			}
		}

	
	} //End of the class
}
