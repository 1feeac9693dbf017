/*
 * Resolves localized strings from the embedded resources of registered assemblies. A text that
 * does not start with '$' is used as literal text. For a '$' id, the subsystem, global or column
 * prefix is put after the '$'. The key, without the '$', is then looked up in each registered
 * ResourceManager in order, and the first hit wins. On a miss, the calling assembly's resources
 * are registered and the lookup is retried; a second miss asserts and returns the token in
 * parentheses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace Obrotro.CMI.PSE.Core.ServiceManager.Resources
{
    public class StringResourceService : ServiceBase, IResString
    {
        /// <summary>
        /// A manager is kept only if it holds a key starting with this prefix; subsystem prefixes
        /// are "PSE_" + subsystem name + "_".
        /// </summary>
        private const string PSE_PREFIX = "PSE_";
        /// <summary>
        /// Global and column tokens use these prefixes in place of the subsystem prefix, so
        /// "$Title" becomes "$PSE_Global_Title".
        /// </summary>
        private const string PSE_GLOBAL = "PSE_Global_";
        private const string PSE_COLUMN = "PSE_Column_";

        /// <summary>
        /// Holds the raw resource names already seen, so a second Register of the same name returns
        /// at once, even if the first call kept no manager.
        /// </summary>
        private ArrayList m_resourceNames;
        /// <summary>
        /// Searched in registration order; the first manager to return a non-null string wins.
        /// </summary>
        private List<ResourceManager> m_managers;
        /// <summary>
        /// CreateToken indexes this array by (int)subsystem, which picks the right name only while
        /// PSESubsystem's values run 0, 1, 2 without gaps.
        /// </summary>
        private static string[] s_PSESubsystemToString;

        static StringResourceService()
        {
            // GetNames returns the names ordered by value; copying them into a string[] gives the
            // typed array that CreateToken reads.
            Array subsystems = Enum.GetNames(typeof(PSESubsystem));
            s_PSESubsystemToString = new string[subsystems.Length];
            subsystems.CopyTo(s_PSESubsystemToString, 0);
        }

        internal StringResourceService()
        {
        }
        #region ServiceBase methods

        /// <summary>
        /// Both lists must exist before Register runs, because Register reads and adds to them.
        /// </summary>
        protected override bool InitializeServiceImp()
        {
            m_resourceNames = new ArrayList();
            m_managers = new List<ResourceManager>();
            Register(System.Reflection.Assembly.GetExecutingAssembly());
            return true;
        }

        /// <summary>
        /// Clears the seen names and releases each manager's loaded resource sets; the manager list
        /// itself is not cleared.
        /// </summary>
        protected override void UnloadServiceImp()
        {
            m_resourceNames.Clear();
            foreach (ResourceManager rm in m_managers)
            {
                rm.ReleaseAllResources();
            }
        }

        #endregion

        #region IResString Member

        public void Register(System.Reflection.Assembly assembly, string resourceName)
        {
            if (null == assembly)
            {
                throw new ArgumentNullException("assembly");
            }

            // The name is recorded before the manager is built, so the check above skips it on
            // every later call.
            if (false == m_resourceNames.Contains(resourceName))
            {
                // Add it into our own internal list so that we won't have to do this again
                // for the same assembly.
                m_resourceNames.Add(resourceName);

                // Strips ".resources" and a trailing culture segment, so
                // "X.Resources.Strings.de.resources" becomes the base name "X.Resources.Strings".
                resourceName = GetResourceBaseName(resourceName);

                // Create a Resource Manager
                ResourceManager manager = new ResourceManager(resourceName, assembly);

                // Insert the Resource Manager into our list only if it has PSE strings.
                if (ContainsPseStrings(manager))
                {
                    m_managers.Add(manager);
                }
            }
        }

        /// <summary>
        /// For a subsystem named S, "$Save" becomes "$PSE_S_Save". A text without '$' comes back
        /// unchanged, and an empty text comes back empty. A null text misses both lookups and
        /// returns "()" after the assert.
        /// </summary>
        public string Get(PSESubsystem subsystem, string messageOrId)
        {
            string token = CreateToken(subsystem, messageOrId);
            // GetCallingAssembly names the assembly that called Get; because of ??, its resources
            // are registered only when the known resources miss.
            return GetFromKnownResources(token) ?? GetFromCallingAssembly(System.Reflection.Assembly.GetCallingAssembly(), token, null);
        }

        /// <summary>
        /// Arguments are applied even to literal text, so Get(s, "Path {0}", p) formats p into the
        /// text without any lookup.
        /// </summary>
        public string Get(PSESubsystem subsystem, string messageOrId, params object[] args)
        {
            string token = CreateToken(subsystem, messageOrId);
            return GetFromKnownResources(token, args) ?? GetFromCallingAssembly(System.Reflection.Assembly.GetCallingAssembly(), token, args);
        }

        public string GetGlobal(string messageOrId)
        {
            string token = CreateToken(PSE_GLOBAL, messageOrId);
            return GetFromKnownResources(token) ?? GetFromCallingAssembly(System.Reflection.Assembly.GetCallingAssembly(), token, null);
        }

        public string GetGlobal(string messageOrId, params object[] args)
        {
            string token = CreateToken(PSE_GLOBAL, messageOrId);
            return GetFromKnownResources(token, args) ?? GetFromCallingAssembly(System.Reflection.Assembly.GetCallingAssembly(), token, args);
        }

        public string GetColumnName(string columnNameOrId)
        {
            string token = CreateToken(PSE_COLUMN, columnNameOrId);
            return GetFromKnownResources(token) ?? GetFromCallingAssembly(System.Reflection.Assembly.GetCallingAssembly(), token, null);
        }
        #endregion // IResString Member
        #region Private Methods

        /// <summary>
        /// A non-'$' token passes through as literal text, and a '$' token becomes the resource
        /// text or null. The text is then formatted when args is non-empty; for example, a value
        /// "Count {0}" with args {5} gives "Count 5".
        /// </summary>
        private string GetFromKnownResources(string token, params object[] args)
        {
            string rval = token;
            if (!string.IsNullOrEmpty(token) && token[0] == '$')
            {
                rval = LoadString(token);
            }
            if (!string.IsNullOrEmpty(rval) && args != null && args.Length > 0)
            {
                // String.Format throws FormatException when the text has a placeholder index that
                // args does not reach.
                return String.Format(CultureInfo.CurrentCulture, rval, args);
            }
            return rval;
        }

        /// <summary>
        /// Registers the given assembly's ".Resources." resources and retries; the retry succeeds
        /// only if that added a manager holding the key.
        /// </summary>
        private string GetFromCallingAssembly(System.Reflection.Assembly assembly, string token, object[] args)
        {
            Register(assembly);
            string rval = GetFromKnownResources(token, args);
            if (rval == null)
            {
                Services.Tracer.Main.Assert(false, "ResString could not find {0}", token);
                // The result keeps the '$', for example "($PSE_Global_X)", so a missing key is
                // returned as visible text rather than null.
                rval = '(' + token + ')';
            }
            return rval;
        }

        /// <summary>
        /// Loads a resource string
        /// </summary>
        /// <param name="token">
        /// String format is:
        /// $PSE_subsystem_message_key
        /// </param>
        /// <returns>The retrieved larger message from the token</returns>
        private string LoadString(string token)
        {
            string rval = null;
            // Drops the leading '$' so the key matches the resource entry name, for example
            // "PSE_Global_X".
            token = token.Substring(1);

            foreach (ResourceManager rm in m_managers)
            {
                try
                {
                    // ResourceManager.GetString looks the key up in the current UI culture,
                    // falling back to parent cultures.
                    rval = rm.GetString(token);
                }
                catch (InvalidOperationException)
                {
                }
                catch (MissingManifestResourceException)
                {
                }
                // Either caught exception leaves rval null, so the loop moves on to the next
                // manager.
                if (rval != null)
                {
                    break;
                }
            }
            return rval;
        }

        private static string CreateToken(PSESubsystem subsystem, string messageOrId)
        {
            // The prefix is "PSE_" + the subsystem name + "_".
            return CreateToken(PSE_PREFIX + s_PSESubsystemToString[(int)subsystem] + '_', messageOrId);
        }

        private static string CreateToken(string prefix, string messageOrId)
        {
            // Only ids starting with '$' are keys; anything else, including null or empty, is
            // returned as it is.
            if (string.IsNullOrEmpty(messageOrId) || messageOrId[0] != '$')
            {
                return messageOrId;
            }
            return '$' + prefix + messageOrId.Substring(1);
        }

        /// <summary>
        /// Registers every manifest resource whose name contains ".Resources."; the public Register
        /// skips names it has already seen.
        /// </summary>
        private void Register(System.Reflection.Assembly assembly)
        {
            foreach (string resource in assembly.GetManifestResourceNames())
            {
                if (resource.Contains(".Resources."))
                {
                    Register(assembly, resource);
                }
            }
        }

        /// <summary>
        /// Looks thru the resource set to determine if it contains any PSE entries
        /// </summary>
        /// <param name="manager"></param>
        /// <returns>True if there are PSE_ entries, false if not</returns>
        private static bool ContainsPseStrings(ResourceManager manager)
        {
            ResourceSet set;
            try
            {
                // With createIfNotExists and tryParents both true, the set is loaded if needed and
                // falls back to parent cultures.
                set = manager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true);
            }
            catch (MissingManifestResourceException)
            {
                // The manifest holds no readable resource set, e.g. an embedded image.
                return false;
            }
            foreach (DictionaryEntry entry in set)
            {
                // Only string values under a "PSE_" key count, and one such entry is enough to
                // keep the manager.
                if (entry.Key.ToString().StartsWith(PSE_PREFIX) && entry.Value is string)
                {
                    return true;
                }
            }
            // A dropped manager releases the sets it loaded here; a kept manager holds them until
            // unload.
            manager.ReleaseAllResources();
            return false;
        }

        private static string GetResourceBaseName(string resourceName)
        {
            if (resourceName.EndsWith(".resources"))
            {
                resourceName = RemoveLastElement(resourceName);
            }
            try
            {
                // If the last segment names a culture, CreateSpecificCulture succeeds and the
                // segment is removed. Otherwise it throws an ArgumentException, and the name is
                // kept as it is.
                CultureInfo.CreateSpecificCulture(resourceName.Substring(resourceName.LastIndexOf('.') + 1));
                resourceName = RemoveLastElement(resourceName);
            }
            catch (ArgumentException) { } // string is not culture relevant
            return resourceName;
        }

        private static string RemoveLastElement(string s)
        {
            // Keeps everything before the last '.'; with no '.' in s, LastIndexOf returns -1 and
            // Substring throws.
            return s.Substring(0, s.LastIndexOf('.'));
        }

        #endregion
    }
}
