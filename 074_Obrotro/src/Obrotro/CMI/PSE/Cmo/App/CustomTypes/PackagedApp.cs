/*
 * Holds one application found in a package: its icon, the package file it came from (kept as
 * Address), its name and, once read, its FTA data. FtaDatas stays null until PopulateFtaDatas or
 * ReadFtaDatas fills it. ReadFtaDatas reopens the package through PackageReader only when nothing
 * has been loaded yet. The FTA list is left out of XML serialization.
 */
#region -------------- Imports  -------------------
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
#endregion

namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    public class PackagedApp : ICloneable
    {
        #region Fields (4) 

        private CtxIcon ctxIcon; 
        private string address;
        private string name;
        private Collection<NetRadePkg.FtaData> ftaDatas;

        #endregion Fields 

        #region Constructors (2) 


        private PackagedApp() {}

        public PackagedApp( CtxIcon ctxIcon, string address, string name )
        {
            this.ctxIcon = ctxIcon;
            this.address = address;
            this.name = name;
        }

        #endregion Constructors 

        #region Properties (4) 

        public CtxIcon CtxIcon
        {
            get { return ctxIcon; }
            set { ctxIcon = value; }
        }

        public string Name {
            get { return name;  }
            set { name = value; }
        }

        public string Address {
            get { return address;  }
            set { address = value; }
        }

        [XmlIgnore]
        public Collection<NetRadePkg.FtaData> FtaDatas
        {
            get
            {
                return ftaDatas;
            }
        }

        #endregion Properties 

        #region Methods (3) 

        /// <summary>
        /// The clone shares the same CtxIcon reference, but its FTA entries go into a new
        /// collection, so adding or removing items in one does not change the other.
        /// </summary>
        public Object Clone()
        {
            PackagedApp clone = new PackagedApp(ctxIcon, address, name);

            if (FtaDatas != null)
            {
                clone.PopulateFtaDatas(ftaDatas);
            }

            return clone;
        }

        /// <summary>
        /// Copies the sequence into a new list and replaces any existing collection. A null
        /// argument makes the List constructor throw.
        /// </summary>
        public void PopulateFtaDatas(IEnumerable<NetRadePkg.FtaData> ftas)
        {
            this.ftaDatas = new Collection<NetRadePkg.FtaData>(new List<NetRadePkg.FtaData>(ftas));
        }

        public void ReadFtaDatas(IPopupHandler popupHandler)
        {
            // Don't re-read the ftaDatas if we've already got them
            if (ftaDatas != null)
            {
                return;
            }

            // Address is the package file and Name is the app to look for. A null result leaves
            // ftaDatas null, so a later call tries the read again.
            ReadOnlyCollection<NetRadePkg.FtaData> ftas = PackageReader.ReadFtaData(popupHandler, Address, Name);

            if (ftas != null)
            {
                this.ftaDatas = new Collection<NetRadePkg.FtaData>(new List<NetRadePkg.FtaData>(ftas));
            }
        }
        #endregion Methods 
    }

}
