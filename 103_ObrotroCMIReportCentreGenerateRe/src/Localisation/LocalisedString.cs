/*
 * Thin wrapper over the Ironring MMC localisation library: Register adds this assembly's resources
 * once per process, and Load fetches a string by prefix plus id, passing optional arguments.
 */
namespace Obrotro.CMI.ReportCentre.GenerateReport.Localisation
{
	using System;
	using System.Reflection;
	using Obrotro.CMI.ReportCentreExtension;

	public sealed class LocalisedString 
	{
		/// <summary>
		/// Resource prefixes combined with a "$" id, for example Message_ with $ErrorFormat.
		/// </summary>
		public const string SNAPIN_GLOBAL = @"SnapinGlobal_";
		public const string EVENTLOG      = @"EventID_";
		public const string MESSAGE       = @"Message_";

		/// <summary>
		/// Keeps a second Register call from registering the assembly again.
		/// </summary>
		private static bool c_Registered = false;

		public static void Register ()
		{
			if (c_Registered == false)
			{
				Ironring.Management.MMC.Localisation.LocalisedString.RegisterAssembly (Assembly.GetExecutingAssembly(),typeof(LocalisedString).FullName);
				c_Registered = true;
			}
		}

		public static String Load (string prefix,string id)
		{
			// Passes null when there are no arguments.
			return Ironring.Management.MMC.Localisation.LocalisedString.Load (prefix,id,null);
		}

		public static String Load (string prefix,string id,params object[] args)
		{
			return Ironring.Management.MMC.Localisation.LocalisedString.Load (prefix,id,args);
		}

	}
}
