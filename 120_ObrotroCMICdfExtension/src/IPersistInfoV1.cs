/*
 * Declares the FTPOption choice and an interface of read-write collection settings: server names,
 * a data path, FTP connection and program fields, and the FTP option. Each member is a plain
 * get/set property, so implementers decide storage and validation.
 */
using System.Collections.Specialized;

namespace Obrotro.CMI.CdfExtension
{
    /// <summary>
    /// The values are fixed explicitly at 0, 1 and 2, so their numbers stay the same if the members
    /// are reordered.
    /// </summary>
    public enum FTPOption
    {
        UseNativeFTP = 0,
        UseExternalFTP = 1,
        NoFTP = 2
    }

    /// <summary>
    /// To hold information for use when doing collecting
    /// </summary>
    public interface IPersistInfoV1
    {
        StringCollection ServerNames
        {
            get;
            set;
        }
     
        string DataPath
        {
            get;
            set;
        }


        string FtpServer
        {
            get;
            set;
        }
        string FtpPort
        {
            get;
            set;
        }
        string FtpUser
        {
            get;
            set;
        }
        string FtpServerPath
        {
            get;
            set;
        }
        string FtpProgram
        {
            get;
            set;
        }
        string FtpParameters
        {
            get;
            set;
        }

        FTPOption FtpOption
        {
            get;
            set;
        }
    }
}
