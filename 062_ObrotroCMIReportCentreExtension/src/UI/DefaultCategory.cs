using Obrotro.CMI.ReportCentre.Interface;


namespace Obrotro.CMI.ReportCentreExtension.UI
{
    /// <summary>
    /// An implementation of <see cref="ICategoryDescriptor">ICategoryDescriptor</see>.
    /// </summary>
    [DescriptionAttribute ("DefaultCategoryName", "DefaultCategoryDescription")]
    public class DefaultCategory : ICategoryDescriptor
    {
        /// <summary>
        /// Validates a given <see cref="IReportType"/> object.  This implementation is a dummy
        /// implementation always returning null.
        /// </summary>
        /// <param name="toValidate">The object to validate.</param>
        /// <returns>A validation error if found, null otherwise.</returns>
        public ValidationError Validate (IReportType toValidate)
        {
            // A page whose category is this one never reports a validation error.
            return null;
        }

        /// <summary>
        /// The default category always appears first in the list, so this always returns 0.
        /// </summary>
        public int Order
        {
            get 
            {
                // Zero is the sort key for the default category when pages are ordered by Order.
                return 0;
            }
        }
    }
}
