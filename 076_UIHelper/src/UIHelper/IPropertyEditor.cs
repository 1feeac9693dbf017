/*
 * Contract for property editors: initialized with a PropertyItem, reporting row height and
 * validity.
 */
namespace UIHelper
{
    public interface IPropertyEditor
    {
        void Initialize(PropertyItem propertyItem);

        double RowHeight
        {
            get;
        }

        bool IsValid
        {
            get;
        }
    }
}
