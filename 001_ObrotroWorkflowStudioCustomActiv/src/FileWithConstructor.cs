/*
 * A serializable wrapper around a file path string whose Value property is edited in the property
 * grid with OpenFileEditor.
 */
using System;
using System.ComponentModel;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    [Serializable]
    public class FileWithConstructor
    {
        [Editor(typeof(OpenFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        string _value;

        public FileWithConstructor()
        {
            // Defaults to an empty string, not null, so ToString gives an empty string for a new
            // instance.
            Value = "";
        }

        public FileWithConstructor(string value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
