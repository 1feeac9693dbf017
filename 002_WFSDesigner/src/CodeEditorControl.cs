using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.CSharp;
using ActiproSoftware.SyntaxEditor.Addons.VB;
using WFSDesignerLibrary;

namespace WFSDesigner
{
    /// <summary>
    /// The code tab of a project code file: a syntax editor filling the control, on the workflow's
    /// code-beside document or on the file loaded with the project's language. Edits mark the
    /// project file dirty, so saving the project writes it back.
    /// </summary>
    public class CodeEditorControl : UserControl
    {
        private readonly SyntaxEditor syntaxEditor = new SyntaxEditor();
        private readonly ProjectCodeFile projectCodeFile;

        public CodeEditorControl(Model model, Document document, ProjectCodeFile projectCodeFile)
        {
            this.projectCodeFile = projectCodeFile;
            syntaxEditor.Dock = DockStyle.Fill;
            syntaxEditor.Document = document;
            syntaxEditor.DocumentModifiedChanged += delegate
            {
                if (syntaxEditor.Document.Modified)
                {
                    this.projectCodeFile.IsDirty = true;
                }
            };
            Controls.Add(syntaxEditor);
        }

        public CodeEditorControl(Model model, ProjectCodeFile projectCodeFile)
            : this(model, LoadDocument(model, projectCodeFile), projectCodeFile)
        {
        }

        public SyntaxEditor SyntaxEditor
        {
            get { return syntaxEditor; }
        }

        public ProjectCodeFile ProjectCodeFile
        {
            get { return projectCodeFile; }
        }

        private static Document LoadDocument(Model model, ProjectCodeFile projectCodeFile)
        {
            Document document = new Document();
            if (model.Project.Language == WorkflowProject.CodeLanguageEnum.VisualBasic)
            {
                document.Language = new VBSyntaxLanguage();
            }
            else
            {
                document.Language = new CSharpSyntaxLanguage();
            }
            document.LanguageData = model.WorkflowCore.ProjectResolver;
            document.LoadFile(System.IO.Path.Combine(model.Project.ProjectDirectory, projectCodeFile.Path));
            return document;
        }
    }
}
