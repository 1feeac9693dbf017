/*
 * Calls a report server over SOAP and defines the data shapes those calls send and receive. Each
 * public method on ReportingService2005 puts its arguments, in signature order, into an object
 * array and passes it to the inherited Invoke. Invoke uses the method's attributes to build a
 * wrapped document-literal request. It returns the decoded response as an object array: slot 0
 * holds the return value and later slots hold out parameters. Every call also copies the server's
 * ServerInfoHeader from the response into ServerInfoHeaderValue, which is the only state an
 * instance keeps between calls. The other classes are property bags that XmlSerializer maps to the
 * service's elements, using XmlInclude and XmlElement choices for polymorphic members and
 * Specified flags for optional value-type elements; the completed-event-args classes unwrap the
 * results of asynchronous calls.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Obrotro.ObtaNo.Web.ReportService {
    // Web-service client of the report server (the methods and types the site calls), in the form
    // that the web-reference generator writes for the ReportService2005 endpoint.

    /// <remarks/>
    [System.Web.Services.WebServiceBindingAttribute(Name="ReportingService2005Soap", Namespace=ReportingService2005.ServiceNamespace)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecurrencePattern))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceDefinitionOrReference))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ParameterValueOrFieldReference))]
    public partial class ReportingService2005 : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Supplies the XML namespace for every SOAPAction (this namespace, a slash, then the
        /// operation name), for every request and response wrapper, and for every data type's
        /// XmlType. Changing it here changes all of these at once. A value that differs from the
        /// service's contract means no request matches what the endpoint expects.
        /// </summary>
        internal const string ServiceNamespace = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";

        /// <summary>
        /// Holds the Out SOAP header. After each call whose method carries the SoapHeader
        /// attribute, the proxy stores the header read from the response here, so it always
        /// describes whichever call on this instance finished last.
        /// </summary>
        private ServerInfoHeader serverInfoHeaderValueField;

        /// <remarks/>
        public ServerInfoHeader ServerInfoHeaderValue {
            // Every method's SoapHeader attribute names this property with the string
            // "ServerInfoHeaderValue", and the framework finds it by that name through reflection.
            // Renaming the property without updating every attribute breaks header handling for
            // all calls.
            get { return this.serverInfoHeaderValueField; }
            set { this.serverInfoHeaderValueField = value; }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/GetDataSourceContents", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Definition")]
        public DataSourceDefinition GetDataSourceContents(string dataSource) {
            // Invoke finds this method's metadata by the name passed here, so the string must
            // match the method name exactly. dataSource is sent as the only request element, and
            // slot 0 of the reply holds the Definition element deserialized as a
            // DataSourceDefinition.
            object[] results = this.Invoke("GetDataSourceContents", new object[] {dataSource});
            // A server fault is thrown as an exception by Invoke, so reaching this cast means a
            // response arrived. If that response has no Definition element, slot 0 and the result
            // are null.
            return ((DataSourceDefinition)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/CreateFolder", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreateFolder(string folder, string parent, Property[] properties) {
            // Invoke serializes the array positionally against the method's parameters, so the
            // order must follow the signature. For example, swapping folder and parent would send
            // each value under the other's element name, and the client would raise no error.
            this.Invoke("CreateFolder", new object[] {folder, parent, properties});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/CreateSchedule", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ScheduleID")]
        public string CreateSchedule(string name, ScheduleDefinition scheduleDefinition) {
            // The scheduleDefinition's recurrence is written as whichever element its runtime type
            // maps to in ScheduleDefinition.Item. The identifier comes back as the text of the
            // ScheduleID response element.
            object[] results = this.Invoke("CreateSchedule", new object[] {name, scheduleDefinition});
            return ((string)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/CreateSubscription", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SubscriptionID")]
        public string CreateSubscription(string report, ExtensionSettings extensionSettings, string description, string eventType, string matchData, ParameterValue[] parameters) {
            // Sends six values in signature order. The ParameterValues items inside
            // extensionSettings are typed as ParameterValueOrFieldReference; the XmlInclude
            // attributes let the serializer write them with their derived type. The SubscriptionID
            // element of the response becomes the result.
            object[] results = this.Invoke("CreateSubscription", new object[] {report, extensionSettings, description, eventType, matchData, parameters});
            return ((string)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/ListChildren", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("CatalogItems")]
        public CatalogItem[] ListChildren(string item, bool recursive) {
            // recursive is a plain bool with no Specified flag, so it is always sent, including
            // when it is false. The items are read from the CatalogItems wrapper element of the
            // reply.
            object[] results = this.Invoke("ListChildren", new object[] {item, recursive});
            // Trust each returned CatalogItem's ModifiedDate only when its ModifiedDateSpecified
            // flag came back true.
            return ((CatalogItem[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/DeleteItem", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteItem(string item) {
            // No response value is read. Success is shown only by Invoke returning without
            // throwing, and any server-side failure arrives as a SoapException.
            this.Invoke("DeleteItem", new object[] {item});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/DeleteSchedule", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteSchedule(string scheduleID) {
            // Same pattern as DeleteItem: the identifier is the only request element, and failure
            // can only show up as an exception.
            this.Invoke("DeleteSchedule", new object[] {scheduleID});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/DeleteSubscription", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteSubscription(string subscriptionID) {
            // The subscription identifier goes out as the single request element, and nothing is
            // read back from the response.
            this.Invoke("DeleteSubscription", new object[] {subscriptionID});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/GetProperties", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("Values")]
        public Property[] GetProperties(string item, Property[] properties) {
            // Sends both the item path and the Property array. The reply's Values wrapper is
            // deserialized into a new Property array, so the array passed in is not the one
            // returned.
            object[] results = this.Invoke("GetProperties", new object[] {item, properties});
            return ((Property[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/GetReportDefinition", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Definition", DataType="base64Binary")]
        public byte[] GetReportDefinition(string report) {
            // The Definition element is declared base64Binary, so the serializer decodes it and
            // the caller receives raw bytes, not text. For example, a 3-byte definition travels as
            // 4 base64 characters and comes back here as 3 bytes.
            object[] results = this.Invoke("GetReportDefinition", new object[] {report});
            return ((byte[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/GetReportParameters", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("Parameters")]
        public ReportParameter[] GetReportParameters(string report, string historyID, bool forRendering, ParameterValue[] values, DataSourceCredentials[] credentials) {
            // Sends five arguments in signature order. A null values or credentials array is left
            // out of the request. The Parameters wrapper in the reply becomes the ReportParameter
            // array.
            object[] results = this.Invoke("GetReportParameters", new object[] {report, historyID, forRendering, values, credentials});
            // Each ReportParameter lists its allowed choices in ValidValues, which is null when
            // the reply sends none.
            return ((ReportParameter[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/GetScheduleProperties", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Schedule")]
        public Schedule GetScheduleProperties(string scheduleID) {
            // The returned Schedule contains a full ScheduleDefinition, so the caller can tell the
            // recurrence kind from the runtime type of Definition.Item.
            object[] results = this.Invoke("GetScheduleProperties", new object[] {scheduleID});
            return ((Schedule)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/GetItemType", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Type")]
        public ItemTypeEnum GetItemType(string item) {
            // The serializer maps the Type element's text to an ItemTypeEnum member by name. Text
            // that matches no member makes deserialization throw; it does not fall back to
            // Unknown.
            object[] results = this.Invoke("GetItemType", new object[] {item});
            return ((ItemTypeEnum)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/ListSchedules", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("Schedules")]
        public Schedule[] ListSchedules() {
            // An operation with no parameters still needs an empty, non-null argument array. The
            // Schedules wrapper in the reply becomes the result.
            object[] results = this.Invoke("ListSchedules", new object[] {});
            return ((Schedule[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/ListSubscriptions", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("SubscriptionItems")]
        public Subscription[] ListSubscriptions(string report, string owner) {
            // A null report or owner is left out of the request rather than sent as an empty
            // element. The reply's SubscriptionItems wrapper becomes the Subscription array.
            object[] results = this.Invoke("ListSubscriptions", new object[] {report, owner});
            return ((Subscription[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/MoveItem", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void MoveItem(string item, string target) {
            // Neither path is checked on the client; any rejection comes back as an exception from
            // Invoke.
            this.Invoke("MoveItem", new object[] {item, target});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/PauseSchedule", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PauseSchedule(string scheduleID) {
            // Sends only the schedule identifier. As with the other void calls, returning without
            // an exception is the only sign of success.
            this.Invoke("PauseSchedule", new object[] {scheduleID});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/ResumeSchedule", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResumeSchedule(string scheduleID) {
            // Same shape as PauseSchedule: one identifier out, nothing read back.
            this.Invoke("ResumeSchedule", new object[] {scheduleID});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/SetDataSourceContents", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetDataSourceContents(string dataSource, DataSourceDefinition definition) {
            // Sends the whole DataSourceDefinition. Its ImpersonateUser and Enabled values are
            // written only when their Specified flags are true, so setting Enabled alone leaves
            // Enabled out of the request.
            this.Invoke("SetDataSourceContents", new object[] {dataSource, definition});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/CreateDataSource", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreateDataSource(string dataSource, string parent, bool overwrite, DataSourceDefinition definition, Property[] properties) {
            // overwrite is a bool with no Specified flag, so it is always written. properties
            // follows definition exactly as in the signature.
            this.Invoke("CreateDataSource", new object[] {dataSource, parent, overwrite, definition, properties});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/SetItemDataSources", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetItemDataSources(string item, DataSource[] dataSources) {
            // Each DataSource's Item is written under the element name chosen from its runtime
            // type, so one array can mix full definitions and references.
            this.Invoke("SetItemDataSources", new object[] {item, dataSources});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/CreateReport", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("Warnings")]
        public Warning[] CreateReport(string report, string parent, bool overwrite, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] definition, Property[] properties) {
            // definition is base64-encoded on the wire because of the DataType on its parameter.
            // The Warnings wrapper in the response becomes the returned array.
            object[] results = this.Invoke("CreateReport", new object[] {report, parent, overwrite, definition, properties});
            return ((Warning[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/SetScheduleProperties", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetScheduleProperties(string name, string scheduleID, ScheduleDefinition scheduleDefinition) {
            // Unlike CreateSchedule, the identifier is passed in as an argument and nothing comes
            // back.
            this.Invoke("SetScheduleProperties", new object[] {name, scheduleID, scheduleDefinition});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/SetSubscriptionProperties", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetSubscriptionProperties(string subscriptionID, ExtensionSettings extensionSettings, string description, string eventType, string matchData, ParameterValue[] parameters) {
            // Uses CreateSubscription's argument order, except that the first value is the
            // subscription identifier rather than the report path.
            this.Invoke("SetSubscriptionProperties", new object[] {subscriptionID, extensionSettings, description, eventType, matchData, parameters});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(ReportingService2005.ServiceNamespace + "/GetSubscriptionProperties", RequestNamespace=ReportingService2005.ServiceNamespace, ResponseNamespace=ReportingService2005.ServiceNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Owner")]
        public string GetSubscriptionProperties(string subscriptionID, out ExtensionSettings extensionSettings, out string description, out ActiveState active, out string status, out string eventType, out string matchData, out ParameterValue[] parameters) {
            // Only the identifier is sent. The response has eight parts: slot 0 is the Owner
            // return element, and slots 1 to 7 are the out parameters in declaration order.
            object[] results = this.Invoke("GetSubscriptionProperties", new object[] {subscriptionID});
            // C# requires every out parameter to be assigned before the method returns, so each
            // slot is read; a missing element simply comes back null.
            extensionSettings = ((ExtensionSettings)(results[1]));
            description = ((string)(results[2]));
            // These indexes depend on the out-parameter order. Adding a new out parameter before
            // active, for example, would move status from slot 4 to slot 5 and break every cast
            // after it.
            active = ((ActiveState)(results[3]));
            status = ((string)(results[4]));
            eventType = ((string)(results[5]));
            matchData = ((string)(results[6]));
            parameters = ((ParameterValue[])(results[7]));
            // The return value is read last in the code but sits in slot 0.
            return ((string)(results[0]));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute(Namespace=ReportingService2005.ServiceNamespace, IsNullable=false)]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class ServerInfoHeader : System.Web.Services.Protocols.SoapHeader {

        /// <summary>
        /// Filled only from response headers. Every method declares this header with direction Out,
        /// so the client never sends it.
        /// </summary>
        private string reportServerVersionNumberField;

        /// <remarks/>
        public string ReportServerVersionNumber {
            // Holds the header's ReportServerVersionNumber text as the server sent it; the client
            // does not parse it.
            get { return this.reportServerVersionNumberField; }
            set { this.reportServerVersionNumberField = value; }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceDefinition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceReference))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class DataSourceDefinitionOrReference {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class DataSourceDefinition : DataSourceDefinitionOrReference {

        /// <summary>
        /// A full data source definition, as opposed to a DataSourceReference.
        /// GetDataSourceContents returns this type, and SetDataSourceContents and CreateDataSource
        /// send the same shape back.
        /// </summary>
        private string extensionField;

        private string connectStringField;

        /// <summary>
        /// CredentialRetrieval has no Specified companion, so its current value is written on every
        /// request, even if it was never set.
        /// </summary>
        private CredentialRetrievalEnum credentialRetrievalField;

        /// <summary>
        /// WindowsCredentials also has no Specified flag and is always sent, as false if it was
        /// never set.
        /// </summary>
        private bool windowsCredentialsField;

        private bool impersonateUserField;

        /// <summary>
        /// XmlSerializer writes ImpersonateUser only when this flag is true, and sets the flag when
        /// the element is read. A definition fetched from the server and sent back unchanged
        /// therefore keeps the element only if it was present.
        /// </summary>
        private bool impersonateUserSpecifiedField;

        private string promptField;

        private string userNameField;

        private string passwordField;

        /// <summary>
        /// Enabled is a value type, so it reads as false when the reply omits it; EnabledSpecified
        /// tells that case apart from an explicit false.
        /// </summary>
        private bool enabledField;

        /// <summary>
        /// Works like ImpersonateUserSpecified, but for Enabled. For example, with Enabled = true
        /// and EnabledSpecified = false, no Enabled element is sent at all.
        /// </summary>
        private bool enabledSpecifiedField;

        /// <remarks/>
        public string Extension {
            get { return this.extensionField; }
            set { this.extensionField = value; }
        }

        /// <remarks/>
        public string ConnectString {
            get { return this.connectStringField; }
            set { this.connectStringField = value; }
        }

        /// <remarks/>
        public CredentialRetrievalEnum CredentialRetrieval {
            get { return this.credentialRetrievalField; }
            set { this.credentialRetrievalField = value; }
        }

        /// <remarks/>
        public bool WindowsCredentials {
            get { return this.windowsCredentialsField; }
            set { this.windowsCredentialsField = value; }
        }

        /// <remarks/>
        public bool ImpersonateUser {
            get { return this.impersonateUserField; }
            set { this.impersonateUserField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImpersonateUserSpecified {
            get { return this.impersonateUserSpecifiedField; }
            set { this.impersonateUserSpecifiedField = value; }
        }

        /// <remarks/>
        public string Prompt {
            get { return this.promptField; }
            set { this.promptField = value; }
        }

        /// <remarks/>
        public string UserName {
            get { return this.userNameField; }
            set { this.userNameField = value; }
        }

        /// <remarks/>
        public string Password {
            get { return this.passwordField; }
            set { this.passwordField = value; }
        }

        /// <remarks/>
        public bool Enabled {
            get { return this.enabledField; }
            set { this.enabledField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledSpecified {
            get { return this.enabledSpecifiedField; }
            set { this.enabledSpecifiedField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class DataSourceReference : DataSourceDefinitionOrReference {

        /// <summary>
        /// A reference's only content is this string. Whether it is written as a
        /// DataSourceReference element is decided by the element choices on DataSource.Item.
        /// </summary>
        private string referenceField;

        /// <remarks/>
        public string Reference {
            get { return this.referenceField; }
            set { this.referenceField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class DataSource {

        private string nameField;

        /// <summary>
        /// Typed as the base class so it can hold either subclass. The three XmlElement choices on
        /// Item pick the element name from the runtime type, and a plain
        /// DataSourceDefinitionOrReference instance is used for the InvalidDataSourceReference
        /// element.
        /// </summary>
        private DataSourceDefinitionOrReference itemField;

        /// <remarks/>
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DataSourceDefinition", typeof(DataSourceDefinition))]
        [System.Xml.Serialization.XmlElementAttribute("DataSourceReference", typeof(DataSourceReference))]
        [System.Xml.Serialization.XmlElementAttribute("InvalidDataSourceReference", typeof(DataSourceDefinitionOrReference))]
        public DataSourceDefinitionOrReference Item {
            // A null Item is left out of the element, so a DataSource with only Name set sends no
            // source information.
            get { return this.itemField; }
            set { this.itemField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class DataSourceCredentials {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class Property {

        /// <summary>
        /// Name and Value are both plain optional strings; either one is omitted from the element
        /// when null.
        /// </summary>
        private string nameField;

        /// <summary>
        /// Sent by the create calls and GetProperties, and filled in on the Property objects that
        /// GetProperties returns.
        /// </summary>
        private string valueField;

        /// <remarks/>
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <remarks/>
        public string Value {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class Warning {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class CatalogItem {

        /// <summary>
        /// ID and Path are kept as text exactly as the server sent them; the client does not parse
        /// either one.
        /// </summary>
        private string iDField;

        private string pathField;

        private ItemTypeEnum typeField;

        /// <summary>
        /// Stays DateTime.MinValue when the server omits ModifiedDate, which is why the flag below
        /// matters.
        /// </summary>
        private System.DateTime modifiedDateField;

        /// <summary>
        /// Set to true by XmlSerializer only when a ModifiedDate element was read. It also decides
        /// whether ModifiedDate is written if a CatalogItem is ever serialized.
        /// </summary>
        private bool modifiedDateSpecifiedField;

        /// <remarks/>
        public string ID {
            get { return this.iDField; }
            set { this.iDField = value; }
        }

        /// <remarks/>
        public string Path {
            get { return this.pathField; }
            set { this.pathField = value; }
        }

        /// <remarks/>
        public ItemTypeEnum Type {
            // Uses the same ItemTypeEnum mapping as GetItemType, so an unknown type name in the
            // list makes the whole reply fail to deserialize.
            get { return this.typeField; }
            set { this.typeField = value; }
        }

        /// <remarks/>
        public System.DateTime ModifiedDate {
            get { return this.modifiedDateField; }
            set { this.modifiedDateField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModifiedDateSpecified {
            get { return this.modifiedDateSpecifiedField; }
            set { this.modifiedDateSpecifiedField = value; }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ParameterValue))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class ParameterValueOrFieldReference {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class ParameterValue : ParameterValueOrFieldReference {

        /// <summary>
        /// Name, Value and Label are optional strings; a null member is left out of the element.
        /// </summary>
        private string nameField;

        private string valueField;

        /// <summary>
        /// Label is included in the element when it is non-null.
        /// </summary>
        private string labelField;

        /// <remarks/>
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <remarks/>
        public string Value {
            get { return this.valueField; }
            set { this.valueField = value; }
        }

        /// <remarks/>
        public string Label {
            get { return this.labelField; }
            set { this.labelField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class ExtensionSettings {

        private string extensionField;

        /// <summary>
        /// Declared with the base type so the items can be any type listed in the base's
        /// XmlInclude. Each item is written as a ParameterValueOrFieldReference element with an
        /// xsi:type attribute naming its derived type.
        /// </summary>
        private ParameterValueOrFieldReference[] parameterValuesField;

        /// <remarks/>
        public string Extension {
            get { return this.extensionField; }
            set { this.extensionField = value; }
        }

        /// <remarks/>
        public ParameterValueOrFieldReference[] ParameterValues {
            get { return this.parameterValuesField; }
            set { this.parameterValuesField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class ValidValue {

        /// <summary>
        /// Label and Value are independent strings; either can be null and is then absent from the
        /// element.
        /// </summary>
        private string labelField;

        private string valueField;

        /// <remarks/>
        public string Label {
            get { return this.labelField; }
            set { this.labelField = value; }
        }

        /// <remarks/>
        public string Value {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class ReportParameter {

        private string nameField;

        /// <summary>
        /// Nullable, AllowBlank and QueryParameter have no Specified flags, so an element the
        /// server leaves out reads as false.
        /// </summary>
        private bool nullableField;

        private bool allowBlankField;

        private bool queryParameterField;

        /// <summary>
        /// Stays null when the reply has no ValidValues element; an empty wrapper element gives an
        /// empty array instead.
        /// </summary>
        private ValidValue[] validValuesField;

        /// <remarks/>
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <remarks/>
        public bool Nullable {
            get { return this.nullableField; }
            set { this.nullableField = value; }
        }

        /// <remarks/>
        public bool AllowBlank {
            get { return this.allowBlankField; }
            set { this.allowBlankField = value; }
        }

        /// <remarks/>
        public bool QueryParameter {
            get { return this.queryParameterField; }
            set { this.queryParameterField = value; }
        }

        /// <remarks/>
        public ValidValue[] ValidValues {
            get { return this.validValuesField; }
            set { this.validValuesField = value; }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MinuteRecurrence))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DailyRecurrence))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WeeklyRecurrence))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MonthlyRecurrence))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MonthlyDOWRecurrence))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class RecurrencePattern {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class MinuteRecurrence : RecurrencePattern {

        /// <summary>
        /// Always written because it has no Specified flag, so a MinuteRecurrence that was never
        /// configured sends 0.
        /// </summary>
        private int minutesIntervalField;

        /// <remarks/>
        public int MinutesInterval {
            get { return this.minutesIntervalField; }
            set { this.minutesIntervalField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class DailyRecurrence : RecurrencePattern {

        /// <summary>
        /// Same rule as MinutesInterval: always written, 0 when never set.
        /// </summary>
        private int daysIntervalField;

        /// <remarks/>
        public int DaysInterval {
            get { return this.daysIntervalField; }
            set { this.daysIntervalField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class WeeklyRecurrence : RecurrencePattern {

        private int weeksIntervalField;

        /// <summary>
        /// WeeksInterval is written only when this is true. DaysOfWeek has no flag; because it is a
        /// class, it is left out only when null.
        /// </summary>
        private bool weeksIntervalSpecifiedField;

        private DaysOfWeekSelector daysOfWeekField;

        /// <remarks/>
        public int WeeksInterval {
            get { return this.weeksIntervalField; }
            set { this.weeksIntervalField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeeksIntervalSpecified {
            get { return this.weeksIntervalSpecifiedField; }
            set { this.weeksIntervalSpecifiedField = value; }
        }

        /// <remarks/>
        public DaysOfWeekSelector DaysOfWeek {
            get { return this.daysOfWeekField; }
            set { this.daysOfWeekField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class MonthlyRecurrence : RecurrencePattern {

        /// <summary>
        /// Days is kept as a string, so the serializer passes it through unchanged without parsing
        /// it.
        /// </summary>
        private string daysField;

        /// <summary>
        /// Left out of the element when null, like any other class-typed member.
        /// </summary>
        private MonthsOfYearSelector monthsOfYearField;

        /// <remarks/>
        public string Days {
            get { return this.daysField; }
            set { this.daysField = value; }
        }

        /// <remarks/>
        public MonthsOfYearSelector MonthsOfYear {
            get { return this.monthsOfYearField; }
            set { this.monthsOfYearField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class MonthlyDOWRecurrence : RecurrencePattern {

        private WeekNumberEnum whichWeekField;

        /// <summary>
        /// WhichWeek is sent only when this is true. When it is false, WhichWeek still reads as
        /// FirstWeek, the enum's first and default member, but no element is written.
        /// </summary>
        private bool whichWeekSpecifiedField;

        private DaysOfWeekSelector daysOfWeekField;

        private MonthsOfYearSelector monthsOfYearField;

        /// <remarks/>
        public WeekNumberEnum WhichWeek {
            get { return this.whichWeekField; }
            set { this.whichWeekField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WhichWeekSpecified {
            get { return this.whichWeekSpecifiedField; }
            set { this.whichWeekSpecifiedField = value; }
        }

        /// <remarks/>
        public DaysOfWeekSelector DaysOfWeek {
            get { return this.daysOfWeekField; }
            set { this.daysOfWeekField = value; }
        }

        /// <remarks/>
        public MonthsOfYearSelector MonthsOfYear {
            get { return this.monthsOfYearField; }
            set { this.monthsOfYearField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class DaysOfWeekSelector {

        /// <summary>
        /// Each day is a separate bool and all seven are always written, so an untouched selector
        /// sends seven false values. For example, setting Monday and Friday to true sends those two
        /// as true and the other five as false.
        /// </summary>
        private bool sundayField;

        private bool mondayField;

        private bool tuesdayField;

        private bool wednesdayField;

        private bool thursdayField;

        private bool fridayField;

        private bool saturdayField;

        /// <remarks/>
        public bool Sunday {
            get { return this.sundayField; }
            set { this.sundayField = value; }
        }

        /// <remarks/>
        public bool Monday {
            get { return this.mondayField; }
            set { this.mondayField = value; }
        }

        /// <remarks/>
        public bool Tuesday {
            get { return this.tuesdayField; }
            set { this.tuesdayField = value; }
        }

        /// <remarks/>
        public bool Wednesday {
            get { return this.wednesdayField; }
            set { this.wednesdayField = value; }
        }

        /// <remarks/>
        public bool Thursday {
            get { return this.thursdayField; }
            set { this.thursdayField = value; }
        }

        /// <remarks/>
        public bool Friday {
            get { return this.fridayField; }
            set { this.fridayField = value; }
        }

        /// <remarks/>
        public bool Saturday {
            get { return this.saturdayField; }
            set { this.saturdayField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class MonthsOfYearSelector {

        /// <summary>
        /// Works like DaysOfWeekSelector, but with twelve independent flags, all always written; a
        /// selector with only January set sends one true and eleven false values.
        /// </summary>
        private bool januaryField;

        private bool februaryField;

        private bool marchField;

        private bool aprilField;

        private bool mayField;

        private bool juneField;

        private bool julyField;

        private bool augustField;

        private bool septemberField;

        private bool octoberField;

        private bool novemberField;

        private bool decemberField;

        /// <remarks/>
        public bool January {
            get { return this.januaryField; }
            set { this.januaryField = value; }
        }

        /// <remarks/>
        public bool February {
            get { return this.februaryField; }
            set { this.februaryField = value; }
        }

        /// <remarks/>
        public bool March {
            get { return this.marchField; }
            set { this.marchField = value; }
        }

        /// <remarks/>
        public bool April {
            get { return this.aprilField; }
            set { this.aprilField = value; }
        }

        /// <remarks/>
        public bool May {
            get { return this.mayField; }
            set { this.mayField = value; }
        }

        /// <remarks/>
        public bool June {
            get { return this.juneField; }
            set { this.juneField = value; }
        }

        /// <remarks/>
        public bool July {
            get { return this.julyField; }
            set { this.julyField = value; }
        }

        /// <remarks/>
        public bool August {
            get { return this.augustField; }
            set { this.augustField = value; }
        }

        /// <remarks/>
        public bool September {
            get { return this.septemberField; }
            set { this.septemberField = value; }
        }

        /// <remarks/>
        public bool October {
            get { return this.octoberField; }
            set { this.octoberField = value; }
        }

        /// <remarks/>
        public bool November {
            get { return this.novemberField; }
            set { this.novemberField = value; }
        }

        /// <remarks/>
        public bool December {
            get { return this.decemberField; }
            set { this.decemberField = value; }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ScheduleDefinition))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class ScheduleDefinitionOrReference {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class ScheduleDefinition : ScheduleDefinitionOrReference {

        /// <summary>
        /// StartDateTime has no Specified flag and is always sent; if it was never set, it goes out
        /// as DateTime.MinValue.
        /// </summary>
        private System.DateTime startDateTimeField;

        private System.DateTime endDateField;

        /// <summary>
        /// EndDate is sent only when this is true, so leaving the flag false sends a schedule with
        /// no EndDate element.
        /// </summary>
        private bool endDateSpecifiedField;

        /// <summary>
        /// Holds the recurrence. The XmlElement choices on Item name the element after the runtime
        /// subclass, and reading maps each element name back to its subclass. For example, a
        /// WeeklyRecurrence instance is written as a WeeklyRecurrence element and read back as one.
        /// </summary>
        private RecurrencePattern itemField;

        /// <remarks/>
        public System.DateTime StartDateTime {
            get { return this.startDateTimeField; }
            set { this.startDateTimeField = value; }
        }

        /// <remarks/>
        public System.DateTime EndDate {
            get { return this.endDateField; }
            set { this.endDateField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndDateSpecified {
            get { return this.endDateSpecifiedField; }
            set { this.endDateSpecifiedField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DailyRecurrence", typeof(DailyRecurrence))]
        [System.Xml.Serialization.XmlElementAttribute("MinuteRecurrence", typeof(MinuteRecurrence))]
        [System.Xml.Serialization.XmlElementAttribute("MonthlyDOWRecurrence", typeof(MonthlyDOWRecurrence))]
        [System.Xml.Serialization.XmlElementAttribute("MonthlyRecurrence", typeof(MonthlyRecurrence))]
        [System.Xml.Serialization.XmlElementAttribute("WeeklyRecurrence", typeof(WeeklyRecurrence))]
        public RecurrencePattern Item {
            get { return this.itemField; }
            set { this.itemField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class Schedule {

        private string scheduleIDField;

        private string nameField;

        /// <summary>
        /// Contains the full ScheduleDefinition, so a schedule returned by ListSchedules carries
        /// its recurrence inline.
        /// </summary>
        private ScheduleDefinition definitionField;

        private string descriptionField;

        /// <summary>
        /// NextRunTime and LastRunTime have no Specified flags and read as DateTime.MinValue when
        /// the element is absent.
        /// </summary>
        private System.DateTime nextRunTimeField;

        private System.DateTime lastRunTimeField;

        /// <summary>
        /// Mapped from the element text by member name, so a state name not in ScheduleStateEnum
        /// makes deserialization throw.
        /// </summary>
        private ScheduleStateEnum stateField;

        /// <remarks/>
        public string ScheduleID {
            get { return this.scheduleIDField; }
            set { this.scheduleIDField = value; }
        }

        /// <remarks/>
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <remarks/>
        public ScheduleDefinition Definition {
            get { return this.definitionField; }
            set { this.definitionField = value; }
        }

        /// <remarks/>
        public string Description {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        /// <remarks/>
        public System.DateTime NextRunTime {
            get { return this.nextRunTimeField; }
            set { this.nextRunTimeField = value; }
        }

        /// <remarks/>
        public System.DateTime LastRunTime {
            get { return this.lastRunTimeField; }
            set { this.lastRunTimeField = value; }
        }

        /// <remarks/>
        public ScheduleStateEnum State {
            get { return this.stateField; }
            set { this.stateField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class ActiveState {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public partial class Subscription {

        private string subscriptionIDField;

        private string reportField;

        /// <summary>
        /// Has the same ExtensionSettings shape that CreateSubscription sends, read here under the
        /// element name DeliverySettings.
        /// </summary>
        private ExtensionSettings deliverySettingsField;

        private string descriptionField;

        private string statusField;

        /// <summary>
        /// Like the other DateTime members without a Specified flag, it stays DateTime.MinValue
        /// when the reply omits it.
        /// </summary>
        private System.DateTime lastExecutedField;

        /// <remarks/>
        public string SubscriptionID {
            get { return this.subscriptionIDField; }
            set { this.subscriptionIDField = value; }
        }

        /// <remarks/>
        public string Report {
            get { return this.reportField; }
            set { this.reportField = value; }
        }

        /// <remarks/>
        public ExtensionSettings DeliverySettings {
            get { return this.deliverySettingsField; }
            set { this.deliverySettingsField = value; }
        }

        /// <remarks/>
        public string Description {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        /// <remarks/>
        public string Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }

        /// <remarks/>
        public System.DateTime LastExecuted {
            get { return this.lastExecutedField; }
            set { this.lastExecutedField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public enum ItemTypeEnum {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        Folder,
        
        /// <remarks/>
        Report,
        
        /// <remarks/>
        Resource,
        
        /// <remarks/>
        LinkedReport,
        
        /// <remarks/>
        DataSource,
        
        /// <remarks/>
        Model,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public enum ScheduleStateEnum {
        
        /// <remarks/>
        Ready,
        
        /// <remarks/>
        Running,
        
        /// <remarks/>
        Paused,
        
        /// <remarks/>
        Expired,
        
        /// <remarks/>
        Failing,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=ReportingService2005.ServiceNamespace)]
    public enum WeekNumberEnum {
        
        /// <remarks/>
        FirstWeek,
        
        /// <remarks/>
        SecondWeek,
        
        /// <remarks/>
        ThirdWeek,
        
        /// <remarks/>
        FourthWeek,
        
        /// <remarks/>
        LastWeek,
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateDataDrivenSubscriptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds the raw result array from the asynchronous call; slot 0 is the operation's return
        /// value.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Internal, so only code in this assembly can create one. The error, cancel flag and user
        /// state are passed to AsyncCompletedEventArgs, and results is stored as the same array
        /// reference, not copied.
        /// </summary>
        internal CreateDataDrivenSubscriptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                // Throws a TargetInvocationException wrapping Error if the call failed, or an
                // InvalidOperationException if it was cancelled, so results is read only after a
                // successful call.
                this.RaiseExceptionIfNecessary();
                // The cast assumes slot 0 holds a string, which is what a successful call stores
                // there.
                return ((string)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CancelJobCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Same layout as the other completed-args classes: the whole result array, with the return
        /// value in slot 0.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// The base class keeps the exception, cancel flag and user state that the Result getter
        /// checks before reading results.
        /// </summary>
        internal CancelJobCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                // Throws before the cast for a failed or cancelled call, so the getter never
                // returns a default false for a call that did not complete.
                this.RaiseExceptionIfNecessary();
                // Unboxes slot 0 to bool. The value must be an actual boxed bool, because an unbox
                // cast does not convert.
                return ((bool)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FindItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Receives the array produced by the asynchronous call, with the CatalogItem array in slot
        /// 0.
        /// </summary>
        private object[] results;
        
        internal FindItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public CatalogItem[] Result {
            get {
                // Reading Result is where errors from the asynchronous call surface, so handlers
                // should read it inside their own error handling rather than assume it succeeds.
                this.RaiseExceptionIfNecessary();
                // Returns the array in slot 0 as stored; its items follow the same Specified rules
                // as CatalogItem elsewhere.
                return ((CatalogItem[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateSubscriptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Stores the result array whose slot 0 holds the new subscription identifier as text.
        /// </summary>
        private object[] results;
        
        internal CreateSubscriptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                // Checks the stored error and cancel flag before touching results, like every
                // Result getter here.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateReportHistorySnapshotCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Keeps the whole result array, although only slot 0 is ever read.
        /// </summary>
        private object[] results;
        
        internal CreateReportHistorySnapshotCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                // Throws for a failed or cancelled call, so callers never read a stale or null
                // slot from an incomplete operation.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateScheduleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds the result array; slot 0 carries the same ScheduleID text that the synchronous
        /// CreateSchedule returns.
        /// </summary>
        private object[] results;
        
        internal CreateScheduleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                // Throws through the base class before the cast, matching the other Result
                // getters.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateBatchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds the raw result array passed to the constructor; only slot 0 is exposed.
        /// </summary>
        private object[] results;
        
        internal CreateBatchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                // Checks the stored error and cancel state before touching results.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds the result array; slot 0 carries the same Warnings array that the synchronous
        /// CreateReport returns.
        /// </summary>
        private object[] results;
        
        internal CreateReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public Warning[] Result {
            get {
                // Throws for a failed or cancelled call, so the warnings are read only after a
                // successful one.
                this.RaiseExceptionIfNecessary();
                // Returns the array from slot 0 as stored, so a reply without warnings gives
                // whatever that slot holds, which may be null.
                return ((Warning[])(this.results[0]));
            }
        }
    }
}
