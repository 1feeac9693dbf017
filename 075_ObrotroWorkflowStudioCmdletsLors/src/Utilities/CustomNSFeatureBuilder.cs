/*
 * Turns an nsfeature object into a list of CustomNSFeature entries by reflecting over its public
 * properties. Each property name is lower-cased and matched against a fixed set of names. A match
 * produces an entry with a readable description, an acronym and the flag read directly from the
 * matching ns member; any other property yields a placeholder entry with value false. The result
 * holds exactly one entry per public property, in the order GetProperties returns them, which .NET
 * does not guarantee.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities
{
   public class CustomNSFeatureBuilder
   {
       /// <summary>
       /// ns must be non-null, since GetType is called on it. Example: a property named "Lb" lowers
       /// to "lb" and yields ("Load Balancing", "LB", ns.lb), while a property named "Id" yields
       /// the placeholder entry.
       /// </summary>
       public List<CustomNSFeature> BuildCustomNSFeature(nsfeature ns)
       {
           PropertyInfo[] propertyInfos = ns.GetType().GetProperties();
           List<CustomNSFeature> FeatureValues = new List<CustomNSFeature>();
           foreach (PropertyInfo propertyInfo in propertyInfos)
           {     
             // Each property name is printed to standard output as it is visited, before it is
             // matched.
             System.Console.WriteLine("{0}", propertyInfo.Name);  
               // Lower-casing makes the match ignore the property name's case, but each value is
               // still read from the fixed member named in its case, not through propertyInfo.
               switch (propertyInfo.Name.ToString().ToLower())
               {
                   case "wl":
                       CustomNSFeature wl = new CustomNSFeature("Web Logging", "WL", ns.wl);
                       FeatureValues.Add(wl);
                       break;
                   case "sp":
                       CustomNSFeature sp = new CustomNSFeature("Surge Protection", "SP", ns.sp);
                       FeatureValues.Add(sp);
                       break;
                   case "lb":
                       CustomNSFeature lb = new CustomNSFeature("Load Balancing", "LB", ns.lb);
                       FeatureValues.Add(lb);
                       break;
                   case "cs":
                       CustomNSFeature cs = new CustomNSFeature("Content Switching", "CS", ns.cs);
                       FeatureValues.Add(cs);
                       break;
                   case "cr":
                       CustomNSFeature cr = new CustomNSFeature("Cache Redirection", "CR", ns.cr);
                       FeatureValues.Add(cr);
                       break;
                   case "sc":
                       CustomNSFeature sc = new CustomNSFeature("Sure Connect", "SC", ns.sc);
                       FeatureValues.Add(sc);
                       break;
                   case "cmp":
                       CustomNSFeature cmp = new CustomNSFeature("Compression Control", "CMP", ns.cmp);
                       FeatureValues.Add(cmp);
                       break;
                   case "pq":
                       CustomNSFeature pq = new CustomNSFeature("Priority Queuing", "PQ", ns.pq);
                       FeatureValues.Add(pq);
                       break;
                   case "ssl":
                       CustomNSFeature ssl = new CustomNSFeature("SSL Offloading", "SSL", ns.ssl);
                       FeatureValues.Add(ssl);
                       break;
                   case "gslb":
                       CustomNSFeature gslb = new CustomNSFeature("Global Server Load Balancing", "GSLB", ns.gslb);
                       FeatureValues.Add(gslb);
                       break;
                   case "hdosp":
                       CustomNSFeature hdosp = new CustomNSFeature("Http DoS Protection", "HDOSP", ns.hdosp);
                       FeatureValues.Add(hdosp);
                       break;
                   case "routing":
                       CustomNSFeature routing = new CustomNSFeature("Routing", "ROUTING", ns.routing);
                       FeatureValues.Add(routing);
                       break;
                   case "cf":
                       CustomNSFeature cf = new CustomNSFeature("Content Filtering", "CF", ns.cf);
                       FeatureValues.Add(cf);
                       break;
                   case "ic":
                       CustomNSFeature ic = new CustomNSFeature("Integrated Caching", "IC", ns.ic);
                       FeatureValues.Add(ic);
                       break;
                   case "sslvpn":
                       CustomNSFeature sslvpn = new CustomNSFeature("SSL VPN", "SSLVPN", ns.sslvpn);
                       FeatureValues.Add(sslvpn);
                       break;
                   case "ospf":
                       CustomNSFeature ospf = new CustomNSFeature("OSPF Routing", "OSPF", ns.ospf);
                       FeatureValues.Add(ospf);
                       break;
                   case "rip":
                       CustomNSFeature rip = new CustomNSFeature("RIP Routing", "RIP", ns.rip);
                       FeatureValues.Add(rip);
                       break;
                   case "bgp":
                       CustomNSFeature bgp = new CustomNSFeature("BGP Routing", "BGP", ns.bgp);
                       FeatureValues.Add(bgp);
                       break;
                   case "rewrite":
                       CustomNSFeature rewrite = new CustomNSFeature("Rewrite", "REWRITE", ns.rewrite);
                       FeatureValues.Add(rewrite);
                       break;
                   // Acronyms are not uniformly upper case: IPv6PT, AppFw and HTMLInjection keep
                   // mixed case, so code comparing acronyms must match them exactly.
                   case "ipv6pt":
                       CustomNSFeature ipv6pt = new CustomNSFeature("IPv6 Protocol Translation", "IPv6PT", ns.ipv6pt);
                       FeatureValues.Add(ipv6pt);
                       break;
                   case "appfw":
                       CustomNSFeature appfw = new CustomNSFeature("Application Firewall", "AppFw", ns.appfw);
                       FeatureValues.Add(appfw);
                       break;
                   case "responder":
                       CustomNSFeature responder = new CustomNSFeature("Responder", "RESPONDER", ns.responder);
                       FeatureValues.Add(responder);
                       break;
                   case "htmlinjection":
                       CustomNSFeature htmlinjection = new CustomNSFeature("HTML Injection", "HTMLInjection", ns.htmlinjection);
                       FeatureValues.Add(htmlinjection);
                       break;
                   // Properties outside the list still add an entry, with fixed placeholder text
                   // and value false, so the list length always equals the property count.
                   default :
                       CustomNSFeature defaultval = new CustomNSFeature("DEFALUT", "DEFAULT", false);
                       FeatureValues.Add(defaultval);
                       break;
                  
               }
           
           
           }
           // The list is empty only when nsfeature has no public properties.
           return FeatureValues;
       }
   }
}
