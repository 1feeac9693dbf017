using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

namespace WFDesignerControls
{
    /// <summary>
    /// The designer's extended UI requests, answered through the host: designer actions go to the
    /// workflow view, property navigation to the studio's user interface service, assembly
    /// references to the type provider.
    /// </summary>
    public class ExtendedUIService : IExtendedUIService
    {
        private IDesignerHost host;
        private List<string> shownActions = new List<string>();

        public ExtendedUIService(IDesignerHost host)
        {
            this.host = host;
        }

        public DialogResult AddWebReference(out Uri url, out Type proxyClass)
        {
            // No web reference dialog in the studio: nothing is added.
            url = null;
            proxyClass = null;
            return DialogResult.Cancel;
        }

        public Uri GetUrlForProxyClass(Type proxyClass)
        {
            return null;
        }

        public Type GetProxyClassForUrl(Uri url)
        {
            return null;
        }

        /// <summary>
        /// The designer's actions (validation messages of the selected activity) go to the studio's
        /// log as warnings, each once until RemoveDesignerActions.
        /// </summary>
        public void AddDesignerActions(DesignerAction[] actions)
        {
            Obrotro.WorkflowStudio.Common.IUserInterfaceService userService = GetUserInterfaceService();
            foreach (DesignerAction action in actions)
            {
                if (!shownActions.Contains(action.Text))
                {
                    shownActions.Add(action.Text);
                    if (userService != null)
                    {
                        userService.AddLogEntryWarning(action.Text);
                    }
                }
            }
        }

        public void RemoveDesignerActions()
        {
            shownActions.Clear();
        }

        public bool NavigateToProperty(string propName)
        {
            Obrotro.WorkflowStudio.Common.IUserInterfaceService userService = GetUserInterfaceService();
            return userService != null && userService.NavigateToProperty(propName);
        }

        private Obrotro.WorkflowStudio.Common.IUserInterfaceService GetUserInterfaceService()
        {
            return host.GetService(typeof(Obrotro.WorkflowStudio.Common.IUserInterfaceService)) as Obrotro.WorkflowStudio.Common.IUserInterfaceService;
        }

        public ITypeDescriptorContext GetSelectedPropertyContext()
        {
            return null;
        }

        public void ShowToolsOptions()
        {
            // The studio has no designer options page, so there is nothing to open.
        }

        public Dictionary<string, Type> GetXsdProjectItemsInfo()
        {
            return new Dictionary<string, Type>();
        }

        public void AddAssemblyReference(AssemblyName assemblyName)
        {
            CustomTypeProvider typeProvider = host.GetService(typeof(ITypeProvider)) as CustomTypeProvider;
            if (typeProvider != null)
            {
                typeProvider.AddAssemblyReference(Assembly.Load(assemblyName).Location);
            }
        }
    }
}
