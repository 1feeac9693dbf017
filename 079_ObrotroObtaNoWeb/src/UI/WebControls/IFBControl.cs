namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    /// <summary>
    /// A control that the filter bar lays out in its rows.
    /// </summary>
    public interface IFBControl
    {
        /// <summary>
        /// True when the control takes a filter-bar row to itself.
        /// </summary>
        bool OwnRow { get; }
    }
}
