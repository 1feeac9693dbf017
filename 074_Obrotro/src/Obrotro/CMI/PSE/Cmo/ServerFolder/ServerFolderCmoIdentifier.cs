/*
 * Identifier for server folder CMOs; each constructor passes the SERVERFOLDER type name to the
 * base, together with a CMO, a farm name and 64-bit UID, or a goid string.
 */
using System;
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.ServerFolder
{
    public class ServerFolderCmoIdentifier : CmoBaseIdentifier
    {
        #region Constructors

        public ServerFolderCmoIdentifier(ServerFolderCmo cmo) : base(CmoTypeName.SERVERFOLDER, cmo)
        { }

        public ServerFolderCmoIdentifier(string farmName, Int64 uid) : base(CmoTypeName.SERVERFOLDER, farmName, uid)
        { }

        public ServerFolderCmoIdentifier(string goid) : base(CmoTypeName.SERVERFOLDER, goid)
        { }

        #endregion
    }
}
