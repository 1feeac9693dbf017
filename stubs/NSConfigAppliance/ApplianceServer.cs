// Stand-in for the load-balancing appliance's SOAP endpoint (urn:NSConfig, RPC/encoded SOAP 1.1) that the
// LorsaLin cmdlets (part 075) call through NSConfigService and NSStatService. Listens on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace NSConfigAppliance
{
    public sealed class ApplianceServer : IDisposable
    {
        private const string SoapEnv = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string SoapEnc = "http://schemas.xmlsoap.org/soap/encoding/";
        private const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private const string Xsd = "http://www.w3.org/2001/XMLSchema";
        private const string Ns = "urn:NSConfig";

        private readonly HttpListener listener = new HttpListener();
        private readonly Appliance appliance;
        private Thread thread;

        public ApplianceServer(int port, string username, string password)
        {
            appliance = new Appliance(username, password);
            Url = "http://127.0.0.1:" + port + "/soap/";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        /// <summary>The address that the cmdlets reach as "http://" + NSIP + "/soap/".</summary>
        public string Url { get; private set; }

        public Appliance Appliance { get { return appliance; } }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "NSConfigAppliance" };
            thread.Start();
        }

        public void Dispose()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                try { Handle(context); }
                catch (Exception ex)
                {
                    Write(context.Response, 500, Fault(ex.Message));
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlNamespaceManager nsm = new XmlNamespaceManager(request.NameTable);
            nsm.AddNamespace("soap", SoapEnv);
            XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*[1]", nsm);
            if (call == null)
            {
                Write(context.Response, 500, Fault("No operation in the SOAP body"));
                return;
            }
            List<Param> args = new List<Param>();
            foreach (XmlNode node in call.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e == null || e.GetAttribute("nil", Xsi) == "true") continue;
                args.Add(new Param(e.LocalName, ReadValue(e)));
            }
            // The client sends back, as a request cookie, the session value that login set.
            string session = context.Request.Headers["Cookie"];
            // The whole Cookie header goes on as the session, without being split into name=value
            // pairs as an HTTP server would parse cookies, so a client that sends several cookies
            // passes all of them together; likewise NewSession is written back as the raw
            // Set-Cookie value.
            Reply reply = appliance.Call(call.LocalName, args, session);
            if (reply.NewSession != null)
                context.Response.Headers.Add("Set-Cookie", reply.NewSession);
            Write(context.Response, 200, Envelope(call.LocalName, reply));
        }

        private static Value ReadValue(XmlElement e)
        {
            string type = e.GetAttribute("type", Xsi);
            string arrayType = e.GetAttribute("arrayType", SoapEnc);
            if (arrayType.Length > 0)
            {
                // Only one-dimensional arrays of simple values are read, unlike SOAP 1.1 encoding,
                // which also allows arrays of structures and nested arrays: each child element's
                // InnerText becomes one item, so a nested element would flatten to its
                // concatenated text; for example, an arrayType of xsd:string[2] gives the item
                // type xsd:string.
                Value list = new Value(null, Qualified(e, arrayType.Substring(0, arrayType.IndexOf('['))));
                foreach (XmlNode n in e.ChildNodes)
                    if (n is XmlElement) list.Items.Add(new Value(n.InnerText, list.Type));
                return list;
            }
            return new Value(e.InnerText, type.Length > 0 ? Qualified(e, type) : "xsd:string");
        }

        /// <summary>Writes a type named in the request under this endpoint's own prefixes (ns:, xsd:).</summary>
        private static string Qualified(XmlElement e, string type)
        {
            int colon = type.IndexOf(':');
            string ns = e.GetNamespaceOfPrefix(colon < 0 ? "" : type.Substring(0, colon));
            return (ns == Ns ? "ns:" : "xsd:") + type.Substring(colon + 1);
        }

        private static string Envelope(string operation, Reply reply)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true };
            using (XmlWriter w = XmlWriter.Create(new StringWriter(sb), settings))
            {
                w.WriteStartElement("soap", "Envelope", SoapEnv);
                w.WriteAttributeString("xmlns", "soapenc", null, SoapEnc);
                w.WriteAttributeString("xmlns", "xsi", null, Xsi);
                w.WriteAttributeString("xmlns", "xsd", null, Xsd);
                w.WriteAttributeString("xmlns", "ns", null, Ns);
                w.WriteStartElement("Body", SoapEnv);
                w.WriteAttributeString("encodingStyle", SoapEnv, SoapEnc);
                w.WriteStartElement(operation + "Response", Ns);
                w.WriteStartElement("return");
                w.WriteAttributeString("type", Xsi, operation.StartsWith("get") || operation.StartsWith("stat") ? "ns:" + operation + "Result" : "ns:simpleResult");
                WriteSimple(w, "rc", "xsd:unsignedInt", reply.Rc.ToString());
                WriteSimple(w, "message", "xsd:string", reply.Message);
                if (reply.List != null)
                {
                    w.WriteStartElement("List");
                    w.WriteAttributeString("type", Xsi, "soapenc:Array");
                    w.WriteAttributeString("arrayType", SoapEnc, "ns:" + reply.ItemType + "[" + reply.List.Count + "]");
                    foreach (Entity item in reply.List)
                    {
                        w.WriteStartElement("item");
                        w.WriteAttributeString("type", Xsi, "ns:" + reply.ItemType);
                        foreach (KeyValuePair<string, Value> a in item.Attributes)
                        {
                            if (!a.Value.IsList)
                            {
                                WriteSimple(w, a.Key, null, a.Value.Text);
                                continue;
                            }
                            w.WriteStartElement(a.Key);
                            w.WriteAttributeString("type", Xsi, "soapenc:Array");
                            w.WriteAttributeString("arrayType", SoapEnc, a.Value.Type + "[" + a.Value.Items.Count + "]");
                            foreach (Value v in a.Value.Items) WriteSimple(w, "item", null, v.Text);
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return sb.ToString();
        }

        private static void WriteSimple(XmlWriter w, string name, string type, string text)
        {
            // Members of an entity go without xsi:type: the client reads each one as its own class declares it.
            w.WriteStartElement(name);
            if (type != null) w.WriteAttributeString("type", Xsi, type);
            w.WriteString(text ?? "");
            w.WriteEndElement();
        }

        private static string Fault(string message)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapEnv + "\"><soap:Body><soap:Fault>"
                + "<faultcode>soap:Server</faultcode><faultstring>" + System.Security.SecurityElement.Escape(message)
                + "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
        }

        private static void Write(HttpListenerResponse response, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
