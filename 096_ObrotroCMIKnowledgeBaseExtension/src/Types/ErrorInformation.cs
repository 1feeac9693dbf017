/*
 * Holds the title and details of an error found during SMA discovery. The default instance has
 * both empty, which means no error, so callers replace the stored instance with a new empty one to
 * clear it.
 */
using Obrotro.CMI.KnowledgeBaseExtension;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Server;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.Exceptions;

using Obrotro.CMI.CmiInterface;
using Obrotro.SMA;
using MetaFrameCOM;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
    public class ErrorInformation
    {
        string m_errorTitle = "";
        string m_errorDetails = "";

        public string ErrorTitle
        {
            get { return m_errorTitle; }
        }

        public string ErrorDetails
        {
            get { return m_errorDetails; }
        }

        /// <summary>
        /// The title alone decides this. An instance with details but an empty title reports no
        /// error, and a null title counts as an error because null != "".
        /// </summary>
        public bool ErrorOccured
        {
            get { return (m_errorTitle != ""); }
        }

        public ErrorInformation()
        {
        }

        public ErrorInformation(string title, string details)
        {
            m_errorTitle = title;
            m_errorDetails = details;
        }
    }
}
