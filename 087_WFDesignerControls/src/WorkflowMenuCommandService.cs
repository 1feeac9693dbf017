/*
 * The designer's context menu is built afresh on each request, but only for the selection menu and
 * only while the workflow view is registered with the host. General edit commands are looked up
 * among the commands added to this service and run through GlobalInvoke, while verbs come from the
 * service's Verbs collection. A menu appears only if at least one item was added, and it is shown
 * at the requested point converted to view coordinates.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel.Design;

namespace WFDesignerControls
{
    /// <summary>
    /// Shows the designer's context menu: the general selection commands (cut, copy, paste,
    /// delete...) and the action verbs of the selected designer, each group only while its flag is
    /// on (the designer's commands pane toggles both).
    /// </summary>
    public class WorkflowMenuCommandService : MenuCommandService
    {
        private IDesignerHost host;
        private WorkflowLoader loader;
        private bool showActionsMenuItems = true;
        private bool showGeneralMenuItems = true;

        public WorkflowMenuCommandService(IDesignerHost host, WorkflowLoader loader)
            : base(host)
        {
            this.host = host;
            this.loader = loader;
        }

        public bool ShowActionsMenuItems
        {
            get { return showActionsMenuItems; }
            set { showActionsMenuItems = value; }
        }

        public bool ShowGeneralMenuItems
        {
            get { return showGeneralMenuItems; }
            set { showGeneralMenuItems = value; }
        }

        public override void ShowContextMenu(CommandID menuID, int x, int y)
        {
            // Any other menu id is ignored, so no menu appears for it.
            if (menuID != WorkflowMenuCommands.SelectionMenu)
            {
                return;
            }

            WorkflowView workflowView = host.GetService(typeof(WorkflowView)) as WorkflowView;
            if (workflowView == null)
            {
                return;
            }

            ContextMenu contextMenu = new ContextMenu();
            if (showGeneralMenuItems)
            {
                AddGeneralItems(contextMenu);
            }
            if (showActionsMenuItems)
            {
                // A separator is added only when general items are already in the menu and at
                // least one verb exists.
                if (contextMenu.MenuItems.Count > 0 && Verbs.Count > 0)
                {
                    contextMenu.MenuItems.Add("-");
                }
                AddVerbs(contextMenu, Verbs);
            }

            if (contextMenu.MenuItems.Count > 0)
            {
                // x and y arrive in screen coordinates and are converted to the view's client
                // coordinates, which ContextMenu.Show expects relative to the control.
                contextMenu.Show(workflowView, workflowView.PointToClient(new Point(x, y)));
            }
        }

        private void AddGeneralItems(ContextMenu contextMenu)
        {
            string[] texts = { "Cut", "Copy", "Paste", "Delete" };
            CommandID[] ids = { StandardCommands.Cut, StandardCommands.Copy, StandardCommands.Paste, StandardCommands.Delete };
            for (int i = 0; i < ids.Length; i++)
            {
                MenuCommand command = FindCommand(ids[i]);
                // A command that was never added to this service, is unsupported or is hidden is
                // left out; a disabled one is still shown, greyed.
                if (command == null || !command.Supported || !command.Visible)
                {
                    continue;
                }
                // The id is copied into a local inside the loop so each item's delegate captures
                // its own id; capturing i would give every item the final value 4 at click time,
                // which is past the array's end.
                CommandID id = ids[i];
                MenuItem item = new MenuItem(texts[i], delegate(object sender, EventArgs e) { GlobalInvoke(id); });
                item.Enabled = command.Enabled;
                contextMenu.MenuItems.Add(item);
            }
        }

        private static void AddVerbs(ContextMenu contextMenu, ICollection verbs)
        {
            foreach (DesignerVerb verb in verbs)
            {
                if (!verb.Visible)
                {
                    continue;
                }
                // The local copy gives each item's delegate its own verb, and Checked mirrors the
                // verb's state when the menu is built.
                DesignerVerb command = verb;
                MenuItem item = new MenuItem(verb.Text, delegate(object sender, EventArgs e) { command.Invoke(); });
                item.Enabled = verb.Enabled;
                item.Checked = verb.Checked;
                contextMenu.MenuItems.Add(item);
            }
        }
    }
}
