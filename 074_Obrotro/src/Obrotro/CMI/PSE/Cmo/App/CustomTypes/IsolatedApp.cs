namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using MetaFrameCOM;
    using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

    /// <summary>
    /// Represents a streamed application or hosted server desktop.
    /// </summary>
    public class IsolatedApp
    {
        #region Constructors

        internal IsolatedApp(IMetaFrameAIEApp comObj, IMetaFrameIcon icon)
        {
            // Text fields are never null after construction, though the setters still accept null.
            Name = ConvertNull(comObj.AppName);
            Uid = ((IMetaFrameID)comObj.AppID).ID64;
            CommandLine = ConvertNull(comObj.ExePath);
            Arguments = ConvertNull(comObj.ExeArgs);
            WorkingDirectory = ConvertNull(comObj.WorkDir);
            // Only COMException is caught. Any other exception from loading the icon propagates
            // out of the constructor.
            try
            {
                Icon = ServiceManager.Services.ResIcon.GetCustomLargeImage(icon.IconStream);
            }
            catch (COMException ex)
            {
                // The app shouldn't have gotten this far without having its custom icon moved, so we
                // have an icon.  But just in case it doesn't, we don't want to leave the UI hanging
                // waiting for icon bits.  We'll catch the exception, log it, and bury it.
                ServiceManager.Services.Tracer.Main.TraceMsg("AIE app does not contain an icon: " + Name);
                // After this, Icon stays null, so consumers must handle a missing image.
                ServiceManager.Services.Exception.DumpException(ex);
            }

        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Get or set the name of the application, specified by administrator.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Get or set the unique id of the application.
        /// </summary>
        public long Uid
        {
            get { return m_uid; }
            set { m_uid = value; }
        }

        /// <summary>
        /// Get or set the CommandLine of the application.
        /// </summary>
        public string CommandLine
        {
            get { return m_commandLine; }
            set { m_commandLine = value; }
        }

        /// <summary>
        /// Get or set the arguments of the application.
        /// </summary>
        public string Arguments
        {
            get { return m_args; }
            set { m_args = value; }
        }

        /// <summary>
        /// Get or set the working directory of the application.
        /// </summary>
        public string WorkingDirectory
        {
            get { return m_workingDirectory; }
            set { m_workingDirectory = value; }
        }

        /// <summary>
        /// Get or set the icon of the application.
        /// </summary>
        public Image Icon
        {
            get { return m_icon; }
            set { m_icon = value; }
        }

        #endregion Properties

        /// <summary>
        /// Returns a string representing the object. In this case, return application name.
        /// <br/><br/>
        /// <b>Note</b>: This method should return a string containing the application's name. 
        /// It will be used often by the management console.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        private string m_name;
        private string m_commandLine, m_args, m_workingDirectory;
        private Image m_icon;
        private long m_uid;

        /// <summary>
        /// Maps null to an empty string and passes anything else through. For example, a null
        /// ExeArgs becomes "".
        /// </summary>
        private static string ConvertNull(string input)
        {
            if (input == null)
            {
                return "";
            }
            else
            {
                return input;
            }
        }
    }
}
