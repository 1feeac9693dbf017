using System;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Cmdlets
{
	/// <summary>
	/// Role service information passed to PowerShell.
	/// </summary>
	public class CTXADRoleService
	{
		// The server hosting the role service
		public String ServerName;

		// The name of the service
		public String ServiceName;

		// The account the service runs under
		public String AccountName;

		// The status of the Service
		public RuntimeStatus ServiceStatus;

		// The role service's current settings
		public GALRETIASecurityRoleSettings Settings;
	}
}
