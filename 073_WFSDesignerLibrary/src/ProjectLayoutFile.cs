/*
 * Declares a type with no state and only a parameterless constructor.
 */
namespace WFSDesignerLibrary
{
    public class ProjectLayoutFile
    {
        public ProjectLayoutFile()
        { }
    }
}
