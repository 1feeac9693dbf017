using System;

namespace ZalmeLio.WindowsInstaller
{
    /// <summary>
    /// Represents information for a single column in a view.
    /// </summary>
    public sealed class ColumnInformation
    {
        private string _name;
        private string _type;

        /// <summary>
        /// Initializes an instance of <see cref="ColumnInformation"/> for the specified name and type.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        internal ColumnInformation(string name, string type)
        {
            // Both values are stored as given, null included, and nothing here parses or checks
            // the type text. The constructor is internal, so only this assembly creates instances.
            _name = name;
            _type = type;
        }

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the data type of the column.
        /// </summary>
        /// <remarks>
        /// The type name is passed directly from the data base table in the form: [!]S/I/V/L/O(n).
        /// </remarks>
        public string Type
        {
            get { return _type; }
        }
    }
}
