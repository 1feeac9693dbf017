/*
 * Holds a product code and a display name, set once by the constructor and exposed read-only; the
 * finder creates these and the form uses the code as the row key and the name as the row text.
 */
namespace ZalmeLio
{
    sealed internal class AmcExtension
    {
        private string _productCode;
        private string _displayName;

        public AmcExtension(string productCode, string displayName)
        {
            _productCode = productCode;
            _displayName = displayName;
        }

        /// <summary>
        /// Gets the product code.
        /// </summary>
        public string ProductCode
        {
            get { return _productCode; }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
        }
    }
}
