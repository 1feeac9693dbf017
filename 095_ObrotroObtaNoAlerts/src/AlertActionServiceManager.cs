namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// Provides a mechanism for obtaining an instance of IAlertActionService service that is appropriate for the user's
    /// environment.
    /// </summary>
    public sealed class AlertActionServiceManager
    {
        private AlertActionServiceManager()
        {
        }

        /// <summary>
        /// Returns an instance of the service.
        /// </summary>
        /// <param name="compId">ID of the company whose services this will represent.</param>
        public static IAlertActionService CreateInstance(int compId)
        {
            return new AlertActionService(compId, AlertActionRepository.CreateInstance());
        }
    }
}
