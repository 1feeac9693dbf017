/*
 * String resource contract: look up text by subsystem, globally or as a column name, with optional
 * format arguments, and register an assembly's named resource.
 */
using System.Reflection;

namespace Obrotro.CMI.PSE.Core.ServiceManager.Resources
{
    public interface IResString
    {
        string Get(PSESubsystem subsystem, string messageOrId);
        string Get(PSESubsystem subsystem, string messageOrId, params object[] args);
        string GetGlobal(string messageOrId);
        string GetGlobal(string messageOrId, params object[] args);
        string GetColumnName(string columnNameOrId);
        void Register(System.Reflection.Assembly assembly, string resourceName);
    }
}
