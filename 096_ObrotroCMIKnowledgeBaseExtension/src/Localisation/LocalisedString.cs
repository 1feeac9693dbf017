using Ironring.Management.MMC.Localisation;
using System.Reflection;

namespace Obrotro.CMI.KnowledgeBaseExtension.Localisation
{
	/// <summary>
	/// A more object oriented wrapper for the static <see cref="Ironring.Management.MMC.Localisation.LocalisedString"/>
	/// implementation available in Ironring.dll
	/// </summary>
	public sealed class LocalisedString
	{
		/// <summary>
		/// Used for localising snapin resource strings. Use with LocalisedString.Load()
		/// <code>
		/// LocalisedString.Load("SnapinGlobal_", "$ServerStopMessage")
		/// </code>
		/// This will retrieve the $ServerStopMessage string of the current language.
		/// </summary>
		public const string SNAPIN_GLOBAL = "SnapinGlobal_";
		/// <summary>
		/// The other groups start with this stem. Callers in these files pass the literal prefix
		/// strings rather than these constants, so changing a value here does not change those
		/// calls.
		/// </summary>
		public const string EX_PREFIX = "KnowledgeCenterExtension";
		/// <summary>
		/// Used for localising snapin resource strings. Use with LocalisedString.Load()
		/// <code>
		/// LocalisedString.Load("KnowledgeCenterExtension_Global_", "$NotSystemUserMessage")
		/// </code>
		/// This will retrieve the $NotSystemUserMessage from the global group of the current language.
		/// </summary>
		public const string EX_GLOBAL = "KnowledgeCenterExtension_Global_";
		/// <summary>
		/// Used for localising snapin task strings. Use with LocalisedString.Load()
		/// <code>
		/// LocalisedString.Load("KnowledgeCenterExtension_Task_", "$ActionsTask")
		/// </code>
		/// This will retrieve the $ActionsTask from the task group of the current language.
		/// </summary>
		public const string TASK = "KnowledgeCenterExtension_Task_";
		/// <summary>
		/// Used for localising snapin task strings. Use with LocalisedString.Load()
		/// <code>
		/// LocalisedString.Load("KnowledgeCenterExtension_Task_Error_", "$StopErrorTitle")
		/// </code>
		/// This will retrieve the $StopErrorTitle from the task group of the current language.
		/// </summary>
		public const string TASK_ERROR = "KnowledgeCenterExtension_Task_Error_";
		/// <summary>
		/// Used for localising the strings for the special alert handling (adding persisted alert prototypes)
		/// </summary>
		public const string ALERTPROTOTYPE = "KnowledgeCenterExtension_AlertPrototype_";

		/// <summary>
		/// Prefix for the configuration string group. It follows the same "&lt;prefix&gt;$id"
		/// lookup as the others.
		/// </summary>
		public const string CONFIG = "KnowledgeCenterExtension_Config_";
		/// <summary>
		/// Used for localising snapin exception strings. Use with LocalisedString.Load()
		/// <code>
		/// LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$NOT_REGISTERED_Message")
		/// </code>
		/// This will retrieve the $NOT_REGISTERED_Message from the exception group of the current language.
		/// </summary>
		public const string EXCEPTION = "KnowledgeCenterExtension_Exception_";
		
		/// <summary>
		/// Store state as to whether or not the assembly has been registered.
		/// </summary>
		static private bool	c_Registered = false;
		
		/// <summary>
		/// Registers the calling assembly with the Ironring.dll strings holder.
		/// </summary>
		static public void Register()
		{
			// Make sure we register this assembly programmatically to get our localisation
			// functionality working.
			if (!c_Registered)
			{
				// GetExecutingAssembly is the assembly containing this class, whichever assembly
				// calls Register. The base name must match the embedded resource name exactly, or
				// no strings are found.
				Ironring.Management.MMC.Localisation.LocalisedString.RegisterAssembly(
					Assembly.GetExecutingAssembly(),
					"Obrotro.CMI.KnowledgeBaseExtension.Localisation.LocalisedStrings");
				// This is set only after RegisterAssembly returns, so a registration that throws
				// is retried on the next call.
				c_Registered = true;
			}
		}
		
		/// <summary>
		/// Loads a string with the given prefix (ie prior to the '$' character) and identifier (ie after the '$' character).
		/// </summary>
		/// <param name="prefix">Prefix string</param>
		/// <param name="id">Identifier</param>
		/// <returns>Localised string corresponding to identifier</returns>
		static public string Load(string prefix, string id)
		{
			// A call with just prefix and id binds here rather than to the params overload. Null
			// is passed as the argument array.
			return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, null);
		}

		/// <summary>
		/// Loads a string with the given prefix (ie prior to the '$' character) and identifier (ie after the '$' character).
		/// Supports the passing in of additional properties to be substituted at run time. Required to support localised strings
		/// with variable numbers of substitution strings and to support multi-language environments where the sequential order of
		/// properties that we want to substitute cannot be determined at design time. 
		/// </summary>
		/// <param name="prefix">Prefix string</param>
		/// <param name="id">Identifier</param>
		/// <param name="args">Properties to be replaced in the string, e.g. {0} </param>
		/// <returns>Localised string corresponding to identifier</returns>
		static public string Load(string prefix, string id, params object[] args)
		{
			// Example: Load(EX_GLOBAL, "$DiscoveryErrorTitle", farm) passes farm as args[0], to be
			// substituted into the localised text.
			return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, args);
		}
	}
}
