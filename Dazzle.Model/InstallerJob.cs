using System.Collections.Generic;

namespace Dazzle.Model
{
    /// <summary>
    /// What the installer needs to put a subscribed resource on the user's machine: the shortcut's
    /// name and description, and the launcher program with the arguments that start the resource.
    /// </summary>
    public class InstallerJob
    {
        public string LauncherProgram;
        public readonly List<string> LauncherProgramArgs = new List<string>();
        public string regLauncherKey;
        public string regLauncherValue;
        public string ProgramName;
        public string ProgramDescription;
        public string CtxId;
    }
}
