using System;
using System.ComponentModel;
using System.Resources;

namespace Obrotro.WorkflowStudio.Common
{
    ///<summary>
    /// These classes get around the clunky design-time support in .NET. If you 
    /// define a DescriptionAttribute in a class, you are tied to marshalling the
    /// description as a hisorically relevant English language description.
    /// This allows me to theoretically support multilingual descriptions.
    ///</summary>
    [AttributeUsage(AttributeTargets.Class |
       AttributeTargets.Property)
    ]
    public class LocDescriptionAttribute : DescriptionAttribute
    {
        private string desiredRes;
        private string description;
        private Type callerType;
        private ResourceManager rm;
        private string resourceSet;

        /// <summary>
        /// For named arguments: ResourceName and ResourceType are set afterwards.
        /// </summary>
        public LocDescriptionAttribute()
        {
        }

        /// <summary>
        /// With no caller type the lookup never runs and Description is "". Set CallerType
        /// afterwards to resolve the resource.
        /// </summary>
        public LocDescriptionAttribute(string descriptionResStr)
        {
            this.desiredRes = descriptionResStr;
            this.GetLocalizedString();
        }

        /// <summary>
        /// The type that called this constructor - used for finding resource manager
        /// </summary>
        public LocDescriptionAttribute(string descriptionResStr, Type callerType)
        {
            desiredRes = descriptionResStr;
            if (callerType != null)
            {
                this.callerType = callerType;
            }
            this.GetLocalizedString();
        }

        /// <summary>
        /// The type that called this constructor - used for finding resource manager
        /// </summary>
        public LocDescriptionAttribute(string descriptionResStr, Type callerType, string resSet)
        {
            desiredRes = descriptionResStr;
            resourceSet = resSet;
            if (callerType != null)
            {
                this.callerType = callerType;
            }
            this.GetLocalizedString();
        }

        public override string Description
        {
            get
            {
                return (description);
            }
        }

        /// <summary>
        /// The type that called this constructor - used for finding resource manager
        /// </summary>
        public Type CallerType
        {
            get { return callerType; }
            set
            {
                callerType = value;
                this.GetLocalizedString();
            }
        }

        public string ResourceName
        {
            get { return desiredRes; }
            set
            {
                desiredRes = value;
                this.GetLocalizedString();
            }
        }

        public Type ResourceType
        {
            get { return callerType; }
            set
            {
                callerType = value;
                this.GetLocalizedString();
            }
        }

        /// <summary>
        /// ResourceManager to use for current process
        /// </summary>
        public ResourceManager RM
        {
            get { return rm; }
            // When caller type and resource name are both set, the lookup replaces the assigned
            // value with a new ResourceManager.
            set
            {
                rm = value;
                this.GetLocalizedString();
            }
        }

        public string ResourceSet
        {
            get { return resourceSet; }
            set
            {
                resourceSet = value;
                this.GetLocalizedString();
            }
        }

        /// <summary>
        /// Description is never null. A missing caller type or name gives "", and a missing
        /// resource, or a missing resource set, gives the resource name itself.
        /// </summary>
        private void GetLocalizedString()
        {
            if (callerType == null || desiredRes == null || desiredRes.Trim().Length == 0)
            {
                //We really want the Description to be a valid non-null string.
                this.description = "";
                return;
            }

            // The derived name is written back into resourceSet, so a later CallerType change
            // keeps the old namespace unless ResourceSet is cleared.
            if ((resourceSet == null) || (resourceSet.Trim().Length == 0))
            {
                // Select the ResourceManager (Name) -- used when the Resource manager to be used is not the one for the current assembly.
                resourceSet = callerType.Namespace + EnglishOnly.Default_Resources_Suffix;
            }

            try
            {
                // The constructor does not look anything up. GetString throws when the set is
                // absent, and that is caught below.
                rm = new ResourceManager(resourceSet, callerType.Assembly);

                if (rm != null)
                {
                    description = rm.GetString(desiredRes);
                    if (description == null)
                    {
                        description = desiredRes;
                    }
                    return;
                }

            }
            catch
            {
                //Do nothing - we couldn't find a valid Resource Manager - use the desiredString for the Description
            }

            this.description = this.desiredRes;
        }
    }
}
