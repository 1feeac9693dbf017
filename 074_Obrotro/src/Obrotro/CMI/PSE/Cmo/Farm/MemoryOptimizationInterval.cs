/*
 * Memory optimization intervals, each given its own bit: 1, 2, 4 and 8.
 */
namespace Obrotro.CMI.PSE.Cmo.Farm
{
    public enum MemoryOptimizationInterval  : int
    {
        Daily = 1,
        Weekly  = 2,
        Monthly  = 4,
        OnlyAtStartup  = 8,
    }
}
