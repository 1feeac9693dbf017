/*
 * Declares a callback type that receives a string of text to add.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    public delegate void AddTextEventHandler(string Text);
}
