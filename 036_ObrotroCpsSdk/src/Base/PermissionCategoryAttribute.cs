using System;

namespace Obrotro.CpsSdk.Base
{
    /// <summary>
    /// Adorns permission values with a category they should be presented in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class PermissionCategoryAttribute : Attribute
    {
        /// <summary>
        /// AllowMultiple lets one value appear in several categories, one attribute each. A null
        /// passed to the constructor replaces this empty default.
        /// </summary>
        private string m_category = String.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="category">The category to assign the current value to.</param>
        public PermissionCategoryAttribute(string category)
        {
            m_category = category;
        }

        /// <summary>
        /// The category to assign the current value to.
        /// </summary>
        public string Category
        {
            get { return m_category; }
        }
    }
}
