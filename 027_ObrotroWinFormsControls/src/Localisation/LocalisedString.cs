using System;
using System.Configuration;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Text;

namespace Obrotro.WinFormsControls.Localisation
{
	/// <summary>
	/// Looks up strings by prefix plus id across all registered resource managers and returns the
	/// first match.
	/// </summary>
	public sealed class LocalisedString
	{
		
		#region RESOURCE MANAGEMENT 

		private const string DEFAULT_NAMESPACE    = "Obrotro.WinFormsControls.Localisation.LocalisedString";
		public  const string CTXWINFORMS          = "GalretiaWinForms_";
		public  const string INPUT_STRING_PREFIX  = "$";

		#region READ ME

		/// <summary>
		/// At the moment, the Localisation has to live in a different assembly than the utilities
		/// because of a number of circular references in the assemblies. Therefore we have to search
		/// all of the dependant assemblies for string resources.
		/// </summary>

		#endregion

		private static ArrayList rms = null;

		// debugging aid, when set to > 0 this shall increase the length of all strings 
		// loaded using this class by that percentage (eg 50 => by 50%)
		private static int c_percentageIncrement;
				
		static LocalisedString ( )
		{
			// Initialize the static stuff.
			rms = new ArrayList();
			// The default manager is searched last once other assemblies register, because
			// registration inserts at the front.
			rms.Add(new ResourceManager(DEFAULT_NAMESPACE, Assembly.GetExecutingAssembly()));

			try
			{
				// A missing or non-integer setting leaves inflation off.
				c_percentageIncrement = (int)(new AppSettingsReader()).GetValue("localisationPercentageIncrement", typeof(int));			
			}
			catch
			{				
				c_percentageIncrement = 0;
			}          
		}

		#endregion

		/// <summary>
		/// Allows for the registration of other assemblies that contain resources that need to be searched.
		/// The assemblies specified must be added in order of importance.
		/// </summary>
		/// <param name="assembly">Assembly containing embedded string resources</param>
		/// <param name="namespc">Namespace containing the resources relative to the assembly</param>
		public static void RegisterAssembly( Assembly assembly, string namespc )
		{
			// Inserting at the front gives later registrations precedence over earlier ones and
			// over the default.
			rms.Insert(0, new ResourceManager(namespc, assembly));
		}

		public static string Load(string prefix, int id)
		{
			// Passing null args skips String.Format, so braces in the resource stay literal.
			return LoadString(prefix, id.ToString(), null);
		}

		/// <summary>
		/// Overload for the string - strips the leading prefix character from the ID passed in
		/// before loading the string
		/// </summary>
		public static string Load(string prefix, string id)
		{
			// The first character is removed unconditionally, so "$12" looks up "12". An empty id
			// throws here, outside LoadString's fallback.
			return LoadString(prefix, id.Substring(1), null);
		}

		/// <summary>
		/// Wrapper for loading a string that includes a formatting string
		/// </summary>
		/// <param name="prefix">string type prefix</param>
		/// <param name="id">id of the string to load</param>
		/// <param name="args">arguments to be substituted for formatting strings in the loaded resource</param>
		/// <returns></returns>
		public static string Load(string prefix, int id, params object[] args)
		{
			return LoadString(prefix, id.ToString(), args);
		}

		/// <summary>
		/// Overload for the string - strips the leading prefix character from the ID passed in
		/// before loading the string
		/// </summary>
		/// <param name="prefix">string type prefix</param>
		/// <param name="id">id of the string to load</param>
		/// <param name="args">arguments to be substituted for formatting strings in the loaded resource</param>
		/// <returns></returns>
		public static string Load(string prefix, string id, params object[] args)
		{
			return LoadString(prefix, id.Substring(1), args);
		}

		/// <summary>
		/// Loads a string from a resource of the given prefix. If the resource is not found, 
		/// a marked up version of the ID is returned.
		/// </summary>
		/// <param name="prefix">string type prefix</param>
		/// <param name="id">id of the string to load</param>
		/// <param name="args">arguments to be substituted for formatting strings in the loaded resource</param>
		/// <returns>the resource string</returns>
		private static string LoadString(string prefix, string id, params object[] args)
		{
			try 
			{
				string s = null;
				foreach(ResourceManager rm in rms)
				{
					try
					{
						// A manager that fails is skipped so the search continues with the next.
						s = rm.GetString(prefix + id);	
					}
					catch {}

					if (s != null) break; // we only need the first.
				}

				// where a string is not found, return a marked up version of the ID
				if (s == null) return "(string " + prefix + id + ")";

			   // UI debugging aid, inflate all strings so we see where dialogs will wrap badly
				if (c_percentageIncrement > 0)
				{
					// This increment only sizes the builder; the padding itself is worked out per
					// word.
					int increment = (s.Length * c_percentageIncrement) / 100;

					//Split the string by word boundaries. This gives us an array of alternating non word
					//and word sections eg {"8 + format"," ","string"} has greater than 8 chars replaced
					string[] sections = Regex.Split(s, @"\b");

					//delare a string builder - we are testing so can ignore performance here
					StringBuilder newString = new StringBuilder("",s.Length + (2 * increment));
				
					//loop through each section
					int foundLength = 0;
					// At 50 percent, "Hello world" splits into "", "Hello", " ", "world", "" and
					// becomes "Hello_$ world_$".
					foreach(string section in sections)
					{
						//if the section is not all letters then it ends a word, so pad the letters found
						//before it with underscores followed by a $ marker. The existing contents of the
						//section is NOT counted
						if (!Regex.Match(section, @"^[A-Za-z]+$").Success)
						{
							if(foundLength > 0)
							{
								int mirrorLength = (foundLength * c_percentageIncrement) / 100;
								
								//don't want to be less than 1 space
								mirrorLength = mirrorLength < 1 ? 1 : mirrorLength;	
								// mirrorLength minus one underscores plus "$" add exactly
								// mirrorLength characters, so every word grows by at least one.
								for (int i = 0; i < mirrorLength - 1;i++)
								{
									newString.Append("_");
								}
								newString.Append("$");
							}
							foundLength = 0;
						}
						else
						{
							foundLength += section.Length;
						}
						newString.Append(section);
					}
					// Only letter runs get padding, so "{0}" placeholders come through unchanged
					// for the format below.
					s = newString.ToString();
				}    

				// perform insert processing (if any strings to insert)
				if (args != null) s = String.Format( s, args );			
			
				return s;
			} 
			catch (Exception) 
			{
				// Any failure, including a format mismatch with args, yields the same marked-up ID
				// as a missing string, such as "(string P12)".
				return "(string " + prefix + id + ")";
			}
		}

	}
}
