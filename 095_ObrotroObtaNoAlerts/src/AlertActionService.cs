/*
 * Exposes create, read, update, delete and test operations on alert actions for one company,
 * forwarding each call to the repository given at construction. Lookups pass the stored company id
 * so that results are limited to that company, while save and delete pass the action through as
 * is. TestAction does not run the action itself; it packs the action into a test context message
 * and posts that.
 */
using System;

namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// Provides a service that exposes common operations for managing alert actions.
    /// </summary>
    public class AlertActionService : IAlertActionService
    {
        private Int32 _compId;
        private IAlertActionRepository _repository;

        /// <summary>
        /// Creates an instance that will use specified repository
        /// </summary>
        /// <param name="compId">Company ID</param>
        /// <param name="repository">Action repository</param>
        public AlertActionService(Int32 compId, IAlertActionRepository repository)
        {
            this._compId = compId;
            this._repository = repository;
        }

        /// <inheritdoc />
        public void DeleteAction(IAlertAction action)
        {
            this._repository.Remove(action);
        }

        /// <inheritdoc />
        public IAlertAction GetAction(Int32 id)
        {
            return this._repository.GetActionById(id, this._compId);
        }

        /// <inheritdoc />
        public IAlertAction GetAction(String name)
        {
            return this._repository.GetActionByName(name, this._compId);
        }

        /// <inheritdoc />
        public AlertActionCollection GetAllActions()
        {
            return this._repository.GetActions(this._compId);
        }

        /// <inheritdoc />
        public AlertActionCollection GetAllActions(AlertActionType actionType)
        {
            return this._repository.GetActionsByActionType(this._compId, actionType);
        }

        /// <inheritdoc />
        public void SaveAction(IAlertAction action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            // An Id of 0 marks an action that is not yet stored, which is what
            // AlertActionType.CreateAction gives when called without an id; any other value, such
            // as 42, goes to Update.
            if (action.Id == 0)
            {
                this._repository.Add(action);
            }
            else
            {
                this._repository.Update(action);
            }
        }

        /// <inheritdoc />
        public void TestAction(IAlertAction action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            var msgBody = new System.Collections.Generic.Dictionary<String, String>();
            AlertActionTestContext testContext = new AlertActionTestContext(action);
            // Serialize fills the empty dictionary with the seven test-context keys, and that
            // dictionary is what gets posted.
            testContext.Serialize(msgBody);

            AlertUtility.PostActionTest(msgBody);
        }
    }
}
