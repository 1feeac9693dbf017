/*
 * Toolbox item for a snippet: label and description come from the snippet object, while class
 * loading, class name and glyph are inherited from the base item.
 */
using System;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.Helpers;

namespace WFDesignerControls
{
    public class SnippetSelfHostToolboxItem : SelfHostToolboxItem
    {
        private CustomActivity.Snippet snippet;

        public SnippetSelfHostToolboxItem(CustomActivity.Snippet snippet, string componentClassName, string assemblyName, IServiceProvider serviceProvider)
            : base(componentClassName, assemblyName, serviceProvider) 
        {
            this.snippet = snippet;
        }

        public CustomActivity.Snippet Snippet
        {
            get { return this.snippet; }
            set { this.snippet = value; }
        }
        /// <summary>
        /// Bypasses the attribute lookups of the base item; Snippet must be non-null before Name or
        /// Description is read.
        /// </summary>
        public override string Name
        {
            get { return this.snippet.Name; }
        }

        public override string Description
        {
            get { return this.snippet.Description; }
        }
    }
}
