using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Xunit;

namespace FarmExtension.Tests
{
    public class StringTableTests
    {
        /// <summary>
        /// Message ids become PSE_&lt;subsystem name&gt;_&lt;id&gt; with the subsystem's name taken by its
        /// value from Enum.GetNames, which only works while the values run 0, 1, 2, ... without
        /// gaps or second names.
        /// </summary>
        [Fact]
        public void SubsystemValuesRunWithoutGapsOrSecondNames()
        {
            int[] values = Enum.GetValues(typeof(PSESubsystem)).Cast<int>().ToArray();
            Assert.Equal(Enum.GetNames(typeof(PSESubsystem)).Length, values.Distinct().Count());
            Assert.Equal(Enumerable.Range(0, values.Length), values.OrderBy(v => v));
        }

        /// <summary>
        /// The screens ask the string service, which reads the extension's message table only
        /// under a manifest name holding ".Resources.".
        /// </summary>
        [Fact]
        public void TheScreensFindTheirMessagesInTheMessageTable()
        {
            Assert.Equal("Isolation Environments", Services.ResString.Get(PSESubsystem.Isolation, "$FolderAIE"));
        }

        /// <summary>
        /// The task pane shows each task's name and description, the scope tree each object type's
        /// name, the result pane each detail column's header: all through the string service, which
        /// answers "(" + key + ")" for a key its message table lacks.
        /// </summary>
        [Fact]
        public void EveryTaskObjectTypeAndColumnFindsItsString()
        {
            List<string> missing = new List<string>();
            foreach (Type type in typeof(TaskBase).Assembly.GetTypes())
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    CmiDetailColumnAttribute column = property.GetCustomAttribute<CmiDetailColumnAttribute>();
                    if (column != null)
                    {
                        missing.Add(Services.ResString.GetColumnName(column.ColumnLocalisedNameID));
                    }
                }
                PropertyInfo instance = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (instance == null || type.ContainsGenericParameters)
                {
                    continue;
                }
                ICmiTask task = instance.GetValue(null) as ICmiTask;
                if (task != null)
                {
                    missing.Add(task.LocalisedName);
                    missing.Add(task.LocalisedDescription);
                }
                ICboType cmoType = instance.GetValue(null) as ICboType;
                if (cmoType != null)
                {
                    missing.Add(cmoType.LocalisedName);
                }
            }
            string[] keys = missing.Where(text => text != null && text.StartsWith("($")).Distinct().OrderBy(text => text).ToArray();
            Assert.True(keys.Length == 0, "No string for " + string.Join(" ", keys));
        }
    

        /// <summary>
        /// The read-only Properties views (a farm's, a server's, an application's, an administrator's) show each setting
        /// under the name, description and category that its displayable attribute asks of the message table.
        /// </summary>
        [Fact]
        public void EveryDisplayableSettingFindsItsNameDescriptionAndCategory()
        {
            List<string> missing = new List<string>();
            foreach (Type type in typeof(TaskBase).Assembly.GetTypes())
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    foreach (Obrotro.WinFormsControls.PropertyGrid.GalretiaDisplayablePropertyAttribute shown in property.GetCustomAttributes<Obrotro.WinFormsControls.PropertyGrid.GalretiaDisplayablePropertyAttribute>())
                    {
                        missing.AddRange(new[] { shown.Name, shown.Description, shown.Category }.Where(text => text.StartsWith("(")).Select(text => type.Name + "." + property.Name + " " + text));
                    }
                }
            }
            Assert.True(missing.Count == 0, "No string for " + string.Join(" ", missing.Distinct()));
        }
    }
}
