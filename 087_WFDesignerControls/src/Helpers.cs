using System.Collections;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;

namespace WFDesignerControls
{
    public static class Helpers
    {
        /// <summary>
        /// Finds, in the project's parsed source, the class of a component (or of a type name
        /// given as a string), with the key of the source file that declares it. The workflow's
        /// own activity type stands for the code-beside class. Both are null when nothing matches.
        /// </summary>
        public static void GetClassDeclaration(WorkflowLoader loader, object componentOrTypeName, out string sourceKey, out ClassDeclaration classDeclaration)
        {
            sourceKey = null;
            classDeclaration = null;
            string fullName = componentOrTypeName as string ?? componentOrTypeName.GetType().FullName;
            if (fullName == loader.WorkflowActivityClassName)
            {
                fullName = loader.BaseComponentClassName;
            }
            SourceProjectContent content = loader.WorkflowCore.ProjectResolver.SourceProjectContent;
            foreach (string key in content.GetSourceKeys())
            {
                foreach (IDomType type in (ICollection)content.GetTypesForSourceKey(key, false))
                {
                    if (type.FullName == fullName && type is ClassDeclaration)
                    {
                        sourceKey = key;
                        classDeclaration = (ClassDeclaration)type;
                        return;
                    }
                }
            }
        }
    }
}
