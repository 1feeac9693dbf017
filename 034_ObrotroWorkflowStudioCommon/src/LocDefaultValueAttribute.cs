/*
 * Default-value attribute whose Value is read from a resource string and converted to a chosen
 * type. Each constructor and each property setter stores its input and then calls
 * GetLocalizedString. That method needs a caller type and a resource key; it opens a
 * ResourceManager on the caller's assembly, fetches the string and converts it into the value
 * field. Value returns only that converted result, so it stays null until a lookup succeeds. The
 * key handed to the base constructor is not what Value reports.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Resources;
using System.Reflection;
using System.ComponentModel.Design;

namespace Obrotro.WorkflowStudio.Common
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Event)]
    public class LocDefaultValueAttribute:DefaultValueAttribute 
    {

        private string desiredRes;
        /// <summary>
        /// Converted result returned by Value. A failed lookup or parse leaves whatever it held
        /// before, which is null at first.
        /// </summary>
        private object value;
        Type valueType;
        Type callerType;

        /// <summary>
        /// No caller type is given here, so the lookup returns at once and Value stays null until
        /// CallerType is set.
        /// </summary>
        public LocDefaultValueAttribute(string valueResStr)
            : base(valueResStr)
        {
            this.desiredRes = valueResStr;
            this.GetLocalizedString();
        }

        public LocDefaultValueAttribute(Type valueType ,string valueResStr, Type callerType)
            :base(valueResStr)
        {
            this.desiredRes = valueResStr;
            if (callerType != null)
            {
                this.callerType = callerType;
            }
            if (valueType != null)
            {
                this.valueType = valueType;
            }
            this.GetLocalizedString();
        }

        public LocDefaultValueAttribute(Type valueType, string valueResStr, Type callerType,string resSet)
            : base(valueResStr)
        {
            this.desiredRes = valueResStr;
            // A blank resSet is replaced during lookup by a base name derived from the caller's
            // namespace.
            this.resourceSet = resSet;
            if (callerType != null)
            {
                this.callerType = callerType;
            }
            if (valueType != null)
            {
                this.valueType = valueType;
            }
            this.GetLocalizedString();
        }

        public override object Value
        {
            get 
            {
                return this.value;
            }
        }

        #region helpers
        private ResourceManager rm;
        private string resourceSet;
        #endregion

        public Type ValueType
        {
            get
            {
                return this.valueType;
            }
            set
            {
                this.valueType = value;
                this.GetLocalizedString();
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
        /// GetLocalizedString assigns a new ResourceManager to rm whenever it gets past its guards.
        /// A manager set here is therefore kept only while the caller type or the key is missing.
        /// </summary>
        public ResourceManager RM
        {
            get
            {
                return this.rm;
            }
            set
            {
                this.rm = value;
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
        #region helpers

        /// <summary>
        /// Runs again on every setter call, so the result reflects the latest assignment, and it
        /// builds a fresh ResourceManager each time.
        /// </summary>
        private void GetLocalizedString()
        {
            if (this.callerType == null || this.desiredRes == null || this.desiredRes.Trim().Length == 0)
            {
                return;
            }
            if (this.resourceSet == null || this.resourceSet.Trim().Length == 0)
            {
                // The default base name is the caller type's namespace plus a fixed suffix; for
                // example, a caller in namespace A.B gives A.B followed by that suffix. It is
                // stored, so a later CallerType change keeps the old base name.
                this.resourceSet = this.callerType.Namespace + EnglishOnly.Default_Resources_Suffix;
            }
            // Any exception from opening the manager, reading the string or converting it is
            // swallowed, and Value then keeps its previous content.
            try
            {
                        this.rm = new ResourceManager(resourceSet, this.callerType.Assembly);
                        if (this.rm == null)
                        {
                            return;
                        }
                        // GetString returns null for a missing key and throws when the resource
                        // set itself cannot be found.
                        string val = this.rm.GetString(this.desiredRes);
                        // A null or string value type keeps the raw string, which may be null for
                        // a missing key. Types not tested below, such as float or decimal, set
                        // nothing.
                        if (this.valueType == null || this.valueType == typeof(string) || this.valueType == typeof(String))
                        {
                            this.value = val;
                        }
                        else if (this.valueType == typeof(int))
                        {
                            //see if the string can be converted to int
                            int t;
                            // TryParse uses the current culture. For example, "42" gives a boxed
                            // 42, while "abc" or a null string fails and leaves value as it was.
                            if (Int32.TryParse(val, out t))
                            {
                                this.value = t;
                            }
                        }
                        else if (this.valueType == typeof(bool))
                        {
                            bool t;
                            if (Boolean.TryParse(val, out t))
                            {
                                this.value = t;
                            }
                        }
                        else if (this.valueType == typeof(char))
                        {
                            Char t;
                            if (Char.TryParse(val, out t))
                            {
                                this.value = t;
                            }
                        }
                        else if (this.valueType == typeof(double))
                        {
                            // Culture matters here: "1.5" parses as one and a half only where the
                            // period is the decimal separator.
                            double t;
                            if (Double.TryParse(val, out t))
                            {
                                this.value = t;
                            }
                        }
                        else if (this.valueType == typeof(Int16))
                        {
                            Int16 t;
                            if (Int16.TryParse(val, out t))
                            {
                                this.value = t;
                            }
                        }
                        else if (this.valueType == typeof(Int64))
                        {
                            Int64 t;
                            if (Int64.TryParse(val, out t))
                            {
                                this.value = t;
                            }
                        }
            }
            catch
            {

            }
        }

        #endregion helpers
    }
}
