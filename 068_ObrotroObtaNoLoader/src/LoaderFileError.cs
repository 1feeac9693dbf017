/*
 * Pairs a file name with the exception raised while loading that file, so the two can be reported
 * together as one line of text.
 */
using System;

namespace Obrotro.ObtaNo.Loader
{
    internal class LoaderFileError
    {
        private string m_fileName;
        private Exception m_loaderException;

        public string FileName { get { return m_fileName; } set { m_fileName = value; } }
        public Exception LoaderException { get { return m_loaderException; } set { m_loaderException = value; } }

        public LoaderFileError(string name, Exception loaderException)
        {
            m_fileName = name;
            m_loaderException = loaderException;
        }

        /// <summary>
        /// Needs LoaderException set; a null one makes the Message access throw.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", FileName, LoaderException.Message);
        }
    }
}
