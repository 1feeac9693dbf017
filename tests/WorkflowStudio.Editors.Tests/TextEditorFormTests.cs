using System.Reflection;
using System.Windows.Forms;
using System.Workflow.Activities;
using ActiproSoftware.SyntaxEditor;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Xunit;

namespace WorkflowStudio.Editors.Tests
{
    public class TextEditorFormTests
    {
        // Typing '=' after "Path" opens the member list for the activity named in the binding
        // text; a binding with no comma yet after its name offers nothing and does not throw.
        [Fact]
        public void MemberListOnBindingWithoutCommaOffersNothing()
        {
            SequentialWorkflowActivity root = new SequentialWorkflowActivity();
            root.Name = "Workflow1";
            using (TextEditorForm form = new TextEditorForm(root, "Text", "Text", null))
            {
                SyntaxEditor editor = (SyntaxEditor)typeof(TextEditorForm).GetField("syntaxEditor1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // The binding language that the form's Load gives the editor.
                editor.Document.Language = new TextEditorDynamicSyntaxLanguage("WorkflowStudioBinding", false);
                editor.Text = "[ActivityBind Name=Workflow1 Path";
                editor.Caret.Offset = editor.Text.Length;

                // The key press as the editor's text box reports it.
                typeof(SyntaxEditor).GetMethod("TextBox_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(editor, new object[] { null, new KeyPressEventArgs('=') });

                Assert.Equal("[ActivityBind Name=Workflow1 Path=", editor.Text);
                Assert.Equal(0, editor.IntelliPrompt.MemberList.Count);
            }
        }
    }
}
