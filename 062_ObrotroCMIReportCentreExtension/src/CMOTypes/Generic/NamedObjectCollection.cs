namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Generic
{
	using System;
	using System.Collections;
	using System.Security;
	using System.Runtime.Serialization;

	/// <summary>
	/// A basic named object collection, <see cref="DictionaryBase"/>.
	/// </summary>
    [Serializable]
    internal class NamedObjectCollection : DictionaryBase, ISerializable
   
    {
        #region Private fields
		/// <summary>
		/// Has this collection been fixed as being read-only?
		/// </summary>
		bool m_ReadOnly;
       #endregion

		/// <summary>
		/// Initialise with an empty collection.
		/// </summary>
        public NamedObjectCollection()
		{
		}
		/// <summary>
		/// Initialise this named object collection with the contents of
		/// another collection.
		/// </summary>
		public NamedObjectCollection(NamedObjectCollection source, bool bReadOnly)
		{
			foreach ( DictionaryEntry entry in source.Dictionary )
				this[(string) entry.Key] = entry.Value;
			m_ReadOnly = bReadOnly;
		}


		/// <summary>
		/// Named accessor to the elements in this collection.
		/// </summary>
		public object this[ string key ]
		{
			get
			{
				return Dictionary[ key ];
			}
			// Setting null removes the key, so a null value is never stored. A missing key reads
			// back as null, which Register relies on. Both setting and removal throw
			// InvalidOperationException when read-only.
			set
			{
				if ( m_ReadOnly ) throw new InvalidOperationException();
				if ( value != null )
                {
                    
					Dictionary[ key ] = value;
                }
				else
					Dictionary.Remove( key );
			}
		}
		/// <summary>
		/// The keys in this collection.
		/// </summary>
		public ICollection Keys
		{
			get
			{
				return Dictionary.Keys;
			}
		}

		/// <summary>
		/// The values in this collection.
		/// </summary>
		public ICollection Values
		{
			get
			{
				return Dictionary.Values;
			}
		}

		/// <summary>
		/// Is this collection containing object with the given key?
		/// </summary>
		public bool Contains( string key )
		{
			return Dictionary.Contains( key );
		}

		/// <summary>
		/// Remove the element with the given key, if present.
		/// </summary>
		public void Remove( string key )
		{
			// Throws on a read-only collection even when the key is absent.
			if ( m_ReadOnly ) throw new InvalidOperationException();
			Dictionary.Remove( key );
		}
		#region Public Serialization methods

		#region ISerializable method
		/// <summary>
		/// Deserialize this instance.
		/// </summary>
		private
			NamedObjectCollection( SerializationInfo info, StreamingContext context )
		{
			// Though a dictionary, derived from dictionary base, serialises itself
			// automatically. Just to be sure that deserialisation does not fail badly when
			// various versions of the Report Centre software exist, we serialise an array
			// of dictionary entries. Since we use the dictionary interface, we know that
			// this will suffice.
			DictionaryEntry[] entries = (DictionaryEntry[]) info.GetValue("Dictionary",
				typeof (DictionaryEntry[]) );
			// The read-only flag is not part of the serialised data, so a deserialised collection
			// is always writable.
			for ( int i = entries.GetLowerBound(0); i <= entries.GetUpperBound(0); i++ )
			{
				// Dictionary.Add bypasses the read-only and null checks of the indexer. A
				// duplicate key in the data throws ArgumentException.
				Dictionary.Add( entries[i].Key, entries[i].Value );
			}
		}
		/// <summary>
		/// GetObjectData method of ISerializable.
		/// </summary>
		public void GetObjectData
			( SerializationInfo info, StreamingContext context )
		{
			// As above, we need to copy the data to an array of DictionaryEntry.
			DictionaryEntry[] entries = new DictionaryEntry[Count];
			// The array is sized to Count, so CopyTo fills it exactly. An empty collection
			// serialises as an empty array.
			Dictionary.CopyTo( entries, 0 );
			info.AddValue( "Dictionary", entries );
		}
		#endregion
		#endregion
	}
}
