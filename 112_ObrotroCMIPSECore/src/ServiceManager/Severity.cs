/*
 * Ten trace severity levels, from Critical at 0 down to Insignificant at 9.
 */
namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    public enum Severity
    {
        Critical,
        Urgent,
        Significant,
        Important,
        ImportantDetailed,
        Informational,
        InformationalDetailed,
        Notable,
        NotableDetailed,
        Insignificant,
    }
}
