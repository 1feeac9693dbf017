using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.CommonUI.Controls.Designer;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Core.CommonUI.Controls
{
/// <summary>
/// The designer writes this component through StringDictionarySerializer.
/// </summary>
[DesignerSerializer(typeof(Obrotro.CMI.PSE.Core.CommonUI.Controls.Designer.StringDictionarySerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
public class StringDictionary : Component, IDictionary<string, string>
{
	/// <summary> Initializes a new instance of the Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary class. </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	public StringDictionary()
	{
	}

	/// <summary> Gets or sets the keyed parameter. </summary>
	///
	/// <value> The keyed parameter. </value>
	public string this[string key]
	{
		get {
			// When Strings[key] yields null, the assertion fires and null is returned.
			// ContainsKey, TryGetValue and Format all treat null as missing.
			StringDictionaryItem item = Strings[key];
			Tracer.Main.Assert(item != null, "Could not find string for key {0}", key);
			return item != null ? item.Value : null;
		}
		set {
			// A null value trips the assertion but is still stored, and that key then reads as
			// absent.
			Tracer.Main.Assert(value != null, "No string available for key {0}", key);
			Strings[key] = new StringDictionaryItem(key, value);
		}
	}

	/// <summary> Format the string identified by key. </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	///
	/// <param name="key">  The key of the format string. </param>
	/// <param name="args"> A variable-length parameters list containing the format arguments. </param>
	///
	/// <returns> A string. </returns>
	public string Format(string key, params object[] args)
	{
		string fmt = this[key];
		// Formats with CurrentUICulture; a missing key gives null rather than throwing.
		return fmt != null ? string.Format(System.Globalization.CultureInfo.CurrentUICulture, fmt, args) : null;
	}

	/// <summary> Gets the Strings collection. </summary>
	///
	/// <value> The strings collection. </value>
	[MergableProperty(false)]
	[Localizable(true)]
	[Editor(typeof(CollectionEditor), typeof(UITypeEditor))]      
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public StringDictionaryCollection Strings
	{
		// Get-only: with Content serialization the designer fills this collection instead of
		// replacing it.
		get { return m_strings; }
	}

	#region IDictionary<string,string> Members

	
	public void Add(string key, string value)
	{
		// Goes through the keyed setter, unlike Add(KeyValuePair), which appends with Strings.Add.
		this[key] = value;
	}

	[Browsable(false)]
	public ICollection<string> Keys
	{
		get
		{
			// Read-only snapshot of the collection, oh well.
			Collection<string>  strings = new Collection<string>();
			// Returns a snapshot; later changes to Strings do not appear in it.
			foreach (StringDictionaryItem item in Strings)
			{
				strings.Add(item.Key);
			}
			return strings;
		}
	}

	public bool Remove(string key)
	{
		foreach (StringDictionaryItem item in Strings)
		{
			// Ordinal comparison; only the first item with this key is removed.
			if (item.Key == key)
			{
				Strings.Remove(item);
				return true;
			}
		}

		return false;
	}

	[Browsable(false)]
	public ICollection<string> Values
	{
		// Also a snapshot, in the same order as Keys.
		get
		{
			// Read-only snapshot of the collection, oh well.
			Collection<string> strings = new Collection<string>();
			foreach (StringDictionaryItem item in Strings)
			{
				strings.Add(item.Value);
			}
			return strings;
		}
	}

	#endregion

	#region ICollection<KeyValuePair<string,string>>

	public void Add(KeyValuePair<string, string> item)
	{
		Strings.Add(new StringDictionaryItem(item.Key, item.Value));
	}

	public void Clear()
	{
		Strings.Clear();
	}

	public bool Contains(KeyValuePair<string, string> item)
	{
		// Depends on StringDictionaryItem.Equals, which compares both key and value.
		return Strings.Contains(new StringDictionaryItem(item.Key, item.Value));
	}

	public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
	{
		if (array == null)
		{
			throw new ArgumentNullException("array");   
		}
		// The target must hold Count items from arrayIndex on, e.g. 3 items at index 3 need a
		// length of at least 6.
		if (array.Length < (arrayIndex + this.Count))
		{
			throw new ArgumentException();
		}
		for (int i = 0; i < this.Count; i++)
		{
			StringDictionaryItem av = this.Strings[i];
			array[arrayIndex + i] = new KeyValuePair<string, string>(av.Key, av.Value);
		}
	}

	[Browsable(false)]
	public int Count
	{
		get { return Strings.Count; }
	}

	[Browsable(false)]
	public bool IsReadOnly
	{
		get { return false; }
	}

	public bool Remove(KeyValuePair<string, string> item)
	{
		foreach (StringDictionaryItem stringItem in Strings)
		{
			// Both key and value must match; only the first such item is removed.
			if (stringItem.Key == item.Key && stringItem.Value == item.Value)
			{
				Strings.Remove(stringItem);
				return true;
			}
		}
		return false;
	}

	/// <summary> Query if this object contains the given key. </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	///
	/// <param name="key"> The key. </param>
	///
	/// <returns> true if the object is in this collection, false if not. </returns>
	public bool ContainsKey(string key)
	{
		// A key stored with a null value reports false here.
		return this[key] != null;
	}

	/// <summary>
	/// Attempts to get the value associated with the specified key from the System.Collections.Generic
	/// </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	///
	/// <param name="key">   The key.  </param>
	/// <param name="value"> contains an object of the specified type (V) that implements the
	/// 					 System.Collections.Generic.IDictionary`2 interface containing the keys 
	/// 					 of the System.Collections.Generic. </param>
	///
	/// <returns> true  contains an object of type
	/// {T} with the same key as <paramref name="key"/>; otherwise, false. </returns>
	public bool TryGetValue(string key, out string value)
	{
		value = this[key];
		return value != null;
	}

	#endregion

	#region IEnumerable<KeyValuePair<string,string>> Members

	public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
	{
		foreach (StringDictionaryItem item in Strings)
		{
			// Pairs are built on each step, in collection order.
			yield return new KeyValuePair<string, string>(item.Key, item.Value);
		}
	}

	#endregion

	#region IEnumerable Members

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	#endregion

	/// <summary> The strings. </summary>
	private StringDictionaryCollection m_strings = new StringDictionaryCollection();
}
}
