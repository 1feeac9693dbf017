using System.ComponentModel;
using System.Text;
using System.Management.Automation;    // Windows PowerShell namespace
using System.Management.Automation.Runspaces;

namespace Obrotro.WorkflowStudio.InstallerCmdlets
{
	/// <remarks>
	/// This class represents the snapin containing the cmdlets 
	/// that will be used from Powershell for installation purposes.
	/// </remarks>
	[RunInstaller(true)]
	public class ObrotroWorkflowStudioInstallerPSSnapIn : PSSnapIn
	{
		/// <summary>
		/// The class obj representing the installer PowerShell snapin.
		/// </summary>
		public ObrotroWorkflowStudioInstallerPSSnapIn()
		{
		}

		/// <remarks>
		/// Get the name for the snapin. This name is displayed in the 
		/// asctive PowerShell session's current snapin list and
		/// can be used with the -PSSnapin argument to powershell.exe.
		/// </remarks>
		public override string Name
		{
			// The name is read from EnglishOnly rather than Properties.Resources. It is also the
			// first part of VendorResource and DescriptionResource, so changing it changes all
			// three.
			get { return EnglishOnly.Installer_PSSnapIn_Name; }
		}

		/// <remarks>
		/// Get the vendor that has created the PowerShell snapin containing miscellaneous
		/// cmdlets.
		/// </remarks>
		public override string Vendor
		{
			get { return EnglishOnly.Installer_PSSnapIn_Vendor; }
		}

		/// <remarks>
		/// Get the Vendor resource string. The format is as follows:
		///	[assemblyResourcePath,]resourceBaseName,resourceName
		///	This is not like the usual resource tag which looks like:
		///	%ResourceID%
		/// </remarks>
		public override string VendorResource
		{
			get	
			{
				// Builds "<snap-in name>,<vendor>" in the baseName,resourceName form described
				// above. The separator comes from EnglishOnly.COMMA_CHAR, so that resource has to
				// stay a single comma for the format to hold.
				StringBuilder resName = new StringBuilder( EnglishOnly.Installer_PSSnapIn_Name );
				resName.Append( EnglishOnly.COMMA_CHAR );
				resName.Append( EnglishOnly.Installer_PSSnapIn_Vendor );

				return ( resName.ToString() );
			}
		}

		/// <remarks>
		/// Returns the Description of the snapin that will be displayed when the being invoked
		/// without any parameters
		/// </remarks>
		public override string Description
		{
			get { 
				return Properties.Resources.Installer_PSSnapIn_Description;
			}
		}

		/// <remarks>
		/// Returns the Description resources string. The format is as follows:
		///	[assemblyResourcePath,]resourceBaseName,resourceName
		///	This is not like the usual resource tag which looks like:
		///	%ResourceID%
		/// </remarks>
		public override string DescriptionResource
		{
			get
			{
				// The second part is the text returned by
				// Properties.Resources.Installer_PSSnapIn_Description.
				StringBuilder resName = new StringBuilder( EnglishOnly.Installer_PSSnapIn_Name );
				resName.Append( EnglishOnly.COMMA_CHAR );
				resName.Append(Properties.Resources.Installer_PSSnapIn_Description);

				return ( resName.ToString() );
			}
		}
	}
}
