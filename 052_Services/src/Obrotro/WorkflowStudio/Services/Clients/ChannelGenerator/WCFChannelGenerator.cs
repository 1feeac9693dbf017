/*
 * Builds WCF client channels for three contracts: the workflow management service, the duplex
 * workflow event callback, and the security helper. Each getter reads the executing assembly's own
 * .config file as plain XML with XPath, takes the first endpoint element whose contract attribute
 * equals the contract's simple type name, and may rewrite the host and the service-name text in
 * its address. It then finds the binding element named by bindingConfiguration and passes it to a
 * Build method for that binding type, which sets the binding's properties through shared helpers
 * for timeouts, reader quotas, reliable session, HTTP and MSMQ transport security and algorithm
 * suites. A ChannelFactory or DuplexChannelFactory then creates the proxy. When server is null or
 * empty, the dispatching overloads take the express path, which accepts only netNamedPipeBinding
 * endpoints and keeps the configured host. Nothing is cached, so every call reads and parses the
 * file again.
 */
namespace Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator
{
    using System;
    using System.Text;
    using System.Xml;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.MsmqIntegration;
    using System.Net.Security;
    using System.IdentityModel.Tokens;
    using System.Net;
    using System.Net.Sockets;
    using System.Media;
    using System.IO;
    using System.IdentityModel.Selectors;
    using System.ServiceModel.Security;
    using System.ServiceModel.Dispatcher;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;


    /// <summary>
    /// Has no fields, so an instance carries no state between calls; every getter works only on its
    /// own freshly parsed copy of the configuration file.
    /// </summary>
    public class WCFChannelGenerator
    {
        /// <summary>
        /// Needs no setup, because each getter loads the configuration when it is called.
        /// </summary>
        public WCFChannelGenerator()
        {
        }

        /// <summary>
        /// Passes WCFWorkflowService as the service name. That is the same text the address rewrite
        /// searches for, so the configured path stays as it is, and only the server decides which
        /// path is used.
        /// </summary>
        public WorkflowManagementV2_0Channel GetWorkflowServiceChannel(String server)
        {
            return GetWorkflowServiceChannel(server, "WCFWorkflowService");
        }

        /// <summary>
        /// Routes on whether server has text. A non-empty server goes to the internal path, which
        /// accepts an endpoint of any binding and puts that host into the address. Null or an empty
        /// string goes to the express path, which only matches named-pipe endpoints. The size limit
        /// that either path reports is read into a local and then dropped.
        /// </summary>
        public WorkflowManagementV2_0Channel GetWorkflowServiceChannel(String server, String serviceName)
        {
            long maxByteSize;

            if (server != null && server.Length > 0)
            {
                return GetWorkflowServiceChannelInternal(server, serviceName, out maxByteSize);
            }
            else
            {
                return GetExpressWorkflowServiceChannel(serviceName, out maxByteSize);
            }
        }

        /// <summary>
        /// Same as the one-argument overload but hands back the limit reported for the binding that
        /// was built. When no channel could be made, the limit is 65536.
        /// </summary>
        public WorkflowManagementV2_0Channel GetWorkflowServiceChannel(String server, out long maxSize)
        {
            return GetWorkflowServiceChannel(server, "WCFWorkflowService", out maxSize);
        }

        /// <summary>
        /// Uses the same routing as the two-argument overload. maxSize is always assigned, because
        /// both targets set it to 65536 before any early return and overwrite it only when a
        /// binding is built.
        /// </summary>
        public WorkflowManagementV2_0Channel GetWorkflowServiceChannel(String server, String serviceName, out long maxSize)
        {
            if (server != null && server.Length > 0)
            {
                return GetWorkflowServiceChannelInternal(server, serviceName, out maxSize);
            }
            else
            {
                return GetExpressWorkflowServiceChannel(serviceName, out maxSize);
            }
        }

        /// <summary>
        /// Builds a workflow management channel from the first IWCFWorkflowService endpoint whose
        /// binding is netNamedPipeBinding, and keeps the configured host. Returns null when there
        /// is no such endpoint, when no element carries the binding type's name, or when the
        /// binding type matches no branch. If the binding, name, bindingConfiguration or address
        /// attribute is missing, GetNamedItem returns null and reading Value throws a
        /// NullReferenceException.
        /// </summary>
        public WorkflowManagementV2_0Channel GetExpressWorkflowServiceChannel(String serviceName, out long maxSize)
        {
            // This default is what the caller sees when the method returns before a binding is
            // built; each successful branch overwrites it with the built binding's own limit.
            maxSize = 65536;
            // The path is the location of the assembly that holds this class with .config
            // appended, so C:\App\Client.dll becomes C:\App\Client.dll.config. That file need not
            // be the host process's configuration file.
            String configFile = System.Reflection.Assembly.GetExecutingAssembly().Location + ".config";
            XmlDocument configDoc = new XmlDocument();
            // With a null resolver the parser does not fetch external DTDs or entities that the
            // file refers to, so only the file's own content is used.
            configDoc.XmlResolver = null;
            // Load throws if the file is missing or is not well-formed XML. Nothing here catches
            // the exception, so it reaches the caller of the public getter.
            configDoc.Load(configFile);
            // Matches an element named endpoint at any depth whose contract equals the interface's
            // simple name, without namespace, and whose binding is exactly netNamedPipeBinding.
            // XPath compares attribute values case-sensitively, and SelectSingleNode returns the
            // first match in document order.
            XmlNode endpointNode = configDoc.SelectSingleNode("/*/descendant::*[name() = 'endpoint' and @contract = '" + typeof(IWCFWorkflowService).Name + "' and @binding='netNamedPipeBinding']");
            if (endpointNode == null)
            {
                return null;
            }
            // Each of these four attributes is read through Value with no null check, so all four
            // must be present on the endpoint element.
            String bindingName = endpointNode.Attributes.GetNamedItem("binding").Value;
            String endpointName = endpointNode.Attributes.GetNamedItem("name").Value;
            String configName = endpointNode.Attributes.GetNamedItem("bindingConfiguration").Value;
            String address = endpointNode.Attributes.GetNamedItem("address").Value;
            if (serviceName != null && serviceName.Length > 0)
            {
                address = address.Replace("WCFWorkflowService", serviceName);
            }
            // The string constructor parses the address as a URI, so a value that is not a valid
            // absolute URI throws here, before any binding is looked at.
            EndpointAddress endpointAddress = new EndpointAddress(address);
            // Finds the first element anywhere in the file whose name equals the binding type,
            // such as netNamedPipeBinding. In a standard WCF config that is the collection under
            // system.serviceModel/bindings, and the named binding is searched inside it next.
            XmlNode bindingConfigNode = configDoc.SelectSingleNode(String.Format("/*/descendant::*[name() = '{0}']", bindingName));
            // Without that collection there is nothing to build from, so null is returned and
            // maxSize stays 65536.
            if (bindingConfigNode == null)
            {
                return null;
            }
            // specificConfigNode is null when no binding element carries the bindingConfiguration
            // name. Each Build method then returns a binding with framework defaults, so a
            // misspelled configuration name produces a default channel rather than an error.
            XmlNode specificConfigNode = bindingConfigNode.SelectSingleNode(String.Format(
                    "./descendant::*[name() = 'binding' and @name = '{0}']", configName));
            // Binding types are compared ignoring case, so the config's netTcpBinding matches
            // NetTcpBinding. On this path the endpoint query already fixed the binding to
            // netNamedPipeBinding, so in practice only the named-pipe branch can match.
            if (String.Compare(bindingName, "NetTcpBinding", true) == 0)
            {
                NetTcpBinding netTcpBinding = BuildNetTcpBinding(specificConfigNode);
                // For TCP, named-pipe and basic HTTP bindings the reported limit is MaxBufferSize,
                // an int widened to long. The other branches report MaxReceivedMessageSize.
                maxSize = netTcpBinding.MaxBufferSize;
                // A new factory is created on every call, and only the channel it creates is
                // returned.
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(netTcpBinding, endpointAddress);

                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "BasicHttpBinding", true) == 0)
            {
                // The basic HTTP limit comes from the maxBufferSize attribute when one is given,
                // otherwise from the binding's default.
                BasicHttpBinding basicHttpBinding = BuildBasicHttpBinding(specificConfigNode);
                maxSize = basicHttpBinding.MaxBufferSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(basicHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSHttpBinding", true) == 0)
            {
                // The WS bindings report the received message limit, which comes from
                // maxReceivedMessageSize or the framework default.
                WSHttpBinding wsHttpBinding = BuildWSHttpBinding(specificConfigNode);
                maxSize = wsHttpBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(wsHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSDualHttpBinding", true) == 0)
            {
                // The dual HTTP binding is built with its callback-related settings, but this
                // factory is not duplex.
                WSDualHttpBinding wsDualHttpBinding = BuildWSDualHttpBinding(specificConfigNode);
                maxSize = wsDualHttpBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(wsDualHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSFederationHttpBinding", true) == 0)
            {
                // The federation binding's issued-token settings come entirely from the message
                // element that BuildWSFederationHttpBinding reads.
                WSFederationHttpBinding wsFederationHttpBinding = BuildWSFederationHttpBinding(specificConfigNode);
                maxSize = wsFederationHttpBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(wsFederationHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetNamedPipeBinding", true) == 0)
            {
                // The express endpoint query leads to this branch; the reported limit is the pipe
                // binding's MaxBufferSize.
                NetNamedPipeBinding netNamedPipeBinding = BuildNetNamedPipeBinding(specificConfigNode);
                maxSize = netNamedPipeBinding.MaxBufferSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(netNamedPipeBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetMsmqBinding", true) == 0)
            {
                // Both MSMQ branches report the received message limit, read from
                // maxReceivedMessageSize when present.
                NetMsmqBinding netMsmqBinding = BuildNetMsmqBinding(specificConfigNode);
                maxSize = netMsmqBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(netMsmqBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "MsmqIntegrationBinding", true) == 0)
            {
                MsmqIntegrationBinding msmqIntegrationBinding = BuildMsmqIntegrationBinding(specificConfigNode);
                maxSize = msmqIntegrationBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(msmqIntegrationBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetPeerTcpBinding", true) == 0)
            {
                // The peer binding's listen address, port and resolver come from the binding
                // element when it exists.
                NetPeerTcpBinding netPeerTcpBinding = BuildNetPeerTcpBinding(specificConfigNode);
                maxSize = netPeerTcpBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(netPeerTcpBinding, endpointAddress);

                return wbChannel.CreateChannel();
            }

            // Reached when the binding type matches none of the nine names; maxSize keeps 65536.
            return null;        
        }

        /// <summary>
        /// Works like the express path, with three differences. It takes the first
        /// IWCFWorkflowService endpoint whatever its binding, it replaces the host in the address
        /// with server when server has text, and it builds the EndpointAddress with an identity
        /// attached. It returns null in the same missing-node cases, and the endpoint needs the
        /// same four attributes.
        /// </summary>
        public WorkflowManagementV2_0Channel GetWorkflowServiceChannelInternal(String server, String serviceName, out long maxSize)
        {
            // Same default as the express path; only a successful branch replaces it.
            maxSize = 65536;
            String configFile = System.Reflection.Assembly.GetExecutingAssembly().Location + ".config";
            XmlDocument configDoc = new XmlDocument();
            configDoc.XmlResolver = null;
            configDoc.Load(configFile);
            // There is no binding filter, so whichever endpoint for this contract comes first in
            // the file decides the transport. Reordering endpoints in the config changes which one
            // is used.
            XmlNode endpointNode = configDoc.SelectSingleNode("/*/descendant::*[name() = 'endpoint' and @contract = '" + typeof(IWCFWorkflowService).Name + "']");
            if (endpointNode == null)
            {
                return null;
            }
            String bindingName = endpointNode.Attributes.GetNamedItem("binding").Value;
            String endpointName = endpointNode.Attributes.GetNamedItem("name").Value;
            String configName = endpointNode.Attributes.GetNamedItem("bindingConfiguration").Value;
            String address = endpointNode.Attributes.GetNamedItem("address").Value;
            if (server != null && server.Length > 0)
            {
                // Change configured address to specified server's address
                int domainStartPos = address.IndexOf("://") + "://".Length;
                int domainEndPos = address.IndexOfAny(":/".ToCharArray(), domainStartPos);
                address = address.Substring(0, domainStartPos) + server + address.Substring(domainEndPos);
            }

            // The service name replacement runs after the host swap over the whole address, so
            // server text that contains WCFWorkflowService would be replaced as well.
            if (serviceName != null && serviceName.Length > 0)
            {
                address = address.Replace("WCFWorkflowService", serviceName);
            }

            EndpointIdentity id;

            if (server != null && server.Length > 0)
            {
                id = EndpointIdentity.CreateSpnIdentity("");
            }
            else
            {
                id = EndpointIdentity.CreateSpnIdentity("");
            }

            // Here the address is built from a Uri, the identity and an empty header array. new
            // Uri throws UriFormatException when the rewritten address is not a valid absolute
            // URI, for example when server contains spaces.
            EndpointAddress endpointAddress = new EndpointAddress(new Uri(address), id, new AddressHeader[] { });
            // The binding lookup is the same as in the express path; a missing collection element
            // returns null with maxSize still 65536.
            XmlNode bindingConfigNode = configDoc.SelectSingleNode(String.Format("/*/descendant::*[name() = '{0}']", bindingName));
            if (bindingConfigNode == null)
            {
                return null;
            }
            // As in the express path, a bindingConfiguration with no matching binding element
            // leads to a default-configured binding, not to an error.
            XmlNode specificConfigNode = bindingConfigNode.SelectSingleNode(String.Format(
                    "./descendant::*[name() = 'binding' and @name = '{0}']", configName));
            // Because no binding filter was applied, any of the nine binding types can be chosen,
            // depending on the first matching endpoint in the file.
            if (String.Compare(bindingName, "NetTcpBinding", true) == 0)
            {
                // A TCP endpoint on a remote server keeps its configured port after the host swap;
                // only the host part changed.
                NetTcpBinding netTcpBinding = BuildNetTcpBinding(specificConfigNode);
                maxSize = netTcpBinding.MaxBufferSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(netTcpBinding, endpointAddress);

                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "BasicHttpBinding", true) == 0)
            {
                // The basic HTTP branch reports MaxBufferSize like the TCP branch, so a caller
                // sees the same kind of limit for both.
                BasicHttpBinding basicHttpBinding = BuildBasicHttpBinding(specificConfigNode);
                maxSize = basicHttpBinding.MaxBufferSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(basicHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSHttpBinding", true) == 0)
            {
                // The WS HTTP binding is built from its binding element's message, transport and
                // reliable session settings.
                WSHttpBinding wsHttpBinding = BuildWSHttpBinding(specificConfigNode);
                maxSize = wsHttpBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(wsHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSDualHttpBinding", true) == 0)
            {
                // The dual HTTP binding can read clientBaseAddress, but it is used here with a
                // plain request-reply factory.
                WSDualHttpBinding wsDualHttpBinding = BuildWSDualHttpBinding(specificConfigNode);
                maxSize = wsDualHttpBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(wsDualHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSFederationHttpBinding", true) == 0)
            {
                // A federation endpoint builds its issued-token settings from the config,
                // including token request parameters and claim type requirements.
                WSFederationHttpBinding wsFederationHttpBinding = BuildWSFederationHttpBinding(specificConfigNode);
                maxSize = wsFederationHttpBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(wsFederationHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetNamedPipeBinding", true) == 0)
            {
                // A named-pipe endpoint can also be reached through this path, but the host is
                // still replaced with server.
                NetNamedPipeBinding netNamedPipeBinding = BuildNetNamedPipeBinding(specificConfigNode);
                maxSize = netNamedPipeBinding.MaxBufferSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(netNamedPipeBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetMsmqBinding", true) == 0)
            {
                // For NetMsmq the address names a queue, and the host swap changes the machine
                // part of that queue address.
                NetMsmqBinding netMsmqBinding = BuildNetMsmqBinding(specificConfigNode);
                maxSize = netMsmqBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(netMsmqBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "MsmqIntegrationBinding", true) == 0)
            {
                // The MSMQ integration binding ends up with the serialization format chosen in the
                // config, or its default.
                MsmqIntegrationBinding msmqIntegrationBinding = BuildMsmqIntegrationBinding(specificConfigNode);
                maxSize = msmqIntegrationBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(msmqIntegrationBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetPeerTcpBinding", true) == 0)
            {
                // The peer binding is built with the resolver settings taken from its resolver
                // child element.
                NetPeerTcpBinding netPeerTcpBinding = BuildNetPeerTcpBinding(specificConfigNode);
                maxSize = netPeerTcpBinding.MaxReceivedMessageSize;
                ChannelFactory<WorkflowManagementV2_0Channel> wbChannel = new ChannelFactory<WorkflowManagementV2_0Channel>(netPeerTcpBinding, endpointAddress);

                return wbChannel.CreateChannel();
            }

            // An unsupported binding type falls through to null, with the 65536 default left in
            // maxSize.
            return null;
        }

        /// <summary>
        /// Uses the same server rule as the workflow channel overloads. callbackClass is later
        /// wrapped in an InstanceContext, so calls that the service makes back on the channel are
        /// dispatched to that object.
        /// </summary>
        public IWorkflowEventClient GetWorkflowTrackingCallbackChannel(String server, String serviceName, object callbackClass)
        {
            if (server != null && server.Length > 0)
            {
                return GetWorkflowTrackingCallbackChannelInternal(server, serviceName, callbackClass);
            }
            else
            {
                return GetExpressWorkflowTrackingCallbackChannel(serviceName, callbackClass);
            }
        }

        /// <summary>
        /// Creates a duplex IWorkflowEventClient proxy from the first endpoint for that contract
        /// and always puts server in place of the host. Only seven binding types have branches, so
        /// an endpoint using BasicHttpBinding, WSHttpBinding or any other type yields null.
        /// </summary>
        public IWorkflowEventClient GetWorkflowTrackingCallbackChannelInternal(String server, String serviceName, object callbackClass)
        {
            String configFile = System.Reflection.Assembly.GetExecutingAssembly().Location + ".config";
            XmlDocument configDoc = new XmlDocument();
            configDoc.XmlResolver = null;
            configDoc.Load(configFile);
            // Searches by IWorkflowEventClient's simple name, so the callback contract needs its
            // own endpoint element, separate from the workflow management endpoint.
            XmlNode endpointNode = configDoc.SelectSingleNode("/*/descendant::*[name() = 'endpoint' and @contract = '" + typeof(IWorkflowEventClient).Name + "']");
            if (endpointNode == null)
            {
                return null;
            }
            // As in the other getters, all four attributes must exist, or reading Value throws a
            // NullReferenceException.
            String bindingName = endpointNode.Attributes.GetNamedItem("binding").Value;
            String endpointName = endpointNode.Attributes.GetNamedItem("name").Value;
            String configName = endpointNode.Attributes.GetNamedItem("bindingConfiguration").Value;
            String address = endpointNode.Attributes.GetNamedItem("address").Value;
            // Change configured address to specified server's address
            int domainStartPos = address.IndexOf("://") + "://".Length;
            // Unlike the workflow path, the host swap here is unconditional. The dispatching
            // overload only calls this method with a non-empty server; a null server would
            // concatenate as an empty string and leave the address without a host.
            int domainEndPos = address.IndexOfAny(":/".ToCharArray(), domainStartPos);
            address = address.Substring(0, domainStartPos) 
                            + server 
                            + address.Substring(domainEndPos);
            // The text replaced is WCFWorkflowService, so the callback endpoint's address must
            // contain that same text for serviceName to take effect.
            if (serviceName != null && serviceName.Length > 0)
            {
                address = address.Replace("WCFWorkflowService", serviceName);

            }
            // The plain string constructor attaches no endpoint identity, unlike the workflow
            // channel's internal path.
            EndpointAddress endpointAddress = new EndpointAddress(address);
            // The same two-step lookup is used: first the collection element named after the
            // binding type, then the binding whose name equals bindingConfiguration.
            XmlNode bindingConfigNode = configDoc.SelectSingleNode(String.Format("/*/descendant::*[name() = '{0}']", bindingName));
            if (bindingConfigNode == null)
            {
                return null;
            }
            XmlNode specificConfigNode = bindingConfigNode.SelectSingleNode(String.Format(
                    "./descendant::*[name() = 'binding' and @name = '{0}']", configName));
            // Binding types are compared ignoring case, as in the channel getters.
            if (String.Compare(bindingName, "NetTcpBinding", true) == 0)
            {
                NetTcpBinding netTcpBinding = BuildNetTcpBinding(specificConfigNode);
                // Each call creates a new InstanceContext around callbackClass, so two channels
                // built for the same object have separate contexts wrapping it.
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), netTcpBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSDualHttpBinding", true) == 0)
            {
                // WSDualHttpBinding is the only HTTP binding with a branch here;
                // clientBaseAddress, when configured, sets the address the client listens on for
                // callbacks.
                WSDualHttpBinding wsDualHttpBinding = BuildWSDualHttpBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), wsDualHttpBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSFederationHttpBinding", true) == 0)
            {
                // The federation branch builds a duplex factory over the federation binding read
                // from config.
                WSFederationHttpBinding wsFederationHttpBinding = BuildWSFederationHttpBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), wsFederationHttpBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetNamedPipeBinding", true) == 0)
            {
                // A named-pipe callback endpoint can be used through this path too, but its host
                // is still replaced with server.
                NetNamedPipeBinding netNamedPipeBinding = BuildNetNamedPipeBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), netNamedPipeBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetMsmqBinding", true) == 0)
            {
                // Both MSMQ bindings have branches here and in the express callback path.
                NetMsmqBinding netMsmqBinding = BuildNetMsmqBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), netMsmqBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "MsmqIntegrationBinding", true) == 0)
            {
                MsmqIntegrationBinding msmqIntegrationBinding = BuildMsmqIntegrationBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), msmqIntegrationBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetPeerTcpBinding", true) == 0)
            {
                // The peer binding's resolver and security come from the config, as in the
                // non-duplex getters.
                NetPeerTcpBinding netPeerTcpBinding = BuildNetPeerTcpBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), netPeerTcpBinding, endpointAddress);
                return wb.CreateChannel();
            }

            // Any other binding type, including the request-reply HTTP bindings, returns null.
            return null;
        }

        /// <summary>
        /// Local counterpart of the callback builder. It accepts only a netNamedPipeBinding
        /// endpoint for IWorkflowEventClient and leaves the configured host untouched.
        /// </summary>
        public IWorkflowEventClient GetExpressWorkflowTrackingCallbackChannel(String serviceName, object callbackClass)
        {
            String configFile = System.Reflection.Assembly.GetExecutingAssembly().Location + ".config";
            XmlDocument configDoc = new XmlDocument();
            configDoc.XmlResolver = null;
            configDoc.Load(configFile);
            // The binding filter is an exact, case-sensitive match on netNamedPipeBinding, so an
            // endpoint written with other casing is not found and null is returned.
            XmlNode endpointNode = configDoc.SelectSingleNode("/*/descendant::*[name() = 'endpoint' and @contract = '" + typeof(IWorkflowEventClient).Name + "' and @binding='netNamedPipeBinding']");
            if (endpointNode == null)
            {
                return null;
            }
            String bindingName = endpointNode.Attributes.GetNamedItem("binding").Value;
            String endpointName = endpointNode.Attributes.GetNamedItem("name").Value;
            String configName = endpointNode.Attributes.GetNamedItem("bindingConfiguration").Value;
            String address = endpointNode.Attributes.GetNamedItem("address").Value;
            // When serviceName is empty, the configured address is used unchanged.
            if (serviceName != null && serviceName.Length > 0)
            {
                address = address.Replace("WCFWorkflowService", serviceName);
            }
            // No host rewrite and no identity; the address is exactly the configured one after the
            // service name replacement.
            EndpointAddress endpointAddress = new EndpointAddress(address);
            XmlNode bindingConfigNode = configDoc.SelectSingleNode(String.Format("/*/descendant::*[name() = '{0}']", bindingName));
            // Returns null at the same lookup failures as the express workflow path.
            if (bindingConfigNode == null)
            {
                return null;
            }
            XmlNode specificConfigNode = bindingConfigNode.SelectSingleNode(String.Format(
                    "./descendant::*[name() = 'binding' and @name = '{0}']", configName));
            // Seven duplex types are listed, but the endpoint filter means only the named-pipe
            // branch can match on this path.
            if (String.Compare(bindingName, "NetTcpBinding", true) == 0)
            {
                NetTcpBinding netTcpBinding = BuildNetTcpBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), netTcpBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSDualHttpBinding", true) == 0)
            {
                WSDualHttpBinding wsDualHttpBinding = BuildWSDualHttpBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), wsDualHttpBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSFederationHttpBinding", true) == 0)
            {
                WSFederationHttpBinding wsFederationHttpBinding = BuildWSFederationHttpBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), wsFederationHttpBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetNamedPipeBinding", true) == 0)
            {
                // This is the branch the express callback endpoint reaches; the pipe binding is
                // built from its named configuration or framework defaults.
                NetNamedPipeBinding netNamedPipeBinding = BuildNetNamedPipeBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), netNamedPipeBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetMsmqBinding", true) == 0)
            {
                NetMsmqBinding netMsmqBinding = BuildNetMsmqBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), netMsmqBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "MsmqIntegrationBinding", true) == 0)
            {
                MsmqIntegrationBinding msmqIntegrationBinding = BuildMsmqIntegrationBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), msmqIntegrationBinding, endpointAddress);
                return wb.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetPeerTcpBinding", true) == 0)
            {
                NetPeerTcpBinding netPeerTcpBinding = BuildNetPeerTcpBinding(specificConfigNode);
                DuplexChannelFactory<IWorkflowEventClient> wb =
                        new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(callbackClass), netPeerTcpBinding, endpointAddress);
                return wb.CreateChannel();
            }

            return null;
        }

        /// <summary>
        /// Always addresses the security helper on localhost under the configured service name, so
        /// the config's host is replaced even when it already names another machine.
        /// </summary>
        public ISecurityHelperService GetADHelperServiceChannel()
        {
            return GetADHelperServiceChannelInternal("localhost", "CTXADSecurityHelper");
        }

        /// <summary>
        /// Follows the same lookup sequence as the workflow internal path, but for
        /// ISecurityHelperService. CTXADSecurityHelper is the text replaced by serviceName, and no
        /// size limit is reported.
        /// </summary>
        public ISecurityHelperService GetADHelperServiceChannelInternal(String server, String serviceName)
        {

            String configFile = System.Reflection.Assembly.GetExecutingAssembly().Location + ".config";
            XmlDocument configDoc = new XmlDocument();
            configDoc.XmlResolver = null;
            configDoc.Load(configFile);
            // The contract is matched by the interface's simple name, and the first matching
            // endpoint in document order wins whatever its binding.
            XmlNode endpointNode = configDoc.SelectSingleNode("/*/descendant::*[name() = 'endpoint' and @contract = '" + typeof(ISecurityHelperService).Name + "']");
            if (endpointNode == null)
            {
                return null;
            }
            String bindingName = endpointNode.Attributes.GetNamedItem("binding").Value;
            String endpointName = endpointNode.Attributes.GetNamedItem("name").Value;
            String configName = endpointNode.Attributes.GetNamedItem("bindingConfiguration").Value;
            String address = endpointNode.Attributes.GetNamedItem("address").Value;
            // With a null or empty server the configured host is kept, although the parameterless
            // overload always passes localhost.
            if (server != null && server.Length > 0)
            {
                // Change configured address to specified server's address
                int domainStartPos = address.IndexOf("://") + "://".Length;
                int domainEndPos = address.IndexOfAny(":/".ToCharArray(), domainStartPos);
                address = address.Substring(0, domainStartPos) + server + address.Substring(domainEndPos);
            }

            if (serviceName != null && serviceName.Length > 0)
            {
                // When serviceName is CTXADSecurityHelper itself, as from the parameterless
                // overload, the replacement leaves the address unchanged.
                address = address.Replace("CTXADSecurityHelper", serviceName);

            }


            // No identity is attached, as in the callback paths and unlike the workflow internal
            // path.
            EndpointAddress endpointAddress = new EndpointAddress(address);

            // A missing collection element for the binding type returns null, the same as in the
            // other getters.
            XmlNode bindingConfigNode = configDoc.SelectSingleNode(String.Format("/*/descendant::*[name() = '{0}']", bindingName));
            if (bindingConfigNode == null)
            {
                return null;
            }
            XmlNode specificConfigNode = bindingConfigNode.SelectSingleNode(String.Format(
                    "./descendant::*[name() = 'binding' and @name = '{0}']", configName));
            // All nine binding types have a branch here, each with a plain request-reply
            // ChannelFactory.
            if (String.Compare(bindingName, "NetTcpBinding", true) == 0)
            {
                NetTcpBinding netTcpBinding = BuildNetTcpBinding(specificConfigNode);
                ChannelFactory<ISecurityHelperService> wbChannel = new ChannelFactory<ISecurityHelperService>(netTcpBinding, endpointAddress);

                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "BasicHttpBinding", true) == 0)
            {
                BasicHttpBinding basicHttpBinding = BuildBasicHttpBinding(specificConfigNode);
                ChannelFactory<ISecurityHelperService> wbChannel = new ChannelFactory<ISecurityHelperService>(basicHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSHttpBinding", true) == 0)
            {
                WSHttpBinding wsHttpBinding = BuildWSHttpBinding(specificConfigNode);
                ChannelFactory<ISecurityHelperService> wbChannel = new ChannelFactory<ISecurityHelperService>(wsHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSDualHttpBinding", true) == 0)
            {
                WSDualHttpBinding wsDualHttpBinding = BuildWSDualHttpBinding(specificConfigNode);
                ChannelFactory<ISecurityHelperService> wbChannel = new ChannelFactory<ISecurityHelperService>(wsDualHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "WSFederationHttpBinding", true) == 0)
            {
                WSFederationHttpBinding wsFederationHttpBinding = BuildWSFederationHttpBinding(specificConfigNode);
                ChannelFactory<ISecurityHelperService> wbChannel = new ChannelFactory<ISecurityHelperService>(wsFederationHttpBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetNamedPipeBinding", true) == 0)
            {
                NetNamedPipeBinding netNamedPipeBinding = BuildNetNamedPipeBinding(specificConfigNode);
                ChannelFactory<ISecurityHelperService> wbChannel = new ChannelFactory<ISecurityHelperService>(netNamedPipeBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetMsmqBinding", true) == 0)
            {
                NetMsmqBinding netMsmqBinding = BuildNetMsmqBinding(specificConfigNode);
                ChannelFactory<ISecurityHelperService> wbChannel = new ChannelFactory<ISecurityHelperService>(netMsmqBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "MsmqIntegrationBinding", true) == 0)
            {
                MsmqIntegrationBinding msmqIntegrationBinding = BuildMsmqIntegrationBinding(specificConfigNode);
                ChannelFactory<ISecurityHelperService> wbChannel = new ChannelFactory<ISecurityHelperService>(msmqIntegrationBinding, endpointAddress);
                return wbChannel.CreateChannel();
            }
            else if (String.Compare(bindingName, "NetPeerTcpBinding", true) == 0)
            {
                NetPeerTcpBinding netPeerTcpBinding = BuildNetPeerTcpBinding(specificConfigNode);
                ChannelFactory<ISecurityHelperService> wbChannel = new ChannelFactory<ISecurityHelperService>(netPeerTcpBinding, endpointAddress);

                return wbChannel.CreateChannel();
            }

            // An unlisted binding type returns null.
            return null;
        }



        /// <summary>
        /// Creates a NetTcpBinding and copies onto it each attribute and child element it
        /// recognizes from the binding element. An attribute that is absent or fails to parse
        /// leaves the framework default. Enum text that matches none of the listed names takes the
        /// last branch's value.
        /// </summary>
        NetTcpBinding BuildNetTcpBinding(XmlNode bindingNode)
        {
            NetTcpBinding result = new NetTcpBinding();
            // A null node means the named binding configuration was not found; the caller still
            // gets a usable binding with defaults.
            if (bindingNode == null)
            {
                return result;
            }
            // The upcast lets the shared helper set the timeouts, name and namespace on any
            // binding type. It works on the same object that result refers to, and the ref
            // argument is never reassigned.
            Binding binding = result;
            GetCommonBindingProps(bindingNode, ref binding);
            // binding specific attributes
            XmlAttribute attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("hostNameComparisonMode");
            string tempStr;
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Matched ignoring case. Any other text, including an empty value, sets
                // StrongWildcard.
                if (String.Compare(tempStr, "Exact", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.Exact;
                }
                else if (String.Compare(tempStr, "WeakWildcard", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.WeakWildcard;
                }
                else
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("listenBacklog");
            int tempInt;
            // int.TryParse fails for text outside the int range, such as 3000000000, and for
            // non-numeric text; either leaves ListenBacklog at its default.
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.ListenBacklog = tempInt;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxBufferPoolSize");
            long tempLong;
            // The pool size is parsed as a long, so values above the int range are accepted here.
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxBufferPoolSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxBufferSize");
            // This value is what the channel getters report as maxSize for TCP;
            // maxBufferSize="1048576" gives a maxSize of 1048576.
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.MaxBufferSize = tempInt;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxConnections");
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.MaxConnections = tempInt;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxReceivedMessageSize");
            // The received message limit is parsed as a long; a value that does not parse keeps
            // the framework default.
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxReceivedMessageSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("portSharingEnabled");
            bool boolVal;
            // bool.TryParse accepts true or false in any casing; values such as 1 or yes fail and
            // leave the setting unchanged.
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.PortSharingEnabled = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("transactionFlow");
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.TransactionFlow = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("transactionProtocol");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Any text other than the two named protocols, including a misspelling, sets
                // TransactionProtocol.Default instead of being skipped.
                if (String.Compare(tempStr, "OleTransactions", true) == 0)
                {
                    result.TransactionProtocol = System.ServiceModel.TransactionProtocol.OleTransactions;
                }
                else if (String.Compare(tempStr, "WSAtomicTransactionOctober2004", true) == 0)
                {
                    result.TransactionProtocol = System.ServiceModel.TransactionProtocol.WSAtomicTransactionOctober2004;
                }
                else
                {
                    result.TransactionProtocol = System.ServiceModel.TransactionProtocol.Default;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("transferMode");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Any text other than the three streamed names sets Buffered.
                if (String.Compare(tempStr, "Streamed", true) == 0)
                {
                    result.TransferMode = System.ServiceModel.TransferMode.Streamed;
                }
                else if (String.Compare(tempStr, "StreamedRequest", true) == 0)
                {
                    result.TransferMode = System.ServiceModel.TransferMode.StreamedRequest;
                }
                else if (String.Compare(tempStr, "StreamedResponse", true) == 0)
                {
                    result.TransferMode = System.ServiceModel.TransferMode.StreamedResponse;
                }
                else
                {
                    result.TransferMode = System.ServiceModel.TransferMode.Buffered;
                }
            }
            // sub-elements of binding
            XmlNode temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'readerQuotas']"));
            if (temp != null)
            {
                // The binding's quotas are replaced as a whole, so any quota not given in the
                // element gets the value from a new XmlDictionaryReaderQuotas, not the binding's
                // earlier one.
                result.ReaderQuotas = GetReaderQuotasProps(temp);
            }
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'reliableSession']"));
            if (temp != null)
            {
                // Settings are written to the object returned by the binding's ReliableSession
                // getter; nothing is assigned back afterwards.
                OptionalReliableSession session = result.ReliableSession;
                GetReliableSessionProps(temp, ref session);
            }
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'security']"));
            if (temp != null)
            {
                NetTcpSecurity security = result.Security;
                // A security element without a mode attribute leaves the binding's default mode;
                // unknown mode text selects None.
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("mode");
                if (attribute != null)
                {
                    tempStr = attribute.Value;
                    if (String.Compare(tempStr, "Message", true) == 0)
                    {
                        security.Mode = System.ServiceModel.SecurityMode.Message;
                    }
                    else if (String.Compare(tempStr, "Transport", true) == 0)
                    {
                        security.Mode = System.ServiceModel.SecurityMode.Transport;
                    }
                    else if (String.Compare(tempStr, "TransportWithMessageCredential", true) == 0)
                    {
                        security.Mode = System.ServiceModel.SecurityMode.TransportWithMessageCredential;
                    }
                    else
                    {
                        security.Mode = System.ServiceModel.SecurityMode.None;
                    }
                }
                // The message and transport children are looked up independently of the chosen
                // mode, so both are applied whenever they exist.
                XmlNode childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'message']"));
                if (childNode != null)
                {
                    MessageSecurityOverTcp msgSecurity = security.Message;
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("clientCredentialType");
                    if (attribute != null)
                    {
                        tempStr = attribute.Value;
                        // The message credential text is matched against four names ignoring case;
                        // anything else sets None.
                        if (String.Compare(tempStr, "Certificate", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.Certificate;
                        }
                        else if (String.Compare(tempStr, "IssuedToken", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.IssuedToken;
                        }
                        else if (String.Compare(tempStr, "UserName", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.UserName;
                        }
                        else if (String.Compare(tempStr, "Windows", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.Windows;
                        }
                        else
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.None;
                        }
                    }
                    // This runs whenever a message element exists, so a message element without
                    // algorithmSuite sets the suite to Default rather than keeping the one already
                    // there.
                    msgSecurity.AlgorithmSuite = GetAlgorithmSuiteProps(childNode);
                }
                childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'transport']"));
                if (childNode != null)
                {
                    TcpTransportSecurity transSecurity = security.Transport;
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("clientCredentialType");
                    if (attribute != null)
                    {
                        tempStr = attribute.Value;
                        // Only Certificate and Windows are recognized for TCP transport
                        // credentials; any other text sets None.
                        if (String.Compare(tempStr, "Certificate", true) == 0)
                        {
                            transSecurity.ClientCredentialType = System.ServiceModel.TcpClientCredentialType.Certificate;
                        }
                        else if (String.Compare(tempStr, "Windows", true) == 0)
                        {
                            transSecurity.ClientCredentialType = System.ServiceModel.TcpClientCredentialType.Windows;
                        }
                        else
                        {
                            transSecurity.ClientCredentialType = System.ServiceModel.TcpClientCredentialType.None;
                        }
                    }
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("protectionLevel");
                    if (attribute != null)
                    {
                        tempStr = attribute.Value;
                        // Protection level text is EncryptAndSign or Sign; anything else sets
                        // None.
                        if (String.Compare(tempStr, "EncryptAndSign", true) == 0)
                        {
                            transSecurity.ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
                        }
                        else if (String.Compare(tempStr, "Sign", true) == 0)
                        {
                            transSecurity.ProtectionLevel = System.Net.Security.ProtectionLevel.Sign;
                        }
                        else
                        {
                            transSecurity.ProtectionLevel = System.Net.Security.ProtectionLevel.None;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Follows the same pattern as the TCP builder, for the basic HTTP binding's attributes:
        /// cookies, proxy use, buffer and message sizes, encodings, transfer mode and the basic
        /// HTTP security modes.
        /// </summary>
        BasicHttpBinding BuildBasicHttpBinding(XmlNode bindingNode)
        {
            BasicHttpBinding result = new BasicHttpBinding();
            if (bindingNode == null)
            {
                return result;
            }
            Binding binding = result;
            GetCommonBindingProps(bindingNode, ref binding);
            // binding specific attributes
            XmlAttribute attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("allowCookies");
            bool boolVal;
            // allowCookies is read like the other booleans and is set only when the text parses.
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.AllowCookies = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("bypassProxyOnLocal");
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.BypassProxyOnLocal = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("hostNameComparisonMode");
            string tempStr;
            if (attribute != null)
            {
                // Same host name comparison mapping as the TCP builder; unknown text sets
                // StrongWildcard.
                tempStr = attribute.Value;
                if (String.Compare(tempStr, "Exact", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.Exact;
                }
                else if (String.Compare(tempStr, "WeakWildcard", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.WeakWildcard;
                }
                else
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxBufferPoolSize");
            long tempLong;
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxBufferPoolSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxBufferSize");
            int tempInt;
            // The basic HTTP MaxBufferSize set here becomes the maxSize reported for this binding
            // type.
            if (attribute != null && int.TryParse(attribute.Value, out tempInt)) 
            {
                result.MaxBufferSize = tempInt;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxReceivedMessageSize");
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxReceivedMessageSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("messageEncoding");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Only Mtom is recognized; any other value, including Text, sets Text encoding.
                if (String.Compare(tempStr, "Mtom", true) == 0)
                {
                    result.MessageEncoding = System.ServiceModel.WSMessageEncoding.Mtom;
                }
                else
                {
                    result.MessageEncoding = System.ServiceModel.WSMessageEncoding.Text;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("proxyAddress");
            if (attribute != null)
            {
                // new Uri throws UriFormatException when the text is not a valid absolute URI. A
                // malformed proxyAddress therefore makes the whole channel request fail, while a
                // bad numeric attribute is skipped.
                Uri proxyAddress = new Uri(attribute.Value);
                if (proxyAddress != null)
                {
                    result.ProxyAddress = proxyAddress;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("textEncoding");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Names are matched ignoring case, so utf-8 selects UTF8. Any other name falls
                // back to Encoding.Default.
                if (String.Compare(tempStr, "ASCII", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.ASCII;
                }
                else if (String.Compare(tempStr, "BigEndianUnicode", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.BigEndianUnicode;
                }
                else if (String.Compare(tempStr, "Unicode", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.Unicode;
                }
                else if (String.Compare(tempStr, "UTF-32", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF32;
                }
                else if (String.Compare(tempStr, "UTF-7", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF7;
                }
                else if (String.Compare(tempStr, "UTF-8", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF8;
                }
                else
                {
                    result.TextEncoding = System.Text.Encoding.Default;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("transferMode");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Transfer mode mapping is the same as for TCP; unknown text sets Buffered.
                if (String.Compare(tempStr, "Streamed", true) == 0)
                {
                    result.TransferMode = System.ServiceModel.TransferMode.Streamed;
                }
                else if (String.Compare(tempStr, "StreamedRequest", true) == 0)
                {
                    result.TransferMode = System.ServiceModel.TransferMode.StreamedRequest;
                }
                else if (String.Compare(tempStr, "StreamedResponse", true) == 0)
                {
                    result.TransferMode = System.ServiceModel.TransferMode.StreamedResponse;
                }
                else
                {
                    result.TransferMode = System.ServiceModel.TransferMode.Buffered;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("useDefaultWebProxy");
            // useDefaultWebProxy is applied only when it parses as a boolean.
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.UseDefaultWebProxy = boolVal;
            }

            // sub-elements of binding
            XmlNode temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'readerQuotas']"));
            if (temp != null)
            {
                result.ReaderQuotas = GetReaderQuotasProps(temp);
            }
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'security']"));
            if (temp != null)
            {
                BasicHttpSecurity security = result.Security;
                // Basic HTTP has its own mode enum, which includes TransportCredentialOnly;
                // unknown text selects None.
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("mode");
                if (attribute != null)
                {
                    tempStr = attribute.Value;
                    if (String.Compare(tempStr, "Message", true) == 0)
                    {
                        security.Mode = System.ServiceModel.BasicHttpSecurityMode.Message;
                    }
                    else if (String.Compare(tempStr, "Transport", true) == 0)
                    {
                        security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                    }
                    else if (String.Compare(tempStr, "TransportCredentialOnly", true) == 0)
                    {
                        security.Mode = System.ServiceModel.BasicHttpSecurityMode.TransportCredentialOnly;
                    }
                    else if (String.Compare(tempStr, "TransportWithMessageCredential", true) == 0)
                    {
                        security.Mode = System.ServiceModel.BasicHttpSecurityMode.TransportWithMessageCredential;
                    }
                    else
                    {
                        security.Mode = System.ServiceModel.BasicHttpSecurityMode.None;
                    }
                }
                XmlNode childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'message']"));
                if (childNode != null)
                {
                    BasicHttpMessageSecurity msgSecurity = security.Message;
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("clientCredentialType");
                    if (attribute != null)
                    {
                        tempStr = attribute.Value;
                        // Only two message credential types exist here: Certificate, and UserName
                        // for any other value.
                        if (String.Compare(tempStr, "Certificate", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.BasicHttpMessageCredentialType.Certificate;
                        }
                        else
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.BasicHttpMessageCredentialType.UserName;
                        }
                    }
                    msgSecurity.AlgorithmSuite = GetAlgorithmSuiteProps(childNode);
                }
                childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'transport']"));
                if (childNode != null)
                {
                    HttpTransportSecurity transSecurity = security.Transport;
                    // HTTP transport settings are set by GetHttpTransportSecurityProps, which the
                    // WS HTTP builder also uses.
                    GetHttpTransportSecurityProps(childNode, ref transSecurity);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the WS HTTP attributes. No maxBufferSize is read, so the limit the getters report
        /// for this binding comes from maxReceivedMessageSize. Compared with the basic builder, it
        /// adds transactionFlow, a reliableSession element, and the message options
        /// establishSecurityContext and negotiateServiceCredential.
        /// </summary>
        WSHttpBinding BuildWSHttpBinding(XmlNode bindingNode)
        {
            WSHttpBinding result = new WSHttpBinding();
            if (bindingNode == null)
            {
                return result;
            }
            Binding binding = result;
            GetCommonBindingProps(bindingNode, ref binding);
            // binding specific attributes
            XmlAttribute attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("allowCookies");
            bool boolVal;
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.AllowCookies = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("bypassProxyOnLocal");
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.BypassProxyOnLocal = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("hostNameComparisonMode");
            string tempStr;
            if (attribute != null)
            {
                // Same mapping as the other builders: Exact, WeakWildcard, and StrongWildcard for
                // anything else.
                tempStr = attribute.Value;
                if (String.Compare(tempStr, "Exact", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.Exact;
                }
                else if (String.Compare(tempStr, "WeakWildcard", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.WeakWildcard;
                }
                else
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxBufferPoolSize");
            long tempLong;
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxBufferPoolSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxReceivedMessageSize");
            // maxReceivedMessageSize="2097152" sets 2097152, which the channel getters then report
            // as maxSize for WS HTTP.
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxReceivedMessageSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("messageEncoding");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                if (String.Compare(tempStr, "Mtom", true) == 0)
                {
                    result.MessageEncoding = System.ServiceModel.WSMessageEncoding.Mtom;
                }
                else
                {
                    result.MessageEncoding = System.ServiceModel.WSMessageEncoding.Text;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("proxyAddress");
            if (attribute != null)
            {
                // A malformed proxyAddress throws here, the same as in the basic HTTP builder.
                Uri proxyAddress = new Uri(attribute.Value);
                if (proxyAddress != null)
                {
                    result.ProxyAddress = proxyAddress;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("textEncoding");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Same encoding names as the basic builder, with Encoding.Default for unknown
                // text.
                if (String.Compare(tempStr, "ASCII", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.ASCII;
                }
                else if (String.Compare(tempStr, "BigEndianUnicode", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.BigEndianUnicode;
                }
                else if (String.Compare(tempStr, "Unicode", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.Unicode;
                }
                else if (String.Compare(tempStr, "UTF-32", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF32;
                }
                else if (String.Compare(tempStr, "UTF-7", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF7;
                }
                else if (String.Compare(tempStr, "UTF-8", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF8;
                }
                else
                {
                    result.TextEncoding = System.Text.Encoding.Default;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("transactionFlow");
            // transactionFlow is applied only when the text parses as true or false.
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.TransactionFlow = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("useDefaultWebProxy");
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.UseDefaultWebProxy = boolVal;
            }

            // sub-elements of binding
            XmlNode temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'readerQuotas']"));
            if (temp != null)
            {
                result.ReaderQuotas = GetReaderQuotasProps(temp);
            }
            // The reliable session element is applied through the shared helper, which reads
            // enabled, inactivityTimeout and ordered.
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'reliableSession']"));
            if (temp != null)
            {
                OptionalReliableSession session = result.ReliableSession;
                GetReliableSessionProps(temp, ref session);
            }
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'security']"));
            if (temp != null)
            {
                WSHttpSecurity security = result.Security;
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("mode");
                if (attribute != null)
                {
                    tempStr = attribute.Value;
                    // The WS HTTP mode list is Message, Transport or
                    // TransportWithMessageCredential; unknown text selects None.
                    if (String.Compare(tempStr, "Message", true) == 0)
                    {
                        security.Mode = System.ServiceModel.SecurityMode.Message;
                    }
                    else if (String.Compare(tempStr, "Transport", true) == 0)
                    {
                        security.Mode = System.ServiceModel.SecurityMode.Transport;
                    }
                    else if (String.Compare(tempStr, "TransportWithMessageCredential", true) == 0)
                    {
                        security.Mode = System.ServiceModel.SecurityMode.TransportWithMessageCredential;
                    }
                    else
                    {
                        security.Mode = System.ServiceModel.SecurityMode.None;
                    }
                }
                XmlNode childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'message']"));
                if (childNode != null)
                {
                    // The message security object comes from the binding's Security getter, and
                    // its properties are set directly.
                    NonDualMessageSecurityOverHttp msgSecurity = security.Message;
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("clientCredentialType");
                    if (attribute != null)
                    {
                        tempStr = attribute.Value;
                        // Four credential names are recognized ignoring case; anything else sets
                        // None.
                        if (String.Compare(tempStr, "Certificate", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.Certificate;
                        }
                        else if (String.Compare(tempStr, "IssuedToken", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.IssuedToken;
                        }
                        else if (String.Compare(tempStr, "UserName", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.UserName;
                        }
                        else if (String.Compare(tempStr, "Windows", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.Windows;
                        }
                        else
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.None;
                        }
                    }
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("establishSecurityContext");
                    bool boolVal2;
                    // A separate boolean local is used inside the message block; each flag is set
                    // only when its text parses.
                    if (attribute != null && bool.TryParse(attribute.Value, out boolVal2))
                    {
                        msgSecurity.EstablishSecurityContext = boolVal2;
                    }
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("negotiateServiceCredential");
                    if (attribute != null && bool.TryParse(attribute.Value, out boolVal2))
                    {
                        msgSecurity.NegotiateServiceCredential = boolVal2;
                    }
                    // As in the other builders, a message element without algorithmSuite resets
                    // the suite to Default.
                    msgSecurity.AlgorithmSuite = GetAlgorithmSuiteProps(childNode);
                }
                childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'transport']"));
                if (childNode != null)
                {
                    HttpTransportSecurity transSecurity = security.Transport;
                    // Transport credentials, proxy credentials and realm come from the transport
                    // element through the shared HTTP helper.
                    GetHttpTransportSecurityProps(childNode, ref transSecurity);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the dual HTTP binding, which the callback getters can use. It reads
        /// clientBaseAddress, a reliable session that has no enabled switch, and only Message or
        /// None security with message settings.
        /// </summary>
        WSDualHttpBinding BuildWSDualHttpBinding(XmlNode bindingNode)
        {
            WSDualHttpBinding result = new WSDualHttpBinding();
            if (bindingNode == null)
            {
                return result;
            }
            Binding binding = result;
            GetCommonBindingProps(bindingNode, ref binding);
            // binding specific attributes
            XmlAttribute attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("bypassProxyOnLocal");
            bool boolVal;
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.BypassProxyOnLocal = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("clientBaseAddress");
            if (attribute != null)
            {
                // clientBaseAddress must be an absolute URI, or the Uri constructor throws. When
                // it is given, it is the address the client listens on for callbacks.
                Uri clientBaseAddress = new Uri(attribute.Value);
                if (clientBaseAddress != null)
                {
                    result.ClientBaseAddress = clientBaseAddress;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("hostNameComparisonMode");
            string tempStr;
            if (attribute != null)
            {
                // Unknown host name comparison text sets StrongWildcard, as elsewhere.
                tempStr = attribute.Value;
                if (String.Compare(tempStr, "Exact", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.Exact;
                }
                else if (String.Compare(tempStr, "WeakWildcard", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.WeakWildcard;
                }
                else
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxBufferPoolSize");
            long tempLong;
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxBufferPoolSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxReceivedMessageSize");
            // The received message size read here is what the workflow getters report for this
            // binding type.
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxReceivedMessageSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("messageEncoding");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                if (String.Compare(tempStr, "Mtom", true) == 0)
                {
                    result.MessageEncoding = System.ServiceModel.WSMessageEncoding.Mtom;
                }
                else
                {
                    result.MessageEncoding = System.ServiceModel.WSMessageEncoding.Text;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("proxyAddress");
            if (attribute != null)
            {
                // proxyAddress is parsed with the same throwing Uri constructor as in the other
                // HTTP builders.
                Uri proxyAddress = new Uri(attribute.Value);
                if (proxyAddress != null)
                {
                    result.ProxyAddress = proxyAddress;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("textEncoding");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Encoding names and their fallback are the same as in the other HTTP builders.
                if (String.Compare(tempStr, "ASCII", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.ASCII;
                }
                else if (String.Compare(tempStr, "BigEndianUnicode", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.BigEndianUnicode;
                }
                else if (String.Compare(tempStr, "Unicode", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.Unicode;
                }
                else if (String.Compare(tempStr, "UTF-32", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF32;
                }
                else if (String.Compare(tempStr, "UTF-7", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF7;
                }
                else if (String.Compare(tempStr, "UTF-8", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF8;
                }
                else
                {
                    result.TextEncoding = System.Text.Encoding.Default;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("transactionFlow");
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.TransactionFlow = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("useDefaultWebProxy");
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.UseDefaultWebProxy = boolVal;
            }

            // sub-elements of binding
            XmlNode temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'readerQuotas']"));
            if (temp != null)
            {
                result.ReaderQuotas = GetReaderQuotasProps(temp);
            }
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'reliableSession']"));
            if (temp != null)
            {
                // ReliableSession here is the non-optional type, so only inactivityTimeout and
                // ordered are read; an enabled attribute is not looked at.
                ReliableSession reliableSession = result.ReliableSession;
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("inactivityTimeout");
                TimeSpan tempTime;
                // TimeSpan.TryParse takes forms such as 00:10:00 for ten minutes or 1.02:00:00 for
                // one day and two hours; other text keeps the default.
                if (attribute != null && System.TimeSpan.TryParse(attribute.Value, out tempTime))
                {
                    reliableSession.InactivityTimeout = tempTime;
                }
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("ordered");
                bool boolVal2;
                if (attribute != null && bool.TryParse(attribute.Value, out boolVal2))
                {
                    reliableSession.Ordered = boolVal2;
                }
            }
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'security']"));
            if (temp != null)
            {
                WSDualHttpSecurity security = result.Security;
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("mode");
                if (attribute != null)
                {
                    tempStr = attribute.Value;
                    // Only Message is recognized; Transport or any other text selects None.
                    if (String.Compare(tempStr, "Message", true) == 0)
                    {
                        security.Mode = System.ServiceModel.WSDualHttpSecurityMode.Message;
                    }
                    else
                    {
                        security.Mode = System.ServiceModel.WSDualHttpSecurityMode.None;
                    }
                }
                XmlNode childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'message']"));
                if (childNode != null)
                {
                    // For the dual binding only the message child is read; no transport element is
                    // looked up.
                    MessageSecurityOverHttp msgSecurity = security.Message;
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("clientCredentialType");
                    if (attribute != null)
                    {
                        tempStr = attribute.Value;
                        // Four credential names are recognized ignoring case; anything else sets
                        // None.
                        if (String.Compare(tempStr, "Certificate", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.Certificate;
                        }
                        else if (String.Compare(tempStr, "IssuedToken", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.IssuedToken;
                        }
                        else if (String.Compare(tempStr, "UserName", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.UserName;
                        }
                        else if (String.Compare(tempStr, "Windows", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.Windows;
                        }
                        else
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.None;
                        }
                    }
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("negotiateServiceCredential");
                    bool boolVal2;
                    if (attribute != null && bool.TryParse(attribute.Value, out boolVal2))
                    {
                        msgSecurity.NegotiateServiceCredential = boolVal2;
                    }
                    // As in the other builders, a message element without algorithmSuite resets
                    // the suite to Default.
                    msgSecurity.AlgorithmSuite = GetAlgorithmSuiteProps(childNode);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a federation binding. Besides the usual HTTP attributes it reads the privacy
        /// notice address and version, the issued key and token types, the token request
        /// parameters, and the claim type requirements from the message element.
        /// </summary>
        WSFederationHttpBinding BuildWSFederationHttpBinding(XmlNode bindingNode)
        {
            WSFederationHttpBinding result = new WSFederationHttpBinding();
            if (bindingNode == null)
            {
                return result;
            }
            Binding binding = result;
            GetCommonBindingProps(bindingNode, ref binding);
            // binding specific attributes
            XmlAttribute attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("bypassProxyOnLocal");
            bool boolVal;
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.BypassProxyOnLocal = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("hostNameComparisonMode");
            string tempStr;
            if (attribute != null)
            {
                // Same host name comparison mapping; unknown text sets StrongWildcard.
                tempStr = attribute.Value;
                if (String.Compare(tempStr, "Exact", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.Exact;
                }
                else if (String.Compare(tempStr, "WeakWildcard", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.WeakWildcard;
                }
                else
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxBufferPoolSize");
            long tempLong;
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxBufferPoolSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxReceivedMessageSize");
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxReceivedMessageSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("messageEncoding");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                if (String.Compare(tempStr, "Mtom", true) == 0)
                {
                    result.MessageEncoding = System.ServiceModel.WSMessageEncoding.Mtom;
                }
                else
                {
                    result.MessageEncoding = System.ServiceModel.WSMessageEncoding.Text;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("privacyNoticeAt");
            if (attribute != null)
            {
                // privacyNoticeAt must be an absolute URI, or the constructor throws and the
                // channel request fails.
                Uri privacyNoticeAt = new Uri(attribute.Value);
                if (privacyNoticeAt != null)
                {
                    result.PrivacyNoticeAt = privacyNoticeAt;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("privacyNoticeVersion");
            int tempInt;
            // privacyNoticeVersion is parsed as an int and ignored if it does not parse.
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.PrivacyNoticeVersion = tempInt;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("proxyAddress");
            if (attribute != null)
            {
                // proxyAddress behaves as in the other HTTP builders: a malformed value throws.
                Uri proxyAddress = new Uri(attribute.Value);
                if (proxyAddress != null)
                {
                    result.ProxyAddress = proxyAddress;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("textEncoding");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Encoding names and their fallback are the same as in the other HTTP builders.
                if (String.Compare(tempStr, "ASCII", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.ASCII;
                }
                else if (String.Compare(tempStr, "BigEndianUnicode", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.BigEndianUnicode;
                }
                else if (String.Compare(tempStr, "Unicode", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.Unicode;
                }
                else if (String.Compare(tempStr, "UTF-32", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF32;
                }
                else if (String.Compare(tempStr, "UTF-7", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF7;
                }
                else if (String.Compare(tempStr, "UTF-8", true) == 0)
                {
                    result.TextEncoding = System.Text.Encoding.UTF8;
                }
                else
                {
                    result.TextEncoding = System.Text.Encoding.Default;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("transactionFlow");
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.TransactionFlow = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("useDefaultWebProxy");
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.UseDefaultWebProxy = boolVal;
            }

            // sub-elements of binding
            XmlNode temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'readerQuotas']"));
            if (temp != null)
            {
                result.ReaderQuotas = GetReaderQuotasProps(temp);
            }
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'reliableSession']"));
            if (temp != null)
            {
                OptionalReliableSession session = result.ReliableSession;
                // The optional reliable session is filled by the same shared helper as for TCP and
                // WS HTTP.
                GetReliableSessionProps(temp, ref session);
            }
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'security']"));
            if (temp != null)
            {
                WSFederationHttpSecurity security = result.Security;
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("mode");
                if (attribute != null)
                {
                    tempStr = attribute.Value;
                    // Message and TransportWithMessageCredential are the recognized modes; any
                    // other text selects None.
                    if (String.Compare(tempStr, "Message", true) == 0)
                    {
                        security.Mode = System.ServiceModel.WSFederationHttpSecurityMode.Message;
                    }
                    else if (String.Compare(tempStr, "TransportWithMessageCredential", true) == 0)
                    {
                        security.Mode = System.ServiceModel.WSFederationHttpSecurityMode.TransportWithMessageCredential;
                    }
                    else
                    {
                        security.Mode = System.ServiceModel.WSFederationHttpSecurityMode.None;
                    }
                }
                XmlNode childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'message']"));
                if (childNode != null)
                {
                    FederatedMessageSecurityOverHttp msgSecurity = security.Message;
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("issuedKeyType");
                    if (attribute != null)
                    {
                        tempStr = attribute.Value;
                        // AsymmetricKey is matched ignoring case; anything else sets SymmetricKey.
                        if (String.Compare(tempStr, "AsymmetricKey", true) == 0)
                        {
                            msgSecurity.IssuedKeyType = System.IdentityModel.Tokens.SecurityKeyType.AsymmetricKey;
                        }
                        else
                        {
                            msgSecurity.IssuedKeyType = System.IdentityModel.Tokens.SecurityKeyType.SymmetricKey;
                        }
                    }
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("issuedTokenType");
                    if (attribute != null)
                    {
                        // The issued token type is copied as raw text, with no check against known
                        // token types.
                        msgSecurity.IssuedTokenType = attribute.Value;
                    }
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("negotiateServiceCredential");
                    bool boolVal2;
                    if (attribute != null && bool.TryParse(attribute.Value, out boolVal2))
                    {
                        msgSecurity.NegotiateServiceCredential = boolVal2;
                    }
                    // The algorithm suite is set before the token parameters and claims are read;
                    // a missing algorithmSuite attribute sets Default.
                    msgSecurity.AlgorithmSuite = GetAlgorithmSuiteProps(childNode);
                    XmlNode claimNode = childNode.SelectSingleNode("./descendant::*[name() = 'tokenRequestParameters']");
                    if (claimNode != null)
                    {
                        // Each child of tokenRequestParameters is cast to XmlElement and added as
                        // it is. A comment or other non-element child makes the cast throw
                        // InvalidCastException.
                        XmlNodeList reqNodes = claimNode.ChildNodes;
                        foreach (XmlNode node in reqNodes)
                        {
                            XmlElement reqElem = (XmlElement) node;
                            // The elements are added one by one to the collection the message
                            // security object exposes, in document order.
                            msgSecurity.TokenRequestParameters.Add(reqElem);
                        }
                    }
                    claimNode = childNode.SelectSingleNode("./descendant::*[name() = 'claimTypeRequirements']");
                    if (claimNode != null)
                    {
                        XmlNodeList reqNodes = claimNode.ChildNodes;
                        // A child without a claimType attribute is skipped. A non-element child
                        // such as a comment has null Attributes, so reading its attributes throws.
                        foreach (XmlNode node in reqNodes)
                        {
                            attribute = (XmlAttribute)node.Attributes.GetNamedItem("claimType");
                            if (attribute != null)
                            {
                                String claimType = attribute.Value;
                                attribute = (XmlAttribute)node.Attributes.GetNamedItem("isOptional");
                                // When isOptional is missing or is not a valid boolean, the
                                // one-argument ClaimTypeRequirement constructor is used, which
                                // leaves that type's default optionality.
                                if (attribute != null)
                                {
                                    bool isOptional;
                                    if (bool.TryParse(attribute.Value, out isOptional))
                                    {
                                        // isOptional="true" gives a requirement the issuer may
                                        // leave out; false makes the claim required.
                                        msgSecurity.ClaimTypeRequirements.Add(new System.ServiceModel.Security.Tokens.ClaimTypeRequirement(claimType, isOptional));
                                    }
                                    else
                                    {
                                        msgSecurity.ClaimTypeRequirements.Add(new System.ServiceModel.Security.Tokens.ClaimTypeRequirement(claimType));
                                    }
                                }
                                else
                                {
                                    msgSecurity.ClaimTypeRequirements.Add(new System.ServiceModel.Security.Tokens.ClaimTypeRequirement(claimType));
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the named-pipe binding that both express paths end up using. Besides buffer,
        /// connection and transaction attributes, it reads security as Transport or None, with a
        /// protection level for transport.
        /// </summary>
        NetNamedPipeBinding BuildNetNamedPipeBinding(XmlNode bindingNode)
        {
            NetNamedPipeBinding result = new NetNamedPipeBinding();
            if (bindingNode == null)
            {
                return result;
            }
            Binding binding = result;
            GetCommonBindingProps(bindingNode, ref binding);
            // binding specific attributes
            XmlAttribute attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("hostNameComparisonMode");
            string tempStr;
            if (attribute != null)
            {
                // Same host name comparison mapping as the other builders.
                tempStr = attribute.Value;
                if (String.Compare(tempStr, "Exact", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.Exact;
                }
                else if (String.Compare(tempStr, "WeakWildcard", true) == 0)
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.WeakWildcard;
                }
                else
                {
                    result.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxBufferPoolSize");
            long tempLong;
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxBufferPoolSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxBufferSize");
            int tempInt;
            // maxBufferSize becomes the maxSize for the express workflow channel; 131072 in config
            // gives a maxSize of 131072.
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.MaxBufferSize = tempInt;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxConnections");
            // maxConnections is parsed as an int and skipped when it does not parse.
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.MaxConnections = tempInt;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxReceivedMessageSize");
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxReceivedMessageSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("transactionFlow");
            bool boolVal;
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.TransactionFlow = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("transactionProtocol");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Unknown protocol text sets TransactionProtocol.Default, as in the TCP builder.
                if (String.Compare(tempStr, "OleTransactions", true) == 0)
                {
                    result.TransactionProtocol = System.ServiceModel.TransactionProtocol.OleTransactions;
                }
                else if (String.Compare(tempStr, "WSAtomicTransactionOctober2004", true) == 0)
                {
                    result.TransactionProtocol = System.ServiceModel.TransactionProtocol.WSAtomicTransactionOctober2004;
                }
                else
                {
                    result.TransactionProtocol = System.ServiceModel.TransactionProtocol.Default;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("transferMode");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Unknown transfer mode text sets Buffered.
                if (String.Compare(tempStr, "Streamed", true) == 0)
                {
                    result.TransferMode = System.ServiceModel.TransferMode.Streamed;
                }
                else if (String.Compare(tempStr, "StreamedRequest", true) == 0)
                {
                    result.TransferMode = System.ServiceModel.TransferMode.StreamedRequest;
                }
                else if (String.Compare(tempStr, "StreamedResponse", true) == 0)
                {
                    result.TransferMode = System.ServiceModel.TransferMode.StreamedResponse;
                }
                else
                {
                    result.TransferMode = System.ServiceModel.TransferMode.Buffered;
                }
            }
            // sub-elements of binding
            XmlNode temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'readerQuotas']"));
            if (temp != null)
            {
                result.ReaderQuotas = GetReaderQuotasProps(temp);
            }
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'security']"));
            if (temp != null)
            {
                NetNamedPipeSecurity security = result.Security;
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("mode");
                if (attribute != null)
                {
                    tempStr = attribute.Value;
                    // Only Transport is recognized; any other text selects None.
                    if (String.Compare(tempStr, "Transport", true) == 0)
                    {
                        security.Mode = System.ServiceModel.NetNamedPipeSecurityMode.Transport;
                    }
                    else
                    {
                        security.Mode = System.ServiceModel.NetNamedPipeSecurityMode.None;
                    }
                }
                XmlNode childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'transport']"));
                if (childNode != null)
                {
                    NamedPipeTransportSecurity transSecurity = security.Transport;
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("protectionLevel");
                    if (attribute != null)
                    {
                        tempStr = attribute.Value;
                        // EncryptAndSign and Sign are recognized; anything else sets None.
                        if (String.Compare(tempStr, "EncryptAndSign", true) == 0)
                        {
                            transSecurity.ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
                        }
                        else if (String.Compare(tempStr, "Sign", true) == 0)
                        {
                            transSecurity.ProtectionLevel = System.Net.Security.ProtectionLevel.Sign;
                        }
                        else
                        {
                            transSecurity.ProtectionLevel = System.Net.Security.ProtectionLevel.None;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the MSMQ queue attributes: the dead-letter queue choice and custom address,
        /// durability, exactly-once delivery, retry cycles and counts, receive error handling,
        /// time-to-live, Active Directory use, tracing and journaling. It then reads message and
        /// transport security.
        /// </summary>
        NetMsmqBinding BuildNetMsmqBinding(XmlNode bindingNode)
        {
            NetMsmqBinding result = new NetMsmqBinding();
            if (bindingNode == null)
            {
                return result;
            }
            Binding binding = result;
            GetCommonBindingProps(bindingNode, ref binding);
            // binding specific attributes
            XmlAttribute attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("customDeadLetterQueue");
            if (attribute != null)
            {
                // customDeadLetterQueue must be an absolute URI, or the constructor throws.
                Uri customDeadLetterQueue = new Uri(attribute.Value);
                if (customDeadLetterQueue != null)
                {
                    result.CustomDeadLetterQueue = customDeadLetterQueue;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("deadLetterQueue");
            string tempStr;
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Custom and System are recognized; unknown text selects DeadLetterQueue.None.
                if (String.Compare(tempStr, "Custom", true) == 0)
                {
                    result.DeadLetterQueue = System.ServiceModel.DeadLetterQueue.Custom;
                }
                else if (String.Compare(tempStr, "System", true) == 0)
                {
                    result.DeadLetterQueue = System.ServiceModel.DeadLetterQueue.System;
                }
                else
                {
                    result.DeadLetterQueue = System.ServiceModel.DeadLetterQueue.None;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("durable");
            bool boolVal;
            // durable and exactlyOnce are applied only when their text parses as a boolean.
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.Durable = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("exactlyOnce");
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.ExactlyOnce = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxBufferPoolSize");
            long tempLong;
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxBufferPoolSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxReceivedMessageSize");
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxReceivedMessageSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxRetryCycles");
            int tempInt;
            // maxRetryCycles and receiveRetryCount are ints; text that does not parse keeps the
            // defaults.
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.MaxRetryCycles = tempInt;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("queueTransferProtocol");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Native is the fallback for anything other than Srmp or SrmpSecure.
                if (String.Compare(tempStr, "Srmp", true) == 0)
                {
                    result.QueueTransferProtocol = System.ServiceModel.QueueTransferProtocol.Srmp;
                }
                else if (String.Compare(tempStr, "SrmpSecure", true) == 0)
                {
                    result.QueueTransferProtocol = System.ServiceModel.QueueTransferProtocol.SrmpSecure;
                }
                else
                {
                    result.QueueTransferProtocol = System.ServiceModel.QueueTransferProtocol.Native;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("receiveErrorHandling");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Fault is the fallback for unrecognized receiveErrorHandling text.
                if (String.Compare(tempStr, "Drop", true) == 0)
                {
                    result.ReceiveErrorHandling = System.ServiceModel.ReceiveErrorHandling.Drop;
                }
                else if (String.Compare(tempStr, "Move", true) == 0)
                {
                    result.ReceiveErrorHandling = System.ServiceModel.ReceiveErrorHandling.Move;
                }
                else if (String.Compare(tempStr, "Reject", true) == 0)
                {
                    result.ReceiveErrorHandling = System.ServiceModel.ReceiveErrorHandling.Reject;
                }
                else
                {
                    result.ReceiveErrorHandling = System.ServiceModel.ReceiveErrorHandling.Fault;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("receiveRetryCount");
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.ReceiveRetryCount = tempInt;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("retryCycleDelay");
            TimeSpan tempSpan;
            if (attribute != null)
            {
                tempSpan = new TimeSpan();
                // retryCycleDelay="00:05:00" sets five minutes; text that TryParse rejects keeps
                // the default delay.
                if (TimeSpan.TryParse(attribute.Value, out tempSpan))
                {
                    result.RetryCycleDelay = tempSpan;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("timeToLive");
            if (attribute != null)
            {
                tempSpan = new TimeSpan();
                // timeToLive uses the same TimeSpan format, for example 1.00:00:00 for one day.
                if (TimeSpan.TryParse(attribute.Value, out tempSpan))
                {
                    result.TimeToLive = tempSpan;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("useActiveDirectory");
            bool tempBool;
            // The three MSMQ switches are set only when their text parses as true or false.
            if (attribute != null && bool.TryParse(attribute.Value, out tempBool))
            {
                result.UseActiveDirectory = tempBool;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("useMsmqTracing");
            if (attribute != null && bool.TryParse(attribute.Value, out tempBool))
            {
                result.UseMsmqTracing = tempBool;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("useSourceJournal");
            if (attribute != null && bool.TryParse(attribute.Value, out tempBool))
            {
                result.UseSourceJournal = tempBool;
            }
            
            // sub-elements of binding
            XmlNode temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'readerQuotas']"));
            if (temp != null)
            {
                result.ReaderQuotas = GetReaderQuotasProps(temp);
            }
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'security']"));
            if (temp != null)
            {
                NetMsmqSecurity security = result.Security;
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("mode");
                if (attribute != null)
                {
                    tempStr = attribute.Value;
                    // NetMsmq adds Both to the usual modes; unknown text selects None.
                    if (String.Compare(tempStr, "Both", true) == 0)
                    {
                        security.Mode = System.ServiceModel.NetMsmqSecurityMode.Both;
                    }
                    else if (String.Compare(tempStr, "Message", true) == 0)
                    {
                        security.Mode = System.ServiceModel.NetMsmqSecurityMode.Message;
                    }
                    else if (String.Compare(tempStr, "Transport", true) == 0)
                    {
                        security.Mode = System.ServiceModel.NetMsmqSecurityMode.Transport;
                    }
                    else
                    {
                        security.Mode = System.ServiceModel.NetMsmqSecurityMode.None;
                    }
                }
                XmlNode childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'message']"));
                if (childNode != null)
                {
                    MessageSecurityOverMsmq msgSecurity = security.Message;
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("clientCredentialType");
                    if (attribute != null)
                    {
                        tempStr = attribute.Value;
                        // Four credential names are recognized ignoring case; anything else sets
                        // None.
                        if (String.Compare(tempStr, "Certificate", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.Certificate;
                        }
                        else if (String.Compare(tempStr, "IssuedToken", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.IssuedToken;
                        }
                        else if (String.Compare(tempStr, "UserName", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.UserName;
                        }
                        else if (String.Compare(tempStr, "Windows", true) == 0)
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.Windows;
                        }
                        else
                        {
                            msgSecurity.ClientCredentialType = System.ServiceModel.MessageCredentialType.None;
                        }
                    }
                    // As in the other builders, a message element without algorithmSuite resets
                    // the suite to Default.
                    msgSecurity.AlgorithmSuite = GetAlgorithmSuiteProps(childNode);
                }
                childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'transport']"));
                if (childNode != null)
                {
                    MsmqTransportSecurity transSecurity = security.Transport;
                    // The transport element is read by the helper that the integration binding
                    // builder also uses.
                    GetMsmqTransportSecurityProps(childNode, ref transSecurity);
                }
            }

            return result;
        }

        /// <summary>
        /// Works like the NetMsmq builder but reads serializationFormat. It reads no readerQuotas,
        /// maxBufferPoolSize, queueTransferProtocol or useActiveDirectory, and its security is
        /// Transport or None with MSMQ transport settings.
        /// </summary>
        MsmqIntegrationBinding BuildMsmqIntegrationBinding(XmlNode bindingNode)
        {
            MsmqIntegrationBinding result = new MsmqIntegrationBinding();
            if (bindingNode == null)
            {
                return result;
            }
            Binding binding = result;
            GetCommonBindingProps(bindingNode, ref binding);
            // binding specific attributes
            XmlAttribute attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("customDeadLetterQueue");
            if (attribute != null)
            {
                // A malformed customDeadLetterQueue throws, as in the NetMsmq builder.
                Uri customDeadLetterQueue = new Uri(attribute.Value);
                if (customDeadLetterQueue != null)
                {
                    result.CustomDeadLetterQueue = customDeadLetterQueue;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("deadLetterQueue");
            string tempStr;
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Custom and System are recognized; anything else sets None.
                if (String.Compare(tempStr, "Custom", true) == 0)
                {
                    result.DeadLetterQueue = System.ServiceModel.DeadLetterQueue.Custom;
                }
                else if (String.Compare(tempStr, "System", true) == 0)
                {
                    result.DeadLetterQueue = System.ServiceModel.DeadLetterQueue.System;
                }
                else
                {
                    result.DeadLetterQueue = System.ServiceModel.DeadLetterQueue.None;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("durable");
            bool boolVal;
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.Durable = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("exactlyOnce");
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                result.ExactlyOnce = boolVal;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxReceivedMessageSize");
            long tempLong;
            // maxReceivedMessageSize is the limit the workflow getters report for this binding
            // type.
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxReceivedMessageSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxRetryCycles");
            int tempInt;
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.MaxRetryCycles = tempInt;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("receiveErrorHandling");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Drop, Move and Reject are recognized; anything else sets Fault.
                if (String.Compare(tempStr, "Drop", true) == 0)
                {
                    result.ReceiveErrorHandling = System.ServiceModel.ReceiveErrorHandling.Drop;
                }
                else if (String.Compare(tempStr, "Move", true) == 0)
                {
                    result.ReceiveErrorHandling = System.ServiceModel.ReceiveErrorHandling.Move;
                }
                else if (String.Compare(tempStr, "Reject", true) == 0)
                {
                    result.ReceiveErrorHandling = System.ServiceModel.ReceiveErrorHandling.Reject;
                }
                else
                {
                    result.ReceiveErrorHandling = System.ServiceModel.ReceiveErrorHandling.Fault;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("receiveRetryCount");
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.ReceiveRetryCount = tempInt;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("retryCycleDelay");
            TimeSpan tempSpan;
            if (attribute != null)
            {
                tempSpan = new TimeSpan();
                // retryCycleDelay uses TimeSpan text such as 00:02:30 for two and a half minutes.
                if (TimeSpan.TryParse(attribute.Value, out tempSpan))
                {
                    result.RetryCycleDelay = tempSpan;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("serializationFormat");
            if (attribute != null)
            {
                tempStr = attribute.Value;
                // Four formats are matched ignoring case; Xml is the fallback for unrecognized
                // text.
                if (String.Compare(tempStr, "ActiveX", true) == 0)
                {
                    result.SerializationFormat = System.ServiceModel.MsmqIntegration.MsmqMessageSerializationFormat.ActiveX;
                }
                else if (String.Compare(tempStr, "Binary", true) == 0)
                {
                    result.SerializationFormat = System.ServiceModel.MsmqIntegration.MsmqMessageSerializationFormat.Binary;
                }
                else if (String.Compare(tempStr, "ByteArray", true) == 0)
                {
                    result.SerializationFormat = System.ServiceModel.MsmqIntegration.MsmqMessageSerializationFormat.ByteArray;
                }
                else if (String.Compare(tempStr, "Stream", true) == 0)
                {
                    result.SerializationFormat = System.ServiceModel.MsmqIntegration.MsmqMessageSerializationFormat.Stream;
                }
                else
                {
                    result.SerializationFormat = System.ServiceModel.MsmqIntegration.MsmqMessageSerializationFormat.Xml;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("timeToLive");
            if (attribute != null)
            {
                tempSpan = new TimeSpan();
                // timeToLive keeps its default when the text is not a valid TimeSpan.
                if (TimeSpan.TryParse(attribute.Value, out tempSpan))
                {
                    result.TimeToLive = tempSpan;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("useMsmqTracing");
            bool tempBool;
            if (attribute != null && bool.TryParse(attribute.Value, out tempBool))
            {
                result.UseMsmqTracing = tempBool;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("useSourceJournal");
            if (attribute != null && bool.TryParse(attribute.Value, out tempBool))
            {
                result.UseSourceJournal = tempBool;
            }
            
            // sub-elements of binding
            XmlNode temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'security']"));
            if (temp != null)
            {
                MsmqIntegrationSecurity security = result.Security;
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("mode");
                if (attribute != null)
                {
                    tempStr = attribute.Value;
                    // Only Transport is recognized; any other text selects None.
                    if (String.Compare(tempStr, "Transport", true) == 0)
                    {
                        security.Mode = System.ServiceModel.MsmqIntegration.MsmqIntegrationSecurityMode.Transport;
                    }
                    else
                    {
                        security.Mode = System.ServiceModel.MsmqIntegration.MsmqIntegrationSecurityMode.None;
                    }
                }
                XmlNode childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'transport']"));
                if (childNode != null)
                {
                    MsmqTransportSecurity transSecurity = security.Transport;
                    // The transport element is read by the same MSMQ helper as for NetMsmq.
                    GetMsmqTransportSecurityProps(childNode, ref transSecurity);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the peer binding's listen address, port and size limits, the resolver mode and
        /// referral policy with an optional custom resolver address, and peer security with a
        /// transport credential type.
        /// </summary>
        NetPeerTcpBinding BuildNetPeerTcpBinding(XmlNode bindingNode)
        {
            NetPeerTcpBinding result = new NetPeerTcpBinding();
            if (bindingNode == null)
            {
                return result;
            }
            Binding binding = result;
            GetCommonBindingProps(bindingNode, ref binding);
            // binding specific attributes
            XmlAttribute attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("listenIPAddress");
            if (attribute != null)
            {
                IPAddress listenIPAddress;
                if (IPAddress.TryParse(attribute.Value, out listenIPAddress))
                {
                    result.ListenIPAddress = listenIPAddress;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxBufferPoolSize");
            long tempLong;
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxBufferPoolSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("maxReceivedMessageSize");
            // This received message limit is what the workflow getters report for the peer
            // binding.
            if (attribute != null && long.TryParse(attribute.Value, out tempLong))
            {
                result.MaxReceivedMessageSize = tempLong;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("port");
            int tempInt;
            // port is parsed as an int, and text that does not parse keeps the default port.
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.Port = tempInt;
            }
            // sub-elements of binding
            XmlNode temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'readerQuotas']"));
            if (temp != null)
            {
                result.ReaderQuotas = GetReaderQuotasProps(temp);
            }
            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'resolver']"));
            if (temp != null)
            {
                System.ServiceModel.PeerResolvers.PeerResolverSettings resolver = result.Resolver;
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("mode");
                string tempStr;
                if (attribute != null)
                {
                    tempStr = attribute.Value;
                    // Custom and Pnrp are recognized; any other mode text sets Auto.
                    if (String.Compare(tempStr, "Custom", true) == 0)
                    {
                        resolver.Mode = System.ServiceModel.PeerResolvers.PeerResolverMode.Custom;
                    }
                    else if (String.Compare(tempStr, "Pnrp", true) == 0)
                    {
                        resolver.Mode = System.ServiceModel.PeerResolvers.PeerResolverMode.Pnrp;
                    }

                    else
                    {
                        resolver.Mode = System.ServiceModel.PeerResolvers.PeerResolverMode.Auto;
                    }
                }
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("referralPolicy");
                if (attribute != null)
                {
                    tempStr = attribute.Value;
                    // Service and Share are recognized; any other referral policy text sets
                    // DoNotShare.
                    if (String.Compare(tempStr, "Service", true) == 0)
                    {
                        resolver.ReferralPolicy = System.ServiceModel.PeerResolvers.PeerReferralPolicy.Service;
                    }
                    else if (String.Compare(tempStr, "Share", true) == 0)
                    {
                        resolver.ReferralPolicy = System.ServiceModel.PeerResolvers.PeerReferralPolicy.Share;
                    }
                    else
                    {
                        resolver.ReferralPolicy = System.ServiceModel.PeerResolvers.PeerReferralPolicy.DoNotShare;
                    }
                }
                XmlNode childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'custom']"));
                if (childNode != null)
                {
                    System.ServiceModel.PeerResolvers.PeerCustomResolverSettings custom = resolver.Custom;
                    attribute = (XmlAttribute)childNode.Attributes.GetNamedItem("address");
                    if (attribute != null)
                    {
                        // The EndpointAddress string constructor parses the value as a URI and
                        // throws on an invalid one.
                        EndpointAddress customAddress = new EndpointAddress(attribute.Value);
                        if (customAddress != null)
                        {
                            custom.Address = customAddress;
                        }
                    }
                }
            }

            temp = bindingNode.SelectSingleNode(String.Format("./descendant::*[name() = 'security']"));
            if (temp != null)
            {
                System.ServiceModel.PeerSecuritySettings security = result.Security;
                attribute = (XmlAttribute)temp.Attributes.GetNamedItem("mode");
                if (attribute != null)
                {
                    string tempStr = attribute.Value;
                    // Peer security uses the general SecurityMode enum; unknown text selects None.
                    if (String.Compare(tempStr, "Message", true) == 0)
                    {
                        security.Mode = System.ServiceModel.SecurityMode.Message;
                    }
                    else if (String.Compare(tempStr, "Transport", true) == 0)
                    {
                        security.Mode = System.ServiceModel.SecurityMode.Transport;
                    }
                    else if (String.Compare(tempStr, "TransportWithMessageCredential", true) == 0)
                    {
                        security.Mode = System.ServiceModel.SecurityMode.TransportWithMessageCredential;
                    }
                    else
                    {
                        security.Mode = System.ServiceModel.SecurityMode.None;
                    }
                }
                XmlNode childNode = temp.SelectSingleNode(String.Format("./descendant::*[name() = 'transport']"));
                if (childNode != null)
                {
                    System.ServiceModel.PeerTransportSecuritySettings transSecurity = security.Transport;
                    attribute = (XmlAttribute) childNode.Attributes.GetNamedItem("credentialType");
                    if (attribute != null)
                    {
                        string tempStr = attribute.Value;
                        // Certificate is recognized; any other credential type text sets Password.
                        if (String.Compare(tempStr, "Certificate", true) == 0)
                        {
                            transSecurity.CredentialType = System.ServiceModel.PeerTransportCredentialType.Certificate;
                        }
                        else
                        {
                            transSecurity.CredentialType = System.ServiceModel.PeerTransportCredentialType.Password;
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Applies the attributes that every binding element can carry: close, open, receive and
        /// send timeouts, plus name and namespace. If either argument is null it does nothing. The
        /// ref parameter is never reassigned, so its only effect is through the binding's
        /// properties.
        /// </summary>
        void GetCommonBindingProps(XmlNode bindingNode, ref Binding binding)
        {
            if (binding == null || bindingNode == null)
            {
                return;
            }

            XmlAttribute attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("closeTimeout");
            if (attribute != null)
            {
                TimeSpan tempSpan = new TimeSpan();
                // A timeout of 00:01:00 sets one minute; text that TimeSpan.TryParse rejects keeps
                // the binding's default.
                if (TimeSpan.TryParse(attribute.Value, out tempSpan))
                {
                    binding.CloseTimeout = tempSpan;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("name");
            if (attribute != null)
            {
                // The binding element's name attribute, which is also the key that
                // bindingConfiguration refers to, becomes Binding.Name.
                binding.Name = attribute.Value;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("namespace");
            if (attribute != null)
            {
                // The namespace text is copied as it is, with no check in this method.
                binding.Namespace = attribute.Value;
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("openTimeout");
            if (attribute != null)
            {
                TimeSpan tempSpan = new TimeSpan();
                // openTimeout follows the same parse-or-keep rule as closeTimeout.
                if (TimeSpan.TryParse(attribute.Value, out tempSpan))
                {
                    binding.OpenTimeout = tempSpan;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("receiveTimeout");
            if (attribute != null)
            {
                TimeSpan tempSpan = new TimeSpan();
                // receiveTimeout is applied only when its text is a valid TimeSpan.
                if (TimeSpan.TryParse(attribute.Value, out tempSpan))
                {
                    binding.ReceiveTimeout = tempSpan;
                }
            }
            attribute = (XmlAttribute)bindingNode.Attributes.GetNamedItem("sendTimeout");
            if (attribute != null)
            {
                TimeSpan tempSpan = new TimeSpan();
                // sendTimeout is applied only when its text is a valid TimeSpan.
                if (TimeSpan.TryParse(attribute.Value, out tempSpan))
                {
                    binding.SendTimeout = tempSpan;
                }
            }
        }

        /// <summary>
        /// Builds a new quotas object from a readerQuotas element. Each of the five int limits is
        /// set only when present and parsable; the others keep the defaults of a new
        /// XmlDictionaryReaderQuotas. A null node gives an object with every default.
        /// </summary>
        XmlDictionaryReaderQuotas GetReaderQuotasProps(XmlNode quotasNode) 
        {
            XmlDictionaryReaderQuotas result = new XmlDictionaryReaderQuotas();
            if (quotasNode == null)
            {
                return result;
            }
            XmlAttribute attribute = (XmlAttribute)quotasNode.Attributes.GetNamedItem("maxArrayLength");
            int tempInt;
            // A value beyond the int range, such as 4294967295, fails TryParse and leaves that
            // quota at its default.
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                result.MaxArrayLength = tempInt;
            }
            attribute = (XmlAttribute)quotasNode.Attributes.GetNamedItem("maxBytesPerRead");
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                // maxBytesPerRead follows the same parse-or-default rule.
                result.MaxBytesPerRead = tempInt;
            }
            attribute = (XmlAttribute)quotasNode.Attributes.GetNamedItem("maxDepth");
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                // maxDepth limits element nesting; text that does not parse leaves the default.
                result.MaxDepth = tempInt;
            }
            attribute = (XmlAttribute)quotasNode.Attributes.GetNamedItem("maxNameTableCharCount");
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                // maxNameTableCharCount is applied only when it parses as an int.
                result.MaxNameTableCharCount = tempInt;
            }
            attribute = (XmlAttribute)quotasNode.Attributes.GetNamedItem("maxStringContentLength");
            if (attribute != null && int.TryParse(attribute.Value, out tempInt))
            {
                // maxStringContentLength="1048576" allows string content of 1048576 characters.
                result.MaxStringContentLength = tempInt;
            }

            return result;
        }

        /// <summary>
        /// Copies enabled, inactivityTimeout and ordered from a reliableSession element onto the
        /// given OptionalReliableSession. The TCP, WS HTTP and federation builders use it. It
        /// returns without changes if either argument is null.
        /// </summary>
        void GetReliableSessionProps(XmlNode sessionNode, ref OptionalReliableSession reliableSession)
        {
            if (reliableSession == null || sessionNode == null)
            {
                return;
            }
            XmlAttribute attribute = (XmlAttribute)sessionNode.Attributes.GetNamedItem("enabled");
            bool boolVal;
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                // enabled="true" switches reliable messaging on for the bindings where it is
                // optional.
                reliableSession.Enabled = boolVal;
            }
            attribute = (XmlAttribute)sessionNode.Attributes.GetNamedItem("inactivityTimeout");
            if (attribute != null)
            {
                TimeSpan tempSpan = new TimeSpan();
                // inactivityTimeout="00:10:00" sets ten minutes; text that does not parse keeps
                // the default.
                if (TimeSpan.TryParse(attribute.Value, out tempSpan))
                {
                    reliableSession.InactivityTimeout = tempSpan;
                }
            }
            attribute = (XmlAttribute)sessionNode.Attributes.GetNamedItem("ordered");
            if (attribute != null && bool.TryParse(attribute.Value, out boolVal))
            {
                // ordered is applied only when its text parses as a boolean.
                reliableSession.Ordered = boolVal;
            }
        }

        /// <summary>
        /// Sets the client credential type, proxy credential type and realm of HTTP transport
        /// security from a transport element; the basic and WS HTTP builders use it. If either
        /// argument is null, nothing is changed.
        /// </summary>
        void GetHttpTransportSecurityProps(XmlNode transportNode, ref HttpTransportSecurity transportSec)
        {
            if (transportSec == null || transportNode == null)
            {
                return;
            }
            XmlAttribute attribute = (XmlAttribute)transportNode.Attributes.GetNamedItem("clientCredentialType");
            if (attribute != null)
            {
                string tempStr = attribute.Value;
                // Five client credential names are recognized ignoring case; anything else sets
                // None.
                if (String.Compare(tempStr, "Certificate", true) == 0)
                {
                    transportSec.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Certificate;
                }
                else if (String.Compare(tempStr, "Basic", true) == 0)
                {
                    transportSec.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Basic;
                }
                else if (String.Compare(tempStr, "Digest", true) == 0)
                {
                    transportSec.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Digest;
                }
                else if (String.Compare(tempStr, "Ntlm", true) == 0)
                {
                    transportSec.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Ntlm;
                }
                else if (String.Compare(tempStr, "Windows", true) == 0)
                {
                    transportSec.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Windows;
                }
                else
                {
                    transportSec.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.None;
                }
            }
            attribute = (XmlAttribute)transportNode.Attributes.GetNamedItem("proxyCredentialType");
            if (attribute != null)
            {
                string tempStr = attribute.Value;
                // The proxy list has no Certificate entry; unknown text selects None.
                if (String.Compare(tempStr, "Basic", true) == 0)
                {
                    transportSec.ProxyCredentialType = System.ServiceModel.HttpProxyCredentialType.Basic;
                }
                else if (String.Compare(tempStr, "Digest", true) == 0)
                {
                    transportSec.ProxyCredentialType = System.ServiceModel.HttpProxyCredentialType.Digest;
                }
                else if (String.Compare(tempStr, "Ntlm", true) == 0)
                {
                    transportSec.ProxyCredentialType = System.ServiceModel.HttpProxyCredentialType.Ntlm;
                }
                else if (String.Compare(tempStr, "Windows", true) == 0)
                {
                    transportSec.ProxyCredentialType = System.ServiceModel.HttpProxyCredentialType.Windows;
                }
                else
                {
                    transportSec.ProxyCredentialType = System.ServiceModel.HttpProxyCredentialType.None;
                }
            }
            attribute = (XmlAttribute)transportNode.Attributes.GetNamedItem("realm");
            if (attribute != null)
            {
                // The realm is copied as raw text when the attribute is present, including an
                // empty value.
                transportSec.Realm = attribute.Value;
            }
        }

        /// <summary>
        /// Maps the algorithmSuite attribute to one of sixteen named SecurityAlgorithmSuite values.
        /// A null node, a missing attribute or an unknown name all give
        /// SecurityAlgorithmSuite.Default, and callers assign the result unconditionally.
        /// </summary>
        SecurityAlgorithmSuite GetAlgorithmSuiteProps(XmlNode configNode)
        {
            SecurityAlgorithmSuite result = SecurityAlgorithmSuite.Default;
            if (configNode == null)
            {
                return result;
            }
            XmlAttribute attribute = (XmlAttribute)configNode.Attributes.GetNamedItem("algorithmSuite");
            if (attribute != null)
            {
                string tempStr = attribute.Value;
                // Names are matched ignoring case, so basic256sha256 selects Basic256Sha256.
                if (String.Compare(tempStr, "Basic128", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic128;
                }
                else if (String.Compare(tempStr, "Basic128Rsa15", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic128Rsa15;
                }
                else if (String.Compare(tempStr, "Basic128Sha256", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic128Sha256;
                }
                else if (String.Compare(tempStr, "Basic128Sha256Rsa15", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic128Sha256Rsa15;
                }
                else if (String.Compare(tempStr, "Basic192", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic192;
                }
                else if (String.Compare(tempStr, "Basic192Rsa15", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic192Rsa15;
                }
                else if (String.Compare(tempStr, "Basic192Sha256", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic192Sha256;
                }
                else if (String.Compare(tempStr, "Basic192Sha256Rsa15", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic192Sha256Rsa15;
                }
                else if (String.Compare(tempStr, "Basic256", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic256;
                }
                else if (String.Compare(tempStr, "Basic256Rsa15", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic256Rsa15;
                }
                else if (String.Compare(tempStr, "Basic256Sha256", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic256Sha256;
                }
                else if (String.Compare(tempStr, "Basic256Sha256Rsa15", true) == 0)
                {
                    result = SecurityAlgorithmSuite.Basic256Sha256Rsa15;
                }
                else if (String.Compare(tempStr, "TripleDes", true) == 0)
                {
                    result = SecurityAlgorithmSuite.TripleDes;
                }
                else if (String.Compare(tempStr, "TripleDesRsa15", true) == 0)
                {
                    result = SecurityAlgorithmSuite.TripleDesRsa15;
                }
                else if (String.Compare(tempStr, "TripleDesSha256", true) == 0)
                {
                    result = SecurityAlgorithmSuite.TripleDesSha256;
                }
                else if (String.Compare(tempStr, "TripleDesSha256Rsa15", true) == 0)
                {
                    result = SecurityAlgorithmSuite.TripleDesSha256Rsa15;
                }
                else
                {
                    // Any name not in the list ends here and returns the Default suite.
                    result = SecurityAlgorithmSuite.Default;
                }
            }

            return result;
        }

        /// <summary>
        /// Shared by both MSMQ builders. It maps the authentication mode, encryption algorithm,
        /// protection level and hash algorithm, each only when its attribute is present, and does
        /// nothing if either argument is null.
        /// </summary>
        void GetMsmqTransportSecurityProps(XmlNode transportNode, ref MsmqTransportSecurity transportSec)
        {
            if (transportSec == null || transportNode == null)
            {
                return;
            }
            XmlAttribute attribute = (XmlAttribute)transportNode.Attributes.GetNamedItem("msmqAuthenticationMode");
            if (attribute != null)
            {
                string tempStr = attribute.Value;
                // WindowsDomain and Certificate are recognized; any other text selects None.
                if (String.Compare(tempStr, "Certificate", true) == 0)
                {
                    transportSec.MsmqAuthenticationMode = System.ServiceModel.MsmqAuthenticationMode.Certificate;
                }
                else if (String.Compare(tempStr, "WindowsDomain", true) == 0)
                {
                    transportSec.MsmqAuthenticationMode = System.ServiceModel.MsmqAuthenticationMode.WindowsDomain;
                }
                else
                {
                    transportSec.MsmqAuthenticationMode = System.ServiceModel.MsmqAuthenticationMode.None;
                }
            }
            attribute = (XmlAttribute)transportNode.Attributes.GetNamedItem("msmqEncryptionAlgorithm");
            if (attribute != null)
            {
                string tempStr = attribute.Value;
                // RC4Stream is recognized; any other value, including Aes, selects Aes.
                if (String.Compare(tempStr, "RC4Stream", true) == 0)
                {
                    transportSec.MsmqEncryptionAlgorithm = System.ServiceModel.MsmqEncryptionAlgorithm.RC4Stream;
                }
                else
                {
                    transportSec.MsmqEncryptionAlgorithm = System.ServiceModel.MsmqEncryptionAlgorithm.Aes;
                }
            }
            attribute = (XmlAttribute)transportNode.Attributes.GetNamedItem("msmqProtectionLevel");
            if (attribute != null)
            {
                string tempStr = attribute.Value;
                // EncryptAndSign and Sign are recognized; anything else sets None.
                if (String.Compare(tempStr, "EncryptAndSign", true) == 0)
                {
                    transportSec.MsmqProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
                }
                else if (String.Compare(tempStr, "Sign", true) == 0)
                {
                    transportSec.MsmqProtectionLevel = System.Net.Security.ProtectionLevel.Sign;
                }
                else
                {
                    transportSec.MsmqProtectionLevel = System.Net.Security.ProtectionLevel.None;
                }
            }
            attribute = (XmlAttribute)transportNode.Attributes.GetNamedItem("msmqSecureHashAlgorithm");
            if (attribute != null)
            {
                string tempStr = attribute.Value;
                // Sha1, Sha256 and Sha512 are recognized; any other value selects MD5.
                if (String.Compare(tempStr, "Sha1", true) == 0)
                {
                    transportSec.MsmqSecureHashAlgorithm = System.ServiceModel.MsmqSecureHashAlgorithm.Sha1;
                }
                else if (String.Compare(tempStr, "Sha256", true) == 0)
                {
                    transportSec.MsmqSecureHashAlgorithm = System.ServiceModel.MsmqSecureHashAlgorithm.Sha256;
                }
                else if (String.Compare(tempStr, "Sha512", true) == 0)
                {
                    transportSec.MsmqSecureHashAlgorithm = System.ServiceModel.MsmqSecureHashAlgorithm.Sha512;
                }
                else
                {
                    transportSec.MsmqSecureHashAlgorithm = System.ServiceModel.MsmqSecureHashAlgorithm.MD5;
                }
            }

        }
    }
}
