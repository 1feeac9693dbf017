/*
 * Helpers shared by the PowerShell activities. They work out which property names the data feeding
 * an activity exposes, and which of those names match wildcard patterns. GetPropertiesOfList
 * follows an activity's input binding to its source, stepping back through any SortObject or
 * WhereObject activities in between. It then lists the public properties of the source's data
 * type, or of the element type for an array. PutMatchesInList turns each wildcard pattern into a
 * regular expression and copies every matching name from such a list into another list.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Workflow.ComponentModel;

    using Obrotro.WorkflowStudio.User;

    /// <summary>
    /// Helper functions common to the PowerShell Activities go here as static functions
    /// </summary>
    public static class PSHelper
    {

        /// <summary> Gets the list of properties of list source. </summary>
        /// <param name="activity"> activity. </param>
        /// <param name="localInputProp"> localInputProp. </param>
        /// <param name="list"> The list. </param>
        /// <returns> The properties of list source. </returns>
        public static Type GetPropertiesOfList(ActivityBase activity, DependencyProperty localInputProp, ref List<string> list)
        {
            Type type = null;

            // A null argument returns null before the list is touched. Every later exit leaves the
            // list cleared, and a resolved binding leaves it sorted.
            if (list == null || activity == null || localInputProp == null)
            {
                return null;
            }

            list.Clear();
            // An unbound property has no source to inspect, so the result is an empty list and a
            // null type.
            if (!activity.IsBindingSet(localInputProp))
            {
                return null;
            }

            Activity lastActivity;
            String lastPath;
            ActivityBind inputBind = activity.GetBinding(localInputProp);
            if (inputBind == null)
            {
                return null;
            }

            // The binding is rewritten as "[Activity=name, Path=path]", which
            // GetBindingStringTarget resolves into a target activity and a member path on it.
            string inputActPath = string.Format("[Activity={0}, Path={1}]", inputBind.Name, inputBind.Path);
            activity.GetBindingStringTarget(inputActPath, activity, out lastActivity, out lastPath);
            if (lastActivity != null && lastPath != null)
            {
                List<Activity> acts = new List<Activity>();
                // Each SortObject or WhereObject reached is replaced by the target of its own
                // Input binding, so the type comes from the first upstream activity that is
                // neither. The walk stops at an unbound or unresolvable input and keeps the last
                // target it resolved. Resolution always uses the starting activity as context.
                while (lastActivity is SortObject || lastActivity is WhereObject)
                {
                    if (lastActivity is SortObject)
                    {
                        if (!lastActivity.IsBindingSet(PSActivityBase.InputProperty))
                        {
                            break;
                        }

                        ActivityBind inputBind2 = lastActivity.GetBinding(PSActivityBase.InputProperty);
                        if (inputBind2 == null)
                        {
                            break;
                        }

                        string inputActPath2 = string.Format("[Activity={0}, Path={1}]", inputBind2.Name, inputBind2.Path);
                        Activity tmpLastActivity;
                        string tmpLastPath;
                        activity.GetBindingStringTarget(inputActPath2, activity, out tmpLastActivity, out tmpLastPath);
                        if (tmpLastActivity == null || tmpLastPath == null)
                        {
                            break;
                        }
                        lastActivity = tmpLastActivity;
                        lastPath = tmpLastPath;
                    }
                    else if (lastActivity is WhereObject)
                    {
                        if (!lastActivity.IsBindingSet(PSActivityBase.InputProperty))
                        {
                            break;
                        }

                        ActivityBind inputBind3 = lastActivity.GetBinding(PSActivityBase.InputProperty);
                        if (inputBind3 == null)
                        {
                            break;
                        }

                        string inputActPath3 = string.Format("[Activity={0}, Path={1}]", inputBind3.Name, inputBind3.Path);
                        Activity tmpLastActivity2;
                        string tmpLastPath2;
                        activity.GetBindingStringTarget(inputActPath3, activity, out tmpLastActivity2, out tmpLastPath2);
                        if (tmpLastActivity2 == null || tmpLastPath2 == null)
                        {
                            break;
                        }
                        lastActivity = tmpLastActivity2;
                        lastPath = tmpLastPath2;
                    }

                    // The visited list stops a cycle of bindings, such as two SortObjects bound to
                    // each other, from looping forever. The first target is never recorded, so a
                    // cycle back to it ends one step later.
                    if (acts.Contains(lastActivity))
                    {
                        break; // prevents loops
                    }
                    acts.Add(lastActivity);
                }

                type = activity.GetActualDataType(lastActivity, lastPath);
                // For an array type such as Person[], the element type Person is used.
                // GetElementType returns null for an ordinary class, which leaves the type
                // unchanged.
                Type tmpType = type != null ? type.GetElementType() : null;
                if (tmpType != null)
                {
                    type = tmpType;
                }
                if (type != null)
                {
                    // GetProperties with no arguments returns public instance and static
                    // properties, so only their names reach the list.
                    var propInfos = type.GetProperties(); 
                    foreach (var propInfo in propInfos)
                    {
                        list.Add(propInfo.Name);
                    }
                }
            }
            list.Sort();
            return type;
        }


        /// <summary>
        /// Appends to matchingList without clearing it first, so a name that matches two patterns
        /// is added twice.
        /// </summary>
        public static void PutMatchesInList(List<string> fullList, string[] patterns, ref List<string> matchingList)
        {
            string patternTest;
            foreach (string pattern in patterns)
            {
                patternTest = pattern.Trim();
                // Doubling backslashes first stops the backslashes added by the later replacements
                // from being escaped again.
                patternTest = patternTest.Replace("\\", "\\\\"); // this needs to be first!
                patternTest = patternTest.Replace("$", "\\$");
                patternTest = patternTest.Replace("^", "\\^");
                patternTest = patternTest.Replace("{", "\\{");
                patternTest = patternTest.Replace("(", "\\(");
                patternTest = patternTest.Replace("|", "\\|");
                patternTest = patternTest.Replace(")", "\\)");
                patternTest = patternTest.Replace("}", "\\}");
                patternTest = patternTest.Replace("+", "\\+");
                // A star becomes \S*, meaning any run of non-space characters including none. A
                // question mark becomes \S+, meaning one or more of them.
                patternTest = patternTest.Replace("*", @"\S*");
                patternTest = patternTest.Replace("?", @"\S+");
                
                foreach (string str in fullList)
                {
                    // The expression is not anchored and ignores case, so a match anywhere in the
                    // trimmed name counts. For example, "na*" becomes "na\S*" and matches
                    // "FirstName" through its "Na". The untrimmed name is the one added.
                    if (System.Text.RegularExpressions.Regex.IsMatch(str.Trim(), patternTest, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                    {
                        matchingList.Add(str);
                    }
                }
            }
        }
    }
}
