/*
 * Three panel bar kinds with implicit values 0, 1 and 2.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using Obrotro.ObtaNo.Web;

public enum PanelbarType
{
    Custom,
    RecentReports,
    FavoriteReports
}
