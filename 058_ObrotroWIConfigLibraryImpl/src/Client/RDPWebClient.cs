/*
 * Settings for the RDP web client package: cab file name, class identifier and version. The
 * constructor sets each from a constant, and all three can be changed freely afterwards.
 */
using System;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Client
{
	/// <summary>
	/// Summary description for RDPWebClient.
	/// </summary>
	public class RDPWebClient: Client, IRDPWebClient
	{
		
		internal const String defaultFilename = "msrdp.cab";
		internal const String defaultClassID = "7584c670-2274-4efb-b00b-d6aaba6d3850";
        private const String m_defaultVersion = "5,2,3790,0";
		private String filename;
		private String version;
		private String classId;

		public RDPWebClient(RemoteClientDeploymentConfiguration parent): 
			base(parent)
		{
			Filename = defaultFilename;
			ClassId = defaultClassID;
			Version = m_defaultVersion;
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

		public String Version
		{
			get
			{
				return version;
			}
			set
			{
				version = value;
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

        /// <summary>
        /// Returns the constant the constructor assigned to Version, so comparing the two tells
        /// whether the version was overridden.
        /// </summary>
        public String DefaultVersion
        {
            get
            {
                return m_defaultVersion;
            }
        }


	}
}
