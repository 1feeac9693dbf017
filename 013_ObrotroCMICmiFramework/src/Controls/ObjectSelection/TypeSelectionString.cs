using System;
using System.Collections.Generic;
using System.Text;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework.Localisation;

namespace Obrotro.CMI.CmiFramework.Controls.ObjectSelection
{
    /// <summary>
    /// <para>This class wraps up string manipulation that is common to all the object selection dialogs.
    /// </para>
    /// </summary>
    internal class TypeSelectionString
    {
        /// <summary>
        /// Static members only, so instances are not created.
        /// </summary>
        private TypeSelectionString()
        {
        }

        /// <summary>
        /// Returns a suitable string for the select objects dialog title, column header or prompt, based on the
        /// ICboTypes supplied.
        /// </summary>
        /// <param name="types">Types that are to be selected.</param>
        /// <param name="defaultTitleId">Default title.</param>
        /// <returns>The string to use.</returns>
        internal static string Get(CollectionOfICboType types, string defaultTitleId)
        {
            StringBuilder type = new StringBuilder();

            // defaultTitleId is used only when types is null.
            if (types == null)
            {
                return _loc(defaultTitleId);
            }

            // The prefix depends on the number of types, not distinct names, so two types sharing
            // a name still get the multiple-type prefix.
            if (types.Count > 1)
            {
                type.Append(_loc("$ObjectSelecterMultipleTypes"));
            }
            else
            {
                type.Append(_loc("$ObjectSelecterSingleType"));
            }

            string append = _loc("$ObjectTypeDelimiter");
            List<string> allocatedName = new List<string>();
            // Names are de-duplicated, keeping the order they first appear in.
            foreach (ICboType t in types)
            {
                if (!allocatedName.Contains(t.LocalisedName))
                {
                    allocatedName.Add(t.LocalisedName);
                }
            }
            foreach (String name in allocatedName)
            {
                type.Append(name).Append(append);
            }

            // This strips the trailing delimiter and relies on at least one name having been
            // appended. For example, "User" and "Group" with ", " become the prefix plus "User,
            // Group".
            type.Remove(type.Length - append.Length, append.Length);

            return type.ToString();
        }

        internal static string _loc(string id)
        {
            return LocalisedString.Load("Framework_", id);
        }
    }
}
