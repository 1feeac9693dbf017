using System;

namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2
{
    /// <summary>
    /// One named parameter handed to a started workflow: Name is the workflow parameter, Value what
    /// it receives. Shown by its name in the collection editor.
    /// </summary>
    [Serializable]
    public class BindObjectWithConstructor
    {
        string _name = "";
        object _value = "";

        public BindObjectWithConstructor()
        {
        }

        public BindObjectWithConstructor(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
