/*
 * Defines a contract that exposes a template's contents as one read-only string.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Templates
{
    public interface IConfigurationTemplate
    {
        string Contents { get; }
    }
}
