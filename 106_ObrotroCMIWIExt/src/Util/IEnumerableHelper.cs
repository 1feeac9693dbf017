using System.Collections;

namespace Obrotro.CMI.WIExt.Util
{
	public class IEnumerableHelper
	{
		private IEnumerableHelper()
		{ }

		/// <summary>
		/// A null collection counts as empty. Only the first element is fetched, so a long or lazy
		/// sequence is not walked.
		/// </summary>
		public static bool IsEmpty(IEnumerable collection)
		{
			bool isEmpty = true;
			if (collection != null)
			{
				IEnumerator enumerator = collection.GetEnumerator();
				if (enumerator != null)
				{
					isEmpty = !enumerator.MoveNext();
				}
			}
			return isEmpty;
		}

		/// <summary>
		/// A more general version of the ArrayList.Contains(Object) method, Contains works with any IEnumerator.
		/// </summary>
		/// <param name="collection">An IEnumerator with which to search.</param>
		/// <param name="lookForThis">A reference to the object to find</param>
		/// <returns>True if the object exists in the IEnumerator's collection.</returns>
		public static bool Contains(IEnumerable collection, object lookForThis)
		{
			// Compares object references, so equal but distinct strings or two separately boxed
			// equal values are not found.
			bool found = false;
			foreach (object enumerable in collection)
			{
				if (lookForThis == enumerable)
				{
					found = true;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// Runs a string Contains test on all objects in an IEnumerator.Current collection
		/// </summary>
		/// <param name="collection">An IEnumerator for associted collection to test</param>
		/// <param name="lookForThis">A string to search for</param>
		/// <param name="ignoreCase">Should the search be case sensitive or not</param>
		/// <returns>True if the string being serached for is found in any strings contained in IEnumerator.Current</returns>
		public static bool Contains(IEnumerable collection, string lookForThis, bool ignoreCase)
		{
			bool found = false;
			// Every element is cast to string, so a non-string element throws
			// InvalidCastException. With ignoreCase the match compares ToUpper forms.
			foreach (string enumerable in collection)
			{
				if (ignoreCase)
				{
					if (enumerable.ToUpper() == lookForThis.ToUpper())
					{
						found = true;
						break;
					}
				}
				else
				{
					if (enumerable == lookForThis)
					{
						found = true;
						break;
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Copies the current enumerable collection into a new ArrayList
		/// </summary>
		/// <param name="src"> Collection to copy</param>
		/// <returns> ArrayList copy of the collection</returns>
		public static ArrayList CopyToList(IEnumerable src)
		{
			ArrayList dest = new ArrayList();
			foreach (object obj in src)
			{
				dest.Add(obj);
			}
			return dest;
		}

		/// <summary>
		/// Return the first itterable object in a collection
		/// </summary>
		/// <param name="collection">Object expected to implement IEnumerable</param>
		/// <returns>Object the first entry in the collection</returns> 
		public static object GetFirst(IEnumerable collection)
		{
			// Gives null for an empty collection, which cannot be told apart from a null first
			// element.
			object returnObj = null;
			IEnumerator itr = collection.GetEnumerator();
			if (itr.MoveNext())
			{
				returnObj = itr.Current;
			}
			return returnObj;
		}

		/// <summary>
		/// Null gives 0; otherwise the whole collection is enumerated.
		/// </summary>
		public static int Count(IEnumerable collection)
		{
			int count = 0;
			if (collection != null)
			{
				IEnumerator e = collection.GetEnumerator();
				while (e.MoveNext())
					count++;
			}
			return count;
		}
	}
}
