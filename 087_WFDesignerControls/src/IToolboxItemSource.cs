using System.Collections.Generic;

namespace WFDesignerControls
{
    /// <summary>
    /// A source of toolbox entries (configured activities, the user's snippets) that
    /// ToolboxService gathers into its panels.
    /// </summary>
    public interface IToolboxItemSource
    {
        List<SelfHostToolboxItem> GetToolboxItems();
    }
}
