using System;

namespace Obrotro.CMI.PSE.Utils.PrefetchCmos
{
    /// <summary>
    /// Marks a cmo property whose value is read from a property of a farm SDK object, so that
    /// the property groups of that back-end property are fetched with the column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class DelegatingPropertyAttribute : Attribute
    {
        private readonly Type m_backEndType;
        private readonly string m_backEndPropertyName;

        public DelegatingPropertyAttribute(Type backEndType, string backEndPropertyName)
        {
            m_backEndType = backEndType;
            m_backEndPropertyName = backEndPropertyName;
        }

        public Type BackEndType
        {
            get { return m_backEndType; }
        }

        public string BackEndPropertyName
        {
            get { return m_backEndPropertyName; }
        }
    }
}
