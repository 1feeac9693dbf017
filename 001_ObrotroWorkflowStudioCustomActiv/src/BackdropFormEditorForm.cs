using System.Drawing;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.CustomActivities.Editors.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// Edits a BackdropData in place: a property grid over the data beside a live preview, which
    /// redraws on each change event of the data.
    /// </summary>
    public class BackdropFormEditorForm : Form
    {
        public BackdropFormEditorForm(BackdropData data)
        {
            PropertyGrid uxProperties = new PropertyGrid();
            uxProperties.Dock = DockStyle.Left;
            uxProperties.Width = 260;
            uxProperties.SelectedObject = data;

            BackdropControl uxPreview = new BackdropControl(data);
            uxPreview.Dock = DockStyle.Fill;

            Button uxOk = new Button();
            uxOk.Text = Resources.CTRL_OK_BTN;
            uxOk.DialogResult = DialogResult.OK;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            buttons.Controls.Add(uxOk);

            Controls.Add(uxPreview);
            Controls.Add(uxProperties);
            Controls.Add(buttons);
            AcceptButton = uxOk;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 400);
        }
    }
}
