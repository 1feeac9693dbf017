/*
 * Holds a named string value with a Modified flag. The flag is set on creation and whenever the
 * value's text changes; callers clear it through the Modified setter.
 */
using System;

namespace Obrotro.ObtaNo.Web
{
    public class MonitoredQSValue
    {
        private bool _modified;
        private string _name;
        private string _value;

        /// <summary>
        /// Private, so an instance cannot be created from outside without a name.
        /// </summary>
        private MonitoredQSValue()
        {
        }

        public MonitoredQSValue(string name) : this(name, null)
        {
        }

        public MonitoredQSValue(string name, string value)
        {
            _name = name;
            _value = value;

            _modified = true;
        }

        public bool Modified
        {
            set { _modified = value; }
            get { return _modified; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Value
        {
            set
            {
                // Assigning the same text leaves Modified as it was: "a" then "a" keeps it, while
                // "a" then "b" sets it. A null current value counts as changed on any assignment,
                // even another null.
                if (_value == null || String.Compare(_value, value) != 0)
                {
                    _value = value;
                    _modified = true;
                }
            }
            get { return _value; }
        }

    }
}
