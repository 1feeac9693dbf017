/*
 * A serializable pair of strings, a name and a value, that displays as and converts to its name.
 * Both start as empty strings, and the two-argument constructor stores whatever it is given, null
 * included.
 */
using System;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    [Serializable]
    public class VariableEdit
    {
        #region Private Data
        private String _variableName = "";
        #endregion

        #region Constructors
        public VariableEdit()
        {
            VariableName = "";
            Value = "";
        }
        #endregion

        #region Public Data
        [LocDisplayName("PropName_VariableEdit_Name", typeof(VariableEdit))]
        public String VariableName
        {
            get { return _variableName; }
            set { _variableName = value; }
        }
        public String Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion

        String _value = "";

        public VariableEdit(string varName, string value)
        {
            VariableName = varName;
            Value = value;
        }

        public override string ToString()
        {
            return VariableName;
        }

        /// <summary>
        /// The result is the name, not the value; converting a null VariableEdit throws
        /// NullReferenceException because ToString is called on it.
        /// </summary>
        public static implicit operator String(VariableEdit left)
        {
            return left.ToString();
        }
    }
}
