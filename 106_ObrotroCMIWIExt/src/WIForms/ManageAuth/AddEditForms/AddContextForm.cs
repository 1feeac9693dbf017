using System.Collections.Specialized;

using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// A dialog for adding Contexts.
    /// </summary>
    public class AddContextForm : AddTextEntryForm
    {
        public AddContextForm()
        {
            ApplyResources(typeof(AddContextForm));
        }

        /// <param name="all">The Contexts already in the list.</param>
        /// <param name="context">The value being edited, or empty for a new one.</param>
        public AddContextForm(StringCollection all, string context)
            : base(all, context)
        {
            ApplyResources(typeof(AddContextForm));
        }

        /// <summary>
        /// The value entered, once the dialog has closed with OK.
        /// </summary>
        internal string Context
        {
            get { return Value; }
        }

        protected override bool IsValid(string value)
        {
            return Validator.IsValidContext(value);
        }

        protected override string InvalidMessage
        {
            get { return "$ManageAuth_InvalidContext"; }
        }

        protected override string DuplicateMessage
        {
            get { return "$ManageAuth_ContextAlreadyExists"; }
        }
    }
}
