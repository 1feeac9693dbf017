/*
 * Identifies a process object by its type name and farm name plus a suffix. The suffix is built
 * from the server name, image name and process ID captured when the identifier is created.
 */
using System;
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Process
{
    public class ProcessCmoIdentifier : CmoIdentifier
    {
        private string m_serverName;
        private string m_processName;
        private int m_processId;

        public ProcessCmoIdentifier(ProcessCmo cmo)
            : base(CmoTypeName.PROCESS,
                  (cmo == null) ? null : cmo.Farm.Name)
        {
            if (cmo == null)
            {
                throw new ArgumentNullException("cmo");
            }

            m_serverName = cmo.ServerName;
            m_processName = cmo.Name;
            m_processId = cmo.ProcessId;
        }

        public override string UniqueSuffix
        {
            get
            {
                // For example, server "S1", name "calc.exe" and ID 42 give "S1:calc.exe:42". The
                // ':' chars join as text because the left operand is already a string.
                return m_serverName + ':' + m_processName + ':' + m_processId;
            }
        }
    }
}
