using System.Collections.Generic;
using System.ComponentModel;

using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Utils.Hmr
{
    /// <summary>
    /// Shows a list of health monitoring tests in the property grid: one row per test, named by
    /// its position and described by the test's name.
    /// </summary>
    [ReadOnly(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class HmrTestCollectionGrid : SpecializedGridCollection<HmrTest>
    {
        public HmrTestCollectionGrid(IList<HmrTest> list)
            : base(list, new InfoProvider())
        {
        }

        public override string ToString()
        {
            return ResString.Get(PSESubsystem.HRESOURCES, "$HmrTestCount_Desc", Collection.Count);
        }

        private class InfoProvider : IInfoProvider
        {
            public string GetDisplayName(HmrTest item, int index)
            {
                return ResString.Get(PSESubsystem.HRESOURCES, "$HmrTestItem_DisplayName", index + 1);
            }

            public string GetDescription(HmrTest item, int index)
            {
                return ResString.Get(PSESubsystem.HRESOURCES, "$HmrTestItem_DisplayDesc", item.Name);
            }
        }
    }
}
