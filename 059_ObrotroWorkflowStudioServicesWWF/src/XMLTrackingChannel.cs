/*
 * Receives tracking records from the Windows Workflow Foundation runtime and hands each workflow,
 * activity or user record, with the channel's tracking parameters, to a shared XMLTrackingHelper
 * that the channel opens on a file and runtime id. Separately, a manager keeps one
 * reference-counted detail data set per workflow-type key in a dictionary, locking on itself.
 * Wrappers open a set through the manager when built and close it from their finalizer. Each set
 * binds an XML document to a WFActivityDetailDataSet, loads it from a file name formatted from a
 * folder, a pattern and either the runtime id or the user name plus the key, and saves back to
 * that file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Workflow.Runtime.Tracking;
using System.Xml;
using System.Collections.Generic;

namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    /// <summary>
    /// Tracking channel that writes every record through the shared helper instance.
    /// </summary>
    public class XMLTrackingChannel : TrackingChannel
    {
        private TrackingParameters parameters;
        private string xmlFilename;
        private XMLTrackingHelper tracker = XMLTrackingHelper.Instance();
        protected XMLTrackingChannel() {}
        public XMLTrackingChannel(TrackingParameters parms, string xmlFile, int runtimeID)
        {
            parameters = parms;
            xmlFilename = xmlFile;
            // The helper is opened on the file and runtime id here, before the runtime can call
            // Send.
            tracker.Open(xmlFile, runtimeID);
        }

        /// <summary>
        /// Each type test runs in turn, and any exception from logging is traced under the runtime
        /// source with event id 4318 instead of reaching the workflow runtime.
        /// </summary>
        protected override void Send(TrackingRecord record)
        {
            try
            {
                if (record is WorkflowTrackingRecord)
                {
                    LogWorkflowTrackingEvent((WorkflowTrackingRecord)record);
                }
                if (record is ActivityTrackingRecord)
                {
                    LogActivityTrackingEvent((ActivityTrackingRecord)record);
                }
                if (record is UserTrackingRecord)
                {
                    LogUserTrackingEvent((UserTrackingRecord)record);
                }
            }
            catch (Exception e)
            {
                Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceException(
                    Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME,
                    System.Diagnostics.TraceEventType.Error, e,
                    4318);
            }
        }

        /// <summary>
        /// Nothing is flushed or closed when an instance ends; the helper stays open.
        /// </summary>
        protected override void InstanceCompletedOrTerminated()
        {
            // no-op
        }

        private void LogWorkflowTrackingEvent(WorkflowTrackingRecord workflowTrackingRecord)
        {
            // Skips logging when Instance() gave no helper.
            if (tracker != null)
            {
                tracker.LogWorkflowTrackingEvent(parameters, workflowTrackingRecord);
            }
        }

        private void LogActivityTrackingEvent(ActivityTrackingRecord activityTrackingRecord)
        {
            if (tracker != null)
            {
                tracker.LogActivityTrackingEvent(parameters, activityTrackingRecord);
            }
        }

        private void LogUserTrackingEvent(UserTrackingRecord userTrackingRecord)
        {
            if (tracker != null)
            {
                tracker.LogUserTrackingEvent(parameters, userTrackingRecord);
            }
        }
    }

    /// <summary>
    /// Holds one open reference to a managed detail data set and releases it only when finalized.
    /// </summary>
    public class DetailDataWrapper : IDisposable
    {
        DetailDataSet data;
        string dataSetKey;
        DetailDataSetManager manager;
        
        public DetailDataWrapper(DetailDataSetManager mgr,
            TrackingParameters parms)
        {
            manager = mgr;
            // The key is the workflow type's string form, the same key the manager's parameters
            // overload uses.
            dataSetKey = parms.WorkflowType.ToString();
            data = mgr.OpenDetailDataSet(parms);
        }
        public DetailDataWrapper(DetailDataSetManager mgr, string workflowType)
        {
            manager = mgr;
            dataSetKey = workflowType;
            data = mgr.OpenDetailDataSet(workflowType);
        }
        /// <summary>
        /// Release depends on garbage collection; nulling data keeps the close from running twice.
        /// </summary>
        ~DetailDataWrapper()
        {
            if (data != null)
            {
                manager.CloseDetailDataSet(dataSetKey, data);
                data = null;
            }
        }
        void IDisposable.Dispose() { }

        public WFActivityDetailDataSet DataSet
        {
            get { return data.DataSet; }
        }
        public void SaveDataSet()
        {
            data.SaveDataSet();
        }
    }

    /// <summary>
    /// Shares detail data sets by key so that channels for the same workflow type use one document.
    /// </summary>
    public class DetailDataSetManager
    {
        string XmlFolder;
        int runtimeID;
        Dictionary<string, DetailDataSet> dict =
                    new Dictionary<string, DetailDataSet>();

        public DetailDataSetManager(string folder, int runtimeID)
        {
            lock (this)
            {
                XmlFolder = folder;
                this.runtimeID = runtimeID;
            }
        }
        public DetailDataSet OpenDetailDataSet(TrackingParameters parms)
        {
            return OpenDetailDataSet(parms.WorkflowType.ToString());
        }
        /// <summary>
        /// The dictionary indexer throws on a missing key, and the empty catch leaves result null,
        /// so a new set is created and stored; a key nulled by CloseDetailDataSet also gets a fresh
        /// set. OpenDataSet runs on every call and raises the set's count.
        /// </summary>
        public DetailDataSet OpenDetailDataSet(string key)
        {
            DetailDataSet result = null;
            lock (this)
            {
                try
                {
                    result = dict[key];
                }
                catch { }
                if (result == null)
                {
                    result = new DetailDataSet();
                    dict[key] = result;
                }
                result.OpenDataSet(key, XmlFolder, runtimeID);
            }
            return result;
        }
        public void SaveDetailDataSet(DetailDataSet data)
        {
            bool remove;
            lock (this)
            {
                remove = data.SaveDataSet();
            }
        }
        public void CloseDetailDataSet(string key, DetailDataSet data)
        {
            lock (this)
            {
                // CloseDataSet returns false once its count reaches zero, so the entry is nulled
                // but the key remains for the next open.
                if (!data.CloseDataSet())
                {
                    dict[key] = null;
                }
            }
        }
    }
    /// <summary>
    /// Reference-counted holder of a dataset and the XML document bound to it.
    /// </summary>
    public class DetailDataSet
    {
        public WFActivityDetailDataSet DataSet;
        protected string filename;
        public string Key;
        protected XmlDataDocument detailDoc;
        protected int instanceCounter = 0;

        public DetailDataSet() { }
        /// <summary>
        /// The finalizer also decrements the count through CloseDataSet.
        /// </summary>
        ~DetailDataSet()
        {
            CloseDataSet();
        }
        public bool OpenDataSet(string key, string xmlFolder, int runtimeID)
        {
            lock (this)
            {
                // Already open: only the count rises, so two opens give 2 and the first close
                // leaves 1.
                if ((DataSet != null) && (instanceCounter > 0))
                {
                    ++instanceCounter;
                    return true;
                }
                Key = key;
                DataSet = new WFActivityDetailDataSet();
                ++instanceCounter;
                string xml = xmlFolder;
                // Ensures a trailing separator, so a folder "C:\data" becomes "C:\data\" before
                // the pattern is appended.
                if (!xmlFolder.EndsWith(Path.DirectorySeparatorChar.ToString(),
                        StringComparison.OrdinalIgnoreCase))
                {
                    xml += Path.DirectorySeparatorChar;
                }
                xml += EnglishOnly.DEFAULT_DETAIL_DOC_FILENAME;
                // The pattern is formatted with two arguments: the runtime id or the user name
                // first, then the key.
                if (runtimeID != -1)//new run
                {
                    filename = String.Format(CultureInfo.InvariantCulture,
                        xml, runtimeID, key);
                }
                else//reload of an earlier run
                {
                    string username = Environment.UserName;
                    username = username.Replace('\\', '_');
                    filename = String.Format(CultureInfo.InvariantCulture, xml,
                        Environment.UserName, key);
                }
                // Binding the document to the dataset makes loaded XML fill the dataset's tables.
                // A null resolver stops external resources from being resolved.
                detailDoc = new XmlDataDocument(DataSet);
                detailDoc.XmlResolver = null;
                {
                    try
                    {
                        // A failed load, such as a missing file, leaves the new dataset empty.
                        detailDoc.Load(filename);
                    }
                    catch (Exception) {}
                }
            }
            return true;
        }
        public bool SaveDataSet()
        {
            bool resp = true;
            lock (this)
            {
                detailDoc.Save(filename);
                if (!resp)
                {
                    DataSet = null;
                    resp = false;
                }
            }
            return resp;
        }
        public bool CloseDataSet()
        {
            bool resp = true;
            lock (this)
            {
                // At zero the document and dataset are dropped and false tells the manager to null
                // its entry.
                --instanceCounter;
                if (instanceCounter == 0)
                {
                    detailDoc = null;
                    DataSet = null;
                    resp = false;
                }
            }
            return resp;
        }
    }
}
