/*
 * Marks a project tree entry as a workflow XOML file, which WorkflowProject.GetXomlFiles collects.
 */
namespace WFSDesignerLibrary
{
    public class ProjectXomlFile : ProjectEntry
    {
        public ProjectXomlFile()
        {
            // Default Constructor
        }

        public ProjectXomlFile(string name)
            : base(name)
        {
        }
    }
}
