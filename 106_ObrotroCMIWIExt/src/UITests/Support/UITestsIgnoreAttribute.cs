/*
 * Attributes that mark a test class, or a named member of it, to be skipped by UI tests, each with
 * an ignore category. Both may be applied several times and are inherited by derived classes.
 * Because the member attribute derives from the class attribute, a reflection query for
 * UITestsIgnoreClassAttribute also returns member attributes, so readers must check the concrete
 * type.
 */
using System;

namespace UITests.Support
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class UITestsIgnoreClassAttribute : Attribute
    {
        #region Data
        private IgnoreCategory type;
        #endregion

        #region Constructor
        public UITestsIgnoreClassAttribute(IgnoreCategory type)
        {
            this.type = type;    
        }
        #endregion

        #region Properties
        public IgnoreCategory Type
        {
            get
            {
                return type;
            }
        }
        #endregion
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class UITestsIgnoreMemberAttribute : UITestsIgnoreClassAttribute
    {       
        #region Data
        private string name;
        #endregion

        #region Constructor
        public UITestsIgnoreMemberAttribute(string memberName, IgnoreCategory type)
            : base(type)
        {
            name = memberName;
        }
        #endregion

        #region Properties
        public string MemberName
        {
            get
            {
                return name;
            }
        }
        #endregion
    }
}
