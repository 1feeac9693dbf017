/*
 * Member access levels, numbered 5 to 9, that the trace Entry and Exit calls take.
 */
namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    public enum Accessibility
    {
        Public              = 5,
        ProtectedInternal   = 6,
        Internal            = 7,
        Protected           = 8,
        Private             = 9,
    }
}
