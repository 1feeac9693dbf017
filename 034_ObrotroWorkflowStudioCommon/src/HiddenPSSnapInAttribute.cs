/*
 * Attribute that holds an assembly full name.
 */
using System;

namespace Obrotro.WorkflowStudio.Common
{
    public class HiddenPSSnapInAttribute : Attribute
    {
        private String assemblyFullName;

        public HiddenPSSnapInAttribute(String fullName)
        {
            // A null, empty or whitespace-only name leaves the field null, so AssemblyFullName
            // then returns null.
            if (fullName != null && fullName.Trim().Length > 0)
            {
                this.assemblyFullName = fullName;
            }
        }

        public String AssemblyFullName
        {
            get { return this.assemblyFullName; }
        }
    }
}
