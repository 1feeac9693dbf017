/*
 * Builds farm objects from a discovery node. When the user may query the farm, it uses a subclass
 * that adds six detail columns: sessions, servers, applications, desktops, content and their
 * total. The three resource counts are cached in fields that UpdateDetailColumnsV2 recomputes from
 * the farm's Apps. Create calls it once after construction, and Refresh calls it again after each
 * successful base refresh. The session and server counts are read live on every get.
 */
using System;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Farm.Task.Properties;
using Obrotro.CMI.PSE.Cmo.Session;
using Obrotro.CMI.PSE.Cmo.Session.Task;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Discovery;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;

using MetaFrameCOM;

namespace Obrotro.CMI.PSE.Cmo.Farm
{
    public sealed class FarmDetailsCmoType : CmoTypeBase
    {
        private static FarmDetailsCmoType s_instance = new FarmDetailsCmoType();

        private FarmDetailsCmoType() : base(typeof(FarmDetailsCmo), FarmCmoType.Instance)
        {
        }

        public static FarmDetailsCmoType Instance
        {
            get
            {
                return s_instance;
            }
        }
    }

    public class FarmDetailsCmo : FarmCmo
    {
        /// <summary>
        /// The three counts are recomputed together by UpdateDetailColumnsV2 and stay unchanged
        /// between recounts.
        /// </summary>
        private int m_AppCount;
        private int m_DesktopCount;
        private int m_ContentCount;
        
        /// <summary>
        /// Expects a discovery node whose CpsObject is a farm and whose first leaf object is its
        /// server collection; a null node throws ArgumentNullException.
        /// </summary>
        public static FarmCmo Create(Extension extension, string comServerName, DiscoveryNode discoveryNode)
        {
            if (discoveryNode == null)
            {
                throw new ArgumentNullException("discoveryNode");
            }
            FarmCmo farmCmo;
            Obrotro.CpsSdk.Farm cpsFarm = (Obrotro.CpsSdk.Farm)discoveryNode.CpsObject;
            ServerCollection cpsServers = (ServerCollection)discoveryNode.LeafObjects[0];
            AdminPermissions adminPermissions = new AdminPermissions(cpsFarm.TaskPermissions);
            // Without QueryFarm permission, a plain FarmCmo is built instead, which lacks this
            // class's detail columns.
            if (adminPermissions.HasPermission(AdminTask.QueryFarm))
            {
                farmCmo = new FarmDetailsCmo(extension, comServerName, cpsFarm, cpsServers);
            }
            else
            {
                farmCmo = FarmCmo.CreateInstance(extension, comServerName, cpsFarm, cpsServers);
            }
            // Called on whichever object was built; on a FarmDetailsCmo the override fills the
            // three counts.
            farmCmo.UpdateDetailColumnsV2();
            return farmCmo;
        }

        protected FarmDetailsCmo(Extension extension, string comServerName, Obrotro.CpsSdk.Farm cpsFarm,
                    ServerCollection cpsServers) : base(extension, comServerName, cpsFarm, cpsServers, FarmDetailsCmoType.Instance)
        {
        }
        
        [CmiDetailColumn(1, 100, "$Farm_SessionCount")]
        public object SessionCount
        {
            get
            {
                // Without QuerySession permission, the column shows 0 and the farm is not queried.
                if (HasPermission(AdminTask.QuerySession))
                {
                    return CpsFarm.QuerySessionCount();
                }
                return 0;
            }
        }

        [CmiDetailColumn(2, 100, "$Farm_ServerCount")]
        public object ServerCount
        {
            get
            {
                return Servers.Count;
            }
        }

        [CmiDetailColumn(3, 160, "$Farm_MFAppCount")]
        public object MFAppCount
        {
            get
            {
                return m_AppCount;
            }
        }

        [CmiDetailColumn(4, 160, "$Farm_MFDesktopCount")]
        public object MFDesktopCount
        {
            get
            {
                return m_DesktopCount;
            }
        }

        [CmiDetailColumn(5, 160, "$Farm_MFContentCount")]
        public object MFContentCount
        {
            get
            {
                return m_ContentCount;
            }
        }

        [CmiDetailColumn(6, 160, "$Farm_MFTotalPublishedResources")]
        public object MFTotalPublishedResources
        {
            get
            {
                // Sum of the cached counts; for example, 5 applications, 2 desktops and 1 content
                // item give 8.
                return m_AppCount + m_DesktopCount + m_ContentCount;
            }
        }
        
        public override bool Refresh()
        {
            // A failed base refresh leaves the previous counts in place.
            bool result = base.Refresh();

            if (result)
            {
                UpdateDetailColumnsV2();
            }

            return result;
        }

        public override void UpdateDetailColumnsV2()
        {
            // Reset first, so repeated calls count from zero instead of adding to the earlier
            // totals.
            m_ContentCount = 0;
            m_DesktopCount = 0;
            m_AppCount = 0;

            foreach (AppCmo app in this.Apps)
            {
                // Only a resource with exactly one type counts as content or desktop. One listing
                // both Content and Desktop, or with no type at all, falls through to the
                // application count.
                if (app.AppTypes.Count == 1 && app.AppTypes[0] == AppProtocolTypes.Content)
                {
                    ++m_ContentCount;
                }
                else if (app.AppTypes.Count == 1 && app.AppTypes[0] == AppProtocolTypes.Desktop)
                {
                    ++m_DesktopCount;
                }
                else
                {
                    ++m_AppCount;
                }
            }
        }
    }
}
