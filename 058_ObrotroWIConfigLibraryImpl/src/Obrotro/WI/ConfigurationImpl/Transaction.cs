using System;
using System.Collections.Generic;
using Obrotro.WI.Configuration;


namespace Obrotro.WI.ConfigurationImpl
{
	/// <summary>
	/// Keeps a stack of configurations. The bottom entry is the base configuration and each
	/// checkpoint pushes a clone of the current top. Configuration always reads the top entry, so
	/// edits go to the newest checkpoint.
	/// </summary>
	public class Transaction<T> : ITransaction<T>
		where T : IConfiguration
	{
		private Stack<T> stack;

		public Transaction(T configuration)
		{
			stack = new Stack<T>();
			stack.Push(configuration);
		}

		public T Configuration
		{
			get
			{
				return stack.Peek();
			}
		}

		public virtual void CreateCheckpoint()
		{
			// Clone goes through the factory's export/import round trip, so the checkpoint does
			// not share objects with the configuration below it.
			stack.Push((T) ConfigLibraryImpl.ConfigurationFactory.Clone(this.Configuration));
		}

		public virtual bool Commit()
		{
			bool finalize = false;
			// The top checkpoint is popped first. If only the base is left, the checkpoint's data
			// is copied into the base object, so the base keeps its identity. Otherwise the
			// checkpoint replaces the entry beneath it.
			T clone = stack.Pop();
			if (stack.Count == 1)
			{
				string exportedXml;
				clone.ExportConfiguration(out exportedXml);
				this.Configuration.ImportConfiguration(exportedXml);
				finalize = true;
			}
			else
			{
				stack.Pop();
				stack.Push(clone);
			}
			// True only when the commit reached the base configuration.
			return finalize;
		}

		public virtual bool Rollback()
		{
			// The base entry is never popped here. Returns true when the rollback leaves only the
			// base.
			if (stack.Count == 1)
			{
				throw new InvalidOperationException("Transaction invalid: Base configuration cannot be rolled back.");
			}
			else
			{
				stack.Pop();
				return stack.Count == 1;
			}
		}

		IConfiguration ITransaction.Configuration
		{
			get
			{
				return this.Configuration;
			}
		}

		public int Depth
		{
			get
			{
				// The base does not count. A new transaction has depth 0, and depth 2 after two
				// checkpoints.
				return stack.Count-1;
			}
		}
	}

	/// <summary>
	/// A set of operations on an <code>IConfiguration</code> that are applied atomically.
	/// </summary>
	/// <remarks>
	/// Transactions ensure that the consumer of the <code>IConfiguration</code> interface does not get in an inconsistent state when a series of
	/// <code>IConfiguration</code> operations is being executed.
	///
	/// This class provides a thin wrapper around <code>IConfiguration</code>, so that a consumer of <code>IConfiguration</code>
	/// can perform a series of changes and validate them before committing them to the base configuration.
	/// </remarks>
	public class Transaction : Transaction<IConfiguration>
	{
		public Transaction(IConfiguration configuration) : base(configuration)
		{
		}
	}
}
