using System.Collections.ObjectModel;

namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// Represents the a collection of action types.
    /// </summary>
    public class AlertActionTypeCollection : Collection<AlertActionType>
    {
    }
}
