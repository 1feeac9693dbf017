/*
 * Looks up text in this assembly's embedded LocalisedStrings resources and formats it with
 * arguments, falling back to the resource ID itself when lookup or formatting fails.
 */
namespace Obrotro.CpsSdk.Localisation
{
    using System;
    using System.Reflection;
    using System.Resources;
    using System.Security.Permissions;

    internal static class LocalisedStrings
    {
        private static ResourceManager resourceManager =
          new ResourceManager("Obrotro.CpsSdk.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());

        public static string GetString(string resourceID, params object[] args)
        {
            string resource = null;

            try
            {
                resource = resourceManager.GetString(resourceID);
            }
            catch
            { }

            // Missing key or swallowed lookup error: the ID comes back unformatted.
            if (resource == null)
            {
                return resourceID;
            }

            // With no arguments params passes an empty array, so formatting still runs; text using
            // {1} with one argument throws and yields the ID.
            if (args != null)
            {
                try
                {
                    resource = string.Format(resource, args);
                }
                catch (FormatException)
                {
                    return resourceID;
                }
            }

            return resource;
        }
    }
}
