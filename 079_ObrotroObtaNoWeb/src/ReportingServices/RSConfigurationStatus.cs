using System.Collections;
using System.Threading;
using Obrotro.ObtaNo.Web;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  <see cref="RSConfigurationStatus"/> tracks configuration results while reports are
	/// being uploaded to the report server.
	/// </summary>
	public class RSConfigurationStatus
	{
		/// <summary>
		/// Every caller shares this one key, so at most one status is cached at a time.
		/// </summary>
		private const string StatusCacheName = "RSConfigStatus";

		/// <summary>
		/// Not synchronized; SyncRoot is provided for callers to lock while adding or reading
		/// results.
		/// </summary>
		private ArrayList _results = new ArrayList();

		private bool _isComplete;
		private object _syncRoot;

		/// <summary>
		///  Initializes an instance of <see cref="RSConfigurationStatus"/>.
		/// </summary>
		public RSConfigurationStatus() {}

		/// <summary>
		///  Retrieves or sets a value indicating if the upload is complete.
		/// </summary>
		/// <value>True if all reports are uploaded successfully; otherwise false.</value>
		public bool IsComplete
		{
			get{ return _isComplete; }
			set { _isComplete = value; }
		}

		/// <summary>
		///  Retrieves a list of all result descriptions.
		/// </summary>
		/// <value>A populated <see cref="ArrayList"/>.</value>
		public ArrayList Results
		{
			get { return _results; }
		}

		/// <summary>
		///  Clears the status from the cached location so it's never returned to consumers again.
		/// </summary>
		public static void ClearCachedStatus()
		{
			CacheUtility.Clear(StatusCacheName);
		}

		/// <summary>
		///  Retrieves an instance of this class from the cached location.
		/// </summary>
		/// <returns>An instance of <see cref="RSConfigurationStatus"/> or null if none exist.</returns>
		public static RSConfigurationStatus GetCachedStatus()
		{
			return GetCachedStatus(false);
		}

		/// <summary>
		///  Retrieves an instance of this class from the cached location.
		/// </summary>
		/// <param name="create">If true, creates a new instance if no cached instance exists.</param>
		/// <returns>An instance of <see cref="RSConfigurationStatus"/> or null if none exist.</returns>
		public static RSConfigurationStatus GetCachedStatus(bool create)
		{
			// If anything of another type is stored under this key, the cast throws
			// InvalidCastException.
			RSConfigurationStatus status = (RSConfigurationStatus)CacheUtility.Get(StatusCacheName);

			if(status == null)
			{
				// Without create, a missing status returns null and nothing is cached.
				if(create)
				{
					status = new RSConfigurationStatus();
					// The new instance is cached before it is returned, so later calls with create
					// false find it.
					CacheUtility.Set(StatusCacheName, status);
				}
			}
			return status;
		}

		/// <summary>
		///  Retrieves a sync root object that can be used to lock this instance.
		/// </summary>
		/// <value>An <see cref="object"/> that can be used with <see cref="Monitor"/>.</value>
		public object SyncRoot
		{
			get
			{
				if(_syncRoot == null)
				{
					// Created on first access and returned on every later access.
					_syncRoot = new object();
				}
				return _syncRoot;
			}
		}
	}
}
