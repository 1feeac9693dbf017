/*
 * Describes a folder that gives access to MetaFrameCOM folder, application, server and session
 * objects. It also checks admin privileges and reads or stores batch server information by id.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
    using MetaFrameCOM;
    using System.Collections;

    internal interface IAdminFolder
    {
        /// <summary>
        /// Shares its long id key with SetBatchServerInfo below.
        /// </summary>
        BatchServerInfo GetBatchServerInfo(long id);
        MetaFrameCOM.IMetaFrameFolder GetFolderCom(ComMgr comMgr);
        MetaFrameCOM.IMetaFrameApplications GetApplications(ComMgr o);
        MetaFrameCOM.IMetaFrameMyServers2 GetMyServers2(ComMgr o);
        MetaFrameCOM.IMetaFrameServers GetServers(ComMgr o);
        MetaFrameCOM.IMetaFrameSessions GetSessions(ComMgr o);
        bool HasPrivilege(MetaFrameCOM.MetaFrameAdminPrivilege privilege);
        void SetBatchServerInfo(long id, BatchServerInfo info);

        AdminInfo Admin { get; }
        string FolderDN { get; }
        string FolderName { get; }
        /// <summary>
        /// A non-generic IList, so its elements have no static type.
        /// </summary>
        IList SubFolders { get; }
    }
}
