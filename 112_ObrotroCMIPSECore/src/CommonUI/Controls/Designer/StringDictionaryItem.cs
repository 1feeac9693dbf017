using System;
using System.ComponentModel;

namespace Obrotro.CMI.PSE.Core.CommonUI.Controls.Designer
{

/// <summary>
/// Represents a string item in a string dictionary..
/// </summary>
///
/// <remarks> 3/7/2007. </remarks>
public class StringDictionaryItem
{
	/// <summary>
	/// Initializes a new instance of the StringDictionaryItem class.
	/// </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	public StringDictionaryItem()
	{
	}

	/// <summary>
	/// Initializes a new instance of the StringDictionaryItem class.
	/// </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	///
	/// <param name="key">	 The key. </param>
	/// <param name="value"> The value. </param>
	public StringDictionaryItem(string key, string value)
	{
		m_key = key;
		m_value = value;
	}

	/// <summary> Gets or sets the key. </summary>
	///
	/// <value> The key. </value>
	[Category("Properties")]
	[DefaultValue(null)]
	public string Key
	{
		get { return m_key; }
		set { m_key = value; }
	}

	/// <summary> Gets or sets the value. </summary>
	///
	/// <value> The value. </value>
	[Category("Properties")]
	[DefaultValue(null)]
	public string Value
	{
		get { return m_value; }
		set { m_value = value; }
	}

	/// <summary> Returns a string that represents the current object. </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	///
	/// <returns> A string that represents the current object. </returns>
	public override string ToString()
	{
		// Key is the text shown when the item is listed, for example in the collection editor.
		return Key;
	}

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	///
	/// <param name="obj">
	/// The object to compare with the current object. </param>
	///
	/// <returns>
	/// true if the specified object  is equal to the current
	/// object; otherwise, false.
	/// </returns>
	public override bool Equals(object obj)
	{
		StringDictionaryItem item = obj as StringDictionaryItem;
		if (item == null)
		{
			// Anything that is not a StringDictionaryItem falls back to reference equality.
			return base.Equals(obj);
		}

		// Ordinal comparison of key and value. Distinct instances with equal key and value are
		// equal.
		return Key == item.Key && Value == item.Value;
	}

	/// <summary> Serves as a hash function for a particular type. </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	///
	/// <returns>
	/// A hash code for the current <see cref="T:System.Object"/>.
	/// </returns>
	public override int GetHashCode()
	{
		if (Key == null || Value == null)
		{
			return base.GetHashCode();
		}

		// Key and Value are settable, so changing either changes the hash; an item should not be
		// changed while held in a hashed collection. Swapped key and value give the same hash,
		// which Equals still tells apart.
		return Key.GetHashCode() ^ Value.GetHashCode();
	}

	/// <summary>
	/// Optimized equality comparer to enable quick comparison if s references to the same instance
	/// of a <see cref="StringDictionaryItem"/> object.
	/// </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	///
	/// <param name="left">	 The left hand object to compare with. </param>
	/// <param name="right"> The right hand object to compare with. </param>
	///
	/// <returns> true if the objects are equal; otherwise, false. </returns>
	public static bool operator ==(StringDictionaryItem left, StringDictionaryItem right)
	{
		// Also covers the case where both sides are null.
		if (object.ReferenceEquals(left, right))
		{
			return true;
		}

		// Casting to object avoids calling this operator recursively.
		if ((object)left == null || (object)right == null)
		{
			return false;
		}

		return left.Equals(right);
	}

	/// <summary>
	/// Inequality comparer to know if s do not reference the same instance
	/// of any <see cref="StringDictionaryItem"/> object.    
	/// </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	///
	/// <param name="left">	 The left. </param>
	/// <param name="right"> The right. </param>
	///
	/// <returns> true if the parameters are not considered equal under the
	/// implementations of operator ==; otherwise, false. </returns>
	public static bool operator !=(StringDictionaryItem left, StringDictionaryItem right)
	{
		// Defined through == so the two operators never disagree.
		return !(left == right);
	}

	/// <summary> The key. </summary>
	private string m_key;
	/// <summary> The value. </summary>
	private string m_value;
}
}
