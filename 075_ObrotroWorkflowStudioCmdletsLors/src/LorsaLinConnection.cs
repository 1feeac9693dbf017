/*
 * Holds the two session cookies for one device: one from the config-service login and one from the
 * stat-service login. A null cookie means that service was not logged in, and the config cmdlets
 * reject a connection whose config cookie is null.
 */
using System;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Serializable]
    public class LorsaLinConnection
    {
        private string _nsConfigCookie;
        private string _nsStatCookie;

        public string NSConfigCookie
        {
            get
            {
                return _nsConfigCookie;
            }
            set
            {
                _nsConfigCookie = value;
            }
        }
        public string NSStatCookie
        {
            get
            {
                return _nsStatCookie;
            }
            set
            {
                _nsStatCookie = value;
            }
        }



        public LorsaLinConnection()
        {
            _nsConfigCookie = null;
            _nsStatCookie = null;
        }

        /// <summary>
        /// Copies both cookie strings from conn, which must not be null.
        /// </summary>
        public LorsaLinConnection(LorsaLinConnection conn)
        {
            _nsConfigCookie = conn.NSConfigCookie;
            _nsStatCookie = conn.NSStatCookie;
        }

        public LorsaLinConnection(string configCookie, string statCookie)
        {
            _nsConfigCookie = configCookie;
            _nsStatCookie = statCookie;
        }
    }
}
