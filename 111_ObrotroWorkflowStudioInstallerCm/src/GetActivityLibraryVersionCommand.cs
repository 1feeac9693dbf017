using System;
using System.Collections.Generic;
using System.Management.Automation;

using Obrotro.WorkflowStudio.Helpers.GAC;

namespace Obrotro.WorkflowStudio.InstallerCmdlets
{
	/// <remarks>
	/// Gets the library version for a given name in the GAC
	/// </remarks>
	[Cmdlet( VerbsCommon.Get, "ActivityLibraryVersion" )]
	public class GetActivityLibraryVersionCommand : Cmdlet, IDisposable
	{
		#region Properties
		/// <remarks>
		/// library or assembly name
		/// </remarks>
		[Parameter( Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true )]
		public string Name
		{
			get { return ( this.name ); }
			set { this.name = value; }
		}
		string name;

		/// <remarks>
		/// library strong name
		/// </remarks>
		[Parameter,
		Alias( "sn" )]
		public string StrongName
		{
			get { return ( this.strongName ); }
			set { this.strongName = value; }
		}
		string strongName;
		#endregion

		#region Cmdlet method overrides
		protected override void BeginProcessing()
		{
			base.BeginProcessing();
		}

		protected override void EndProcessing()
		{
			base.EndProcessing();
		}

		/// <remarks>
		/// Writes the versions of the named assembly/library found in the GAC
		/// </remarks>
		protected override void ProcessRecord()
		{
			// pulling out & validating attributes in the input string
			if ( ( StrongName == null ) || ( StrongName.Trim().Length == 0 ) )
			{
				if ( ( Name == null ) || ( Name.Trim().Length == 0 ) )
				{
					// if the name & version aren't specified fail
					this.WriteError( new ErrorRecord( new ArgumentException(), Properties.Resources.ERR_PARAM_NOLIBNAME_GETLIBVERSION, ErrorCategory.InvalidArgument,
						null ) );
					return;
				}
			}

			// validate the strong name if there is one        
			if ( ( Name == null ) || ( Name.Trim().Length == 0 ) )
			{
				// Name takes precedence, and the strong name only supplies a missing one. If it
				// does not parse, an error is written and nothing is enumerated.
				if ( ( StrongName != null ) && ( StrongName.Trim().Length > 0 ) )
				{
					string name, version, culture, pkt;
					if ( InstallerHelper.GetAssemblySNParts( StrongName, out name, out version, out culture, out pkt ) )
					{
						Name = name;
					}
					else
					{
						this.WriteError( new ErrorRecord( new ArgumentException(), Properties.Resources.ERR_PARAM_NOLIBNAME_GETLIBVERSION, ErrorCategory.InvalidArgument,
							StrongName ) );
						return;
					}
				}
			}

			List<string> assemblyVersions = new List<string>();

			AssemblyCacheEnum asmEnum = new AssemblyCacheEnum( Name );
			string fusionAssembly = asmEnum.GetNextAssembly();
			while ( fusionAssembly != null )
			{
				string sName, sVersion, sCulture, sPkt;
				// Entries that do not parse as full display names are skipped. The same version
				// may be added more than once when culture or public key token differ.
				if ( InstallerHelper.GetAssemblySNParts( fusionAssembly, out sName, out sVersion, out sCulture, out sPkt ) )
				{
					assemblyVersions.Add( sVersion );
				}
				fusionAssembly = asmEnum.GetNextAssembly();
			}

			// Each version is written as its own pipeline object. An empty list writes nothing.
			this.WriteObject( assemblyVersions, true );
		}
		#endregion
		#region IDisposable Members

		public void Dispose()
		{
			GC.SuppressFinalize( this );
		}
		#endregion
	}
}
