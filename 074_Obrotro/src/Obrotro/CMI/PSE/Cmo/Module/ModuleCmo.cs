/*
 * Represents one client module file as a transient farm object for list views. The constructor
 * copies the module's file name, last-modified time, size and version from the COM object once,
 * and the properties return those cached values as detail columns. The file name serves as the
 * display name and, through ModuleCmoIdentifier, as the identifying suffix.
 */
using System;
using System.Globalization;
using MetaFrameCOM;
using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk.Common;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Classes;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.Extension;

namespace Obrotro.CMI.PSE.Cmo.Module
{
    [Serializable]
    public class ModuleCmo : CmoBase
    {
        private string m_FileName;
        /// <summary>
        /// Holds a DateTime, or null when the COM time could not be converted. It is typed as
        /// Object so the null case can be stored.
        /// </summary>
        private Object m_FileDate;
        private string m_FileSize;
        private string m_FileVersion;

        internal ModuleCmo(Cmo.Farm.FarmCmo farm,
                    MetaFrameCOM.IMetaFrameClientModule2 module)
            : base(farm,
                    ModuleCmoType.Instance,
                    IsTransientObject.Yes,
                    IconId.ClientModule)
        {
            m_FileName = module.FileName;

            IMetaFrameTime time = module.FileLastModifiedDate;

            // The DateTime constructor throws ArgumentOutOfRangeException for out-of-range parts,
            // such as a zero year or month. The catch logs the error and leaves the date empty
            // instead of failing the whole object.
            try
            {
                DateTime CreationTime = new DateTime(
                                    time.Year, time.Month, time.Day,
                                    time.Hour, time.Minute, time.Second,
                                    time.MilliSecond
                                );
                m_FileDate = CreationTime;
            }
            catch (System.Exception e)
            {
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
                m_FileDate = null;
            }

            // The size is formatted as text once, with the culture current at construction, and is
            // not re-formatted later.
            m_FileSize = module.FileSize.ToString(CultureInfo.CurrentCulture);
            m_FileVersion = module.FileVersion;
        }

        public override CmoIdentifier CmoIdentifier
        {
            get
            {
                return new ModuleCmoIdentifier(this);
            }
        }

        [CmiDetailColumn(0, 120, "$ModuleName")]
        public override string Name
        {
            get
            {
                return m_FileName;
            }
        }

        [CmiDetailColumn(0, 120, "$FileDate")]
        public Object FileDate
		{
            get
            {
                return m_FileDate;
            }
		}

        [CmiDetailColumn(0, 120, "$FileSize")]
        public string FileSize
        {
            get
            {
                return m_FileSize;
            }
        }

        [CmiDetailColumn(0, 120, "$FileVersion")]
        public string FileVersion
        {
            get
            {
                return m_FileVersion;
            }
        }
    }
}
