/*
 * Runs as a Windows service whose start spawns a background thread that waits for WMI, checks the
 * version from RegistryHelper.GetXenAppVersion and the CheckAllowedToRun gate, and then runs three
 * setup steps: registry values, the UID entry in CtxSta.config built from a MAC address, and
 * service start modes and starts. Each step logs its own failures to the Event Log through
 * _WriteInitError and returns false. Later steps still run after a failure. _InitClone combines
 * the three results into one final success or error entry. The helpers are static and share no
 * fields.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using Obrotro.XenAppPrep.Common;
using Obrotro.XenAppPrep.Common.HelperClasses;
using Obrotro.XenAppPrep.Common.Resources;
using Microsoft.Win32;
using ServiceStartMode = Obrotro.XenAppPrep.Common.ServiceStartMode;

namespace Obrotro.XenAppPrep.Service
{
	public class MainService : ServiceBase
	{
		private IContainer components;

		public MainService()
		{
			this.InitializeComponent();
		}

		protected override void OnStart(string[] args)
		{
			// The work runs on its own thread so OnStart can return at once; the thread is not
			// kept, and OnStop does nothing with it.
			Thread thread = new Thread(new ThreadStart(this._InitClone));
			thread.Start();
		}

		protected override void OnStop()
		{
		}

		/// <summary>
		/// Returns the MAC address of the first IP-enabled adapter that WMI enumerates, with colons
		/// and spaces stripped, so "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E". Returns null when no
		/// adapter matches.
		/// </summary>
		private static string _GetMacAddress()
		{
			using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT MacAddress FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = True"))
			{
				ManagementObjectCollection managementObjectCollections = managementObjectSearcher.Get();
				foreach (ManagementObject managementObject in managementObjectCollections)
				{
                    return managementObject["MacAddress"].ToString().Replace(":", string.Empty).Replace(" ", string.Empty);
				}
			}
			return null;
		}

		private void _InitClone()
		{
			bool succeeded = true;
			// Each gate that fails here (WMI unreachable, version below Xa400, CheckAllowedToRun
			// false) logs one error and stops before any setting is changed.
			if (!MainService._WaitForWmi())
			{
				MainService._WriteEventLog("Failed to communicate with the WMI service for two minutes. The initialization process will not continue.", EventLogEntryType.Error);
			}
			else
			{
				XenAppVersion xenAppVersion = RegistryHelper.GetXenAppVersion();
				if (xenAppVersion < XenAppVersion.Xa400)
				{
					MainService._WriteEventLog(string.Concat("You must at least have XenApp 4.0 installed to use the ", StringResources.XenAppPrepServiceDisplayName, ". The initialization process will not continue."), EventLogEntryType.Error);
				}
				else if (!RegistryHelper.CheckAllowedToRun())
				{
					MainService._WriteEventLog(string.Concat("This version of ", StringResources.XenAppPrepServiceDisplayName, " cannot run against the current XenApp installation. The initialization process will not continue."), EventLogEntryType.Error);
				}
				else
				{
					// The three steps are not short-circuited, so a failed step never keeps the
					// later ones from running; succeeded only records that at least one step
					// failed.
					if (!MainService._InitRegistry())
					{
						succeeded = false;
					}
					if (!MainService._InitSta())
					{
						succeeded = false;
					}
					if (!MainService._InitServices())
					{
						succeeded = false;
					}
					if (succeeded)
					{
						MainService._WriteEventLog("Successfully initialized this XenApp clone.", EventLogEntryType.Information);
					}
					else { MainService._WriteEventLog("One or more steps failed during the initialization process of this XenApp clone. Please review the previous Event Log messages for the root cause.", EventLogEntryType.Error); }
				}
			}
		}

		private static bool _InitSta()
		{
			// Pointer size shows whether this process is 64-bit; a 64-bit process reads the
			// install location from the Wow6432Node path instead.
			bool is64Bit = Marshal.SizeOf(IntPtr.Zero) == 8;
			bool succeeded = true;
			object installLocation = (!is64Bit ? RegistryHelper.GetValue(Registry.LocalMachine, "SOFTWARE\\Obrotro\\Install", "Location") : RegistryHelper.GetValue(Registry.LocalMachine, "SOFTWARE\\Wow6432Node\\Obrotro\\Install", "Location"));
			string installDir = installLocation as string;
			if (installDir == null)
			{
				MainService._WriteInitError("There was a problem finding the installation directory of XenApp. The CtxSta.config file will not be updated.");
				succeeded = false;
			}
			else
			{
				// "system32\CtxSta.config" is resolved relative to the install location read from
				// the registry, not the Windows directory.
				string staConfigPath = System.IO.Path.Combine(installDir, "system32\\CtxSta.config");
				if (!System.IO.File.Exists(staConfigPath))
				{
					MainService._WriteInitError(string.Concat("Unable to find the CtxSta.config file at ", staConfigPath, ". This file will not be updated."));
					succeeded = false;
				}
				else
				{
					string macAddress = MainService._GetMacAddress();
					if (macAddress == null)
					{
						MainService._WriteInitError("Unable to find a valid MAC address for this server. The CtxSta.config file will not be updated.");
						succeeded = false;
					}
					else
					{
						// The UID becomes "STA" plus the MAC, e.g. "STA001A2B3C4D5E", in the
						// GlobalConfig section. The native call's result is not checked, so this
						// step counts as success once it is reached.
						NativeMethods.WritePrivateProfileString("GlobalConfig", "UID", string.Concat("STA", macAddress), staConfigPath);
					}
				}
			}
			return succeeded;
		}

		private static bool _InitRegistry()
		{
			bool is64Bit = IntPtr.Size == 8;
			bool succeeded = true;
			XenAppVersion xenAppVersion = RegistryHelper.GetXenAppVersion();
			// HostName is written only for versions above Xa400, and the AppID RunAs value only
			// for exactly Xa400, so each version gets at most one of the two writes.
			if (xenAppVersion > XenAppVersion.Xa400)
			{
				// Only one of the two SetValue calls runs, chosen by process bitness, and a false
				// result from it makes this step fail.
				if ((!is64Bit && !RegistryHelper.SetValue(Registry.LocalMachine, "SOFTWARE\\Obrotro\\IMA\\Logging\\", "HostName", Environment.MachineName)) || (is64Bit && !RegistryHelper.SetValue(Registry.LocalMachine, "SOFTWARE\\Wow6432Node\\Obrotro\\IMA\\Logging\\", "HostName", Environment.MachineName)))
				{
					MainService._WriteInitError(string.Concat("There was a problem setting the HKLM\\SOFTWARE\\Obrotro\\IMA\\Logging\\HostName registry value to ", Environment.MachineName, "."));
					succeeded = false;
				}
			}
			if (xenAppVersion == XenAppVersion.Xa400 && !RegistryHelper.SetValue(Registry.ClassesRoot, "AppID\\{BBBF5400-E091-11D8-AD76-005056C00008}", "RunAs", string.Concat(Environment.MachineName, "\\Ctx_SmaUser")))
			{
				MainService._WriteInitError(string.Concat("There was a problem setting the HKCR\\AppID\\{BBBF5400-E091-11D8-AD76-005056C00008}\\RunAs registry value to ", Environment.MachineName, "\\Ctx_SmaUser."));
				succeeded = false;
			}
			return succeeded;
		}

		private static bool _InitServices()
		{
			bool succeeded = true;
			// When IsPvsClone is true, every start-mode change is skipped, but the ImaService and
			// SmaService services are still started.
			if (!RegistryHelper.IsPvsClone() && !ServiceHelper.ConfigureServiceStart(StringResources.XenAppPrepService, ServiceStartMode.Manual))
			{
				MainService._WriteInitError("There was a problem disabling the Obrotro XenApp Clone Initialization Service.");
				succeeded = false;
			}
			if (!RegistryHelper.IsPvsClone() && !ServiceHelper.ConfigureServiceStart(StringResources.ImaService, ServiceStartMode.Automatic))
			{
				MainService._WriteInitError("There was a problem configuring the Obrotro IMA Service to automatically start.");
				succeeded = false;
			}
			if (!ServiceHelper.StartStopService(StringResources.ImaService, true))
			{
				MainService._WriteInitError("There was a problem starting the Obrotro IMA Service.");
				succeeded = false;
			}
			XenAppVersion xenAppVersion = RegistryHelper.GetXenAppVersion();
			// SmaService handling applies only to versions from Xa400 through Xa500 inclusive.
			if (xenAppVersion >= XenAppVersion.Xa400 && xenAppVersion <= XenAppVersion.Xa500)
			{
				if (!RegistryHelper.IsPvsClone() && !ServiceHelper.ConfigureServiceStart(StringResources.SmaService, ServiceStartMode.Automatic))
				{
					MainService._WriteInitError("There was a problem configuring the Obrotro SMA Service to automatically start.");
					succeeded = false;
				}
				if (!ServiceHelper.StartStopService(StringResources.SmaService, true))
				{
					MainService._WriteInitError("There was a problem starting the Obrotro SMA Service.");
					succeeded = false;
				}
			}
			return succeeded;
		}

		private static bool _WaitForWmi()
		{
			using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("root/CIMV2", "SELECT * FROM Win32_ComputerSystem"))
			{
				// Twelve tries with a 10-second sleep after each failure add up to about two
				// minutes before giving up. Only COMException is retried; any other exception
				// propagates.
				for (int i = 0; i < 12; i++)
				{
					try
					{
						managementObjectSearcher.Get();
						return true;
					}
					catch (COMException)
					{
                        Thread.Sleep(10000);
					}
				}
			}
			return false;
		}

		private static void _WriteEventLog(string msgText, EventLogEntryType msgType)
		{
			// StringResources.XenAppPrepService is used as the event source name for every entry.
			EventLog.WriteEntry(StringResources.XenAppPrepService, msgText, msgType);
		}

		private static void _WriteInitError(string msgText)
		{
			// Two newlines set the specific error apart from the notice that initialization goes
			// on.
			string continueNotice = string.Concat(Environment.NewLine, Environment.NewLine, "The initialization process will continue, however you may experience problems with this XenApp clone.");
			MainService._WriteEventLog(string.Concat(msgText, continueNotice), EventLogEntryType.Error);
		}

		protected override void Dispose(bool disposing)
		{
			if ((!disposing ? false : this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// ServiceName is the name that ServiceBase uses for this service when ServiceBase.Run
		/// hosts it.
		/// </summary>
		private void InitializeComponent()
		{
			this.ServiceName = "XenAppPrep";
		}
	}
}
