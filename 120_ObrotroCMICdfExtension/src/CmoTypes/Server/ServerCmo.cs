using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Ironring.Management.MMC;

using Obrotro.CMI;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CdfExtension.CFC.Tasks;
using Obrotro.CMI.CdfExtension.CmoTypes.TraceSession;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.Data;

using CdfSvcLib;

namespace Obrotro.CMI.CdfExtension.CmoTypes.Server
{
	/// <summary>
	/// Representation of a member object (typically a server)
	/// </summary>
	[Serializable]
	public class ServerCmo : ICmo2, System.Runtime.Serialization.ISerializable,
		System.Runtime.Serialization.IDeserializationCallback, IRefreshable, IErrorString
	{
		/// <summary>
		/// Server name.
		/// </summary>
		private string m_serverName = "";
        		
		/// <summary>
		/// Cbo type name. For farm member type only.
		/// </summary>
		private string m_cboTypeName = "";

		/// <summary>
		/// An optional identifier for use by the CBO.
		/// </summary>
		private string m_globalObjectIdentifier = "";


		private _TRACE_SESSION_STATE m_traceSessionState = _TRACE_SESSION_STATE.TRACE_SESSION_NOTRUNNING;
		private int m_traceSessionHandle = -1;
		private int m_traceSessionMaxLogSize = 0;
		private int m_traceSessionLogFileSizeInKB = 0;
		private TraceSettings.LogFileModeEnum m_traceSessionLogFileMode = TraceSettings.LogFileModeEnum.Sequential;
		private string m_traceSessionLogFilePath = "";
		private string m_traceSessionSettingFile = "";



		private AlarmState m_alarmState;

		[NonSerialized]
		CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

		private bool m_bComInitialized = false;

		private CollectionOfICmo m_tsCollection = new CollectionOfICmo();

		[NonSerialized]
		private Extension m_extension = null;
		
		/// <summary>
		/// COM Interop Interface related declarations
		/// </summary>
		#region COM Interop Interface

		// COM SetProxyBlanket declarations
		[DllImport("ole32.dll")]
		private static extern int CoSetProxyBlanket(IntPtr pProxy, int dwAuthnSvc, 
			int dwAuthzSvc, IntPtr pServerPrincName, int pAuthnLevel, int pImpLevel, 
			IntPtr pAuthInfo, int capabilities);

		/// <summary>
		/// COM Proxy blanket declarations based on OS version
		/// </summary>
		static private IntPtr pServerPrincName;
		/// <summary>
		/// Chosen once per process from the OS major version. Below 5 a null principal is passed,
		/// otherwise the default-principal marker noted on that branch.
		/// </summary>
		static ServerCmo()
		{
			OperatingSystem os = System.Environment.OSVersion;
			if(os.Version.Major < 5)
			{
				pServerPrincName = IntPtr.Zero; //null
			}
			else //win2000 or above
			{
				pServerPrincName = new IntPtr(-1); //COLE_DEFAULT_PRINCIPAL
			}
		}

		/// <summary>
		/// CDFCOM marshaling function.
		/// </summary>
		private CdfSvcLib.IFastCallCdf GetIFastCallCdf()
		{
			Type CdfType = typeof(CdfSvcLib.FastCallCdfClass);
			Guid guid = CdfType.GUID;
			// Each call activates a new instance on the machine named by Name. throwOnError true
			// makes an unknown class fail here. Every caller releases the returned object with
			// ReleaseComObject after one call.
			Type objType = CdfType.IsCOMObject ? Type.GetTypeFromCLSID(guid, this.Name, true) : CdfType;

			object obj = null;
			CdfSvcLib.IFastCallCdf iface =null; 
			IntPtr pInterface = IntPtr.Zero;
			// The pointer returned by GetComInterfaceForObject holds its own reference, so it is
			// released straight after CoSetProxyBlanket and before hr is checked. The blanket is
			// set on the proxy behind iface, so later calls made through the returned iface use
			// these settings.
			try
			{
				// The class made in this process is told the server it stands for.
				obj = CdfType.IsCOMObject ? Activator.CreateInstance(objType) : Activator.CreateInstance(objType, this.Name);
				iface = obj as CdfSvcLib.IFastCallCdf;

				// Check that the object has the FastCallCdf interface
				if (null == iface)
					throw new NullReferenceException("object is null");					
				if (!Marshal.IsComObject(iface))
					return iface;

				// Get a pointer to the object's FastCallCdf interface
				pInterface = Marshal.GetComInterfaceForObject(iface
					, typeof(CdfSvcLib.IFastCallCdf));

				// Check that a valid interface pointer was got
				if (IntPtr.Zero == pInterface)													
                    throw new NullReferenceException("can't get COM interface for object");

				// Indicate that the proxy for the FastCallCdf interface of the server 
				// should apply the impersonation level login on every call
				int hr = CoSetProxyBlanket(pInterface, 
					10, // RPC_C_AUTHN_WINNT
					0, // RPC_C_AUTHZ_NONE
					pServerPrincName, 
					6, // RPC_C_AUTHN_LEVEL_PKT_PRIVACY
					3, // RPC_C_IMP_LEVEL_IMPERSONATE
					IntPtr.Zero,
					0 );

				// Release the interface
				Marshal.Release( pInterface );
			
				// Check the return value
				if (hr < 0)
					Marshal.ThrowExceptionForHR(hr);
			}
			catch(Exception e)
			{
				throw e;
			}

			return iface;
		}
		#endregion

		/// <summary>
		/// Initializes this Cmo and its children.
		/// </summary>
		public void InitializeCDFCom()
		{
			// Cleared first so any early return, on COM failure or with no providers, leaves the
			// object uninitialized. UpdateSessionStatus then makes no remote call and never offers
			// the start task.
			m_bComInitialized = false;

				
			_TRACE_PROVIDERS providers = new _TRACE_PROVIDERS();
				
			providers.numOfProviders = 0;

			try
			{
				// Get All available trace providers

				CdfSvcLib.IFastCallCdf fc =GetIFastCallCdf();
				fc.GetServerTraceProviders(ref providers);
				if (Marshal.IsComObject(fc)) Marshal.ReleaseComObject(fc);
            }
			catch(Exception e)
			{
				HandleCOMError(e);
				return ;
			}

			// With no providers the task list and session fields stay as they were, and there is
			// nothing to free.
			if (providers.numOfProviders == 0)
				return;

			// Merge providers
			TraceSettings setting = MarshalProvidersToSettings(providers);
			// Merged into the global provider list, which MarshalSettingsToProviders later uses as
			// a filter. A provider unknown there is never sent to a server.
			TraceSettings.GlobalTraceProviders.MergeProvidersFromSettings(setting);
			// Freed only after MarshalProvidersToSettings has copied the values into managed
			// objects.
			FreeTraceProviders(providers);

			bool bRunning = false;
			try
			{
				// Update trace session status
				_TRACE_SESSIONS traceSessions = new _TRACE_SESSIONS();
				CdfSvcLib.IFastCallCdf fc =GetIFastCallCdf();
				fc.EnumerateTraceSessions(ref traceSessions);
				if (Marshal.IsComObject(fc)) Marshal.ReleaseComObject(fc);

				CollectionOfICmiTask tasks = new CollectionOfICmiTask();
				bRunning = (traceSessions.numOfSessions > 0 ? true:false);
				if (bRunning)
				{
					IntPtr p = traceSessions.Sessions;
					_TRACE_SESSION session = (_TRACE_SESSION)Marshal.PtrToStructure(p, 
						typeof(_TRACE_SESSION));
						
					// The fields are copied out of the native block first. The block and the
					// strings it points to are freed right after, so session must never be read
					// from p again. Only the first enumerated session is used.
					FreeTraceSessions(traceSessions);

					m_traceSessionHandle = session.hCDFSession;

					if (session.LogFileMode == _LOGFILE_MODE.LOGFILE_CIRCULAR)
						m_traceSessionLogFileMode = TraceSettings.LogFileModeEnum.Circular;
					else
						m_traceSessionLogFileMode = TraceSettings.LogFileModeEnum.Sequential;
					m_traceSessionState = session.State;
					m_traceSessionMaxLogSize = session.MaxLogFileSize;
					m_traceSessionLogFileSizeInKB = session.NumKBytesWritten;
					m_traceSessionLogFilePath = session.LogFilePath;
					m_traceSessionSettingFile = session.SettingFileNameInfoOnly;
					
					m_tsCollection.Clear();					
					TraceSessionCmo traceSession = new TraceSessionCmo(this, m_extension);
					m_tsCollection.Add(traceSession);

					// Show this start button to allow clean running session, so that we can reset
					// cdf status.
					//
					if (m_traceSessionState == _TRACE_SESSION_STATE.TRACE_SESSION_COPYPENDING)
					{
						tasks.Add(StartTraceSession.Instance);
						m_cachedTraceSessionState = 
							Localizer.Load("CDF_CMO_TASK_","$TraceStateCopyPending");
					}
					else if (m_traceSessionState == _TRACE_SESSION_STATE.TRACE_SESSION_RUNNING)
					{
						m_cachedTraceSessionState = 
							Localizer.Load("CDF_CMO_TASK_","$TraceStateRunning");
					}
					else
					{
						m_cachedTraceSessionState = 
							Localizer.Load("CDF_CMO_TASK_","$TraceStateNotRunning");
					}
				}
				else
				{
					// Installation task
					//
					tasks.Add(StartTraceSession.Instance);
					m_cachedTraceSessionState = 
						Localizer.Load("CDF_CMO_TASK_","$TraceStateNotRunning");

				}
				tasks.Add(CollectSystemInfo.Instance);
				tasks.Add(PackageCollectedInfo.Instance);
				tasks.Add(ListTraceSession.Instance);
				m_tasks = tasks;
			}
			catch(Exception e)
			{
				HandleCOMError(e);
				return ;
			}

			m_bComInitialized = true;
            return ;
		}


		/// <summary>
		/// Starts tracing on the server using a trace settings.
		/// </summary>
		public	bool	StartTraceSessionUsingSetting(TraceSettings	setting) 
		{
			bool bRet = true;

			// 1, start the session w/o provider info
			_TRACE_SESSION session = new _TRACE_SESSION();
			session.hCDFSession = 0;
			session.LogFilePath = "";
			session.NumKBytesWritten = 0;

			session.SessionName = TraceSettings.SessionName;
			switch(setting.LogFileMode)
			{
				case TraceSettings.LogFileModeEnum.Circular:
					session.LogFileMode = _LOGFILE_MODE.LOGFILE_CIRCULAR;
					break;
				case TraceSettings.LogFileModeEnum.Sequential:
					session.LogFileMode = _LOGFILE_MODE.LOGFILE_SEQUENTIAL;
					break;
			}
			session.MaxLogFileSize = setting.LogFileSize;
			session.SettingFileNameInfoOnly = setting.SettingFile;

			// 2, marshal provider list into COM structure
			_TRACE_PROVIDERS providerList = MarshalSettingsToProviders(setting);

			// An empty list means no enabled, known provider. The session is not started, and no
			// native buffer exists to free.
			if (providerList.numOfProviders == 0)
				return false;

			try
			{
				CdfSvcLib.IFastCallCdf fc =GetIFastCallCdf();
				fc.StartTraceSession(ref session, ref providerList);
				if (Marshal.IsComObject(fc)) Marshal.ReleaseComObject(fc);

				// StartTraceSession fills in the handle, state, sizes and path through the ref
				// structure, and these replace the local copy.
				m_traceSessionHandle = session.hCDFSession;

				if (session.LogFileMode == _LOGFILE_MODE.LOGFILE_CIRCULAR)
					m_traceSessionLogFileMode = TraceSettings.LogFileModeEnum.Circular;
				else
					m_traceSessionLogFileMode = TraceSettings.LogFileModeEnum.Sequential;
				m_traceSessionState = session.State;
				m_traceSessionMaxLogSize = session.MaxLogFileSize;
				m_traceSessionLogFileSizeInKB = session.NumKBytesWritten;
				m_traceSessionLogFilePath = session.LogFilePath;
				m_traceSessionSettingFile = session.SettingFileNameInfoOnly;

				// Reset Task
				CollectionOfICmiTask tasks = new CollectionOfICmiTask();
				tasks.AddRange(m_tasks);
				tasks.Remove(StartTraceSession.Instance);
				m_tasks = tasks;

				TraceSessionCmo traceSession = new TraceSessionCmo(this, m_extension);
				m_tsCollection.Clear();					
				m_tsCollection.Add(traceSession);

				m_cachedTraceSessionState = 
					Localizer.Load("CDF_CMO_TASK_","$TraceStateRunning");

				m_extension.Framework.NoteCmoChanged(this,NotificationFlags.ChildrenChanged);

			}
			catch(Exception e)
			{
				HandleCOMError(e);
				bRet = false;
			}


			// Runs on success and on failure alike, so an allocated provider buffer is always
			// freed.
			FreeTraceProviders(providerList);

			return bRet;
		}

		/// <summary>
		/// Applies a trace settings to the trace session.
		/// </summary>
		public	bool	ApplyTraceSettingsToSession(TraceSettings	settings) 
		{
			bool bRet = true;
			_TRACE_PROVIDERS providerList = MarshalSettingsToProviders(settings);

			if (providerList.numOfProviders == 0)
				return false;

			try
			{
				CdfSvcLib.IFastCallCdf fc =GetIFastCallCdf();
				fc.SetSessionTraceProviders(m_traceSessionHandle, ref providerList);
				if (Marshal.IsComObject(fc)) Marshal.ReleaseComObject(fc);
			}
			catch(Exception e)
			{
				HandleCOMError(e);
				bRet = false;
			}

			FreeTraceProviders(providerList);

			return bRet;
		}

		/// <summary>
		/// Stops the trace session and leaves it in "copy pending" state.
		/// </summary>
		public	bool	StopRunningSession() 
		{
			
			_TRACE_SESSION lastSession = new _TRACE_SESSION();
			try
			{
				CdfSvcLib.IFastCallCdf fc =GetIFastCallCdf();
				fc.StopTraceSession(m_traceSessionHandle,1, 
					_TRACE_SESSION_STATE.TRACE_SESSION_COPYPENDING, ref lastSession);
				if (Marshal.IsComObject(fc)) Marshal.ReleaseComObject(fc);
			}
			catch(Exception e)
			{
				HandleCOMError(e);
				return false;
			}

			// The local state is set to copy pending directly. The other fields come from the
			// structure returned by the stop call.
			m_traceSessionState = _TRACE_SESSION_STATE.TRACE_SESSION_COPYPENDING;

			if (lastSession.LogFileMode == _LOGFILE_MODE.LOGFILE_CIRCULAR)
				m_traceSessionLogFileMode = TraceSettings.LogFileModeEnum.Circular;
			else
				m_traceSessionLogFileMode = TraceSettings.LogFileModeEnum.Sequential;
			m_traceSessionMaxLogSize = lastSession.MaxLogFileSize;
			m_traceSessionLogFileSizeInKB = lastSession.NumKBytesWritten;
			m_traceSessionLogFilePath = lastSession.LogFilePath;
			m_traceSessionSettingFile = lastSession.SettingFileNameInfoOnly;

			// Add in start task

			CollectionOfICmiTask tasks = new CollectionOfICmiTask();
			tasks.AddRange(m_tasks);
			// Start is offered again in copy-pending state, matching the rule in
			// UpdateSessionStatus.
			tasks.Add(StartTraceSession.Instance);
			m_tasks = tasks;

			m_cachedTraceSessionState = 
				Localizer.Load("CDF_CMO_TASK_","$TraceStateCopyPending");

			m_extension.Framework.NoteCmoChanged(this,NotificationFlags.ChildrenChanged);

			return true;
		}

		/// <summary>
		/// Copies the provider flags and levels of the current running trace session
		/// into a trace settings.
		/// </summary>
		public bool CopyProviderSettingForCurrentSession(TraceSettings settings)
		{
			// Judged by the locally cached state, as last set by this object or by
			// UpdateSessionStatus.
			if (m_traceSessionState !=
				_TRACE_SESSION_STATE.TRACE_SESSION_RUNNING)
				return false;

			_TRACE_PROVIDERS providers = new _TRACE_PROVIDERS();

			providers.numOfProviders = 0;

			// 1, get the trace providers of the session
			try
			{
				CdfSvcLib.IFastCallCdf fc =GetIFastCallCdf();
				fc.GetSessionTraceProviders(m_traceSessionHandle, ref providers);
				if (Marshal.IsComObject(fc)) Marshal.ReleaseComObject(fc);
			}
			catch(Exception e)
			{
				HandleCOMError(e);
				return false;
			}

			TraceSettings currentSetting = MarshalProvidersToSettings(providers);
			FreeTraceProviders(providers);

			// Only flags and level are copied, and only onto providers already present in
			// settings. Session providers missing there are ignored, and providers absent from the
			// session keep their values.
			foreach(DictionaryEntry entry in currentSetting.TraceProviders)
			{
				TraceSettings.TraceProvider copy = (TraceSettings.TraceProvider) entry.Value;
				TraceSettings.TraceProvider orig = settings.FindProvider(copy.m_name);
				if (orig != null)
				{
					orig.m_flags = copy.m_flags;
					orig.m_level = copy.m_level;
				}
			}

			return true;
		}

		/// <summary>
		/// Resets the session status from "copy pending" to "stopped".
		/// </summary>
		public	bool ClearCopyPendingState() 
		{
			if (m_traceSessionState !=
				_TRACE_SESSION_STATE.TRACE_SESSION_COPYPENDING)
				return false;

			// Clear state in CDF module
			try
			{
				CdfSvcLib.IFastCallCdf fc =GetIFastCallCdf();
				fc.SetTraceSessionState(m_traceSessionHandle, 
					_TRACE_SESSION_STATE.TRACE_SESSION_NOTRUNNING);
				if (Marshal.IsComObject(fc)) Marshal.ReleaseComObject(fc);
				// The handle and state are reset only after the remote call succeeds. On failure
				// both are kept.
				m_traceSessionHandle = -1;

				m_traceSessionState = _TRACE_SESSION_STATE.TRACE_SESSION_NOTRUNNING;
				m_cachedTraceSessionState = 
					Localizer.Load("CDF_CMO_TASK_","$TraceStateNotRunning");
				// Reset Task
				//
				ICmo child = m_tsCollection[0];
				// The child is read before Clear so the deletion notice can name it. In
				// copy-pending state the collection holds the single TraceSessionCmo added when
				// the session was found or started.
				m_tsCollection.Clear();	
				m_extension.Framework.NoteCmoChanged(child, NotificationFlags.NotificationObjectDeleted);

			}
			catch(Exception e)
			{	
				HandleCOMError(e);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Macro function: Copy the log file from the server to CMI client
		/// </summary>
		public bool CopyLogFile()
		{
			if (m_traceSessionState !=
				_TRACE_SESSION_STATE.TRACE_SESSION_COPYPENDING)
				return false;
			// Copy file locally
			//
			try
			{
				// DataPath is joined by plain concatenation, so it must end with a separator.
				// Example: "C:\Data\" + "SRV1" + "\" with log "D:\Logs\cdf.etl" gives the target
				// "C:\Data\SRV1\cdf.etl". An existing copy is overwritten.
				string dropbox = m_extension.PersistInfo.DataPath + m_serverName
					+ @"\";
				if (!Directory.Exists(dropbox))
					Directory.CreateDirectory(dropbox);
				string target = Path.GetFullPath(dropbox 
					+ Path.GetFileName(m_traceSessionLogFilePath));
			    
				File.Copy(m_traceSessionLogFilePath, target, true );
			}
			catch(Exception)
			{
				// Any failure returns false without setting the COM error message, so
				// GetErrorString still reports the previous error.
				return false;
			}
			return true;
		}

		
		/// <summary>
		/// Updates the status of the trace session.
		/// </summary>
		public	bool UpdateSessionStatus() 
		{
			bool bHasFeature = false;

			// Without COM initialization no remote call is made. The task list is rebuilt without
			// the start task and the session child is removed.
			if (m_bComInitialized)
			{
				try
				{
					_TRACE_SESSIONS traceSessions = new _TRACE_SESSIONS();
					CdfSvcLib.IFastCallCdf fc =GetIFastCallCdf();
					fc.EnumerateTraceSessions(ref traceSessions);
					if (Marshal.IsComObject(fc)) Marshal.ReleaseComObject(fc);

					
					bHasFeature = (traceSessions.numOfSessions > 0 ? true:false);
					// When no session is found the cached session fields keep their last values.
					// Only the task list, the child collection and the status text change.
					if (bHasFeature)
					{
						IntPtr p = traceSessions.Sessions;
						_TRACE_SESSION session = (_TRACE_SESSION)Marshal.PtrToStructure(p, 
							typeof(_TRACE_SESSION));
						FreeTraceSessions(traceSessions);

						m_traceSessionHandle = session.hCDFSession;
						m_traceSessionState = session.State;
						if (session.LogFileMode == _LOGFILE_MODE.LOGFILE_CIRCULAR)
							m_traceSessionLogFileMode = TraceSettings.LogFileModeEnum.Circular;
						else
							m_traceSessionLogFileMode = TraceSettings.LogFileModeEnum.Sequential;
						m_traceSessionMaxLogSize = session.MaxLogFileSize;
						m_traceSessionLogFileSizeInKB = session.NumKBytesWritten;
						m_traceSessionLogFilePath = session.LogFilePath;
						m_traceSessionSettingFile = session.SettingFileNameInfoOnly;
					}
				}
				catch(Exception e)
				{	
					HandleCOMError(e);
					// Unlike the other operations, a COM failure here is rethrown after the
					// message is recorded, so Refresh passes it on to its caller.
					throw (e);
				}
			}
			CollectionOfICmiTask tasks = new CollectionOfICmiTask();
			if (m_bComInitialized)
			{
				// Start is offered when no session exists or when the last session awaits its log
				// copy.
				if (!bHasFeature || m_traceSessionState == _TRACE_SESSION_STATE.TRACE_SESSION_COPYPENDING)
					tasks.Add(StartTraceSession.Instance);
			}
			tasks.Add(CollectSystemInfo.Instance);
			tasks.Add(PackageCollectedInfo.Instance);
			tasks.Add(ListTraceSession.Instance);
			m_tasks = tasks;
			
			// Refresh Tracesession
			//
			m_tsCollection.Clear();
			if (bHasFeature)
			{
				TraceSessionCmo traceSession = new TraceSessionCmo(this, m_extension);
				m_tsCollection.Add(traceSession);
			}

			if (bHasFeature)
			{
				if (m_traceSessionState == _TRACE_SESSION_STATE.TRACE_SESSION_COPYPENDING)
				{
					m_cachedTraceSessionState = 
						Localizer.Load("CDF_CMO_TASK_","$TraceStateCopyPending");
				}
				else if (m_traceSessionState == _TRACE_SESSION_STATE.TRACE_SESSION_RUNNING)
				{
					m_cachedTraceSessionState = 
						Localizer.Load("CDF_CMO_TASK_","$TraceStateRunning");
				}
				else
				{
					m_cachedTraceSessionState = 
						Localizer.Load("CDF_CMO_TASK_","$TraceStateNotRunning");
				}
			}
			else
			{
				m_cachedTraceSessionState = 
					Localizer.Load("CDF_CMO_TASK_","$TraceStateNotRunning");
			}
			// Force UI to change
			m_extension.Framework.NoteCmoChanged(this,NotificationFlags.ChildrenChanged);

			// True when the server reports at least one session.
			return bHasFeature;
		}

		public CollectionOfICmo GetListOfTraceSessions()
		{
			return m_tsCollection;
		}

		/// <summary>
		/// Marshal a TracesSettings to native COM structure
		/// </summary>
		private _TRACE_PROVIDERS MarshalSettingsToProviders(TraceSettings settings)
		{
			_TRACE_PROVIDERS providers = new _TRACE_PROVIDERS();
			providers.numOfProviders = 0;

			// First build a list of providers
			ArrayList providerList = new ArrayList();
			// Only providers with non-zero flags that also appear in the global provider list are
			// sent.
			foreach(DictionaryEntry entry in settings.TraceProviders)
			{
				TraceSettings.TraceProvider p = (TraceSettings.TraceProvider) entry.Value;
				// Only add enabled provider
				if (p.m_flags != 0 
					&& TraceSettings.GlobalTraceProviders.FindProvider(p.m_name) != null)
					providerList.Add(p);
			}

			// Returned with numOfProviders 0 and Providers unset. Callers test the count and
			// return before FreeTraceProviders.
			if (providerList.Count == 0)
				return providers;

			// Marshal native structure
			int nBytes = providerList.Count * Marshal.SizeOf( 
				typeof(_TRACE_PROVIDER));
			// Elements are laid out back to back: three providers take 3 * SizeOf(_TRACE_PROVIDER)
			// bytes.
			IntPtr p2 = (IntPtr)0;

			try
			{
				p2 = Marshal.AllocCoTaskMem(nBytes);
			}
			catch(OutOfMemoryException)
			{
				// On allocation failure the empty structure is returned, which callers treat as
				// having no enabled provider.
				return providers;
			}
			long curPtr2 = (long)p2;
			foreach(TraceSettings.TraceProvider p in providerList)
			{
				// The buffer is freshly allocated, hence StructureToPtr with fDeleteOld false. Any
				// strings it allocates are released later by DestroyStructure in
				// FreeTraceProviders.
				_TRACE_PROVIDER provider = new _TRACE_PROVIDER();
				provider.ProviderName = ""; // Not used anyway
				provider.Guid = p.m_guid;
				provider.Flag = p.m_flags;
				provider.Level = p.m_level;

				// Let marshaller do the dirty work
				Marshal.StructureToPtr(provider, (IntPtr)curPtr2, false);

				curPtr2 += Marshal.SizeOf( typeof(_TRACE_PROVIDER));
			}
			
			providers.numOfProviders = providerList.Count;
			providers.Providers = p2;

			return providers;
		}

		/// <summary>
		/// Marshal a native COM structure to TracesSettings 
		/// </summary>
		private TraceSettings MarshalProvidersToSettings(_TRACE_PROVIDERS providers)
		{
			TraceSettings setting = new TraceSettings();

			if (providers.numOfProviders == 0)
				return setting;

			IntPtr p = providers.Providers;
			int numProviders = providers.numOfProviders;
			long curPtr = (long)p;

			for(int i = 0; i<numProviders; i++)
			{
				// Let Marshaller to the fix up
				_TRACE_PROVIDER provider = (_TRACE_PROVIDER)
					Marshal.PtrToStructure((IntPtr) curPtr, typeof(_TRACE_PROVIDER));

				// Providers are keyed by name, so a repeated name keeps its first entry. bEnabled
				// counts as true for any non-zero value.
				if (setting.FindProvider(provider.ProviderName) == null)
				{
					setting.AddProvider(new TraceSettings.TraceProvider(
						provider.ProviderName, provider.Guid, (UInt32)provider.Flag, (UInt32)provider.Level,
						(provider.bEnabled==0?false:true)));
				}
				curPtr += Marshal.SizeOf( typeof(_TRACE_PROVIDER));
			}

			return setting;
		}

		/// <summary>
		/// Free a native trace provider list
		/// </summary>
		private void FreeTraceProviders(_TRACE_PROVIDERS providers)
		{
			// A zero count returns at once and touches no buffer.
			if (providers.numOfProviders == 0)
				return;

			IntPtr p = providers.Providers;
			int numProviders = providers.numOfProviders;
			long curPtr = (long)p;
			for(int i = 0; i<numProviders; i++)
			{
				// DestroyStructure frees what each element points to, and the array itself goes
				// last with FreeCoTaskMem. The buffer must therefore come from the COM task
				// allocator.
				Marshal.DestroyStructure((IntPtr)curPtr, typeof(_TRACE_PROVIDER));
				curPtr += Marshal.SizeOf( typeof(_TRACE_PROVIDER));
			}
			Marshal.FreeCoTaskMem(providers.Providers);
		}

		/// <summary>
		/// Free a native trace session list 
		/// </summary>
		private void FreeTraceSessions(_TRACE_SESSIONS sessions)
		{
			if (sessions.numOfSessions == 0)
				return;

			IntPtr p = sessions.Sessions;
			int numSessions = sessions.numOfSessions;
			long curPtr = (long)p;
			for(int i = 0; i<numSessions; i++)
			{
				Marshal.DestroyStructure((IntPtr)curPtr, typeof(_TRACE_SESSION));
				curPtr += Marshal.SizeOf( typeof(_TRACE_SESSION));
			}
			Marshal.FreeCoTaskMem(sessions.Sessions);
		}

		/// <summary>
		/// Process COM errors 
		/// </summary>
		private bool	HandleCOMError(Exception ex)
		{
			// Returns true only for a COMException. A message is always stored for GetErrorString:
			// the listed service codes map to localized text, while other codes and non-COM
			// exceptions keep the exception's own message.
			bool bRet = false;
			// Handle COM error
			if (ex is System.Runtime.InteropServices.COMException)
			{
				bRet = true;
				COMException com = ex as COMException;
				switch(com.ErrorCode)
				{
					default:
						m_COMErrorMsg = com.Message;
						break;
					case -2147220736: // CDFCOM_E_TRSESSION_EXISTS
						m_COMErrorMsg = Localizer.Load("CDF_COM_",
							"$CDFCOM_E_TRSESSION_EXISTS");
						break;
					case -2147220735: // CDFCOM_E_TRSESSION_DOESNOT_EXIST
						m_COMErrorMsg = Localizer.Load("CDF_COM_",
							"$CDFCOM_E_TRSESSION_DOESNOT_EXIST");
						break;
					case -2147220734: // CDFCOM_E_PROVIDER_EXISTS
						m_COMErrorMsg = Localizer.Load("CDF_COM_",
							"$CDFCOM_E_PROVIDER_EXISTS");
						break;
					case -2147220733: // CDFCOM_E_PROVIDER_DOESNOT_EXIST
						m_COMErrorMsg = Localizer.Load("CDF_COM_",
							"$CDFCOM_E_PROVIDER_DOESNOT_EXIST");
						break;
					case -2147220732: // CDFCOM_E_INVALID_PROVIDER
						m_COMErrorMsg = Localizer.Load("CDF_COM_",
							"$CDFCOM_E_INVALID_PROVIDER");
						break;
					case -2147220731: // CDFCOM_E_INVALID_PROVIDERS
						m_COMErrorMsg = Localizer.Load("CDF_COM_",
							"$CDFCOM_E_INVALID_PROVIDERS");
						break;
					case -2147220730: // CDFCOM_E_IMPERSONATION_FAILED
						m_COMErrorMsg = Localizer.Load("CDF_COM_",
							"$CDFCOM_E_IMPERSONATION_FAILED");
						break;
					case -2147220729: // CDFCOM_E_LOGFILE_COMPRESS_FAILED
						m_COMErrorMsg = Localizer.Load("CDF_COM_",
							"$CDFCOM_E_LOGFILE_COMPRESS_FAILED");
						break;
					case -2147220728: // CDFCOM_E_MAX_TRSESSION_REACHED
						m_COMErrorMsg = Localizer.Load("CDF_COM_",
							"$CDFCOM_E_MAX_TRSESSION_REACHED");
						break;
					case -2147220727: // CDFCOM_E_TRSESSION_NOTRUNNING
						m_COMErrorMsg = Localizer.Load("CDF_COM_",
							"$CDFCOM_E_TRSESSION_NOTRUNNING");
						break;
				}
			}
			else
			{
				m_COMErrorMsg = ex.Message;
			}
			return bRet;
		}

		private string m_cachedTraceSessionState;
		private string m_COMErrorMsg;

		/// <summary>
		/// Public accessors to its members (to be displayed on the UI)
		/// </summary>
		#region Public accessors
		/// <summary>
		/// Server name.
		/// </summary>
		[CmiDetailColumn(0, 120, "$Column_ServerName")]
		public	string	Name
		{
			get
			{
				return m_serverName;
			}
		}

		[CmiDetailColumn(30, 160, "$Column_ServerTraceSessionStatus", false)]
		public string TraceSessionStatus 
		{
			get
			{
				return m_cachedTraceSessionState;
			}
		}

		public	string	TraceSessionSettingFile
		{
			get
			{
				return m_traceSessionSettingFile;
			}
		}

		public	string	TraceSessionLogFileSize
		{
			get 
			{
				string szRet;
				// Sizes below 1024 KB are shown whole in KB, larger ones in MB with two decimals:
				// 500 gives "500" and 1536 gives "1.50". Group and decimal separators follow the
				// current culture.
				if (m_traceSessionLogFileSizeInKB < 1024)
				{
					szRet = m_traceSessionLogFileSizeInKB.ToString("#,##0") 
						+ Localizer.Load("CDF_CMO_TASK_", "$KILOBYTE");
				}
				else
				{
					szRet = ((double)m_traceSessionLogFileSizeInKB/1024.0).ToString("#,##0.00")
						+ Localizer.Load("CDF_CMO_TASK_", "$MEGABYTE");
				}
				return szRet;
			}
		}

		public	string	TraceSessionMaxLogSize
		{
			get
			{
				// The maximum size is held in MB.
				return this.m_traceSessionMaxLogSize.ToString() 
					+ Localizer.Load("CDF_CMO_TASK_", "$MEGABYTE");
			}
		}

		public int	IntTraceSessionLogFileSizeKB
		{
			get
			{
				return m_traceSessionLogFileSizeInKB;
			}
		}

		public	int	IntTraceSessionMaxLogSizeKB
		{
			get
			{
				// Converts MB to KB, so 100 becomes 102400. This holds up to 2,097,151 MB; a
				// larger value overflows int.
				return m_traceSessionMaxLogSize * 1024;
			}
		}

		public	string 	TraceSessionLogFileMode
		{
			get
			{
				// Any mode other than Sequential is shown as circular.
				if (m_traceSessionLogFileMode == TraceSettings.LogFileModeEnum.Sequential)
				{
					return Localizer.Load("CDF_CMO_TASK_","$TraceLogModeSequential");
				}
				else 
				{
					return Localizer.Load("CDF_CMO_TASK_","$TraceLogModeCircular");
				}
			}
		}

		/// <summary>
		/// The member can't be renamed, for we can't do COM
		/// remote naming yet.
		/// </summary>
		public bool CanBeRenamed
		{
			get
			{
				return false;
			}
		}

		public bool ShowLocalDiscoveryTask
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The Obrotro Basic CBO doesn't support renaming of member servers.
		/// </summary>
		public	bool		OnRename(string newName)
		{
			// Returns true without changing the name; CanBeRenamed is always false.
			return true;
		}

		/// <summary>
		/// Invoke when a rename fails and renaming must be rolled back.
		/// </summary>
		public	void		OnRenameRollback()
		{		
		}
		#endregion

		/// <summary>
		/// Ienumerable of roll-over controls associated with this object.
		/// </summary>
		public CollectionOfIRollOverControl  RollOverControls
		{
			get
			{
				return null;		
			}
		}
			

		/// <summary>
		/// Return the associated IMMCFramework object
		/// </summary>
		public ICmiFramework	Framework
		{
			get
			{
				if (m_extension != null)
					return m_extension.Framework;
				else
					return null;
			}	
		}

		/// <summary>
		/// The alarm state
		/// </summary>
        public	AlarmState			AlarmState
		{
			get
			{
				return m_alarmState;
			}
			set
			{					 
				m_alarmState = value;
			}
		}

		/// <summary>
		/// <see cref="Obrotro.CMI.CmiInterface.ICmo.GlobalObjectIdentifier"/>
		/// </summary>
		/// 
		public	string				GlobalObjectIdentifier
		{
			get
			{
				return m_globalObjectIdentifier;
			}
		}

		/// <summary>
		/// <see cref="Obrotro.CMI.CmiInterface.ICmo.IsTransient"/>
		/// </summary>
		/// 
		public	bool				IsTransient
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Returns a localised name for the cbo if it has roll-over
		/// control assocaited with it.
		/// </summary>
		/// <param name="LocalisedName">Out. The localised name</param>
		/// <returns>True if the cbo has roll-over controls</returns>
		public	bool			HasRollOverControl(out string LocalisedName)
		{
			LocalisedName = null;
			return false;
		}

		/// <summary>
		/// True if the CMO can have active content
		/// </summary>
		public	bool			HasActiveContentControl
		{
			get
			{
				return false;
			}
		}
		//
		// ICmo2
		public ICboType CboType
		{
			get
			{
				// Any type name other than the MSAM type resolves to ServerCmoType.
				if (this.m_cboTypeName.Equals(MsamServerCmoType.Instance.Name))
					return MsamServerCmoType.Instance;
				else
					return ServerCmoType.Instance;
 			}
		}
		public string LocalisedDescription
		{
			get
			{
				return this.CboType.LocalisedName;
			}
		}
		public Image SmallIcon
		{
			get
			{
				return null;
			}
		}
		public Image LargeIcon
		{
			get
			{
				return null;
			}
		}

		public Image SmallIcon16Colors
		{
			get
			{
				return null;
			}
		}

		public Image LargeIcon16Colors
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Framework Object.
		/// </summary>
		[NonSerialized]
		object m_FrameworkObject=null;

		public	object	FrameworkObject
		{
			get
			{
				return m_FrameworkObject;
			}
			set
			{
				m_FrameworkObject = value;
			}
		}

		/// <summary>
		/// Returns a collection of ICmiTask objects.
		/// </summary>
		public	CollectionOfICmiTask	Tasks
		{
			get
			{
				return m_tasks;
			}
		}

		/// <summary>
		/// Read/Only accessor to the COM Error message
		/// </summary>
		public	string	COMErrorString
		{
			get
			{
				return m_COMErrorMsg;
			}
		}
					




		/// <summary>
		/// Retrieve the active content control
		/// </summary>
		public	IActiveContentControl	CreateActiveContentControl(
			ICmiExtension iCmiExtension, 
			object activeContentSettings, IActiveContentHost host)
		{
			return null;
		}
		/// <summary>
		/// Rollover control for the Catalog cmo
		/// </summary>
		public	System.Windows.Forms.UserControl	CreateRollOverControl( ICmiExtension extension)
		{			
			return null;
		}
		/// <summary>
		/// Serialization constructor.
		/// </summary>
		[NonSerialized]
		System.Runtime.Serialization.SerializationInfo m_serializationInfo;
		[NonSerialized]
		System.Runtime.Serialization.StreamingContext  m_streamingContext;

		/// <summary>
		/// Only stores the arguments. The fields are filled in OnDeserialization once the whole
		/// object graph exists.
		/// </summary>
		protected ServerCmo(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{		
			// can't call SetObjectData until after the server object graph is deserialized.
			// 
			// Save this infomation for the deserilasiation callback.
			m_serializationInfo = info;
			m_streamingContext  = context;
		}	
	

		/// <summary>
		/// Part of the serialisation protocol.
		/// </summary>
		public void OnDeserialization(object sender)
		{
			// 
			// Now the member server object graph has been deserialized
			// we can populate it.
			Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(
				this, 
				m_serializationInfo,
				m_streamingContext);
				
			// The stored info is dropped after use.
			m_serializationInfo=null;
		}
		/// <summary>
		/// Do the COM marshalling by hand.
		/// </summary> 
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(
				this,
				info, 
				context);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ServerCmo(string serverName, 
			string globalObjectIdentifier,
			Extension ext)
		{	
			m_serverName 		  = serverName;	
			m_globalObjectIdentifier  = globalObjectIdentifier;
			m_extension				  = ext;
			this.m_cboTypeName        = ServerCmoType.Instance.Name;
		}		
		/// <summary>
		/// Constructor
		/// </summary>
		public ServerCmo(string serverName,
						 string cboTypeName,
						 string globalObjectIdentifier,
						 Extension ext)
		{	
			m_serverName 		  = serverName;	
			m_globalObjectIdentifier  = globalObjectIdentifier;
			m_cboTypeName             = cboTypeName;
			m_extension				  = ext;
		}		

		/// <summary>
		/// Refreshes the trace session status of the server.
		/// </summary>
		public void Refresh(out bool bCmoDeleted)
		{
			// Never reports deletion. An exception from UpdateSessionStatus reaches the caller.
			bCmoDeleted = false;
			UpdateSessionStatus();
		}

		/// <summary>
		/// Name of the component an error is reported for.
		/// </summary>
		public string GetErrorComponentName()
		{
			return Name;
		}

		/// <summary>
		/// The last COM error message.
		/// </summary>
		public string GetErrorString()
		{
			return COMErrorString;
		}
	}
}
