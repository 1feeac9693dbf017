/*
 * Holds a DoEvents routine that lets queued dispatcher work run, plus visual tree search helpers.
 * The searches take a matcher object that decides which elements match and whether to stop after
 * the first hit. Downward search walks children depth first. Upward search first searches an
 * element's subtree, then climbs to its logical or templated parent and searches that, skipping
 * the branch it came from.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls;

namespace UIHelper
{
    public class WPFHelpers
    {
        /// <summary>
        /// Queues ExitFrames at Background priority, then runs a nested frame until it executes.
        /// Work queued at higher priorities, such as input and rendering, is processed first.
        /// </summary>
        public static void DoEvents()
        {

            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke
                (DispatcherPriority.Background,
                new DispatcherOperationCallback(ExitFrames), frame);
            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Clearing Continue makes the PushFrame call in DoEvents return.
        /// </summary>
        public static object ExitFrames(object f)
        {
            ((DispatcherFrame)f).Continue = false;

            return null;
        }

        public static FrameworkElement SingleFindDownInTree(Visual parent, IFinderMatchVisualHelper helper)
        {
            // Setting the flag on the caller's helper persists. For FinderMatchType it changes
            // later uses of that same instance; the other matchers ignore it.
            helper.StopAfterFirst = true;
            List<FrameworkElement> lst = FindDownInTree(parent, helper);
            FrameworkElement result = null;
            if (lst.Count > 0)
            {
                result = lst[0];
            }

            return result;

        }

        public static FrameworkElement SingleFindInTree(Visual parent,IFinderMatchVisualHelper helper)
        {

            helper.StopAfterFirst = true;
            List<FrameworkElement> lst = FindInTree(parent, helper);
            FrameworkElement result = null;
            if (lst.Count > 0)
            {
                result = lst[0];
            }

            return result;
        }

        public static List<FrameworkElement> FindDownInTree(Visual parent, IFinderMatchVisualHelper helper)
        {
            List<FrameworkElement> items = new List<FrameworkElement>();
            FindDownInTree(items, parent, null, helper);
            return items;
        }


        public static List<FrameworkElement> FindInTree(Visual parent, IFinderMatchVisualHelper helper)
        {

            List<FrameworkElement> items = new List<FrameworkElement>();
            FindUpInTree(items, parent, null, helper);
            return items;
        }


        /// <summary>
        /// Preorder depth first in child index order. Example: children A (with child A1) and B are
        /// visited A, A1, B. The stop test runs before and after each match so a single search
        /// returns right after the first hit.
        /// </summary>
        public static void FindDownInTree(List<FrameworkElement> lst, Visual parent, Visual ignore, IFinderMatchVisualHelper helper)
        {
            // Z-Order search
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                if (lst.Count > 0 && helper.StopAfterFirst)
                {
                    return;
                }
                Visual child = (Visual)VisualTreeHelper.GetChild(parent, i);



                // Applying the template first makes a templated control's parts visible as visual
                // children before its children are counted.
                if (child is FrameworkElement)
                {
                    (child as FrameworkElement).ApplyTemplate();
                }
                if (helper.DoesMatch(child))
                {
                    lst.Add(child as FrameworkElement);
                }

                if (lst.Count > 0 && helper.StopAfterFirst)
                {
                    return;
                }

                // DFS continue recurrence
                if (child != ignore)
                {
                    FindDownInTree(lst, child, ignore, helper);
                }
            }
        }


        public static void FindUpInTree(List<FrameworkElement> lst, Visual parent, Visual ignore, IFinderMatchVisualHelper helper)
        {


            // Descend Search Tree - Looks through children in Z-Order to find any matches.
            FindDownInTree(lst, parent, ignore, helper);
            if (lst.Count > 0 && helper.StopAfterFirst)
            {
                return;
            }

            // Travel up to any elements that serve as a gateway to the visual tree
            // we're searching in (here we ascend the float Z-Stack
            FrameworkElement pp = parent as FrameworkElement;

            if (pp != null)
            {
                // Parent is the logical parent; elements created by a template have none, so
                // TemplatedParent is used instead.
                FrameworkElement ppp = pp.Parent as FrameworkElement;

                // Deal with the special case where pp is a UserControl
                if (ppp == null || ppp == pp)
                {
                    ppp = pp.TemplatedParent as FrameworkElement;
                }

                // Recursion ends at an element with neither kind of parent. The inequality guard
                // keeps it from searching the same element endlessly.
                if (ppp != null && ppp != pp)
                {
                    FindUpInTree(lst, ppp, pp, helper);
                }

            }
        }
        
        public static List<FrameworkElement> FindElementsOfType(Visual parent, Type ty)
        {
            // A new FinderMatchType starts with StopAfterFirst false, so every match in the
            // subtree is returned.
            return FindDownInTree(parent, new FinderMatchType(ty));
        }

        public static FrameworkElement FindElementOfType(Visual parent, Type ty)
        {
            return SingleFindDownInTree(parent, new FinderMatchType(ty));
        }

        public static FrameworkElement FindFocusedElement(Visual parent)
        {
            // Searches upward as well, so it can find focus outside parent's own subtree.
            return SingleFindInTree(parent, new FinderMatchFocused());
        }

        public static FrameworkElement FindItemsHost(Visual parent)
        {
            return SingleFindDownInTree(parent, new FinderMatchItemHost());
        }

        public static FrameworkElement FindVisualElement(Visual parent, string ElementName)
        {
            return SingleFindDownInTree(parent, new FinderMatchName(ElementName));
        }



        /// <summary>
        /// Matches instances of the type and of types derived from it. This is the only matcher
        /// whose StopAfterFirst can be changed.
        /// </summary>
        public class FinderMatchType : IFinderMatchVisualHelper
        {
            private Type type;
            private bool stopafterfirst = false;

            public FinderMatchType(Type t)
            {
                type = t;
            }
            public FinderMatchType(Type t, bool StopAfterFirst)
            {
                type = t;
                this.stopafterfirst = StopAfterFirst;
            }
            public bool DoesMatch(Visual item)
            {
                return type.IsInstanceOfType(item);

            }

            public bool StopAfterFirst
            {
                get
                {
                    return stopafterfirst;
                }
                set
                {
                    stopafterfirst = value;
                }
            }



        }

        /// <summary>
        /// Its StopAfterFirst is always true, so even FindDownInTree returns at most one element.
        /// Names are compared with ordinal, case-sensitive equality.
        /// </summary>
        public class FinderMatchName : IFinderMatchVisualHelper
        {
            private string _name = "";
            public FinderMatchName(string name)
            {
                _name = name;
            }
            public bool DoesMatch(Visual item)
            {
                bool result = false;
                if (item is FrameworkElement && (item as FrameworkElement).Name == _name)
                {
                    result = true;
                }
                return result;
            }

            public bool StopAfterFirst
            {
                get
                {
                    return true;
                }
                set
                {
                    //do nothing here
                }
            }
        }





        /// <summary>
        /// Matches the first FrameworkElement whose IsFocused is true; always stops after one.
        /// </summary>
        public class FinderMatchFocused : IFinderMatchVisualHelper
        {

            public bool DoesMatch(Visual item)
            {
                bool result = false;
                if (item is FrameworkElement && (item as FrameworkElement).IsFocused)
                {
                    result = true;
                }

                return result;
            }

            public bool StopAfterFirst
            {
                get
                {
                    return true;
                }
                set
                {
                    //do nothing
                }
            }
        }



        /// <summary>
        /// Matches a Panel marked IsItemsHost, the panel that lays out an ItemsControl's items.
        /// </summary>
        public class FinderMatchItemHost : IFinderMatchVisualHelper
        {

            public bool DoesMatch(Visual item)
            {
                bool result = false;
                if (item is Panel && (item as Panel).IsItemsHost)
                {
                    result = true;
                }

                return result;
            }

            public bool StopAfterFirst
            {
                get
                {
                    return true;
                }
                set
                {
                    //do nothing
                }
            }
        }

        // Summary:
        //     Defines operations for declarative helpers that are capable of matching a
        //     visual element based on some condition.
        public interface IFinderMatchVisualHelper
        {
            // Summary:
            //     Returns the value indicating whether the visual element matches the declarative
            //     criterion that is defined by the declarative helper implementation.
            bool DoesMatch(Visual item);

            /// <summary>
            /// When true, the search routines return as soon as the result list holds one element.
            /// </summary>
            bool StopAfterFirst
            {
                get;
                set;
            }
        }

    }
}
