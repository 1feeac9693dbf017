using System.Collections.Generic;
using System.IO;

namespace Dazzle.AppMonitor.Helper
{
    /// <summary>
    /// The local application data folders of the users of this machine.
    /// </summary>
    internal interface IUserLocalAppDataEnumerator : IEnumerable<DirectoryInfo>
    {
    }
}
