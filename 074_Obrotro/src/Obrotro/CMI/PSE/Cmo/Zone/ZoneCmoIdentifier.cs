using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Zone
{
    /// <summary>
    /// This is a unique identifier for the CMO UI representation of a Zone.
    /// </summary>
    public class ZoneCmoIdentifier : CmoIdentifier
    {
        /// <summary>
        /// Creates an instance of ZoneCmoIdentifier.
        /// </summary>
        /// <param name="zone">Name of the zone associated with this CMO.</param>
        public ZoneCmoIdentifier(ZoneCmo zone)
            : base(CmoTypeName.ZONE, zone == null ? null : zone.Farm.Name)
        {
            // Throws only after the base call, which already copes with a null zone.
            if (zone == null) throw new System.ArgumentNullException("zone");
            this.m_zoneName = zone.Name;
        }

        /// <summary>
        /// Gets the string representation of the zone name.
        /// </summary>
        public override string UniqueSuffix { get { return m_zoneName; } }

        private string m_zoneName;
    }
}
