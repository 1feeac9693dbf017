/*
 * Named icon identifiers for the kinds of directory objects the picker shows; each static field
 * hands a base image name to IconId. The constructor is protected, so instances come only from
 * this class or a subclass.
 */
using Obrotro.CMI.PSE.Core.Resources;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    public class UserImages : IconId
    {
        protected UserImages(string imageBaseName)
            : base(imageBaseName)
        {
        }

        /// <summary>
        /// Static readonly, so each instance is created once when the class is first used and is
        /// then shared by all callers.
        /// </summary>
        public static readonly UserImages Domain = new UserImages("005_SELECTDOMAIN");
        public static readonly UserImages Builtin = new UserImages("005_BUILTINDOMAIN");
        public static readonly UserImages CommonPrimaryInstance = new UserImages("005_SELECTTRUST");
        public static readonly UserImages Computer = new UserImages("000_SELECTCOMPUTER");
        public static readonly UserImages Tree = new UserImages("005_SELECTTREE");
        public static readonly UserImages UserGroup = new UserImages("015_USERGROUP");
        public static readonly UserImages DomainLocalGroup = new UserImages("005_SELECTLOCALGROUP");
        /// <summary>
        /// Shares its base image name with UserGroup.
        /// </summary>
        public static readonly UserImages UniversalGroup = new UserImages("015_USERGROUP");
        public static readonly UserImages Container = new UserImages("000_SELECTCONTAINER");
        public static readonly UserImages Org = new UserImages("005_SELECTORG");
        public static readonly UserImages OrgUnit = new UserImages("005_SELECTORGUNIT");
        public static readonly UserImages Alias = new UserImages("005_CREATEALIAS");
        public static readonly UserImages Country = new UserImages("005_SELECTCOUNTRY");
        public static readonly UserImages Locality = new UserImages("005_SELECTLOCALE");
    }
}
