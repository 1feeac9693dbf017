using System;

namespace Obrotro.CMI.ReportCentre.Interface.CustomUI
{
    /// <summary>
    /// Attribute that can be specified on a property of a report generator. It controls
    /// whether the property is visible in the automatic UI for reports
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class AutoGenerateUIAttribute : Attribute
    {
        #region Public members

        /// <summary>
        /// Marks the property as visible in UI
        /// </summary>
        public AutoGenerateUIAttribute()
        {
            m_Visible = true;
        }

        /// <summary>
        /// Specify whether the property is visible
        /// </summary>
        /// <param name="bVisible">true if visible</param>
        public AutoGenerateUIAttribute(bool bVisible)
        {
            m_Visible = bVisible;
        }

        /// <summary>
        /// Whether the property is visible or not
        /// </summary>
        public bool Visible
        {
            get { return m_Visible; }
        }

        /// <summary>
        /// Helper method to determine whether a property is visible or not.
        /// </summary>
        /// <param name="member">Property/field to check</param>
        /// <returns>Whether it is visible or not</returns>
        public static bool IsVisible(System.Reflection.MemberInfo member)
        {
            if (Attribute.IsDefined(member, typeof(AutoGenerateUIAttribute)))
            {
                // Only attributes declared directly on the member are read here, while IsDefined
                // also looks at inherited ones. A property that only inherits the attribute gets
                // an empty array and falls through to visible.
                object[] Attribs = member.GetCustomAttributes(typeof(AutoGenerateUIAttribute), false);
                // AllowMultiple is false, so the first entry is the only one.
                if (Attribs.Length > 0)
                    return ((AutoGenerateUIAttribute)Attribs[0]).Visible;
            }
            // No attribute means visible, so a property is hidden only when it is explicitly
            // marked with false.
            return true;
        }
        #endregion

        #region Private members
        private bool m_Visible = true;
        #endregion
    }
}
