/*
 * Fills a collection of alert prototypes from an XML alert definition file that sits beside the
 * executing assembly, taking display names from a resx file chosen by the current UI language.
 * Load builds both paths, clears the target collection, then hands each alertType element under
 * the top-level root element to CreateAlertPrototype. CreateAlertPrototype gathers the element's
 * settings and builds a prototype from one level. It gets the name from GetAlertName, which
 * reopens and scans the resx file on each call.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Xml;
	
	using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes;
	using AlertPrototypes = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;
	
	/// <summary>
    /// Loads the alert prototypes from the alerts XML file.
    /// </summary>
    public class LoadAlertPrototypes
    {
		public static void Load( string alertsXmlFileName
							   , string alertNamesFileName
							   , CmoTypes.AlertPrototypes.CollectionOfSmaAlertPrototypeCmo smaAlertPrototypes
		                       )
		{
			// Two-letter language code of the UI culture, such as en, used to pick a localized
			// names file.
			string langId = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

			// Load the alerts schema file.
			string currentAssemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
			// Keeps the directory part including the trailing backslash, so C:\Ext\Kb.dll becomes
			// C:\Ext\. With no backslash the index is -1, the prefix is empty and the file names
			// are used as given.
			int lastIndex = currentAssemblyPath.LastIndexOf( "\\" );
			currentAssemblyPath = currentAssemblyPath.Substring( 0, lastIndex + 1 );

			string alertsXmlFile = currentAssemblyPath + alertsXmlFileName;
			
			// Check to see if a resource file exists for the current culture.
			string alertNamesFile = currentAssemblyPath + alertNamesFileName + "." + langId + ".resx";

			// Cleared before the file checks, so a missing file leaves the caller with an empty
			// collection rather than the earlier prototypes.
			smaAlertPrototypes.Clear();

			// Make sure all files exist.
			if ( ! File.Exists( alertsXmlFile ) )
			{
				return;
			}
			// Falls back from the culture file, such as names.en.resx, to the neutral names.resx;
			// if neither exists, nothing is loaded.
			if ( ! File.Exists( alertNamesFile ) )
			{
				alertNamesFile = currentAssemblyPath + alertNamesFileName + ".resx";
				if ( ! File.Exists( alertNamesFile ) )
				{
					return;
				}
			}

			// Any exception, whether from bad XML, a missing attribute or a malformed number or
			// Guid, stops loading; prototypes added before it stay in the collection.
			try
			{
				XmlTextReader xtr = new XmlTextReader( alertsXmlFile );
				// With no resolver, external DTDs or entities referenced by the file are not
				// fetched.
				xtr.XmlResolver = null;
				XmlDocument e = new XmlDocument();
				e.Load( xtr );

				XmlNode root = null;
				// Only a top-level node named root is accepted; without one, the collection stays
				// empty.
				foreach ( XmlNode n in e.ChildNodes )
				{
					if ( n.Name == "root" )
					{
						root = n;
						break;
					}
				}

				if ( root != null )
				{
					foreach ( XmlNode n in root.ChildNodes )
					{
						if ( n.Name == "alertType" )
						{
							AlertPrototypes.SmaAlertPrototypeCmo smaAlertPrototype = CreateAlertPrototype
								( alertNamesFile, n, langId );
							
							// Alert types that lack required settings or a usable level yield null
							// and are left out.
							if ( smaAlertPrototype != null )
							{
								smaAlertPrototypes.Add( smaAlertPrototype );
							}
						}
					}
				}
			}
			catch ( Exception )
			{
			}
		}
		
		/// <summary>
		/// Returns a prototype built from the first level of alertNode that has a severity and a
		/// kbArticle, or null when required settings are missing or no level qualifies.
		/// </summary>
		private static AlertPrototypes.SmaAlertPrototypeCmo CreateAlertPrototype( string alertNamesFile
			 , XmlNode alertNode
			 , string languageId
			 )
		{
			string id = null;
			string goidType = null;
			string goid = null;
			string defaultEnabledGC = null;
			string configurableStr = null;
			string singleton = null;
			string serverAlertStr = null;

			System.Collections.Specialized.NameValueCollection NVCvariables
				= new System.Collections.Specialized.NameValueCollection();

			ArrayList alertLevels = new ArrayList();

			// Each direct child element sets one setting. If a name repeats, the last one wins,
			// and unknown names are ignored.
			foreach ( XmlNode n in alertNode.ChildNodes )
			{
				switch ( n.Name )
				{
					case "singleton":
						singleton = n.InnerText;
						break;
					case "id":
						id = n.InnerText;
						break;
					case "defaultEnabled":
						defaultEnabledGC = n.InnerText;
						break;
					case "goidType":
						goidType = n.InnerText;
						break;
					case "affectedObjectTask":
						goid = n.InnerText;
						break;
					case "configurable":
						configurableStr = n.InnerText;
						break;
					case "serverAlert":
						serverAlertStr = n.InnerText;
						break;
					case "level":
						alertLevels.Add( n );
						break;
				}
			}

			// All seven settings and at least one level element must be present, though an element
			// with empty text still counts as present.
			if ( (id != null)
				 && (singleton != null)
				 && (serverAlertStr != null)
				 && (defaultEnabledGC != null)
				 && (goidType != null)
				 && (goid != null)
				 && (configurableStr != null)
				 && (alertLevels.Count > 0)
				)
			{
				// Levels are tried in document order and the method returns on the first one that
				// passes, so each alertType yields at most one prototype.
				foreach ( XmlNode level in alertLevels )
				{
					string kbArticleIDStr = null;
					string alertName = null;
					string severityStr = null;

					// Parse out the level
					foreach ( XmlNode levelNode in level.ChildNodes )
					{
						switch ( levelNode.Name )
						{
							case "severity":
								severityStr = levelNode.InnerText;
								break;
							case "kbArticle":
								kbArticleIDStr = levelNode.InnerText;
								break;
							case "configuration":
								foreach ( XmlNode configNode in levelNode.ChildNodes )
								{
									string variableName = null;
									string variableType = null;
									string variableValue = null;
									switch ( configNode.Name )
									{
										case "variable":
											// A variable element must carry name, type and
											// defaultValue attributes; a missing one throws, and
											// Load catches it.
											variableName = configNode.Attributes[ "name" ].Value;
											variableType = configNode.Attributes[ "type" ].Value;
											variableValue = configNode.Attributes[ "defaultValue" ].Value;
											break;
									}
									if (    ( variableName != null ) && ( variableName.Length != 0 )
										 && ( variableType != null )
										 && ( variableValue != null )
									   )
									{
										// The key joins name and type, so name Threshold with type
										// int gives Threshold~int. The collection is shared by all
										// levels parsed so far, so a later variable with the same
										// key replaces the earlier value.
										string variableNameKey = variableName + "~" + variableType;
										NVCvariables[ variableNameKey ] = variableValue;
									}
								}
								break;
						}
					}

					// Called even when severity is null, in which case the lookup key ends in an
					// underscore.
					alertName = GetAlertName( alertNamesFile, id, severityStr );

					if ( (alertName != null) && (severityStr != null) && (kbArticleIDStr != null) )
					{
						// Non-numeric text throws, and Load catches it. A severity of 10 or less
						// maps to ATTENTION, 11 to 20 maps to DEGRADED, and anything above 20 maps
						// to UNREACHABLE, so 15 gives DEGRADED.
						int severity = System.Convert.ToInt32( severityStr );
						Obrotro.CMI.CmiInterface.AlarmState alarmState;
						if ( severity <= 10 )
						{
							alarmState = Obrotro.CMI.CmiInterface.AlarmState.ATTENTION;
						}
						else if ( severity <= 20 )
						{
							alarmState = Obrotro.CMI.CmiInterface.AlarmState.DEGRADED;
						}
						else
						{
							alarmState = Obrotro.CMI.CmiInterface.AlarmState.UNREACHABLE;
						}

						// Figure out the monitored object type.
						IKbCboType kbCboType = null;
						// An unrecognized goidType leaves kbCboType null, and the prototype is
						// still built.
						switch ( goidType )
						{
							case "application":
								kbCboType = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application.CmoType.Instance;
								break;
							case "server":
								kbCboType = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Server.CmoType.Instance;
								break;
							case "zone":
								kbCboType = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Zone.CmoType.Instance;
								break;
							case "farm":
								kbCboType = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm.CmoType.Instance;
								break;
						}

						// An empty affectedObjectTask value is passed on as null.
						if ( goid.Length == 0 )
						{
							goid = null;
						}

						// Both Guid strings must parse or the constructor throws. The flags
						// compare against the exact lowercase text true, so True or 1 count as
						// false.
						return new Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes.SmaAlertPrototypeCmo
							( alertName
							, new System.Guid( kbArticleIDStr )
							, new System.Guid( id )
							, alarmState
							, kbCboType
							, goid
							, defaultEnabledGC == "true"
							? Obrotro.CMI.CmiInterface.AlertPrototypeStatus.Enabled
							: Obrotro.CMI.CmiInterface.AlertPrototypeStatus.Disabled
							, configurableStr == "true"
							, singleton == "true"
							, serverAlertStr == "true"
							, NVCvariables
							);
					}
				}
			}

			return null;
		}
		
		/// <summary>
		/// Loads the alert name from the local resource file. 
		/// Uses the alert name file (it is an .resx file)
		/// </summary>
		private static string GetAlertName( string alertNamesFile, string alertTypeGuid, string severity )
		{
			// Resx entries are looked up by the alert type id and the severity joined with an
			// underscore, such as the id followed by _20.
			string valueToLoad = alertTypeGuid + "_" + severity;
			XmlTextReader xtr = new XmlTextReader( alertNamesFile );
			xtr.XmlResolver = null;
			XmlDocument e = new XmlDocument();

			e.Load( xtr );

			XmlNode root = null;
			foreach ( XmlNode n in e.ChildNodes )
			{
				if ( n.Name == "root" )
				{
					root = n;
					break;
				}
			}

			if ( root != null )
			{
				foreach ( XmlNode n in root.ChildNodes )
				{
					// A data element with no name attribute throws here. The first value child of
					// the first matching data element supplies the name.
					if ( (n.Name == "data") && (n.Attributes[ "name" ].Value == valueToLoad) )
					{
						foreach ( XmlNode n2 in n.ChildNodes )
						{
							if ( n2.Name == "value" )
							{
								xtr.Close();
								return n2.InnerText;
							}
						}
					}
				}
			}
			// When nothing matches, the result is an empty string, not null.
			xtr.Close();
			return "";
		}
    }
} 
