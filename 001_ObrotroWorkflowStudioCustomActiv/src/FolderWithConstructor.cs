/*
 * A serializable wrapper around a folder path string whose Value property is edited in the
 * property grid with OpenFolderEditor.
 */
using System;
using System.ComponentModel;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    [Serializable]
    public class FolderWithConstructor
    {
        [Editor(typeof(OpenFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        string _value;

        public FolderWithConstructor()
        {
            // Starts as an empty string. Passing null to the other constructor would make ToString
            // return null.
            Value = "";
        }

        public FolderWithConstructor(string value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return Value;
        }
    }


}
