/*
 * A serializable wrapper around one string. It starts empty and converts implicitly to string.
 */
using System;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    [Serializable]
    public class StringEdit
    {
       
        
        string _value = "";

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public StringEdit()
        {
            Value = "";
        }

        public StringEdit(string value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return Value;
        }

        /// <summary>
        /// The conversion goes through ToString and returns Value, so the operand must not be null.
        /// </summary>
        public  static implicit operator string(StringEdit left)
        {
            return left.ToString();
        }

    }


}
