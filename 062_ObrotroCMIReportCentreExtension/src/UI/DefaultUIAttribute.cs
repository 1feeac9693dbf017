using System;


namespace Obrotro.CMI.ReportCentreExtension.UI
{
    /// <summary>
    /// Sets the value of the <see cref="EditableType"/> property of an attribute, for a class.
    /// The value must be name of an implementation of <see cref="ICustomUI"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    internal class DefaultUIAttribute : Attribute
    {
        private string m_TypeName = null;
        private Type m_Type = null;

        /// <summary>
        /// Initialises the string m_TypeName to the value of typeName.
        /// </summary>
        /// <param name="typeName">An <see cref="ICustomUI"/> implementation.</param>
        public DefaultUIAttribute(string typeName)
        {
            // The type is resolved lazily on first read of EditableType.
            m_TypeName = typeName;
            m_Type = null;
        }

        /// <summary>
        /// Gets the value of m_Type.
        /// </summary>
        public Type EditableType
		{
			get
			{
				if (m_Type == null)
                {
                    // Without an assembly-qualified name, Type.GetType searches only the calling
                    // assembly and mscorlib. A null result is not cached, so the lookup is
                    // repeated on every read.
                    m_Type = Type.GetType (m_TypeName);
                }

                return m_Type;
            }
        }
    }
}
