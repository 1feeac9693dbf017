/*
 * Marks a project tree entry as a rules file, so WorkflowProject.GetRulesFiles can pick it out.
 */
namespace WFSDesignerLibrary
{
    public class ProjectRulesFile : ProjectEntry
    {
        public ProjectRulesFile()
        {
            // Default Constructor
        }

        public ProjectRulesFile(string name)
            : base(name)
        {
        }
    }
}
