/*
 * Session actions as int values starting at zero, so Logoff is also the default value of the enum.
 */
using Obrotro.CpsSdk;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CMI.PSE.Cmo.Session;

namespace Obrotro.CMI.PSE.Cmo.Session.Task
{   
    public enum SessionTaskType  : int
    {
        Logoff                                  = 0,
        Disconnect                              = 1,    
        Reset                                   = 2,
    }
}
