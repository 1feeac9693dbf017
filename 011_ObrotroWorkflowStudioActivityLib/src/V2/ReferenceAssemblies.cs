namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// Names of the assemblies that activities list in ActivityReferenceAssemblies.
    /// </summary>
    internal static class ReferenceAssemblies
    {
        internal const string XenServer_V5_0_0_3 = "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc";
    }
}
