// Stand-in for RSshAppLib, the COM type library of the monitoring server's unmanaged host process
// (which loads the loader and hands it its application state). Only the application-contents
// object is used: named values held in memory, as the host fills them from its settings.
using System;
using System.Collections.Generic;

namespace RSshAppLib
{
    /// <summary>
    /// The host's application state: values by name; a name never set reads as null.
    /// </summary>
    public interface IApplicationContents
    {
        object this[string name] { get; set; }
    }

    public class ApplicationContentsClass : IApplicationContents
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string name]
        {
            get
            {
                object value;
                return _values.TryGetValue(name, out value) ? value : null;
            }
            set
            {
                if (value == null)
                    _values.Remove(name);
                else
                    _values[name] = value;
            }
        }
    }
}
