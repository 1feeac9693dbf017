using System.Collections.ObjectModel;
using System.Reflection;

namespace Obrotro.CMI.PSE.Core.Interfaces
{
    /// <summary>
    /// Names an assembly and the root names of the string resources embedded in it.
    /// </summary>
    public interface IAssemblyResourceLocator
    {
        System.Reflection.Assembly ExecutingAssembly { get; }
        ReadOnlyCollection<string> RootNameSpacesToResources { get; }
    }
}
