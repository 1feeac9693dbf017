namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    /// <summary>
    /// Status attribute of App object
    /// </summary>
    public enum AppStatus
    {
        /// <summary>
        /// Unknown is zero, so a default-initialized AppStatus reads as Unknown rather than
        /// Enabled.
        /// </summary>
        Unknown = 0,
        Enabled = 1,
        Disabled = 2,
    }

    /// <summary>
    /// Session Window Size attribute of App object
    /// </summary>
    public enum WindowSize
    {
        /// <summary>
        /// Members 0 to 4 name fixed resolutions. Custom, Percent and FullScreen size the window
        /// another way.
        /// </summary>
        Std640x480 = 0,
        Std800x600 = 1,
        Std1024x768 = 2,
        Std1280x1024 = 3,
        Std1600x1200 = 4,
        Custom = 5,
        Percent = 6,
        FullScreen = 7,
    }

    /// <summary>
    /// Priority attribute of App Object (CPU priority in session)
    /// </summary>
    public enum CpuPriority
    {
        /// <summary>
        /// A lower value means a higher priority: High is 0 and Low is 4, so numeric comparisons
        /// run opposite to priority.
        /// </summary>
        High = 0,
        AboveNormal = 1,
        Normal = 2,
        BelowNormal = 3,
        Low = 4,
    }

    /// <summary>
    /// Connection attribute of App object (how to logon to servers for app enumeration). We use "AppConnection" instead of Connection 
    /// so the name does not clash with the existing "Connection" enum. "AppConnection" is used when publishing and changing type only.  
    /// You should use "ConnectionOption" in other places.
    /// </summary>
    public enum AppConnection
    {
        Unknown = 0,
        Anonymous = 1,
        Explicit = 2,
    }   

    /// <summary>
    /// Encryption Level attribute of App object 
    /// </summary>
    public enum EncryptionLevel
    {
        /// <summary>
        /// Unknown is -1, so default(EncryptionLevel) is Encryption_Basic, not Unknown.
        /// </summary>
        Encryption_Unknown = -1,
        Encryption_Basic = 0,
        Encryption_Logon = 1,
        Encryption_40Bit = 2,
        Encryption_56Bit = 3,
        Encryption_128Bit = 4,        
    }
}
