/*
 * Checks the server selection of a DLLOptimization report as the server category of its wizard and
 * editor. It orders the selected server names, then tries each in turn as the host of a remote
 * MetaFrame farm COM object. The first server that connects supplies the farm's server list. Each
 * listed server that was selected must be version 4 or later, an ENT or PLT edition, and have
 * memory optimization enabled directly or through the farm. A COM or system error moves on to the
 * next server, and a null result means the report passed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using MetaFrameCOM;
using System.Security.Principal;
using System.Runtime.InteropServices;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

using PolicyReport;
using static global::DLLOptimization.DLLOptimization;
namespace DLLOptimization
{
	[ WizardDescription("ServerCategory_WizardName", "ServerCategory_WizardDescription", StepDescriptionID = "ServerCategory_WizardStepDescription") ]
	[ EditorDescription("ServerCategory_EditorName", "ServerCategory_EditorDescription")]
	public class ServerParams : ICategoryDescriptor
	{
		/// <summary>
		/// HRESULTs matched against COMException.ErrorCode in the outer catch; errors with these
		/// codes do not count toward the failure limit.
		/// </summary>
		private const uint ClassNotRegistered = 0x80040154;
		private const uint RpcServerFault = 0x80010105;
		private const uint RpcServerUnavailable = 0x800706BA;
		private const uint ServiceDisabled = 0x80070422;

		/// <summary>
		/// Bit flags in the MemoryOptEnable tri-value: the high bit means the server inherits the
		/// farm setting, and the low bit means enabled.
		/// </summary>
		private const int MemoryOptInheritFromFarm = 0x1000000;
		private const int MemoryOptEnabled = 1;
		private const int MemoryOptDisabled = 0;

		int ICategoryDescriptor.Order
		{
			// Fixed sort value this category reports through the descriptor interface.
			get { return 30; }
		}
		
		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			// A null return from Validate means success; any other return carries the message to
			// show.
			DLLOptimization report = toValidate as DLLOptimization;
			if (report == null)
				return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			
			if (report.MFCOMServerSelection.FilteredSelection.Length < 1)
				return new ValidationError(null, Resources.GetString("ErrorNoServersSpecified"));
 
            // put the local server first in the array since it will hake the first time to talk to it 
            SelectedObject[] selectedObjects = report.MFCOMServerSelection.FilteredSelection;
			ArrayList availableServers = new ArrayList(selectedObjects.Length);
			string localServerName = Environment.MachineName;
			foreach (SelectedObject anObject in selectedObjects)
			{
				// The name match is exact and case-sensitive, so a server whose name differs from
				// MachineName only in casing keeps its place in the order.
				if (localServerName.Equals(anObject.Name))
				{
					availableServers.Insert(0, anObject.Name);
				}else
				{
					availableServers.Add(anObject.Name);
				}
			}
			selectedObjects = null;
			                           
			bool hasWarned = false;
			// Raised for every server tried and lowered again for the listed COM codes and other
			// system exceptions, so it only grows on COM errors with other codes. When it passes
			// 3, for example after four such servers, the loop stops and validation passes.
			int failureCount = 0;
			foreach (string serverName in availableServers)
			{
				++failureCount;
				// A new ComMgr serves each server attempt and is disposed whether the attempt
				// returns or throws.
				using (ComMgr comMgr = new ComMgr())
				{
					try
					{
						// The true argument makes a failed lookup throw instead of returning null,
						// so the failure reaches the COMException handler below.
						Type frmType = Type.GetTypeFromProgID("MetaFrameCOM.MetaFrameFarm", serverName, true);							
						object frmObj = Activator.CreateInstance(frmType);															
						IMetaFrameFarm6 farm = frmObj as IMetaFrameFarm6;
						if (farm == null)
						{
							return new ValidationError(null, Resources.GetString("ErrorNoFarm"));
						}
						
						if (farm != null)
						{
							try
							{				
								ComUtil.SetClientSecurity(farm, typeof(IMetaFrameFarm6), comMgr);
								farm.Initialize(MetaFrameObjectType.MetaFrameWinFarmObject);
                                // Applies client security to each server in the farm list so that
                                // its properties can be read.
                                object[] servers = ComUtil.SetSecurityForList(farm.Servers, typeof(IMetaFrameServers), typeof(IMetaFrameServer5), comMgr);
                                foreach (IMetaFrameServer5 s in servers)
                                {
                                    // Only selected servers are checked; the farm's other servers
                                    // are skipped.
                                    if (availableServers.Contains(s.ServerName))
                                    {
                                        IMetaFrameServer5 server = s;
                                                                                                                        
                                        if (server == null)
                                            return new ValidationError(null, Resources.GetString("ErrorOldVersion"));
    
                                        ComUtil.SetClientSecurity(server, typeof(IMetaFrameServer5), comMgr);
                                        IMetaFrameWinServer5 winServer = server.WinServerObject5;
                                        ComUtil.SetClientSecurity(winServer, typeof(IMetaFrameWinServer5), comMgr);
                                        int major = winServer.MFWinVerMajor;
    
                                        string winName = winServer.MFWinName;
                                        if (major < 4)
                                            return new ValidationError(null, Resources.GetString("ErrorOldVersion"));
                                        // The edition name must equal ENT or PLT exactly; any
                                        // other value rejects the report.
                                        if (String.Compare(winName, "ENT") != 0 && String.Compare(winName, "PLT") != 0)
                                            return new ValidationError(null, Resources.GetString("ErrorNotColorado"));
    
                                        IMetaFrameServerResMgmt serverResMgmt = server.ServerResMgmt as IMetaFrameServerResMgmt;
                                        ComUtil.SetClientSecurity(serverResMgmt, typeof(IMetaFrameServerResMgmt), comMgr);                                        
                                        MetaFrameTriValue value = serverResMgmt.MemoryOptEnable;
                                        // Example: 0x1000001 has the inherit bit set, so the
                                        // farm's own setting decides. A value of 0 lacks the
                                        // enabled bit and returns ErrorServerDisabled.
                                        if (((int)value & MemoryOptInheritFromFarm) == MemoryOptInheritFromFarm)
                                        { // it's set to inherit from the farm value, so check the farm value.
                                            IMetaFrameServerResMgmt farmServerResMgmt = farm.ServerResMgmt as IMetaFrameServerResMgmt;
                                            ComUtil.SetClientSecurity(farmServerResMgmt, typeof(IMetaFrameServerResMgmt), comMgr);
                                            value = farmServerResMgmt.MemoryOptEnable;
                                            // Any nonzero farm value counts as enabled here.
                                            if ((int)value != MemoryOptDisabled)
                                                continue; // farm RAM cache enabled so, check the next server
                                               
                                            string serverNameString = s.ServerName;
                                            string errorString = Resources.GetString("ErrorFarmDisabled");
                                            // The error is tied to the report's Farm property, and
                                            // the server name is formatted into the message.
                                            return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], String.Format(errorString, serverNameString), true);
                                        }else
                                        {
                                            if (((int)value & MemoryOptEnabled) != MemoryOptEnabled)
                                            {
                                                string serverNameString = s.ServerName;
                                                string errorString = Resources.GetString("ErrorServerDisabled");
                                                return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], String.Format(errorString, serverNameString), true);
                                            }
                                        }
                                    }
                                }                                                    
							}
							catch(COMException)
							{
								// COM errors go on to the outer handler, which moves on to the
								// next server.
								throw;
							}
							catch(Exception)
							{
								if (!hasWarned)
								{
									Resources.GetString("ErrorUnexpectedError");
									hasWarned = true;								
								}
								throw;
							}									
							// Reached once every selected server in this farm has passed, so the
							// first farm that answers decides the outcome and the remaining names
							// are not tried.
							return null;
						}
					}
					catch(COMException ce)
					{									
						// ErrorCode is a signed HRESULT; the unchecked cast keeps its bits so it
						// can match the uint constants.
						uint errorCode = unchecked((uint)ce.ErrorCode);
						if (errorCode == ClassNotRegistered || errorCode == RpcServerFault)
						{
							--failureCount;
						}else if (errorCode == RpcServerUnavailable)
						{
							--failureCount;
						}else if (errorCode == ServiceDisabled)
						{
							--failureCount;
						}										
					}
					catch(SystemException)
					{
						// Other system exceptions, including those rethrown by the inner handler,
						// also move on to the next server without counting.
						--failureCount;						
					}
				}
				
				if (failureCount > 3)
					break;
			}
			
			// Reached when no server could be contacted or the failure limit was hit; both cases
			// count as valid.
			return null;
		}
	}
}
