/*
 * Builds the list of toolbox entries from the "ProjectSettings/Defaults" section of the local
 * configuration that the user interface service supplies. GetToolboxItems walks each configured
 * entry flagged ShowInToolBox and wraps it in a SelfHostToolboxItem bound to the service provider
 * given at construction. It picks the entry's tree path from the entry itself, then from an
 * ActivityTreePathAttribute on the resolved type, then from the Resources.Other default, in that
 * order. Entries whose component class cannot be resolved are dropped.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing.Design;
using System.Reflection;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.WFSResources.Properties;
using WFSDesignerLibrary;

#endregion

namespace WFDesignerControls
{
    #region ToolboxItemSource

    public class ToolboxItemSource : IToolboxItemSource
    {
        #region Data members

        /// <summary>
        /// Passed unchanged to every SelfHostToolboxItem created here; it is not checked for null.
        /// </summary>
        IServiceProvider serviceProvider;
        /// <summary>
        /// Source of the local configuration; when null, GetToolboxItems returns an empty list
        /// without reading anything.
        /// </summary>
        IUserInterfaceService userInterfaceService;

        #endregion

        #region Constructor

        public ToolboxItemSource(IServiceProvider serviceProvider, IUserInterfaceService userInterfaceService)
        {
            this.serviceProvider = serviceProvider;
            this.userInterfaceService = userInterfaceService;
        }

        #endregion

        #region IToolboxItemSource members

        /// <summary>
        /// Goes through the configured toolbox entries and creates self host toolbox items to add them to the toolbox.
        /// </summary>
        public List<SelfHostToolboxItem> GetToolboxItems()
        {
            // Returned even after an exception, so callers get the entries added before the
            // failure rather than nothing.
            List<SelfHostToolboxItem> loItems = new List<SelfHostToolboxItem>();

            try
            {
                if (this.userInterfaceService != null)
                {
                    System.Configuration.Configuration configObject = this.userInterfaceService.GetLocalConfiguration();

                    // The 'as' cast yields null when the section is absent or of another type, and
                    // then no entries are produced.
                    ProjectDefaultsConfigurationSection defaultsSection = configObject.GetSection("ProjectSettings/Defaults") as ProjectDefaultsConfigurationSection;

                    if (defaultsSection != null)
                    {
                        foreach (ToolBoxItemConfigurationElement toolElement in defaultsSection.ToolBoxItems)
                        {
                            if (toolElement.ShowInToolBox)
                            {
                                SelfHostToolboxItem loToolboxItem = null;

                                loToolboxItem = new SelfHostToolboxItem(toolElement.Name, toolElement.AssemblyName, serviceProvider);

                                // Fallback category, used when neither the config entry nor the
                                // type supplies a path.
                                string lsTreePath = Resources.Other;

                                // An explicit ToolBoxPath in config wins. Only when it is null or
                                // empty is the type loaded, using the "TypeName,AssemblyName"
                                // form; Type.GetType with this overload returns null rather than
                                // throwing when the type is not found.
                                if (string.IsNullOrEmpty(toolElement.ToolBoxPath))
                                {
                                    //  Check if they have a tree path attribute.
                                    Type objActivityType = Type.GetType(toolElement.Name + "," + toolElement.AssemblyName);

                                    if (objActivityType != null)
                                    {
                                        foreach (Attribute attr in objActivityType.GetCustomAttributes(true))
                                        {
                                            // This is an exact type comparison, so a subclass of
                                            // ActivityTreePathAttribute is not matched.
                                            // GetCustomAttributes(true) also returns attributes
                                            // inherited from base classes, and the first match
                                            // wins.
                                            if (attr.GetType() == typeof(ActivityTreePathAttribute))
                                            {
                                                lsTreePath = ((ActivityTreePathAttribute)attr).TreePath;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    //  Check the config object.
                                    lsTreePath = toolElement.ToolBoxPath;
                                }

                                loToolboxItem.TreePath = lsTreePath;

                                // A null ComponentClass means the item could not resolve its type,
                                // so it is left out of the toolbox.
                                if (loToolboxItem.ComponentClass != null)
                                {
                                    loItems.Add(loToolboxItem);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad configuration read, is traced and swallowed here.
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, EventID.GeneralError);
            }

            return loItems;
        }

        #endregion
    }

    #endregion
}
