/*
 * Groups what one workflow event subscription needs: where the service runs, its implementation
 * object, an identifying guid, the subscribe request, a dispatcher and the client channel.
 * Equality rests on server name, service name, implementation and guid alone, so two records that
 * differ only in request, dispatcher or channel compare equal.
 */
using System;
using System.ServiceModel;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Windows.Threading;

namespace WFSDesignerLibrary
{
    public class SubscriptionInformation
    {
        public string serverName;
        public string serviceName;
        public object serviceImpl;
        public Guid guid;
        public SubscribeForEventsRequest subscriptionRequest;
        public Dispatcher dispatcher;
        public IWorkflowEventClient channel;

        public override bool Equals(object obj)
        {
            // The exact type check means a derived instance never equals a base instance.
            if (obj == null || GetType() != obj.GetType())
                return false;

            SubscriptionInformation other = (SubscriptionInformation)obj;

            if (serverName == other.serverName &&
                serviceName == other.serviceName &&
                serviceImpl.Equals(other.serviceImpl) &&
                guid == other.guid)
                return true;

            return false;
        }
    }
}
