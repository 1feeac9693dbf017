/*
 * Holds string settings keyed by name, parsed from and written back to a flat "key=value" list
 * joined by a delimiter ('|' by default). The string constructors feed the text to Add(string),
 * which splits it into pairs; the indexer, Get, Set and Remove then work on single entries, and
 * ToString joins all entries back with the same delimiter, so "a=1|b=2" goes in and comes out
 * unchanged.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Text;

namespace Obrotro.ObtaNo.BusinessLogic 
{
	[Serializable]
	public class KeyValueCollection : NameObjectCollectionBase
	{
		public const char DefaultDelimiter = '|';
		private char _delimiter = DefaultDelimiter;

		public KeyValueCollection()
		{
		}

		public KeyValueCollection(int capacity) : base(capacity)
		{
		}

		public KeyValueCollection(string values)
		{
			Add(values);
		}

		/// <summary>
		/// Delimiter is set before Add so the text is split on it rather than on '|'.
		/// </summary>
		public KeyValueCollection(string values, char delimiter)
		{
			Delimiter = delimiter;
			Add(values);
		}

		public KeyValueCollection(IEqualityComparer comparer) : base(comparer)
		{
		}

		protected KeyValueCollection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public KeyValueCollection(int capacity, IEqualityComparer comparer) : base(capacity, comparer)
		{
		}

		public string this[string key]
		{
			get
			{
				return (string) BaseGet(key);
			}
			set
			{
				BaseSet(key, value);
			}
		}

		public string[] AllKeys
		{
			get
			{
				return BaseGetAllKeys();
			}
		}

		public string[] AllValues
		{
			get
			{
				return (string[]) BaseGetAllValues(Type.GetType("System.String"));
			}
		}

		public char Delimiter
		{
			get
			{
				return _delimiter;
			}
			set
			{
				_delimiter = value;
			}
		}

		public bool HasKeys
		{
			get
			{
				return BaseHasKeys();
			}
		}

		/// <summary>
		/// Each item is split at its first '=', so "a=b=c" gives key "a" and value "b=c"; items
		/// without '=' are skipped, so an empty string adds nothing.
		/// </summary>
		public void Add(string values)
		{
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}

			string[] items = values.Split(Delimiter);
			foreach (string item in items)
			{
				int separator = item.IndexOf('=');
				if (separator >= 0)
				{
					string key = item.Substring(0, separator);
					string value = item.Substring(separator + 1);
					Add(key, value);
				}
			}
		}

		/// <summary>
		/// BaseAdd does not replace an existing key; use Set or the indexer to overwrite.
		/// </summary>
		public void Add(string key, string value)
		{
			BaseAdd(key, value);
		}

		public void Clear()
		{
			BaseClear();
		}

		public string Get(int index)
		{
			return (string) BaseGet(index);
		}

		public string Get(string name)
		{
			return (string) BaseGet(name);
		}

		public string GetKey(int index)
		{
			return BaseGetKey(index);
		}

		public void Remove(string key)
		{
			// Remove does not throw an exception if key does not exist
			BaseRemove(key);
		}

		public void RemoveAt(int index)
		{
			BaseRemoveAt(index);
		}

		public void Set(string key, string value)
		{
			BaseSet(key, value);
		}

		public override string ToString()
		{
			StringBuilder output = new StringBuilder();
			foreach (string key in Keys)
			{
				if (output.Length > 0)
				{
					output.Append(Delimiter);
				}
				output.AppendFormat("{0}={1}", key, Get(key));
			}
			return output.ToString();
		}
	}
}
