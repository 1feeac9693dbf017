/*
 * Handler signature taking a sender and ServerMetricUpdateEventArgs for metric update events.
 */
using Obrotro.CpsSdk.Monitoring;

namespace Obrotro.CpsSdk.Monitoring
{
    public delegate void ServerMetricUpdateEventHandler(object source, ServerMetricUpdateEventArgs args);
}
