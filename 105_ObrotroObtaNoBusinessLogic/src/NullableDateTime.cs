/*
 * Wraps a DateTime that may be absent, treating null and DBNull.Value alike as absent; DateTime
 * throws when absent, while Value returns null.
 */
using System;

namespace Obrotro.ObtaNo.BusinessLogic 
{
	public class NullableDateTime
	{
		private DateTime _dateTime;
		private bool _isNull;

		public NullableDateTime()
		{
			_isNull = true;
		}

		public NullableDateTime(object value)
		{
			Set(value);
		}

		public DateTime DateTime
		{
			get
			{
				if (_isNull)
				{
					throw new Exception("DateTime is null");
				}
				return _dateTime;
			}
			set
			{
				_dateTime = value;
				_isNull = false;
			}
		}

		public bool IsNull
		{
			get
			{
				return _isNull;
			}
		}

		public object Value
		{
			get
			{
				if (!_isNull)
				{
					return _dateTime;
				}
				return null;
			}
			set
			{
				Set(value);
			}
		}

		/// <summary>
		/// The cast runs before any field is written, so a non-DateTime argument throws
		/// InvalidCastException and leaves the old state intact.
		/// </summary>
		public void Set(object dateTime)
		{
			if (dateTime == null || dateTime == DBNull.Value)
			{
				_isNull = true;
				return;
			}
			_dateTime = (DateTime) dateTime;
			_isNull = false;
		}
	}
}
