/*
 * Discovers plugin types by reflection and describes them in PluginItem records. FindPlugins loads
 * every *.plugin.dll in the process's current directory. It keeps public IPlugin types that carry
 * a PlugInAttribute and a PlugInContextAttribute matching the requested context, and it can
 * instantiate each one through CreatePlugin. Discoverer runs the same IPlugin scan over a single
 * assembly path. Discoverer and PluginItem derive from MarshalByRefObject, so they can be used
 * across application domains through proxies. Errors are traced rather than thrown, except where
 * GetPluginTypes loads and enumerates the assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Obrotro.WorkflowStudio.Common.Interfaces;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Common
{
    public static class PluginHostProvider
    {
        /// <summary>
        /// Requires a public parameterless constructor on pluginItem.Type. Abstract types,
        /// interfaces and throwing constructors end in the catch and leave PluginObject untouched.
        /// </summary>
        public static void CreatePlugin(PluginItem pluginItem)
        {
            try
            {
                // The as-cast yields null for a non-IPlugin object, which is then ignored.
                IPlugin plugin = Activator.CreateInstance(pluginItem.Type) as IPlugin;

                if (plugin != null)
                {
                    pluginItem.PluginObject = plugin;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, 100);
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when the directory cannot be read or nothing matches.
        /// </summary>
        public static List<PluginItem> FindPlugins(String searchContext, Boolean createPlugins)
        {
            List<PluginItem> results = new List<PluginItem>();
            try
            {
                DirectoryInfo currDir = new DirectoryInfo(Directory.GetCurrentDirectory());
                // Uses the current directory rather than the executable's folder, so the results
                // depend on where the process was started.
                FileInfo[] plugins = currDir.GetFiles("*.plugin.dll");


                if (plugins != null)
                {
                    foreach (FileInfo pluginFile in plugins)
                    {
                        try
                        {
                            // Joins the parts with a backslash, giving a Windows-style path that
                            // is stored as DLLName.
                            String assemblyFullName = pluginFile.Directory + "\\" + pluginFile.Name;
                            // A file that fails to load, or whose types cannot all be loaded, is
                            // traced and skipped, and the scan goes on with the next file.
                            Assembly asm = Assembly.LoadFrom(assemblyFullName);
                            foreach (Type t in asm.GetTypes())
                            {
                                // IsAssignableFrom also admits IPlugin itself and abstract
                                // implementations when they are public; those fail only if
                                // CreatePlugin is later asked to build them.
                                if (t.IsPublic && typeof(IPlugin).IsAssignableFrom(t))
                                {
                                    MemberInfo plugInEntry = t;
                                    if (plugInEntry != null)
                                    {
                                        object[] plugInAttributes = plugInEntry.GetCustomAttributes(typeof(PlugInAttribute), false);
                                        // Only the first PlugInAttribute supplies the name and id.
                                        if (plugInAttributes.GetLength(0) > 0)
                                        {
                                            PlugInAttribute plugInAttribute = plugInAttributes[0] as PlugInAttribute;

                                            object[] pluginTypes = plugInEntry.GetCustomAttributes(typeof(PlugInContextAttribute), false);
                                            if (pluginTypes.GetLength(0) > 0)
                                            {
                                                foreach (PlugInContextAttribute pluginType in pluginTypes)
                                                {
                                                    // The comparison ignores case and uses the current
                                                    // UI culture. Each matching context attribute adds
                                                    // its own item, so one type can appear more than
                                                    // once.
                                                    if (String.Compare(pluginType.Context, searchContext, true, CultureInfo.CurrentUICulture) == 0)
                                                    {
                                                        PluginItem item = new PluginItem();
                                                        item.Name = plugInAttribute.Name;
                                                        item.Id = plugInAttribute.Id;
                                                        item.DLLName = assemblyFullName;
                                                        item.Type = t;
                                                        item.TypeName = t.ToString();
                                                        item.PluginObject = null;
                                                        // A failed creation still adds the item, with
                                                        // PluginObject left null.
                                                        if (createPlugins)
                                                            CreatePlugin(item);
                                                        results.Add(item);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, 100);
                        }

                    }
                }
            }

            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, 100);
            }
            return results;
        }

    }

    public class PluginItem : MarshalByRefObject
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public string DLLName { get; set; }
        public string TypeName { get; set; }
        public Type Type { get; set; }
        public IPlugin PluginObject { get; set; }

        public PluginItem()
        {
        }
    }

    public class Discoverer : MarshalByRefObject
    {
        /// <summary>
        /// Fills only DLLName and TypeName, the type's full name. A load failure is traced and
        /// returns an empty array.
        /// </summary>
        public PluginItem[] GetPluginTypeNames(string assemblyPath)
        {
            List<PluginItem> list = new List<PluginItem>();

            try
            {
                Assembly asm = Assembly.LoadFrom(assemblyPath);
                foreach (var item in asm.GetTypes())
                {
                    if (item.IsPublic && typeof(IPlugin).IsAssignableFrom(item))
                    {
                        PluginItem pluginItem = new PluginItem();
                        pluginItem.DLLName = assemblyPath;
                        pluginItem.TypeName = item.FullName;
                        list.Add(pluginItem);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, 100);
            }
            return list.ToArray();
        }


        /// <summary>
        /// Loading and type enumeration sit outside the try, so a bad path or a type-load failure
        /// propagates to the caller; the per-type try covers only the filter.
        /// </summary>
        public List<Type> GetPluginTypes(string assemblyPath)
        {
            List<Type> list = new List<Type>();
            Assembly asm = Assembly.LoadFrom(assemblyPath);
            foreach (var item in asm.GetTypes())
            {
                try
                {
                    if (item.IsPublic &&
                        typeof(IPlugin).IsAssignableFrom(item))
                    {
                        list.Add(item);
                    }
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, 100);
                }

            }
            return list;
        }
    }
}
