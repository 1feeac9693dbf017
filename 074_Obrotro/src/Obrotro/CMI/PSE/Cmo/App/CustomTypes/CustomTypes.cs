/*
 * Adapts two kinds of lists for display in a property grid: file type associations (FtaData) and
 * filter strings of the form farm:filter. Each collection converts its raw input into item
 * objects. It then hands them to SpecializedGridCollection together with a private InfoProvider,
 * which supplies each item's display name and description. When collapsed, each collection shows a
 * localized count, and the item classes keep the raw data and render a one-line summary through
 * ToString.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Text;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.App.PropertyPages;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
using NetRadePkg;

namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    [ReadOnly(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FtaGridCollection : SpecializedGridCollection<GridFtaItem>
    {
        public FtaGridCollection(IList<GridFtaItem> list) : base(list, new InfoProvider()) { }

        /// <summary>
        /// Converts each FtaData into a GridFtaItem first; a null entry in the list makes the
        /// GridFtaItem constructor throw ArgumentNullException.
        /// </summary>
        public FtaGridCollection(IList<FtaData> list) : this(ConvertFtaDataToGridFtaItem(list)) { }

        private static IList<GridFtaItem> ConvertFtaDataToGridFtaItem(IList<FtaData> list)
        {
            List<GridFtaItem> ret = new System.Collections.Generic.List<GridFtaItem>();
            foreach (FtaData fta in list)
            {
                ret.Add(new GridFtaItem(fta));
            }
            return ret;
        }

        /// <summary>
        /// Collapsed text of the collection: the item count formatted into the "$FtaCount" resource
        /// string.
        /// </summary>
        public override string ToString()
        {
            return Services.ResString.Get(PSESubsystem.Cmo, "$FtaCount", Collection.Count);
        }

        private class InfoProvider : SpecializedGridCollection<GridFtaItem>.IInfoProvider
        {
            #region IInfoProvider Members

            /// <summary>
            /// Both the name and the description shown for an entry are the FtaData's Description;
            /// the index is not used.
            /// </summary>
            public string GetDisplayName(GridFtaItem item, int index)
            {
                return item.FtaData.Description;
            }

            public string GetDescription(GridFtaItem item, int index)
            {
                return item.FtaData.Description;
            }

            #endregion
        }
    }

    [TypeConverter(typeof(NonExpandableTypeConverter))]
    [ReadOnly(true)]
    public class GridFtaItem
    {
        private FtaData ftaData;

        public GridFtaItem(FtaData fta)
        {
            if (fta == null)
            {
                throw new ArgumentNullException("fta");
            }
            ftaData = fta;
        }


        /// <summary>
        /// Joins the extensions with a comma and a space, so "txt" and "log" give "txt, log"; with
        /// no extensions the result is the empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strRes = new StringBuilder();
            bool first = true;
            foreach (string ext in ftaData.Extensions)
            {
                if (!first)
                {
                    strRes.Append(", ");
                }
                first = false;
                strRes.Append(ext);
            }

            return strRes.ToString();
        }

        public FtaData FtaData
        {
            get { return ftaData; }
        }

        /// <summary>
        /// Returning false tells the grid that an item has no sub-properties, so each entry shows
        /// only its ToString text and cannot be expanded.
        /// </summary>
        private class NonExpandableTypeConverter : TypeConverter
        {
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return false;
            }
        }
    }

    [ReadOnly(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MsamFilterGridCollection : SpecializedGridCollection<MsamFilterItem>
    {
        public MsamFilterGridCollection(IList<MsamFilterItem> list) : base(list, new InfoProvider()) { }

        /// <summary>
        /// Parses each string into a MsamFilterItem; any string that is null or not exactly one
        /// farm:filter pair makes the whole construction throw.
        /// </summary>
        public MsamFilterGridCollection(IList<string> list) : this(ConvertFilterStringToFilter(list)) { }

        private static IList<MsamFilterItem> ConvertFilterStringToFilter(IList<string> list)
        {
            List<MsamFilterItem> ret = new List<MsamFilterItem>();
            foreach (string f in list)
            {
                ret.Add(new MsamFilterItem(f));
            }
            return ret;
        }

        public override string ToString()
        {
            return Services.ResString.Get(PSESubsystem.Cmo, "$MsamFilterCount", Collection.Count);
        }

        private class InfoProvider : SpecializedGridCollection<MsamFilterItem>.IInfoProvider
        {
            #region IInfoProvider Members

            /// <summary>
            /// Items are numbered from one: the item at index 0 gets 1 in "$MsamFilterItem_Name".
            /// </summary>
            public string GetDisplayName(MsamFilterItem item, int index)
            {
                return Services.ResString.Get(PSESubsystem.Cmo, "$MsamFilterItem_Name", index + 1);
            }

            public string GetDescription(MsamFilterItem item, int index)
            {
                // The description formats the item's farm name and filter name into a resource
                // string.
                return Services.ResString.Get(PSESubsystem.Cmo, "$MsamFilterItem_Desc", item.FarmName, item.FilterName);
            }

            #endregion
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ReadOnly(true)]
    public class MsamFilterItem
    {
        private string farmName;
        private string filterName;

        /// <summary>
        /// Splits on every colon and requires exactly two parts. For example, "FarmA:Apps" gives
        /// FarmA and Apps. "FarmA" and "FarmA:Apps:X" throw ArgumentException. ":Apps" is accepted
        /// with an empty farm name.
        /// </summary>
        public MsamFilterItem(string filterStr)
        {
            if(filterStr == null)
            {
                throw new ArgumentNullException("filterStr");
            }
            string[] parts = filterStr.Split(new Char[]{':'});
            if (parts.Length != 2)
            {
                throw new ArgumentException("Not a valid MSAM filter", "filterStr");
            }
            farmName = parts[0];
            filterName = parts[1];
        }

        [DisplayName("$MsamFilterItem_FarmName_Name"), Description("$MsamFilterItem_FarmName_Desc")]
        public string FarmName
        {
            get { return farmName; }
        }

        [DisplayName("$MsamFilterItem_FilterName_Name"), Description("$MsamFilterItem_FilterName_Desc")]
        public string FilterName
        {
            get { return filterName; }
        }

        /// <summary>
        /// Rebuilds the farm:filter form, so a parsed item prints as the string it came from.
        /// </summary>
        public override string ToString()
        {
            return FarmName + ":" + FilterName;
        }
    }
}
