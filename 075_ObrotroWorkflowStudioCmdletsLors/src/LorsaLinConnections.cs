using System;
using System.Collections.Generic;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Serializable]
    public class LorsaLinConnections
    {

        private Dictionary<string, LorsaLinConnection> _connectionDict;

        public LorsaLinConnections()
        {            
            _connectionDict = new Dictionary<string, LorsaLinConnection>();
        }

        /// <summary>
        /// Shares the other instance's dictionary instead of copying it, so changes through either
        /// object are seen by both.
        /// </summary>
        public LorsaLinConnections(LorsaLinConnections conns)
        {
            this._connectionDict = conns._connectionDict;
        }

        public LorsaLinConnections(string server, LorsaLinConnection conn)
        {
            _connectionDict = new Dictionary<string, LorsaLinConnection>();
            _connectionDict.Add(server, conn);
        }



        /// <summary>
        /// Adds or replaces: a second call for the same server overwrites the earlier connection.
        /// </summary>
        public void AddConnection(string server, LorsaLinConnection conn)
        {
            if (!_connectionDict.ContainsKey(server))
            {
                _connectionDict.Add(server, conn);
                return;
            }
            _connectionDict[server] = conn;
        }


        public void RemoveConnection(string server)
        {
            if (_connectionDict.ContainsKey(server))
            {
                _connectionDict.Remove(server);
            }
        }

        public bool DoesConnectionExist(string server)
        {
            if (_connectionDict.ContainsKey(server))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// With a null or empty server, returns whichever entry the dictionary enumerates first and
        /// writes its key back through server; on an empty dictionary both come back null.
        /// Otherwise returns the exact-key match or null.
        /// </summary>
        public LorsaLinConnection GetConnection(ref string server)
        {
            if (server == null || server.Length == 0)
            {
                Dictionary<string, LorsaLinConnection>.Enumerator e = _connectionDict.GetEnumerator();
                e.MoveNext();
                server = e.Current.Key;
                return e.Current.Value;
            }
            if (_connectionDict.ContainsKey(server))
                return _connectionDict[server];
            return null;
        }        
    }
}
