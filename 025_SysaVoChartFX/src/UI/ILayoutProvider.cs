/*
 * Internal contract returning a ChartItem array for a query and options.
 */
#pragma warning disable 1591

namespace SysaVo.ChartFX.UI
{
    internal interface ILayoutProvider
    {
        ChartItem[] ResolveItems(ItemQuery query, ItemOptions options);
    }
}
