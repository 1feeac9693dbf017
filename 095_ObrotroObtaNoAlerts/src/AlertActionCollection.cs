using System.Collections.ObjectModel;

namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// Represents the a collection of alert actions.
    /// </summary>
    public class AlertActionCollection : Collection<IAlertAction>
    {
    }
}
