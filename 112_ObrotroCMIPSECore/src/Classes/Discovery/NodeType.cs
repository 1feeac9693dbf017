/*
 * Names four node kinds: a farm and three kinds of folder.
 */
namespace Obrotro.CMI.PSE.Core.Classes.Discovery
{
    public enum NodeType
    {
        Farm,
        ServerFolder,
        AppFolder,
        ZoneFolder,
    }
}
