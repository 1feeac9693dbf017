using System;
using System.Reflection;

namespace Obrotro.CMI.ReportCentreExtension
{
	/// <summary>
	/// Used to load referenced assemblies when the current dir is in MMC's lib folder.
	/// </summary>
	public class AssemblyLoader : MarshalByRefObject
	{
		/// <summary>
		/// Reads the assembly identity from the file, then loads it by name into the current
		/// domain.
		/// </summary>
		public Assembly Load(string file)
		{
			return this.Load(AssemblyName.GetAssemblyName(file));
		}

		public Assembly Load(AssemblyName name)
		{
			return AppDomain.CurrentDomain.Load(name);
		}
	}
}
