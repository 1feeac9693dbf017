/*
 * Display-name attribute that resolves its DisplayName from a resource string in the assembly of a
 * given type. Every constructor and every setter stores its input and reruns GetLocalizedString.
 * That method leaves DisplayName empty while the type or the key is missing, and falls back to the
 * key itself when no resource string can be read.
 */
using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Resources;
using System.ComponentModel;

namespace Obrotro.WorkflowStudio.Common
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class LocDisplayNameAttribute : DisplayNameAttribute
    {
        private string desiredRes ;
        private string name;
        /// <summary>
        /// Type whose assembly holds the resources. CallerType and ResourceType both read and write
        /// this single field.
        /// </summary>
        private Type callerType;
        #region constructors
        /// <summary>
        /// No caller type is given, so DisplayName stays empty until CallerType is set.
        /// </summary>
        /// <summary>
        /// For named arguments: ResourceName and ResourceType are set afterwards.
        /// </summary>
        public LocDisplayNameAttribute()
        {
        }

        public LocDisplayNameAttribute(string displayNameResStr)
        {
            this.desiredRes = displayNameResStr;
            this.GetLocalizedString();
        }

        public LocDisplayNameAttribute(string displayNameResStr, Type callerType)
        {
            this.desiredRes = displayNameResStr;
            if(callerType != null)
            {
                this.callerType = callerType;
            }
            this.GetLocalizedString();
        }
        #endregion

        #region helpers
        private ResourceManager rm;
        private string resourceSet;
        #endregion

        /// <summary>
        /// A blank resSet is replaced during lookup by the caller's namespace plus the default
        /// suffix.
        /// </summary>
        public LocDisplayNameAttribute(string displayNameResStr, Type callerType, string resSet)
        {
            this.desiredRes = displayNameResStr;
            this.resourceSet = resSet;
            if(callerType != null)
            {
                this.callerType = callerType;
            }
             
            this.GetLocalizedString();
        }
        #region properties
        /// <summary>
        /// Returns the name set by the last lookup, never the base attribute's own value.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return this.name;
            }
        }

        public Type CallerType
        {
            get
            {
                return this.callerType;
            }
            set
            {
                this.callerType = value;
                this.GetLocalizedString();
            }
        }

        /// <summary>
        /// With named arguments each setter reruns the lookup, so their order does not matter: the
        /// first may give an empty name, and the last one resolves it.
        /// </summary>
        public string ResourceName
        {
            get
            {
                return this.desiredRes;
            }
            set
            {
                this.desiredRes = value;
                this.GetLocalizedString();
            }
        }

        public Type ResourceType
        {
            get
            {
                return this.callerType;
            }
            set
            {
                this.callerType = value;
                this.GetLocalizedString();
            }
        }

        /// <summary>
        /// A manager set here is replaced by a new one as soon as a lookup gets past its guards.
        /// </summary>
        public ResourceManager RM
        {
            get
            {
                return this.rm;
            }
            set
            {
                this.rm =value;
                this.GetLocalizedString();
            }
        }

        public string ResourceSet
        {
            get
            {
                return this.resourceSet;
            }
            set
            {
                this.resourceSet = value;
                this.GetLocalizedString();
            }
        }
        #endregion


        /// <summary>
        /// Example: key "Title" with a caller type whose resources lack that entry makes GetString
        /// return null, so DisplayName becomes "Title". A missing resource set throws instead, and
        /// the catch also yields "Title".
        /// </summary>
        private void GetLocalizedString()
        {
            if (this.callerType == null)
            {
                this.name = "";
                return;
            }

            // A null or blank key also gives an empty name rather than an exception.
            if (this.desiredRes == null ||this.desiredRes.Trim().Length ==0)
            {
                this.name ="";
                return;

            }
            if (this.resourceSet == null || this.resourceSet.Trim().Length == 0)
            {
                // The derived name is stored, so a later change of caller type keeps it unless
                // ResourceSet is assigned again.
                this.resourceSet = this.callerType.Namespace + EnglishOnly.Default_Resources_Suffix;
            }
            try
            {
                        this.rm = new ResourceManager(resourceSet, this.callerType.Assembly);
                        if (this.rm != null)
                        {
                            this.name = this.rm.GetString(this.desiredRes);
                            if (this.name == null)
                            {
                                this.name = this.desiredRes;
                            }
                        }
                        else
                        {
                            this.name = this.desiredRes;
                        }
            }
            catch
            {
                this.name = this.desiredRes;
            }
        }
    }
}
