/*
 * Deployment settings for a web-deployed ICA client package: the cab file name and a class
 * identifier. Both default to constants and can be changed freely.
 */
using System;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Client
{
    /// <summary>
    /// Summary description for ICAWebClient.
    /// </summary>
    public class ICAWebClient : Client, IICAWebClient
    {
        internal const String defaultFilename = "icaweb.cab";
        internal const String defaultClassId = "238f6f83-b8b4-11cf-8771-00a024541ee3";

        private String filename;
        private String classId;

        public ICAWebClient(RemoteClientDeploymentConfiguration parent)
            : base(parent)
        {
            // The defaults go through the property setters. The Client base has already left
            // Enabled false, so a new instance stays disabled until it is enabled or made the
            // default.
            Filename = defaultFilename;
            ClassId = defaultClassId;
        }

        public String Filename
        {
            get
            {
                return filename;
            }
            set
            {
                filename = value;
            }
        }

        public String ClassId
        {
            get
            {
                return classId;
            }
            set
            {
                classId = value;
            }
        }

    }
}
