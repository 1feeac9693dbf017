// Stand-in for the farm data collector's interop library: the status codes it gives per session
// for a session query. Only the code the SDK reads is declared.
namespace ObrotroDc
{
    public enum IcaQueryStatus
    {
        Success = 0
    }
}
