/*
 * Walks a native list through two subclass calls: MoveNext asks GetFirst on the first step and
 * GetNext after that, and keeps the returned pointer, which Current passes to ConvertToManaged on
 * every read. A zero pointer ends the walk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NetRadePkg
{
	internal abstract class BaseEnumerator<T> : IEnumerable<T>, IEnumerator<T>
	{
		public virtual IEnumerator<T> GetEnumerator()
		{
			// The object is its own enumerator, so every GetEnumerator call shares one position
			// rather than starting a fresh walk.
			return this;
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumeratorUntyped();
		}
		public virtual IEnumerator GetEnumeratorUntyped()
		{
			return this.GetEnumerator();
		}

		public virtual IntPtr EnumerationContext
		{
			get
			{
				return this.enumerationContext;
			}
		}

		public abstract T ConvertToManaged(IntPtr current);

		public virtual T Current
		{
			get
			{
				return this.ConvertToManaged(this.current);
			}
		}

		object IEnumerator.Current
		{
			get
			{
				return this.Current;
			}
		}

		public BaseEnumerator(IntPtr enumerationContext)
		{
			this.enumerationContext = enumerationContext;
			this.Reset();
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		public virtual void Reset()
		{
			this.first = true;
			this.current = IntPtr.Zero;
		}

		public abstract IntPtr GetFirst();

		public abstract IntPtr GetNext();

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			if (this.first)
			{
				IntPtr first = this.GetFirst();
				this.current = first;
			}
			else
			{
				IntPtr next = this.GetNext();
				this.current = next;
			}
			this.first = false;
			// A zero pointer from either call ends the walk; first stays false, so another
			// MoveNext calls GetNext again unless Reset runs first.
			return this.current != IntPtr.Zero;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
		{
		}
		private IntPtr enumerationContext;
		private IntPtr current;
		private bool first;
	}
}
