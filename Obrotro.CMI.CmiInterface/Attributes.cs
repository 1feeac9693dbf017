/*
 * Declares two attributes that are read by reflection. One goes on a property and defines a
 * detail-view column: position, width, name id, visibility, cost, format and sort order. The other
 * goes on a view task class and names its category. Each public column constructor fills in
 * defaults and hands off to a single private constructor, so the stored fields are set in one
 * place and never change afterwards.
 */
using System;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// Marks a property of a managed object as a column of the console's detail view.
    /// The name id is looked up in the extension's strings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class CmiDetailColumnAttribute : Attribute
    {
        private readonly int m_columnNumber;
        private readonly int m_columnWidth;
        private readonly string m_columnLocalisedNameID;
        private readonly bool m_defaultVisible;
        private readonly bool m_expensiveData;
        private readonly string m_format;
        private readonly DefaultColumnSortOrder m_defaultSortOrder;

        /// <summary>
        /// Settings not passed default to visible, not expensive, no format and no default sort,
        /// and every overload below keeps these same defaults for the values it leaves out.
        /// </summary>
        public CmiDetailColumnAttribute(int columnNumber, int columnWidth, string columnLocalisedNameID)
            : this(columnNumber, columnWidth, columnLocalisedNameID, true, false, null, DefaultColumnSortOrder.None)
        {
        }

        public CmiDetailColumnAttribute(int columnNumber, int columnWidth, string columnLocalisedNameID, bool defaultVisible)
            : this(columnNumber, columnWidth, columnLocalisedNameID, defaultVisible, false, null, DefaultColumnSortOrder.None)
        {
        }

        public CmiDetailColumnAttribute(int columnNumber, int columnWidth, string columnLocalisedNameID, bool defaultVisible, bool expensiveData)
            : this(columnNumber, columnWidth, columnLocalisedNameID, defaultVisible, expensiveData, null, DefaultColumnSortOrder.None)
        {
        }

        /// <summary>
        /// A null literal passed as the fourth argument binds here and not to the bool overload,
        /// since a bool cannot be null.
        /// </summary>
        public CmiDetailColumnAttribute(int columnNumber, int columnWidth, string columnLocalisedNameID, string format)
            : this(columnNumber, columnWidth, columnLocalisedNameID, true, false, format, DefaultColumnSortOrder.None)
        {
        }

        /// <summary>
        /// Attribute arguments must be constants, so each combination a caller needs has its own
        /// overload; none of them takes a format together with visibility or a sort order.
        /// </summary>
        public CmiDetailColumnAttribute(int columnNumber, int columnWidth, string columnLocalisedNameID, DefaultColumnSortOrder defaultSortOrder)
            : this(columnNumber, columnWidth, columnLocalisedNameID, true, false, null, defaultSortOrder)
        {
        }

        public CmiDetailColumnAttribute(int columnNumber, int columnWidth, string columnLocalisedNameID, bool defaultVisible, DefaultColumnSortOrder defaultSortOrder)
            : this(columnNumber, columnWidth, columnLocalisedNameID, defaultVisible, false, null, defaultSortOrder)
        {
        }

        /// <summary>
        /// Private, so every column attribute passes through the public overloads and their
        /// defaults; a new setting added here has to be threaded through each of them.
        /// </summary>
        private CmiDetailColumnAttribute(int columnNumber, int columnWidth, string columnLocalisedNameID, bool defaultVisible, bool expensiveData, string format, DefaultColumnSortOrder defaultSortOrder)
        {
            m_columnNumber = columnNumber;
            m_columnWidth = columnWidth;
            m_columnLocalisedNameID = columnLocalisedNameID;
            m_defaultVisible = defaultVisible;
            m_expensiveData = expensiveData;
            m_format = format;
            m_defaultSortOrder = defaultSortOrder;
        }

        /// <summary>
        /// These getters are the only way callers see the values, and with no setters the attribute
        /// cannot take named arguments.
        /// </summary>
        public int ColumnNumber { get { return m_columnNumber; } }
        public int ColumnWidth { get { return m_columnWidth; } }
        public string ColumnLocalisedNameID { get { return m_columnLocalisedNameID; } }
        public bool DefaultVisible { get { return m_defaultVisible; } }
        public bool ExpensiveData { get { return m_expensiveData; } }
        public string Format { get { return m_format; } }
        public DefaultColumnSortOrder DefaultSortOrder { get { return m_defaultSortOrder; } }
    }

    /// <summary>
    /// Puts a view task in a category of the console's view list, with the category's name and description ids.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class CmiViewTaskCategoryAttribute : Attribute
    {
        private readonly string m_categoryLocalisedNameID;
        private readonly string m_categoryLocalisedDescriptionID;

        /// <summary>
        /// Both ids are stored as given; null or empty values are not checked.
        /// </summary>
        public CmiViewTaskCategoryAttribute(string categoryLocalisedNameID, string categoryLocalisedDescriptionID)
        {
            m_categoryLocalisedNameID = categoryLocalisedNameID;
            m_categoryLocalisedDescriptionID = categoryLocalisedDescriptionID;
        }

        public string CategoryLocalisedNameID { get { return m_categoryLocalisedNameID; } }
        public string CategoryLocalisedDescriptionID { get { return m_categoryLocalisedDescriptionID; } }
    }
}
