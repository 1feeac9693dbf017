/*
 * Holds the category names and page keys shared by the MCM and WI page builders. Because both
 * builders key a SortedList by PageKey, the order of the enum members decides the order in which
 * pages are returned.
 */
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;


namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    // Helper class to facilitate building the WI client connection property pages
    internal class PageBuilderHelper
    {
        internal static string c_General = "General";
        internal static string c_RemoteConnection = "RemoteConnection";

        /// <summary>
        /// Changing the order of these members changes the order of pages in both builders.
        /// </summary>
        internal enum PageKey
        {
            UserCustomizations,
            WebSessions,
            ConnectionPerformance,
            DisplayPage,
            LocalResourcesPage,
            ClientName
        }
    }
}
