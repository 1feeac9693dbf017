/*
 * Backs the per-server load evaluator dialog for one application. Load builds one list row per
 * server, holding the evaluator attached to this app on that server. Save writes back only the
 * rows whose evaluator UID changed. Each row keeps its loaded UID in OriginalLEUID so that the
 * dialog's edits to LEUID can be detected. Each farm COM call runs inside its own ComMgr block,
 * and evaluator UIDs are turned into display names through a map read from the farm during Load.
 */
#region -------------- Imports  -------------------
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using MetaFrameCOM;

using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;

#endregion

/*ignore_spellcheck_start*/
namespace Obrotro.CMI.PSE.Cmo.App.Dialog
{
    class AppLoadEvaluatorModel
    {
        private AppCmo m_app;

        public AppLoadEvaluatorModel(AppCmo app)
        {
            m_app = app;
        }

        public FarmCmo Farm
        {
            get
            {
                return m_app.Farm;
            }
        }

        // get LE names to replace UIDs with 
        private IDictionary<long, string> LoadLeNameMappings()
        {
            // Add throws on a duplicate ID64, so each evaluator UID must come back from the farm
            // only once.
            Dictionary<long, string> leNamesByUIDs = new Dictionary<long, string>();

            using (ComMgr comMgr = new ComMgr())
            {
                ComLoadEvaluatorCollection evaluators = Farm.ComFactory.GetFarmLoadEvaluators(comMgr);
                foreach( IMetaFrameLoadEvaluator evaluator in evaluators )
                {
                    leNamesByUIDs.Add( evaluator.ID64, evaluator.LEName );
                }
            }

            return leNamesByUIDs;
        }

        /// <summary>
        /// Zero means no evaluator and gives the localized none text. A non-zero UID missing from
        /// the map makes the indexer throw KeyNotFoundException. Two built-in names are swapped for
        /// localized text; for example, MFDefaultLE becomes the $DefaultLEName string.
        /// </summary>
        private static string GetLENameFromLEUID(long LEUID, IDictionary<long, string> leNamesByUIDs )
        {
            // If no LE attached,
            if( LEUID == 0 )
            {
                return ResString.Get(PSESubsystem.Load, "$NoEvaluator");
            }

            string leName = leNamesByUIDs[LEUID];

            if( leName.Equals("MFDefaultLE") )
            {
                leName = ResString.Get(PSESubsystem.Load, "$DefaultLEName");
            }
            else if( leName.Equals("LMSDefaultLE"))
            {
                leName = ResString.Get(PSESubsystem.Load, "$AdvancedLEName");
            }

            return leName;
        }
        
        public List<ServerTableRow> Load()
        {
            IDictionary<long, string> leNamesByUIDs = LoadLeNameMappings();

            ServerLEPairCollection leUidsByServerUids;
            using (ComMgr comMgr = new ComMgr())
            {
                // Returns the server and evaluator UID pairs for this app's UID, and each pair
                // becomes one row.
                leUidsByServerUids = Farm.ComFactory.GetAllAttachedLoadEvaluators( comMgr, m_app.UID );
            }

            List<ServerTableRow> rows = new List<ServerTableRow>();
            foreach( ServerLEPair leUidsByServerUid in leUidsByServerUids )
            {
                ServerTableRow row = new ServerTableRow();
                
                row.ServerName = leUidsByServerUid.ServerName;
                row.LEUID = leUidsByServerUid.LEUID;
                // This snapshot is what Save compares LEUID against to decide which rows changed.
                row.OriginalLEUID = leUidsByServerUid.LEUID;
                row.ServerUID = leUidsByServerUid.ServerUID;

                row.LEName = GetLENameFromLEUID( leUidsByServerUid.LEUID, leNamesByUIDs );

                rows.Add(row);
            }

            return rows;
        }

        public string AppName
        {
            get
            {
                return m_app.Name;
            }
        }

        /// <summary>
        /// Groups the changed rows by their new evaluator UID so that each evaluator needs only one
        /// attach call. For example, if servers 1 and 2 are set to evaluator 7 and server 3 to
        /// evaluator 9, the result is {7: [1, 2], 9: [3]}, and unchanged rows are left out.
        /// </summary>
        private static Dictionary<long, List<long>> GetMapOfLEUIDsToServerUIDs(List<ServerTableRow> servers)
        {
            Dictionary<long, List<long>> hash = new Dictionary<long, List<long>>();
            foreach (ServerTableRow row in servers)
            {
                if (row.LEUID != row.OriginalLEUID)
                {
                    List<long> serverUIDs;
                    if (hash.ContainsKey(row.LEUID))
                    {
                        serverUIDs = hash[row.LEUID];
                    }
                    else
                    {
                        serverUIDs = new List<long>();
                        hash.Add(row.LEUID, serverUIDs);
                    }
                    serverUIDs.Add(row.ServerUID);
                }
            }

            return hash;
        }

        /// <summary>
        /// Makes one AttachLoadEvaluator call per changed evaluator, all sharing one ComMgr.
        /// OriginalLEUID is not updated afterwards, so saving the same rows again repeats the
        /// calls.
        /// </summary>
        public void Save( List<ServerTableRow> servers )
        {
            Dictionary<long, List<Int64>> serversByLEUIDs = GetMapOfLEUIDsToServerUIDs( servers );

            using (ComMgr comMgr = new ComMgr())
            {
                foreach( long LEUID in serversByLEUIDs.Keys )
                {
                    List<long> serverUIDs = serversByLEUIDs[LEUID];
                    m_app.Farm.ComFactory.AttachLoadEvaluator( comMgr, LEUID, m_app.UID, serverUIDs );
                }
            }
        }

        /// <summary>
        /// A ListViewItem whose two sub-items show the server name and then the evaluator name.
        /// Rows can be added to the list view directly and read back by a cast, and the UID fields
        /// travel with them without being shown.
        /// </summary>
        internal class ServerTableRow : ListViewItem
        {
            /// <summary>
            /// The two empty strings make SubItems[0] (the item text) and SubItems[1] exist for the
            /// properties below.
            /// </summary>
            public ServerTableRow() : base( new string[] { "", "" } )
            {
            }

            public string ServerName
            {
                get
                {
                    return SubItems[0].Text;
                }
                set
                {
                    SubItems[0].Text = value;
                }
            }

            public string LEName {
                get
                {
                    return SubItems[1].Text;
                }
                set
                {
                    SubItems[1].Text = value;
                }
            }

            /// <summary>
            /// The dialog changes LEUID, while OriginalLEUID keeps the value read by Load; a value
            /// of 0 means no evaluator is attached.
            /// </summary>
            public long LEUID;
            public long OriginalLEUID;
            public long ServerUID;
        }
    }

}
/*ignore_spellcheck_end*/
