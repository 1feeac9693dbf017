using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Diagnostics;

namespace Obrotro.CpsSdk.Servers
{
    #region Hmr
    /// <summary>
    /// HCA properites for images and offline datablocks, including HCA tests.
    /// </summary>
    [Serializable]
    public class Hmr : PropertyObject
    {
        /// <summary>
        /// The same class serves a farm and a server. Parent decides which, and that in turn
        /// decides which properties and groups apply.
        /// </summary>
        private XmlDataObj m_obj = null;
        private ValueCollection<int> m_Actions = null;
        private HmrTestCollection m_Tests = HmrTestCollection.Create();

        protected internal Hmr()
            : base()
        {
        }

        protected Hmr(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Indexer to make sure there is no explicit hard-coded property group dependency.
        /// </summary>
        /// <remarks>
        /// All parameter groups must be loaded in during the CpsHelper startup for optimal performance.
        /// </remarks>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            // Any other group id leaves m_obj unset. Reading a property before a matching group
            // has loaded then fails with NullReferenceException.
            if (groupId == PropertyGroups.HmrFarm || groupId == PropertyGroups.HmrServer)
            {
                this.m_obj = obj;

                // The tests are rebuilt from the same XML node as the HCA settings, so one group
                // load refreshes both together.
                m_Tests.InitPropertyGroup(groupId, this.m_obj);

                // The action list is fixed and built locally in this order, not read from the
                // server. Each init replaces the collection, so a reference obtained earlier no
                // longer reflects this object.
                m_Actions = new ValueCollection<int>();
                m_Actions.Add((int)HmrActions.Ignore);
                m_Actions.Add((int)HmrActions.Alert);
                m_Actions.Add((int)HmrActions.RemoveFromFarm);
                m_Actions.Add((int)HmrActions.PowerOn);
                m_Actions.Add((int)HmrActions.Restart);
            }
        }

        /// <summary>
        /// Only Actions is reported as unsupported on a server-level instance.
        /// PercentOfDisabledServers enforces the same rule by throwing in its accessors.
        /// </summary>
        protected override bool IsSupported(System.Reflection.PropertyInfo prop)
        {
            if (prop.Name == "Actions" && !IsParentFarm())
                return false;

            return true;
        }

        #region Publics

        /// <summary>
        /// Indicates whether HCA is enabled.  
        /// </summary>
        /// <value><b>True</b> indicates HCA is enabled. <b>False</b> indicates HCA is disabled.</value>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public bool Enabled
        {
            get
            {
                OnPropertyAccessed("Enabled");
                return m_obj.GetBooleanProperty("EnableHca");
            }
            set
            {
                OnPropertyAccessed("Enabled");
                m_obj.SetBooleanProperty("EnableHca", value);
                OnPropertyModified("Enabled");
            }
        }

        /// <summary>
        /// When HCA testing finds more than this percent of servers that do not pass HCA testing, 
        /// the action represented by the configured MaxDisabledServersAction is performed.
        /// </summary>
        /// <exception cref="ArgumentException">An argument is out of bounds for this property.</exception>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        virtual public int PercentOfDisabledServers
        {
            get
            {
                // The bad-server percentage exists only at farm level. On a server-level instance,
                // both get and set throw InvalidOperationException.
                if (IsParentFarm())
                {
                    OnPropertyAccessed("PercentOfDisabledServers");
                    return m_obj.GetIntProperty("BadServerPercentage");
                }
                else
                {
                    throw new InvalidOperationException(Localisation.LocalisedStrings.GetString("ERROR_HCA_FARM_ONLY_PROPERTY"));
                }
            }
            set
            {
                if (IsParentFarm())
                {
                    // The range 0 to 100 is inclusive: 100 is accepted and 101 or -1 throws. The
                    // check runs before any access or modify notification, so a rejected value
                    // leaves no trace.
                    if (value > 100 || value < 0)
                        throw new ArgumentException(Localisation.LocalisedStrings.GetString("ERROR_HCA_PERCENTAGE_OUT_OF_BOUNDS"));

                    // Accessed is raised before the write and Modified only after it. If the write
                    // throws, no modification is recorded.
                    OnPropertyAccessed("PercentOfDisabledServers");
                    m_obj.SetIntProperty("BadServerPercentage", value);
                    OnPropertyModified("PercentOfDisabledServers");
                }
                else
                {
                    throw new InvalidOperationException(Localisation.LocalisedStrings.GetString("ERROR_HCA_FARM_ONLY_PROPERTY"));
                }
            }
        }

        /// <summary>
        /// HCA Actions.
        /// </summary>
        /// <exception cref="Connection.ServerException">Get: Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        virtual public ValueCollection<int> Actions
        {
            // COM callers receive the collection through the library's custom marshaler instead of
            // the default interop wrapping.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
            get
            {
                if (IsParentFarm())
                {
                    OnPropertyAccessed("Actions");
                    return m_Actions;
                }
                else
                {
                    throw new InvalidOperationException(Localisation.LocalisedStrings.GetString("ERROR_HCA_FARM_ONLY_PROPERTY"));
                }
            }
        }

        /// <summary>
        /// HCA Tests collection.
        /// </summary>
        /// <remarks>
        /// This collection is load-on-demand. The first time HCA Tests collection is 
        /// accessed, it is loaded from the server. Thereafter, the collection is 
        /// cachable. It can be refreshed at any time with the Load() method.
        /// </remarks>
        /// <exception cref="Connection.ServerException">Get: Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public HmrTestCollection Tests
        {
            // The same collection instance is returned every time until the next group load
            // rebuilds its contents.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
            get
            {
                OnPropertyAccessed("Tests");
                return m_Tests;
            }
        }

        #endregion

        #region Static Functions

        internal static void LoadHmrServerData(FarmConnection farmConnection, IList objectsToLoad, List<ServerErrorTracker> errors)
        {
            // The request carries only the keys of the servers to load, written by
            // Server.WriteXmlKey.
            byte[] xmlInput = XmlDataObj.GetXmlKeys(objectsToLoad, "ServerKeys", new XmlWriterDelegate(Server.WriteXmlKey));
            byte[] xmlOutput = null;
            int[] ret = null;
            using (InterfaceWrapper<ObrotroIMACOM.IIMAServer> ime = farmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAServer>())
            {
                xmlOutput = ime.Interface.GetHcaServerData(xmlInput, 0, out ret);
            }
            // Each Server node in the reply is matched to its object in objectsToLoad. ret holds
            // the per-server result codes in that same order.
            List<XmlDataObj> servers = XmlDataObj.GetXmlNodesFromXml("Servers/Server", xmlOutput);

            //Init property group for the output
            Server.InitServerGroups(servers, objectsToLoad, PropertyGroups.HmrServer, ret);
            // Servers whose code is non-zero are recorded in errors instead of stopping the load
            // for the rest.
            ImaUtil.ProcessImaResults(objectsToLoad, ret, PropertyGroups.HmrServer, errors);
        }

        internal static void LoadFarmData(Farm farm)
        {
            using (InterfaceWrapper<ObrotroIMACOM.IIMAFarm> ime = farm.FarmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAFarm>())
            {
                // The single 0 entry reports the one farm as loaded without error, so InitGroups
                // treats it as a success.
                int[] ret = new int[] { 0 };
                byte[] xmlOutput = ime.Interface.GetHcaFarmData(0);
                // Exactly one Farm node is expected. If the output holds none, xmlObjs[0] throws
                // ArgumentOutOfRangeException.
                List<XmlDataObj> xmlObjs = XmlDataObj.GetXmlNodesFromXml("Farm", xmlOutput);
                Farm.InitGroups(xmlObjs[0], farm, PropertyGroups.HmrFarm, ret);
            }
        }

        /// <summary>
        /// Save Farm data.
        /// </summary>
        /// <param name="farm"></param>
        internal static void SaveFarmData(Farm farm)
        {
            using (InterfaceWrapper<ObrotroIMACOM.IIMAFarm> ime = farm.FarmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAFarm>())
            {
                Hmr hmr = farm.Hmr;
                // WriteFarmXml writes no enclosing element of its own, unlike WriteServerXml. The
                // "Farm" name passed here is the only one wrapping the farm values.
                byte[] xmlInput = XmlDataObj.GetXmlFromDataObjChanges(new Hmr[] { hmr }, "Farm", PropertyGroups.HmrFarm, new XmlGroupWriterDelegate(WriteFarmXml));
                ime.Interface.SetHcaFarmData(xmlInput);
                // The reload is forced (true) so that the cached values, including the test list,
                // match what the server stored.
                farm.LoadPropertyGroups(PropertyGroups.HmrFarm, true);
            }
        }

        internal static void SaveServerData(FarmConnection farmConnection, ICollection objectsToSave)
        {
            int[] ret;
            // objs is filled in the same order as objectsToSave. The per-server codes in ret come
            // back in that order, and NotifyHmrSaved pairs them by position.
            Hmr[] objs = new Hmr[objectsToSave.Count];
            int i = 0;
            foreach (Server server in objectsToSave)
                objs[i++] = server.Hmr;

            using (InterfaceWrapper<ObrotroIMACOM.IIMAServer> ime = farmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAServer>())
            {
                // Each Server element is produced by WriteServerXml, and all changed servers go in
                // one call.
                byte[] xmlInput = XmlDataObj.GetXmlFromDataObjChanges(objs, "Servers", PropertyGroups.HmrServer, new XmlGroupWriterDelegate(WriteServerXml));
                ime.Interface.SetHcaServerData(xmlInput, out ret);
            }

            // Every server is reloaded from the server after the save, whether or not its entry in
            // ret reports failure. The test collections are told of the save only afterwards.
            foreach (Server server in objectsToSave)
                server.LoadPropertyGroups(PropertyGroups.HmrServer, true);

            // Only servers whose code in ret is 0 have their test collections marked as saved.
            NotifyHmrSaved(objs, ret);
        }

        /// <summary>
        /// Notify Hmr has been saved.
        /// </summary>
        /// <param name="objectsToSave"></param>
        /// <param name="results"></param>
        internal static void NotifyHmrSaved(ICollection objectsToSave, int[] results)
        {
            // The index i moves only when results is present, so results[i] must line up with the
            // i-th object in enumeration order. A results array shorter than the collection throws
            // IndexOutOfRangeException.
            int i = 0;
            foreach (object objToSave in objectsToSave)
            {
                // With no results, every object counts as saved. With a non-zero result, that
                // object's tests are not marked as saved and keep their pending state.
                if (results != null)
                {
                    if (results[i++] != 0)
                        continue;
                }

                Hmr hmr = (Hmr)objToSave;
                hmr.Tests.NotifyHmrTestCollectionSaved();
            }
        }

        /// <summary>
        /// Writer for HCA server properties.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="writer"></param>
        internal static void WriteServerXml(object obj, int groupId, XmlWriter writer)
        {
            Hmr hmr = (Hmr)obj;
            XmlDataObj xmlObj = hmr.m_obj;

            writer.WriteStartElement("Server");
            // The parent must be a Server; any other parent makes this cast throw
            // InvalidCastException.
            writer.WriteElementString("ServerMfUID", ((Server)hmr.Parent).Uid.ToString());

            // Both flags are written as their stored strings, whether or not they changed.
            writer.WriteElementString("EnableHca", xmlObj.GetStringProperty("EnableHca"));
            writer.WriteElementString("UseFarmHcaSettings", xmlObj.GetStringProperty("UseFarmHcaSettings"));

            // Tests are written only when the server has its own settings (UseFarmHcaSettings is
            // 0). While a server inherits the farm settings, edits to its Tests collection are not
            // sent.
            if (xmlObj.GetIntProperty("UseFarmHcaSettings") == 0)
                hmr.WriteHmrTestChanges(groupId, writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writer for HCA farm properties.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="writer"></param>
        internal static void WriteFarmXml(object obj, int groupId, XmlWriter writer)
        {
            Hmr hmr = (Hmr)obj;
            XmlDataObj xmlObj = hmr.m_obj;

            // EnableHca and BadServerPercentage are always written at farm level; the test section
            // follows them.
            writer.WriteElementString("EnableHca", xmlObj.GetStringProperty("EnableHca"));
            writer.WriteElementString("BadServerPercentage", xmlObj.GetStringProperty("BadServerPercentage"));
            hmr.WriteHmrTestChanges(groupId, writer);
        }

        /// <summary>
        /// Write changes that occured to the HCA Tests
        /// </summary>
        /// <param name="writer"></param>
        private void WriteHmrTestChanges(int groupId, XmlWriter writer)
        {
            // The three sections are always written in this order, each as its own element, even
            // when empty. Every WriteStartElement here must be matched by a WriteEndElement, or
            // the surrounding document is left unbalanced.
            writer.WriteStartElement("HcaTests");

            writer.WriteStartElement("NewTests");
            foreach (HmrTest test in this.Tests)
            {
                // An Id of 0 marks a test that has never been saved, such as one from AddNew,
                // whose template Uid is "0". These tests go under NewTests and all others under
                // ModifiedTests. WriteHmrTestXml skips tests without changes, so an unchanged test
                // writes no element in either section.
                if (test.Id == 0)
                    XmlDataObj.GetXmlFromDataObjChanges(new HmrTest[] { test }, groupId, new XmlGroupWriterDelegate(HmrTest.WriteHmrTestXml), writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("ModifiedTests");
            foreach (HmrTest test in this.Tests)
            {
                if (test.Id != 0)
                    XmlDataObj.GetXmlFromDataObjChanges(new HmrTest[] { test }, groupId, new XmlGroupWriterDelegate(HmrTest.WriteHmrTestXml), writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("DeletedTests");
            // Each removed test becomes its own HcaTest element under DeletedTests. Only a
            // positive Id is written as the Uid; an unsaved test removed again gets an empty Uid.
            foreach (HmrTest test in this.Tests.RemovedItems)
            {
                writer.WriteStartElement("HcaTest");
                if (test.Id > 0)
                    writer.WriteElementString("Uid", System.Convert.ToString(test.Id));
                else
                    writer.WriteElementString("Uid", "");

                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Only a Farm parent counts. A Server parent, or no parent at all, yields false.
        /// </summary>
        private bool IsParentFarm()
        {
            bool isParentFarm = false;
            if (this.Parent is Farm)
                isParentFarm = true;

            return isParentFarm;
        }

        #endregion

        #region ISerializable members

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This adds no state beyond what the base class writes.
            base.GetObjectData(info, context);
        }

        #endregion
    }   
    #endregion

    #region HmrTest

    /// <summary>
    /// An HCA Test Suite 
    /// </summary>
    [Serializable]
    public class HmrTest : PropertyObject
    {
        private XmlDataObj m_obj = null;

        protected internal HmrTest()
            : base()
        {
        }

        protected HmrTest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Indexer to make sure there is no explicit hard-coded property group dependency.
        /// </summary>
        /// <remarks>
        /// All parameter groups must be loaded in during the CpsHelper startup for optimal performance.
        /// </remarks>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            if (groupId == PropertyGroups.HmrFarm || groupId == PropertyGroups.HmrServer)
            {
                InitPropertyGroup(obj);
            }
        }

        ///<summary>Internal function accessed by the HmrTestCollection to initialize this object.</summary>
        internal void InitPropertyGroup(XmlDataObj obj)
        {
            this.m_obj = obj;
        }

        #region Publics

        /// <summary>
        /// Test identifier. 
        /// </summary>        
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public long Id
        {
            get
            {
                return m_obj.GetUidProperty("Uid");
            }
        }

        /// <summary>
        /// The resource name for the HCA test.
        /// </summary>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public string Name
        {
            get
            {
                return m_obj.GetStringProperty("TestName");
            }
            set
            {
                m_obj.SetStringProperty("TestName", value);
                // Name is the only test property whose setter raises OnPropertyModified. The
                // others change only the XML, and the write step detects them through
                // ChangesExist.
                OnPropertyModified("Name");
            }
        }

        /// <summary>
        /// The fully qualified path of file or URL.
        /// </summary>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public string Path
        {
            get
            {
                // Path is an alias, so the rooted-path check in RelativeTestPath applies to both
                // names.
                return this.RelativeTestPath;
            }
            set
            {
                this.RelativeTestPath = value;
            }
        }

        /// <summary>
        /// The relative path of file or URL for the HCA test.
        /// </summary>
        /// <remarks>
        /// The path for the file or URL must be relative to the scripts directory.<p/>
        /// For Example:<p/>
        /// If scripts are located in %ProgramFiles%\Obrotro\IMA\Service\Scripts<p/>
        /// If the relative path is: <b>HCA\Example.exe</b><p/>
        /// The fully qualified path will be: <b>%ProgramFiles%\Obrotro\IMA\Service\Scripts\HCA\Example.exe</b>
        /// </remarks>
        /// <exception cref="ArgumentException">The argument specified is an absolute path.</exception>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public string RelativeTestPath
        {
            get
            {
                return m_obj.GetStringProperty("Path");
            }
            set
            {
                // Rooted values such as "C:\Tools\x.exe" or "\x.exe" are rejected. A relative
                // value such as "HCA\Example.exe" is stored unchanged.
                if (System.IO.Path.IsPathRooted(value))
                    throw new ArgumentException(Localisation.LocalisedStrings.GetString("ERROR_HCA_MUST_USE_RELATIVE_PATH"));

                m_obj.SetStringProperty("Path", value);
            }
        }

        /// <summary>
        /// Arguments to the HCA test.
        /// </summary>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public string Arguments
        {
            get
            {
                return m_obj.GetStringProperty("Arguments");
            }
            set
            {
                m_obj.SetStringProperty("Arguments", value);
            }
        }

        /// <summary>
        /// Description of the HCA test.
        /// </summary>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public string Description
        {
            get
            {
                return m_obj.GetStringProperty("Description");
            }
            set
            {
                m_obj.SetStringProperty("Description", value);
            }
        }

        /// <summary>
        /// Test interval in seconds.
        /// </summary>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public int Interval
        {
            get
            {
                return m_obj.GetIntProperty("TestInterval");
            }
            set
            {
                m_obj.SetIntProperty("TestInterval", value);
            }
        }

        /// <summary>
        /// Failed results before the remedy action occurs.
        /// </summary>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public int Threshold
        {
            get
            {
                return m_obj.GetIntProperty("Threshold");
            }
            set
            {
                m_obj.SetIntProperty("Threshold", value);
            }
        }

        /// <summary>
        /// Time in seconds to wait before test returns failure.
        /// </summary>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public int Timeout
        {
            get
            {
                return m_obj.GetIntProperty("Timeout");
            }
            set
            {
                m_obj.SetIntProperty("Timeout", value);
            }
        }

        /// <summary>
        /// Remedy
        /// </summary>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.HmrFarm)]
        [PropertyGroup(PropertyGroups.HmrServer)]
        virtual public int ActionId
        {
            get
            {
                return m_obj.GetIntProperty("ActionId");
            }
            set
            {
                m_obj.SetIntProperty("ActionId", value);
            }
        }

        #endregion

        #region Statics
        internal static void WriteHmrTestXml(object o, int groupId, XmlWriter writer)
        {
            HmrTest test = (HmrTest)o;
            XmlDataObj xmlObj = test.m_obj;

            // Tests without local changes produce no output at all. For a changed test, all fields
            // are written, not just the ones that changed.
            if (xmlObj.ChangesExist())
            {
                writer.WriteStartElement("HcaTest");

                // An empty Uid tells the server that the test is new; any other test is sent with
                // its existing Uid.
                if (test.Id == 0)
                    writer.WriteElementString("Uid", "");
                else
                    writer.WriteElementString("Uid", Convert.ToString(test.Id));

                writer.WriteElementString("TestName", test.Name);
                writer.WriteElementString("Path", test.Path);
                writer.WriteElementString("Arguments", test.Arguments);
                writer.WriteElementString("Description", test.Description);
                writer.WriteElementString("TestInterval", Convert.ToString(test.Interval));
                writer.WriteElementString("Threshold", Convert.ToString(test.Threshold));
                writer.WriteElementString("Timeout", Convert.ToString(test.Timeout));
                writer.WriteElementString("ActionId", Convert.ToString(test.ActionId));

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Builds the blank test that AddNew wraps. Uid is "0" so that Id reads 0 and the test is
        /// written under NewTests on the next save.
        /// </summary>
        internal static byte[] GetEmptyHmrTestXml()
        {
            StringBuilder builder = new StringBuilder();
            TextWriter textWriter = new StringWriter(builder);
            XmlTextWriter writer = new XmlTextWriter(textWriter);

            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("HcaTest");
            writer.WriteElementString("Uid", "0");
            writer.WriteElementString("TestName", "");
            writer.WriteElementString("Path", "");
            writer.WriteElementString("Arguments", "");
            writer.WriteElementString("Description", "");
            writer.WriteElementString("TestInterval", "");
            writer.WriteElementString("Threshold", "");
            writer.WriteElementString("Timeout", "");
            writer.WriteElementString("ActionId", "");
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Close flushes the writer into the builder. Reading builder before this could yield a
            // truncated document.
            writer.Close();

            Tracer.Instance.TraceMsg(builder.ToString());

            // The text is converted to UTF-8 bytes, the form GetXmlNodesFromXml is given in
            // AddNew.
            return System.Text.Encoding.UTF8.GetBytes(builder.ToString());
        }
        #endregion

        #region ISerializable members

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion

    }

    #endregion

    #region HmrTestCollection

    /// <summary>
    /// Collection of HCA Tests.
    /// </summary>    
    /// <exception cref="PropertyObjectCollectionException">Thrown when a Save() operation is done on this instance.
    /// If the collection is configured to represent fixed objects, use the PropertyObjectCollection.ModifyItem().
    /// method.</exception>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class HmrTestCollection : PropertyObjectCollection<HmrTest>
    {
        protected HmrTestCollection()
            : base()
        {
        }

        #region Static Methods
        /// <summary>
        /// The constructor is protected, so collections come from here. Fixed size is turned off so
        /// that AddNew, Remove and Clear are allowed.
        /// </summary>
        internal static HmrTestCollection Create()
        {
            HmrTestCollection collection = new HmrTestCollection();
            collection.SetFixedSize(false);
            return collection;
        }
        #endregion

        /// <summary>
        /// Indexer to make sure there is no explicit hard-coded property group dependency.
        /// </summary>
        /// <remarks>
        /// All parameter groups must be loaded in during the CpsHelper startup for optimal performance.
        /// </remarks>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            if (groupId == PropertyGroups.HmrFarm || groupId == PropertyGroups.HmrServer)
            {
                // The old items are cleared first, so that loading the group again does not
                // duplicate tests.
                ClearItems();

                List<XmlDataObj> xmlObjs = obj.GetChildXmlNodes("HcaTests/HcaTest");
                HmrTest test;
                foreach (XmlDataObj xmlObj in xmlObjs)
                {
                    test = new HmrTest();
                    test.InitPropertyGroup(groupId, xmlObj);
                    Add(test);
                }

                // OnLoaded is raised once, after every test from the XML has been added.
                OnLoaded();
            }
        }

        /// <summary>
        /// Create a new test suite and add it to the HCA Test collection.
        /// </summary>
        /// <returns>the new HCA Test Suite</returns>
        virtual public HmrTest AddNew()
        {
            HmrTest test = new HmrTest();
            byte[] xmlInput = HmrTest.GetEmptyHmrTestXml();
            List<XmlDataObj> xmlObjsToLoad = XmlDataObj.GetXmlNodesFromXml("HcaTest", xmlInput);

            // This uses the single-argument overload because the template is not tied to a
            // property group.
            test.InitPropertyGroup(xmlObjsToLoad[0]);
            // The new test has Id 0 and goes under NewTests on the next save, once it has changes.
            Add(test);

            return test;
        }

        /// <summary>
        /// Removes all the tests in the collection.
        /// </summary>
        /// <exception cref="PropertyObjectCollectionException">Thrown when the collection is represent a fixed set.</exception>
        virtual public void Clear()
        {
            ClearItems();
        }

        /// <summary>
        /// Removes the specified test suite in the collection.
        /// </summary>
        /// <returns>true if the specified test suite is removed; otherwise, false.</returns>
        /// <exception cref="PropertyObjectCollectionException">Thrown when the collection is represent a fixed set.</exception>
        virtual public bool Remove(HmrTest test)
        {
            return InternalRemove(test);
        }

        /// <summary>
        /// Removes the HCA Test at the specified index of the collection.
        /// </summary>
        /// <param name="index">specifies a zero-bound index into the collection.</param>
        /// <exception cref="ArgumentOutOfRangeException">index is equal to or greater than the number of elements in the collection</exception>
        /// <exception cref="PropertyObjectCollectionException">Thrown when the collection is represent a fixed set.</exception>
        virtual public void RemoveAt(int index)
        {
            RemoveItem(index);
        }            

        internal void NotifyHmrTestCollectionSaved()
        {
            // This is reached only through Hmr.NotifyHmrSaved, for servers whose save result was
            // 0.
            OnSaved();
        }
    }

    #endregion

    #region IcaDisplay

    /// <summary>
    /// Configuration of the display of ICA session settings for a server or farm. 
    /// </summary>
    [Serializable]
    public class IcaDisplay : PropertyObject
    {
        private XmlDataObj m_obj = null;
        private IcaDegradation m_icaDegradation;                        

        protected internal IcaDisplay()
            : base()
        {
            // The degradation settings are created with the display object and fed the same XML
            // node through InitPropertyGroup.
            m_icaDegradation = new IcaDegradation();
        }

        protected IcaDisplay(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            
        }

        /// <summary>
        /// Indexer to make sure there is no explicit hard-coded property group dependency.
        /// </summary>
        /// <remarks>
        /// All parameter groups must be loaded in during the CpsHelper startup for optimal performance.
        /// </remarks>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                case PropertyGroups.Display:                    
                this.m_obj = obj;
                    break;                
            }

            // Every group id is passed on, and IcaDegradation keeps the node only for the Display
            // group. The two objects then read and write the same XML node.
            this.m_icaDegradation.InitPropertyGroup(groupId, obj);
        }        

        #region Public Properties

        /// <summary>
        /// When true, prevents XenApp from sending graphics images of the same object multiple 
        /// times to the client device in the same session. 
        /// </summary>
        /// <value><b>True</b> means discard the queued images. <b>False</b> means do not discard the queued 
        /// images.</value>
        /// <exception cref="System.ArgumentException">Thrown boolean value conversion is unknown.
        /// Check ReadTrust general log for any unknown boolean string values.</exception>           
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete cannot complete 
        /// the action due to technical/connectivity problems.</exception>        
        [PropertyGroup(PropertyGroups.Display)]
        virtual public bool DiscardQueuedImages
        {
            get
            {                
                OnPropertyAccessed("DiscardQueuedImages");
                return m_obj.GetBooleanProperty("NoRedundantGraphics");
            }
            set
            {
                OnPropertyAccessed("DiscardQueuedImages");
                m_obj.SetBooleanProperty("NoRedundantGraphics", value);
                OnPropertyModified("DiscardQueuedImages");
            }
        }
        
        /// <summary>
        /// Caches the image when scrolling.
        /// </summary>
        /// <value><b>True</b> means cache the images when the screen is scrolling, <b>False</b> means
        /// otherwise. </value>
        /// <exception cref="System.ArgumentException">Thrown boolean value conversion is unknown.
        /// Check ReadTrust general log for any unknown boolean string values.</exception>           
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>        
        [PropertyGroup(PropertyGroups.Display)]
        virtual public bool CacheImageForSmoothScrolling
        {
            get
            {               
                OnPropertyAccessed("CacheImageForSmoothScrolling");
                return m_obj.GetBooleanProperty("AlternateCachingMethod");
            }
            set
            {
                OnPropertyAccessed("CacheImageForSmoothScrolling");
                m_obj.SetBooleanProperty("AlternateCachingMethod", value);
                OnPropertyModified("CacheImageForSmoothScrolling");
            }
        }
       
        /// <summary>
        /// The maximum amoutn of video buffer memory allowed per session.
        /// The allowed range of values for this property is 0 to 128 MB.
        /// </summary>        
        /// <exception cref="System.ArgumentException">Thrown boolean value conversion is unknown.
        /// Check ReadTrust general log for any unknown boolean string values.</exception>           
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.Display)]        
        virtual public int MaximumGraphicsMemory
        {
            get
            {
                OnPropertyAccessed("MaximumGraphicsMemory");
                return m_obj.GetIntProperty("ICAVideoBufferSize");
            }
            set
            {
                OnPropertyAccessed("MaximumGraphicsMemory");
                m_obj.SetIntProperty("ICAVideoBufferSize", value);
                OnPropertyModified("MaximumGraphicsMemory");
            }
        }
        
        /// <summary>
        /// Gets the object responsible for configuring the handling of degraded and non-degraded ICA session.
        /// </summary>        
        [PropertyGroup(PropertyGroups.Display)]
        virtual public IcaDegradation IcaDegradation
        {
            get
            {
                OnPropertyAccessed("IcaDegradation");
                return m_icaDegradation;
            }
        }

        #endregion

        #region ISerializable members

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }

    #endregion

    #region IcaDegradation

    /// <summary>
    /// Configuration of the handling of degraded and non-degraded ICA session.
    /// </summary>    
    [Serializable]
    public class IcaDegradation : PropertyObject
    {        
        private XmlDataObj m_obj = null;
        
        protected internal IcaDegradation()
            : base()
        {            
        }

        protected IcaDegradation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            
        }

        /// <summary>
        /// Indexer to make sure there is no explicit hard-coded property group dependency.
        /// </summary>
        /// <remarks>
        /// All parameter groups must be loaded in during the CpsHelper startup for optimal performance.
        /// </remarks>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                case PropertyGroups.Display:
                    this.m_obj = obj;
                    break;
            }
        }
        
        #region Public Properties

        /// <summary>
        /// When adaptive display is turned on, this specifies whether the image quality
        /// emphasizes smooth display or sharp display when bandwidth conditions degrade. 
        /// </summary>        
        /// <exception cref="System.ArgumentException">Thrown boolean value conversion is unknown.
        /// Check ReadTrust general log for any unknown boolean string values.</exception>           
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>        
        [PropertyGroup(PropertyGroups.Display)]
        virtual public DegradationBias Bias
        {
            get
            {                
                OnPropertyAccessed("Bias");            
                // The stored integer and the DegradationBias value are converted in both
                // directions through ImaUtil, so the enum and the stored number must stay in step.
                return ImaUtil.ConvertToDegradationBias(m_obj.GetIntProperty("DegradationBias"));
            }
            set
            {                
                OnPropertyAccessed("Bias");
                m_obj.SetIntProperty("DegradationBias", ImaUtil.ConvertToDegradationBias(value));
                OnPropertyModified("Bias");
            }
        
        }
        
        /// <summary>
        /// When a user first connects and the speed is slower than the adaptive display threshold, 
        /// a warning dialog box appears. Applies the Output Mode setting.
        /// </summary>
        /// <value><b>True</b> means notify the user of degradation, <b>False</b> otherwise.</value>
        /// <exception cref="System.ArgumentException">Thrown boolean value conversion is unknown.
        /// Check ReadTrust general log for any unknown boolean string values.</exception>           
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>        
        [PropertyGroup(PropertyGroups.Display)]
        virtual public bool NotifyUser
        {
            get
            {              
                OnPropertyAccessed("Bias");
                return m_obj.GetBooleanProperty("NotifyDegradation");
            }
            set
            {                
                OnPropertyAccessed("Bias");                
                m_obj.SetBooleanProperty("NotifyDegradation", value);
                OnPropertyModified("Bias");
            }           
        }
        #endregion

        #region ISerializable members

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }

    #endregion

    #region IcaKeepAlive

    /// <summary>
    /// Configuration of the server's use of ICA keep-alives.
    /// </summary>    
    [Serializable]
    public class IcaKeepAlive : PropertyObject
    {
        private XmlDataObj m_obj = null;
        
        protected internal IcaKeepAlive()
            : base()
        {            
        }

        protected IcaKeepAlive(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            
        }

        /// <summary>
        /// Indexer to make sure there is no explicit hard-coded property group dependency.
        /// </summary>
        /// <remarks>
        /// All parameter groups must be loaded in during the CpsHelper startup for optimal performance.
        /// </remarks>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                // Keep-alive settings are read from the Display group node, the same node that
                // IcaDisplay uses.
                case PropertyGroups.Display:
                    this.m_obj = obj;
                    break;
            }
        }                      

        #region Public Properties

        /// <summary>
        /// Sends and ICA keep alive packets to client which are topology components that perform
        /// network address translation to terminate an idle connection.
        /// </summary>
        /// <value><b>True</b> means send keep alive packets. The default for
        /// XenApp Enterprise single user is on. The default for new XenApp server installations is off.<p/>
        /// <b>False</b> means do not send keep alive packets.</value>
        /// <exception cref="System.ArgumentException">Thrown boolean value conversion is unknown.
        /// Check ReadTrust general log for any unknown boolean string values.</exception>           
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>        
        [PropertyGroup(PropertyGroups.Display)]
        virtual public bool Enabled
        {
            get
            {
                OnPropertyAccessed("Enabled");                
                return m_obj.GetBooleanProperty("EnableICAKeepAlive");                               
            }
            set
            {
                OnPropertyAccessed("Enabled");
                m_obj.SetBooleanProperty("EnableICAKeepAlive", value);                
                OnPropertyModified("Enabled");
            }
        }

        /// <summary>
        /// Specifies the keep-alive time used for windows servers. Specifies the duration
        /// between packet transmissions.
        /// </summary>
        /// <value>A value from 60 to 3600. The default is 60.</value>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>        
        [PropertyGroup(PropertyGroups.Display)]
        virtual public int Timeout
        {
            get
            {                
                OnPropertyAccessed("Timeout");
                return m_obj.GetIntProperty("ICAKeepAliveTimeout");
            }
            set
            {
                OnPropertyAccessed("Timeout");
                m_obj.SetIntProperty("ICAKeepAliveTimeout", value);
                OnPropertyModified("Timeout");
            }
        }
        #endregion

        #region ISerializable members

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }

    #endregion

    #region IsolationEnvironment

    /// <summary>
    /// Configuration of the display of XenApp isolation environment for a server or farm.
    /// </summary>    
    [Serializable]
    public class IsolationEnvironment : PropertyObject
    {
        private XmlDataObj m_obj = null;
        
        protected internal IsolationEnvironment()
            : base()
        {            
        }

        protected IsolationEnvironment(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            
        }

        /// <summary>
        /// Indexer to make sure there is no explicit hard-coded property group dependency.
        /// </summary>
        /// <remarks>
        /// All parameter groups must be loaded in during the CpsHelper startup for optimal performance.
        /// </remarks>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                case PropertyGroups.IsolationEnvironment:
                    this.m_obj = obj;
                    break;
            }
        }

        #region Public Properties

        /// <summary>
        /// Enables the XenApp isolation environment.
        /// </summary>
        /// <value><b>True</b> means enable isolation environment. <b>False</b> means otherwise.</value>
        /// <exception cref="System.ArgumentException">Thrown boolean value conversion is unknown.
        /// Check ReadTrust general log for any unknown boolean string values.</exception>           
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>        
        [PropertyGroup(PropertyGroups.IsolationEnvironment)]
        virtual public bool Enabled
        {
            get
            {                
                OnPropertyAccessed("Enabled");
                return m_obj.GetBooleanProperty("EnableAIE");
            }
            set
            {                
                OnPropertyAccessed("Enabled");
                m_obj.SetBooleanProperty("EnableAIE", value);
                OnPropertyModified("Enabled");
            }
        }
        
        #endregion

        #region ISerializable members

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }

    #endregion

    #region LicenseServer

	/// <summary>	
	/// Provides the name and port for the license server.
	/// </summary>	
    [Serializable] 
    public class LicenseServer : PropertyObject
	{
        private XmlDataObj m_obj = null;
        
        protected internal LicenseServer()
            : base()
		{
		}

        protected LicenseServer(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            
        }

        /// <summary>
        /// Indexer to make sure there is no explicit hard-coded property group dependency.
        /// </summary>
        /// <remarks>
        /// All parameter groups must be loaded in during the CpsHelper startup for optimal performance.
        /// </remarks>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                case PropertyGroups.LicenseServer:
                    this.m_obj = obj;
                    break;
            }
        }
        #region Public Properties

        /// <summary>
        /// Name of the license server.
        /// </summary>
        /// <value>A name with a maximum of 255 characters. To indicate that their is no license server, set this
        /// value to null or string empty.</value>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
        [PropertyGroup(PropertyGroups.LicenseServer)]
        virtual public string Name
        {
            get
            {                
                OnPropertyAccessed("Name");
                return m_obj.GetStringProperty("LicenseServerName");
            }
            set
            {
                // Null is stored as an empty string, and longer names are cut silently rather than
                // rejected. For example, a 300-character name keeps only its first 255 characters.
                if (value == null)
                    value = String.Empty;
                else if (value.Length > 255)
                    value = value.Substring(0, 255);

                OnPropertyAccessed("Name");
                m_obj.SetStringProperty("LicenseServerName", value);
                OnPropertyModified("Name");
            }           
        }

        /// <summary>
        /// Port for the license server.
        /// </summary>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete 
        /// cannot complete the action due to technical/connectivity problems.</exception>
         [PropertyGroup(PropertyGroups.LicenseServer)]
        virtual public int PortNumber
        {
            get
            {                
                OnPropertyAccessed("PortNumber");
                return m_obj.GetIntProperty("LicenseServerPort");
            }
            set
            {                
                OnPropertyAccessed("PortNumber");
                m_obj.SetIntProperty("LicenseServerPort", value);
                OnPropertyModified("PortNumber");
            }          
         }                         
        #endregion

        #region Public Methods
        /// <summary>
        /// Queries the license status for this license server.        
        /// </summary>
        /// <returns>The status for the License Server.</returns>
        /// <exception cref="Connection.ServerException">Thrown if the IME cannot complete cannot complete
        /// the action due to technical/connectivity problems.</exception>
        virtual public LicenseServerStatus QueryStatus()
        {
            // Valid is returned whenever the validation call completes without throwing.
            LicenseServerStatus licenseStatus = LicenseServerStatus.Valid;            

            try
            {
                // The connection comes from the keyed object that owns this license server, so a
                // parent must be set before querying.
                FarmConnection _farmConnection = this.Parent.GetKeyedObject().FarmConnection;
                using (InterfaceWrapper<ObrotroIMACOM.IIMAFarm> ime = _farmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAFarm>())
                {
                    // The values validated are the ones held locally now, including edits that
                    // have not been saved.
                    ime.Interface.ValidateLSSettings(this.Name, this.PortNumber);
                }
            }
            catch (ServerException se)
            {                
                // Only a server error wrapping an ImaException is turned into a status, using its
                // error code. Any other ServerException is rethrown with its original stack, and
                // exceptions of other types pass through untouched.
                if (se.InnerException is ImaException)
                {
                    licenseStatus = ImaUtil.ConvertToLicenseServerStatus(((ImaException)se.InnerException).ErrorCode);
                }                    
                else                  
                    throw;
            }

            return licenseStatus;
        }
        #endregion

        #region ISerializable members

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
	}
	#endregion
}
