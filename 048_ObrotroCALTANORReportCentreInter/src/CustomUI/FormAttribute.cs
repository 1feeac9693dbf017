using System;

namespace Obrotro.CMI.ReportCentre.Interface.CustomUI
{
    /// <summary>
    /// Attribute that can be applied to signify whether a report form
    /// should have a form created for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class FormAttribute : Attribute
    {
        #region Public members

        /// <summary>
        /// Default is to create a form.
        /// </summary>
        public FormAttribute()
        {
            m_Form = true;
        }

        /// <summary>
        /// Use to force whether a form should be created or not.
        /// </summary>
        /// <param name="isForm"></param>
        public FormAttribute(bool isForm)
        {
            m_Form = isForm;
        }

        /// <summary>
        /// True if a form should be created
        /// </summary>
        public bool Form
        {
            get { return m_Form; }
        }

        /// <summary>
        /// Helper method to determine whether a report generator has a form defined for it
        /// </summary>
        /// <param name="type">Type to check</param>
        /// <returns>Whether or not a form should be created.</returns>
        public static bool IsForm(Type type)
        {
            // Inheritance is not searched, so a derived report generator gets a form only if it
            // carries the attribute itself.
            object[] attribs = type.GetCustomAttributes(typeof(FormAttribute), false);
            // Unlike AutoGenerateUIAttribute, absence here means no form. The parameterless
            // constructor sets true, so a bare [Form] is enough to opt in.
            return ((attribs.Length > 0) && (((FormAttribute)attribs[0]).Form));
        }
        #endregion

        #region Private members
        private bool m_Form;
        #endregion
    }
}
