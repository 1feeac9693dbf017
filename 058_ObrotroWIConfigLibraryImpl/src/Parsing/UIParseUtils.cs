/*
 * Converts between StandardTab values and the text keys that stand for them in configuration, in
 * both directions, with each of the four named tabs using its own name as the key.
 */
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.ConfigLibraryImpl.Parsing
{
    public static class UIParseUtils
    {
        public static string standardTabToConfKey(StandardTab tab)
        {
            switch (tab)
            {
                case StandardTab.AllResources:
                    return "AllResources";
                case StandardTab.Applications:
                    return "Applications";
                case StandardTab.Desktops:
                    return "Desktops";
                case StandardTab.Content:
                    return "Content";
                // Any other value, Custom included, gets an empty string rather than an exception.
                default:
                    return "";
            }
        }

        public static StandardTab confKeyToStandardTab(string key)
        {
            switch (key)
            {
                case "AllResources":
                    return StandardTab.AllResources;
                case "Applications":
                    return StandardTab.Applications;
                case "Desktops":
                    return StandardTab.Desktops;
                case "Content":
                    return StandardTab.Content;
                // Matching is exact and case-sensitive, so "content", null or an empty string all
                // land here and come back as Custom.
                default:
                    return StandardTab.Custom;
            }
        }
    }
}
