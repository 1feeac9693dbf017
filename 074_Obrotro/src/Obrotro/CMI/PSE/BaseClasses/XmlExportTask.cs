namespace Obrotro.CMI.PSE.BaseClasses
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;

    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.CMI.PSE.Core.Extension;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
    using Obrotro.CMI.PSE.Utils;

    using Services = Obrotro.CMI.PSE.Core.ServiceManager.Services;

    /// <summary>
    /// Implements a task that writes the state of an item to an XML file.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class XmlExportTask<T> : BasicTaskBase
    {
        /// <summary>
        /// A default file name longer than this is not suggested, and the save dialog then opens
        /// with an empty name field.
        /// </summary>
        private readonly int MaxFileNameLength = 255;
        private string m_extension;
        private string m_extensionDesc;
        private XmlSerializer m_serializer;
        /// <summary>
        /// Guards m_serializer. It is created on the thread running ExecuteTask and read by the
        /// BackgroundWorker thread in LaunchTask.
        /// </summary>
        private object m_waitLock = new object();
        
        /// <summary>
        /// Extracts the data.
        /// </summary>
        /// <param name="cmos">The cmos.</param>
        /// <returns></returns>
        public abstract T ExtractData(CollectionOfICmo cmos);

        /// <summary>
        /// Deserializes the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        public abstract T Deserialize(XmlReader reader);

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlExportTask&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="system">The system.</param>
        /// <param name="extension">The extension.</param>
        /// <param name="extensionDesc">The extension desc.</param>
        /// <param name="multiSelect">The multi select.</param>
        /// <param name="taskName">Name of the task.</param>
        /// <param name="taskDesc">The task desc.</param>
        protected XmlExportTask(PSESubsystem system, string extension, string extensionDesc, IsMultiSelectable multiSelect, string taskName, string taskDesc)
            : base(multiSelect, IsACommonTask.No, system, taskName, taskDesc, string.Empty)
        {
            m_extension = extension;
            // The description is resolved from a resource key once, here. The FileDescription
            // setter, by contrast, takes literal text.
            m_extensionDesc = ResString.Get(system, extensionDesc);
        }

        /// <summary>
        /// Creates the serializer.
        /// </summary>
        public void CreateSerializer()
        {
            lock (m_waitLock)
            {
                if (m_serializer == null)
                {
                    // Created at most once per task instance and reused for later exports.
                    m_serializer = new XmlSerializer(typeof(T));
                }
            }
        }

        /// <summary>
        /// Gets the serializer.
        /// </summary>
        /// <value>The serializer.</value>
        public XmlSerializer Serializer
        {
            get
            {
                XmlSerializer serializer;

                lock (m_waitLock)
                {
                    serializer = m_serializer;
                }

                return serializer;
            }
        }

        /// <summary>
        /// Gets the all files filter.
        /// </summary>
        /// <value>The all files filter.</value>
        public string AllFilesFilter
        {
            get { return File.AllFilesFilter; }
        }

        /// <summary>
        /// Gets or sets the file extension.
        /// </summary>
        /// <value>The file extension.</value>
        public string FileExtension
        {
            get
            {
                return m_extension;
            }

            set
            {
                m_extension = value;
            }
        }

        /// <summary>
        /// Gets or sets the file description.
        /// </summary>
        /// <value>The file description.</value>
        public string FileDescription
        {
            get
            {
                return m_extensionDesc;
            }

            set
            {
                m_extensionDesc = value;
            }
        }

        /// <summary>
        /// Gets the file dialog filter.
        /// </summary>
        /// <value>The file dialog filter.</value>
        public string FileDialogFilter
        {
            // Builds one description/pattern pair for the dialog. For example, description
            // "Application" with extension "xml" gives "Application (*.xml)|*.xml".
            get { return FileDescription + " (*." + FileExtension + ")|*." + FileExtension; }
        }

        private XmlTextWriter OpenFile(CollectionOfICmo apps, CMIExtension ext)
        {
            // get our file to save the farms state to
            var saveDlg = new SaveFileDialog();
            saveDlg.RestoreDirectory = true;

            // default output file name
            var applicationName = apps[0].Name + "." + this.FileExtension;

            if (applicationName.Length <= this.MaxFileNameLength)
            {
                saveDlg.FileName = applicationName;
            }

            saveDlg.Filter = FileDialogFilter + "|" + AllFilesFilter;

            if (saveDlg.ShowDialog(ext.MainWindow) != DialogResult.OK)
            {
                return null;
            }

            var outStream = saveDlg.OpenFile();
            if (outStream == null)
            {
                throw new TaskFailureException(ResString.GetGlobal("$ErrorExportFailedText", apps[0].Name), apps, null);
            }

            return new XmlTextWriter(outStream, Encoding.UTF8)
                {
                    Formatting = Formatting.Indented
                };
        }

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <param name="context">The selected items.</param>
        protected override void ExecuteTask(ActivateContext context)
        {
            // BeginInvoke only queues LaunchTask on the UI thread and returns. LaunchTask reads
            // the serializer only inside the worker, after the save dialog has closed.
            context.CMIExtension.UiThreadHelper.BeginInvoke(new ParameterizedThreadStart(this.LaunchTask), new object[] { context });
            CreateSerializer();
        }

        private void LaunchTask(object obj)
        {
            var context = (ActivateContext)obj;
            try
            {
                var writer = OpenFile(context.Cmos, context.CMIExtension);
                if (writer == null)
                {
                    return;
                }

                using (var worker = new BackgroundWorker())
                {
                    // Runs on the worker thread. Serializer returns null until CreateSerializer
                    // has run, so the serializer must exist by this point.
                    worker.DoWork += (a, b) => Serializer.Serialize(writer, ExtractData(context.Cmos));

                    var popupHandler = PopupHandlerFactory.CreateInstance((Obrotro.CMI.PSE.Assembly.Extension)context.CMIExtension);
                    ProgressWorkerLauncher.LaunchProgressWorker(worker, null, ResString.Get(PSESubsystem.PSE_NAME, "$ExportingAppText"), ResString.Get(PSESubsystem.PSE_NAME, "$ExportingAppTitle"), popupHandler);
                }

                // Close runs after LaunchProgressWorker returns, so that call must let the worker
                // finish first, or the stream would close during the write.
                writer.Close();
            }
            catch (System.Exception ex)
            {
                // Strips TargetInvocationException wrappers so the check below sees the exception
                // that was actually thrown.
                for (TargetInvocationException unrollEx; (unrollEx = ex as TargetInvocationException) != null; ex = unrollEx.InnerException)
                {
                }

                if (ex as TaskFailureException == null)
                {
                    // A bare throw rethrows the exception originally caught, wrapper included, not
                    // the unwrapped ex.
                    throw;
                }

                // Only TaskFailureException is logged and shown to the user. By this point the
                // save dialog may already have created the file.
                Services.Exception.DumpException(ex);
                Services.Message.ShowError(context.CMIExtension, ex.Message);
            }
        }
    }
}
