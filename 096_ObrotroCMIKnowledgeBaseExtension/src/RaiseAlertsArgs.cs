/*
 * Declares the handler signature for raise-alerts events, which receives the sender and a
 * RaiseAlertsArgs.
 */
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Types;

namespace Obrotro.CMI.KnowledgeBaseExtension
{
    public delegate void RaiseAlertsHandler(object source, RaiseAlertsArgs args);
}
