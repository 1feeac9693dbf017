namespace Obrotro.CMI.PSE.BaseClasses
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;

    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.CMI.PSE.Core.Extension;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
    using Obrotro.CMI.PSE.Interfaces;
    using Obrotro.CMI.PSE.Utils;

    using Services = Obrotro.CMI.PSE.Core.ServiceManager.Services;

    /// <summary>
    /// Abstract class representing a generic XML import task
    /// </summary>
    public abstract class XmlImportTask : BasicTaskBase
    {
        // File Dialog method delegates
        private delegate XmlTextReader OpenFileDelegate(ICmo cmo, CMIExtension ext);

        /// <summary>
        /// Delegate for error handling in a UI independant private method
        /// </summary>
        protected delegate bool ValidationErrorUIHandler();

        /// <summary>
        /// Creates the serializers.
        /// </summary>
        /// <param name="cmo">The CMO.</param>
        protected abstract void CreateSerializers(ICmo cmo);

        /// <summary>
        /// Gets the serializers.
        /// </summary>
        /// <param name="cmo">The CMO.</param>
        /// <returns></returns>
        protected abstract IEnumerable<XmlSerializer> GetSerializers(ICmo cmo);

        /// <summary>
        /// Validates the specified CMO.
        /// </summary>
        /// <param name="cmo">The CMO.</param>
        /// <param name="data">The data.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns></returns>
        protected abstract IList Validate(ICmo cmo, object data, out ValidationErrorUIHandler errorHandler);

        /// <summary>
        /// Applies the specified CMO.
        /// </summary>
        /// <param name="cmo">The CMO.</param>
        /// <param name="imports">The imports.</param>
        protected abstract void Apply(ICmo cmo, IList imports);

        /// <summary>
        /// Imports the type filter.
        /// </summary>
        /// <param name="cmo">The CMO.</param>
        /// <returns></returns>
        protected abstract string ImportableTypeFilter(ICmo cmo);

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlImportTask"/> class.
        /// </summary>
        /// <param name="system">The system.</param>
        /// <param name="taskNameKey">The task name key.</param>
        /// <param name="taskDescriptionKey">The task description key.</param>
        /// <param name="taskConfirmationKey">The task confirmation key.</param>
        protected XmlImportTask(PSESubsystem system, string taskNameKey, string taskDescriptionKey, string taskConfirmationKey)
            : base(IsMultiSelectable.No, IsACommonTask.No, system, taskNameKey, taskDescriptionKey, taskConfirmationKey)
        {
            this.InvokeOnUIThread = true;
        }

        #endregion Constructor

        #region Execute Task

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <param name="context">The selected items.</param>
        protected override void ExecuteTask(ActivateContext context)
        {
            // This is a single-selection task, so only the first CMO is used, and it must
            // implement ICmoInFarm or the cast throws. Serializers are created before the dialog
            // so that Deserialize can list them.
            var cmo = (ICmoInFarm)context.Cmos[0];
            this.CreateSerializers(cmo);
            this.LaunchFileDialog(cmo);
        }

        #endregion Execute Task
        #region Dialog Handling

        /// <summary>
        /// Launches the file dialog.
        /// </summary>
        /// <param name="cmo">The CMO.</param>
        public void LaunchFileDialog(ICmoInFarm cmo)
        {
            // This method is public, so the null check is made here rather than relying on
            // ExecuteTask.
            if (cmo == null)
            {
                throw new ArgumentNullException("cmo");
            }

            CMIExtension ext = cmo.Farm.Extension;
            XmlReader reader = null;

            try
            {
                // The dialog is shown on the UI thread. From any other thread the call is
                // marshalled there and this thread waits for the reader.
                reader = ext.UiThreadHelper.InvokeRequired
                             ? 
                             (XmlReader)ext.UiThreadHelper.Invoke(new OpenFileDelegate(this.OpenFile), new object[] { cmo, ext })
                             : this.OpenFile(cmo, ext);
                if (reader == null)
                {
                    return;
                }

                this.Deserialize(cmo, reader);
            }
            catch (System.Exception ex)
            {
                // Marshalled calls can arrive wrapped in TargetInvocationException, so the
                // decision is made on the inner exception. The bare throw below still rethrows the
                // original, wrapped exception.
                for (TargetInvocationException unrollEx; (unrollEx = ex as TargetInvocationException) != null; ex = unrollEx.InnerException)
                {
                }

                if (ex as TaskFailureException == null)
                {
                    throw;
                }
                
                // TaskFailureException is treated as an expected failure: it is logged and shown,
                // not propagated.
                Services.Exception.DumpException(ex);
                Services.Message.ShowError(ext, ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    // Closed on every path, including failures, once the dialog has returned a
                    // reader.
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Deserializes the specified reader.
        /// </summary>
        /// <param name="cmo">The CMO.</param>
        /// <param name="reader">The reader.</param>
        public void Deserialize(ICmoInFarm cmo, XmlReader reader)
        {
            // The order of GetSerializers matters. The first serializer whose CanDeserialize
            // accepts the reader is used and the rest are skipped. If none matches, including when
            // GetSerializers yields nothing, a TaskFailureException is thrown after the loop.
            Obrotro.CMI.PSE.Assembly.Extension ext = cmo.Farm.Extension;

            // Supports multiple serialization types, try them all until one works or we run out
            foreach (XmlSerializer serializer in this.GetSerializers(cmo))
            {
                try
                {
                    if (serializer.CanDeserialize(reader))
                    {
                        object data = serializer.Deserialize(reader);
                        IList importItems = null;
                        ValidationErrorUIHandler errorHandler = null;

                        using (var worker = new BackgroundWorker())
                        {
                            // Validation runs on the worker thread. errorHandler is assigned only
                            // there and is called afterwards on this thread; it returns true to go
                            // on with Apply.
                            worker.DoWork += (a, b) => importItems = this.Validate(cmo, data, out errorHandler);

                            var popupHandler = PopupHandlerFactory.CreateInstance(ext);
                            ProgressWorkerLauncher.LaunchProgressWorker(
                                        worker,
                                        null,
                                        ResString.Get(PSESubsystem.PSE_NAME, "$ImportingAppText"),
                                        ResString.Get(PSESubsystem.PSE_NAME, "$ImportingAppTitle"),
                                        popupHandler);
                        }

                        // Apply only if there was no validation error or the user chose to continue
                        if (errorHandler == null || errorHandler())
                        {
                            // A null or empty result from Validate skips Apply without any
                            // message.
                            if (importItems != null && importItems.Count != 0)
                            {
                                using (var worker = new BackgroundWorker())
                                {
                                    worker.DoWork += (a, b) => this.Apply(cmo, importItems);
                                    var popupHandler = PopupHandlerFactory.CreateInstance(ext);
                                    ProgressWorkerLauncher.LaunchProgressWorker(
                                        worker,
                                        null,
                                        ResString.Get(PSESubsystem.PSE_NAME, "$ImportingAppText"),
                                        ResString.Get(PSESubsystem.PSE_NAME, "$ImportingAppTitle"),
                                        popupHandler);
                                }
                            }
                        }

                        // We successfully read the file type, no need to try the other serializers, return
                        return;
                    }
                }
                catch (XmlException ex)
                {
                    Services.Exception.DumpException(ex);
                    // Malformed XML, including a DTD that the reader refuses, becomes a
                    // TaskFailureException, which LaunchFileDialog reports to the user.
                    throw new TaskFailureException(ResString.GetGlobal("$ErrorReadXmlFailed"), cmo, ex);
                }
                catch (InvalidOperationException ex)
                {
                    Services.Exception.DumpException(ex);
                    // XmlSerializer reports content that does not match the type as
                    // InvalidOperationException. That case leaves here as PseException rather than
                    // TaskFailureException.
                    throw new PseException(ResString.GetGlobal("$ErrorReadXmlFailed"), ex, true);
                }
            }

            // We got here means we did not find a serializer that can deserialize the message.  That is bad, bail out
            throw new TaskFailureException(ResString.GetGlobal("$ErrorReadXmlFailed"), cmo, null);
        }

        private XmlTextReader OpenFile(ICmo cmo, CMIExtension ext)
        {
            // Launch file dialog 
            var saveDlg = new OpenFileDialog();
            saveDlg.RestoreDirectory = true;

            // Set up the file dialog
            saveDlg.Filter = this.ImportableTypeFilter(cmo) + "|" + File.AllFilesFilter;

            // show the file dialog
            if (saveDlg.ShowDialog(ext.MainWindow) != DialogResult.OK)
            {
                return null;
            }

            // open the file stream / reader
            var inStream = saveDlg.OpenFile();
            if (inStream == null)
            {
                throw new TaskFailureException(ResString.GetGlobal("$ErrorReadXmlFailed"), cmo, null);
            }

            // DTD processing is refused and no resolver is set. A file that declares a DTD
            // therefore fails with XmlException, and no external resource is loaded while reading.
            return new XmlTextReader(inStream)
                {
                    DtdProcessing = DtdProcessing.Prohibit,
                    XmlResolver = null
                };
        }
        #endregion
    }
}
