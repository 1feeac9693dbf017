// Stand-in for the farm's PowerShell command library (Obrotro.XenApp.Commands): the object types
// its cmdlets put on the pipeline and the enumerations its parameters take, as the XenApp
// activity library binds and lists them. The farm server itself is not rebuilt.
using System;

namespace Obrotro.XenApp.Commands
{
    [Serializable]
    public class XAApplication
    {
        public string BrowserName { get; set; }
        public string DisplayName { get; set; }
        public string FolderPath { get; set; }
        public ApplicationType ApplicationType { get; set; }
        public bool Enabled { get; set; }
        public string[] ServerNames { get; set; }

        public override string ToString()
        {
            return BrowserName;
        }
    }

    [Serializable]
    public class XAServer
    {
        public string ServerName { get; set; }
        public string ZoneName { get; set; }
        public bool LogOnsEnabled { get; set; }
        public string LoadEvaluatorName { get; set; }

        public override string ToString()
        {
            return ServerName;
        }
    }

    [Serializable]
    public class XASession
    {
        public string ServerName { get; set; }
        public int SessionId { get; set; }
        public string AccountName { get; set; }
        public string BrowserName { get; set; }

        public override string ToString()
        {
            return ServerName + "/" + SessionId;
        }
    }

    [Serializable]
    public class XAServerLoad
    {
        public string ServerName { get; set; }
        public int Load { get; set; }
    }

    [Serializable]
    public class XAFarm
    {
        public string FarmName { get; set; }
    }

    [Serializable]
    public class XAAccount
    {
        public string AccountName { get; set; }
        public string AccountAuthority { get; set; }
    }

    [Serializable]
    public class XAIcon
    {
        public byte[] EncodedIconData { get; set; }
    }

    public enum ApplicationType { ServerInstalled, ServerDesktop, Content, StreamedToServer, StreamedToClient }

    public enum CpuPriorityLevel { Low, BelowNormal, Normal, AboveNormal, High }

    public enum AudioType { None, Basic }

    public enum EncryptionLevel { Basic, LogOn, Bits40, Bits56, Bits128 }

    public enum ColorDepth { Colors16, Colors256, HighColor, TrueColor }

    public enum MessageBoxIcon { None, Error, Question, Warning, Information }
}
