/*
 * Declares four event delegates with the sender-and-args shape, each paired with its own args type
 * for alert, connection, SMA and variable changes.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
    public delegate void AlertEnabledEventHandler(object sender, AlertEnabledEventArgs args);
    public delegate void ConnectionChangedEventHandler(object sender, ConnectionChangedEventArgs args);
    public delegate void SmaEnabledEventHandler(object sender, SmaEnabledEventArgs args);
    public delegate void VariableChangedEventHandler(object sender, VariableChangedEventArgs args);
}
