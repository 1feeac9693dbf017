using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace Obrotro.WorkflowStudio.Helpers
{
    /// <summary>
    /// Writes XML trace records (the .svclog format) into a ring of numbered files made from the
    /// given name: CWSRuntime.svclog with 5 files gives CWSRuntime_0.svclog to CWSRuntime_4.svclog.
    /// When the file in use reaches MaxFileSize, the next file of the ring is emptied and written
    /// in its turn, so the latest entries are kept and the oldest are overwritten. After a restart
    /// the most recently written file of the ring is continued.
    /// </summary>
    public class CircularTraceListener : TraceListener
    {
        private const long MaxFileSize = 1024 * 1024;

        private readonly String baseName;
        private readonly String extension;
        private readonly int numberOfFiles;
        private readonly Object fileLock = new Object();

        private int currentFile = -1;
        private XmlWriterTraceListener writer;

        public CircularTraceListener(String fileName, int numberOfFiles)
        {
            String fullName = Path.GetFullPath(fileName);
            baseName = Path.Combine(Path.GetDirectoryName(fullName), Path.GetFileNameWithoutExtension(fullName));
            extension = Path.GetExtension(fullName);
            this.numberOfFiles = numberOfFiles;
        }

        private String FileNameOf(int index)
        {
            return String.Format(CultureInfo.InvariantCulture, "{0}_{1}{2}", baseName, index, extension);
        }

        /// <summary>
        /// Opens the file in use on the first write: the newest file of the ring, appended to,
        /// or the first one when none exists yet.
        /// </summary>
        private XmlWriterTraceListener Writer
        {
            get
            {
                if (writer == null)
                {
                    if (currentFile < 0)
                    {
                        currentFile = 0;
                        DateTime newest = DateTime.MinValue;
                        for (int index = 0; index < numberOfFiles; index++)
                        {
                            FileInfo file = new FileInfo(FileNameOf(index));
                            if (file.Exists && file.LastWriteTimeUtc > newest)
                            {
                                newest = file.LastWriteTimeUtc;
                                currentFile = index;
                            }
                        }
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(FileNameOf(currentFile)));
                    writer = new XmlWriterTraceListener(new FileStream(FileNameOf(currentFile), FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                }
                // The file writer applies this listener's filter and options, which
                // UpdateListenerProperties may change at any time.
                writer.Filter = Filter;
                writer.TraceOutputOptions = TraceOutputOptions;
                return writer;
            }
        }

        /// <summary>
        /// Flushes the record just written and moves to the next file of the ring when the file
        /// in use is full. The next file is emptied before it is written.
        /// </summary>
        private void Written()
        {
            writer.Flush();
            if (new FileInfo(FileNameOf(currentFile)).Length >= MaxFileSize)
            {
                writer.Close();
                writer = null;
                currentFile = (currentFile + 1) % numberOfFiles;
                File.Delete(FileNameOf(currentFile));
            }
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            lock (fileLock)
            {
                Writer.TraceEvent(eventCache, source, eventType, id, message);
                Written();
            }
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            lock (fileLock)
            {
                Writer.TraceEvent(eventCache, source, eventType, id, format, args);
                Written();
            }
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            lock (fileLock)
            {
                Writer.TraceData(eventCache, source, eventType, id, data);
                Written();
            }
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
        {
            lock (fileLock)
            {
                Writer.TraceData(eventCache, source, eventType, id, data);
                Written();
            }
        }

        public override void TraceTransfer(TraceEventCache eventCache, string source, int id, string message, Guid relatedActivityId)
        {
            lock (fileLock)
            {
                Writer.TraceTransfer(eventCache, source, id, message, relatedActivityId);
                Written();
            }
        }

        public override void Write(string message)
        {
            lock (fileLock)
            {
                Writer.Write(message);
                Written();
            }
        }

        public override void WriteLine(string message)
        {
            lock (fileLock)
            {
                Writer.WriteLine(message);
                Written();
            }
        }

        public override void Flush()
        {
            lock (fileLock)
            {
                if (writer != null)
                {
                    writer.Flush();
                }
            }
        }

        public override void Close()
        {
            lock (fileLock)
            {
                if (writer != null)
                {
                    writer.Close();
                    writer = null;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }
    }
}
