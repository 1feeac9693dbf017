using System.Collections.Specialized;

using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// A dialog for adding Domains.
    /// </summary>
    public class AddDomainForm : AddTextEntryForm
    {
        public AddDomainForm()
        {
            ApplyResources(typeof(AddDomainForm));
        }

        /// <param name="all">The Domains already in the list.</param>
        /// <param name="domain">The value being edited, or empty for a new one.</param>
        public AddDomainForm(StringCollection all, string domain)
            : base(all, domain)
        {
            ApplyResources(typeof(AddDomainForm));
        }

        /// <summary>
        /// The value entered, once the dialog has closed with OK.
        /// </summary>
        internal string Domain
        {
            get { return Value; }
        }

        protected override bool IsValid(string value)
        {
            return Validator.IsValidDomain(value);
        }

        protected override string InvalidMessage
        {
            get { return "$ManageAuth_InvalidDomain"; }
        }

        protected override string DuplicateMessage
        {
            get { return "$ManageAuth_DomainAlreadyExists"; }
        }
    }
}
