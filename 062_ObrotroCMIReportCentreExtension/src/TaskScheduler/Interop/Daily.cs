/*
 * Interop struct holding one unsigned 16-bit days interval, from 0 to 65535.
 */
namespace Obrotro.CMI.ReportCentreExtension.TaskScheduler.Interop
{
  internal struct Daily
  {
    public ushort DaysInterval;
  }
}
