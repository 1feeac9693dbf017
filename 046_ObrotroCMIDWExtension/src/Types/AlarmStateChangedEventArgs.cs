/*
 * Carries an alarm state change for a server to event handlers: the previous and current
 * AlarmState and the server's Cmo, all set once in the constructor and exposed read-only.
 */
using System;

using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.Types
{
    public sealed class AlarmStateChangedEventArgs : EventArgs
    {
        private AlarmState m_LastState;
        private AlarmState m_NewState;
        private Cmo m_ServerCmo;

        /// <summary>
        /// Private, so every instance has its three values supplied.
        /// </summary>
        private AlarmStateChangedEventArgs() : base()
        { }

        public AlarmStateChangedEventArgs(
            AlarmState lastState, 
            AlarmState newState, 
            Cmo serverCmo
        ) : base()
        {
            m_LastState = lastState;
            m_NewState = newState;
            m_ServerCmo = serverCmo;
        }

        public AlarmState Previous
        {
            get { return m_LastState; }
        }

        public AlarmState Current
        {
            get { return m_NewState; }
        }

        public Cmo Server
        {
            get { return m_ServerCmo; }
        }
    }
}
