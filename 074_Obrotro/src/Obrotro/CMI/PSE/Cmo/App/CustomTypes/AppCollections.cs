using System;
using System.Collections.Generic;
using System.ComponentModel;

using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    /// <summary>
    /// Grid backed editor for read only alternate package collection 
    /// </summary>
    [ReadOnly(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AlternatePackageGridCollection : SpecializedGridCollection<AlternatePackageGridItem>
    {
        /// <summary>
        /// The provider names rows by position and describes them from each item's range and
        /// package.
        /// </summary>
        public AlternatePackageGridCollection(IList<AlternatePackageGridItem> list) :
        base(list, new InfoProvider())
        {
            // No body
        }

        public AlternatePackageGridCollection(IList<AlternatePackage> list) :
            this(ConvertAlternatePackageToGridItem(list))
        {
            // No body
        }

        /// <summary>
        /// Each grid item keeps a reference to its package, so the rows show the package's current
        /// values.
        /// </summary>
        private static IList<AlternatePackageGridItem> ConvertAlternatePackageToGridItem(IList<AlternatePackage> list)
        {
            List<AlternatePackageGridItem> itemList = new List<AlternatePackageGridItem>();
            // A null list throws here, and an empty list gives a grid with no rows.
            foreach (AlternatePackage altPackage in list)
            {
                itemList.Add(new AlternatePackageGridItem(altPackage));
            }

            return itemList;
        }

        public override string ToString()
        {
            // This is what is displayed in the non-expanded form when no custom 
            // type editor is assigned to a property. Since this class does have a 
            // custom type editor, we never expect this string to be formatted, but
            // return it anyway for completeness.

            return ResString.Get(PSESubsystem.AppEditor, "$AlternatePackageCount", this.Collection.Count);
        }

        class InfoProvider : IInfoProvider
        {
            #region IInfoProvider Members

            public string GetDisplayName(AlternatePackageGridItem item, int index)
            {
                // Rows are numbered from 1, so index 0 is shown as entry 1.
                return ResString.Get(PSESubsystem.AppEditor, "$AlternatePackage_Name", index + 1);
            }

            public string GetDescription(AlternatePackageGridItem item, int index)
            {
                // The description embeds the range text and the package name in that order.
                return ResString.Get(PSESubsystem.AppEditor, "$AlternatePackage_Desc",
                    item.IPRange.ToString(), item.AltPackage);
            }

            #endregion
        }
    }

    /// <summary>
    /// Grid backed item for read only alternate package
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ReadOnly(true)]
    public class AlternatePackageGridItem 
    {
        /// <summary>
        /// Only getters are exposed below, so the grid cannot change the package through this item.
        /// </summary>
        private AlternatePackage package;

        public AlternatePackageGridItem(AlternatePackage pkg)
        {
            this.package = pkg;
        }

        [Description("$AlternatePackage_IPRange_Desc")]
        [DisplayName("$AlternatePackage_IPRange_Name")]
        public IPRange IPRange
        {
            get { return package.IPRange; }
        }

        [DisplayName("$AlternatePackage_Package_Name")]
        [Description("$AlternatePackage_Package_Desc")]
        public string AltPackage
        {
            get { return package.AltPackage; }
        }

        public override string ToString()
        {
            return package.IPRange.ToString() + " : " + package.AltPackage;
        }
    }
}
