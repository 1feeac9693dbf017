/*
 * Describes one license server entry as a transient CMO. It stores a display name and a URL and
 * shows them in the Name and description detail columns. Its global identifier is derived from the
 * URL, and its icons come from the shared IconLibrary snap-in images. Every instance is tied to
 * the CmoType singleton, which supplies the launch and remove tasks that act on it.
 */
using System;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.CmiInterface;
using System.Drawing;
using Obrotro.CMI.LicensingExtension.Localisation;
using Obrotro.CMI.LicensingExtension.CmoTypes;

namespace Obrotro.CMI.LicensingExtension.CmoTypes.LicenseServer
{
    /// <summary>
    /// Represents a Cmo of license Server type
    /// </summary>
    [Serializable]
    public class Cmo : CmoBase
    {
        private string m_name;
        private string m_url;
        [CmiDetailColumn(1, 100, "LicensingExtension_Global_LicenseServer", true)]
        public override string Name { get { return m_name; } }
        [CmiDetailColumn(2, 300, "LicensingExtension_Global_LicenseServerURL", true)]
        public override string LocalisedDescription { get { return m_url; } }
        /// <summary>
        /// Identity rests on the URL only: two entries with URL "x" but different names both yield
        /// "LICSRVR:x".
        /// </summary>
        public override string GlobalObjectIdentifier { get { return "LICSRVR:" + m_url; } }
        public override Image SmallIcon { get { return IconLibrary.GetSmallImage(IconLibrary.IconId.SnapIn, false); } }
        public override Image LargeIcon { get { return IconLibrary.GetLargeImage(IconLibrary.IconId.SnapIn, false); } }
        public override Image SmallIcon16Colors { get { return IconLibrary.GetSmallImage(IconLibrary.IconId.SnapIn, true); } }
        public override Image LargeIcon16Colors { get { return IconLibrary.GetLargeImage(IconLibrary.IconId.SnapIn, true); } }
        public override bool IsTransient { get { return true; } }

        /// <summary>
        /// Read by LaunchLSTask, which passes it to Process.Start.
        /// </summary>
        public string Url { get { return m_url; } }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="url">Url</param>
        public Cmo(string name, string url) : base(CmoType.Instance)
        {
            m_name = name;
            m_url = url;
        }
    }
}
