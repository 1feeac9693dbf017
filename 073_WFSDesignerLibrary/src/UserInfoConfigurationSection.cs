/*
 * Stores per-user settings as a .NET configuration section: recent projects, main window
 * placement, the UI tracking profile, window size and state, pane and welcome-screen toggles, and
 * database and folder choices. Most settings are attribute-backed properties read and written
 * through the base property bag. TrackingDataClass and WindowsPlacementData instead override XML
 * reading and writing. The first embeds a serialized TrackingProfile, and the second writes a
 * WINDOWPLACEMENT field by field. Both keep their own isModified flag, raised only by their
 * property setters, so values loaded from the file do not count as changes.
 */
using System;
using System.Text;
using System.Configuration;
using System.Windows;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Obrotro.WorkflowStudio.Helpers;
using System.Diagnostics;
using System.Workflow.Runtime.Tracking;

namespace WFSDesignerLibrary
{
    public class UserInfoConfigurationSection : ConfigurationSection
    {

        public UserInfoConfigurationSection()
        {

        }

        /// <summary>
        /// Default collection, so recent project elements appear directly under the section
        /// element.
        /// </summary>
        [ConfigurationProperty("RecentProjects", IsDefaultCollection = true)]
        public RecentProjectConfigCollection RecentProjects
        {
            get
            {
                return (RecentProjectConfigCollection)base["RecentProjects"];
            }
        }
        /// <summary>
        /// Backed by WindowsPlacementData, whose own overrides decide how the placement is written
        /// and read.
        /// </summary>
        [ConfigurationProperty("WindowsPlacementData", DefaultValue = null)]

        public WindowsPlacementData WindowsPlacement
        {
            get
            {
                return (WindowsPlacementData)base["WindowsPlacementData"];
            }
            set
            {
                base["WindowsPlacementData"] = value;
            }
        }
        /// <summary>
        /// The TrackingData element is parsed by TrackingDataClass.DeserializeElement, which relies
        /// on this exact name to find its closing tag.
        /// </summary>
        [ConfigurationProperty("TrackingData")] 
        public TrackingDataClass TrackingData
        {
            get
            {
                return (TrackingDataClass)base["TrackingData"];
            }
            set
            {
                base["TrackingData"] = value;
            }
        }
        /// <summary>
        /// Stored as a System.Windows.Size and cast back on read; unlike the toggles below, no
        /// DefaultValue is declared.
        /// </summary>
        [ConfigurationProperty("DuiWindowSize")]
       
        public System.Windows.Size DuiWindowSize
        {
            get
            {
                return (Size)base["DuiWindowSize"];
            }
            set
            {
                base["DuiWindowSize"] = value;
            }
        }
        [ConfigurationProperty("DuiWindowState")]

        public WindowState DuiWindowState
        {
            get
            {
                return (WindowState)base["DuiWindowState"];
            }
            set
            {
                base["DuiWindowState"] = value;
            }
        }
        [ConfigurationProperty("ActionPaneVisible", DefaultValue = true)]
        public bool ActionPaneVisible
        {
            get
            {
                return (bool)base["ActionPaneVisible"];
            }
            set
            {
                base["ActionPaneVisible"] = value;
            }
        }
        [ConfigurationProperty("NavPaneCollapsed", DefaultValue = false)]
        public bool NavPaneCollapsed
        {
            get
            {
                return (bool)base["NavPaneCollapsed"];
            }
            set
            {
                base["NavPaneCollapsed"] = value;
            }
        }
        /// <summary>
        /// LastSelectedSpace reads as 1 when the file has no value for it.
        /// </summary>
        [ConfigurationProperty("LastSelectedSpace", DefaultValue = 1)]
        public int LastSelectedSpace
        {
            get
            {
                return (int)base["LastSelectedSpace"];
            }
            set
            {
                base["LastSelectedSpace"] = value;
            }
        }

        [ConfigurationProperty("ShowWelcomeScreen", DefaultValue = true)]
        public bool ShowWelcomeScreen
        {
            get
            {
                return (bool)base["ShowWelcomeScreen"];
            }
            set
            {
                base["ShowWelcomeScreen"] = value;
            }
        }
        [ConfigurationProperty("ShowDeployedWorkflowWarningMessage", DefaultValue = true)]
        public bool ShowDeployedWorkflowWarningMessage
        {
            get
            {
                return (bool)base["ShowDeployedWorkflowWarningMessage"];
            }
            set
            {
                base["ShowDeployedWorkflowWarningMessage"] = value;
            }
        }

        [ConfigurationProperty("MinLogLevel", DefaultValue = "")]
        public string MinLogLevel
        {
            get
            {
                return (string)base["MinLogLevel"];
            }
            set
            {
                base["MinLogLevel"] = value;
            }
        }


        /// <summary>
        /// DataSource and Database default to empty strings, not null.
        /// </summary>
        [ConfigurationProperty("DataSource", DefaultValue = "")]
        public string DataSource
        {
            get
            {
                return (string)base["DataSource"];
            }
            set
            {
                base["DataSource"] = value;
            }
        }


        [ConfigurationProperty("Database", DefaultValue = "")]
        public string Database
        {
            get
            {
                return (string)base["Database"];
            }
            set
            {
                base["Database"] = value;
            }
        }


        [ConfigurationProperty("ChooseActivitiesLastFolderBrowsed", DefaultValue = "")]
        public string ChooseActivitiesLastFolderBrowsed
        {
            get
            {
                return (string)base["ChooseActivitiesLastFolderBrowsed"];
            }
            set
            {
                base["ChooseActivitiesLastFolderBrowsed"] = value;
            }
        }
    }
    /// <summary>
    /// Holds the tracking profile used by the UI and stores it inside the TrackingData element as
    /// the XML text produced by TrackingProfileSerializer.
    /// </summary>
    public class TrackingDataClass:ConfigurationElement
    {
        /// <summary>
        /// Set only by the UITrackingProfile setter and cleared after SerializeToXmlElement writes
        /// the element. IsModified reports this flag in place of the base class's own change
        /// tracking.
        /// </summary>
        private bool isModified = false;

        public TrackingDataClass()
        {

        }

        [ConfigurationProperty("UITrackingProfile")]
        public TrackingProfile UITrackingProfile
        {
            get
            {
                // The as cast yields null when no profile has been loaded or set.
                return this["UITrackingProfile"] as TrackingProfile;
            }
            set
            {
                this["UITrackingProfile"] = value;
                this.isModified = true;
            }
        }

        protected override bool IsModified()
        {
            return this.isModified;
        }
        /// <summary>
        /// Reads nodes until the closing TrackingData tag or the end of input, and acts only on a
        /// node named UITrackingProfile.
        /// </summary>
        protected override void DeserializeElement(System.Xml.XmlReader reader, bool serializeCollectionKey)
        {
            if (reader != null)
            {
                bool moreReadPossible = true;

                while (moreReadPossible)
                {
                    if (reader.Read())
                    {
                        if (reader.NodeType == System.Xml.XmlNodeType.EndElement && reader.Name == "TrackingData")
                        {
                            break;
                        }
                        else
                        {
                            switch (reader.Name)
                            {
                                case "UITrackingProfile":
                                    try
                                    {
                                        // ReadInnerXml returns the serialized profile text and
                                        // moves the reader past the UITrackingProfile end tag.
                                        string strtrackingProfile = reader.ReadInnerXml();
                                        // An empty element leaves the profile unset.
                                        if (!String.IsNullOrEmpty(strtrackingProfile))
                                        {
                                            TrackingProfileSerializer trackingProfileSerializer = new TrackingProfileSerializer();
                                            TextReader textReader = new StringReader(strtrackingProfile);
                                            TrackingProfile trackingProfile = trackingProfileSerializer.Deserialize(textReader);

                                            // Written to the property bag directly rather than
                                            // through the setter, so a loaded profile does not
                                            // mark the element modified.
                                            base["UITrackingProfile"] = trackingProfile;
                                            
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A profile that fails to deserialize is traced with event
                                        // id 8307 and skipped, and reading carries on with the
                                        // profile left as it was.
                                        TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8307);
                                    }

                                    break;
       
                            }

                        }
                    }
                    else
                        moreReadPossible = false;

                }

            }

        }
        /// <summary>
        /// Writes a UITrackingProfile element holding the current profile, or the default profile
        /// text from EnglishOnly when none is set. Returns false only when there is no writer.
        /// </summary>
        protected override bool SerializeElement(System.Xml.XmlWriter writer, bool serializeCollectionKey)
        {
            if (writer != null)
            {
                writer.WriteStartElement("UITrackingProfile");
                if (this.UITrackingProfile != null)
                {
                TrackingProfileSerializer trackingProfileSerializer = new TrackingProfileSerializer();
                StringBuilder stringBuilder = new StringBuilder();
                TextWriter textWriter = new StringWriter(stringBuilder);
                // The serializer's text may start with an XML declaration. Parsing it into an
                // XmlDocument and writing only the document element's OuterXml keeps any
                // declaration out of the config file.
                trackingProfileSerializer.Serialize(textWriter, this.UITrackingProfile);
                string strtrackingProfile = stringBuilder.ToString();
                XmlDocument eventsXmlDoc = new XmlDocument();
                eventsXmlDoc.LoadXml(strtrackingProfile);
                // WriteRaw copies the markup as-is, with no escaping.
                writer.WriteRaw(eventsXmlDoc.DocumentElement.OuterXml);
                }
                else
                {
                    writer.WriteRaw(EnglishOnly.DefaultUITrackingProfile); 
                }
                writer.WriteEndElement();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Wraps the content in the element name the configuration system passes in, then clears
        /// isModified, so no change is pending until the setter runs again.
        /// </summary>
        protected override bool SerializeToXmlElement(XmlWriter writer, string elementName)
        {
            if (writer != null)
            {
                writer.WriteStartElement(elementName);
                this.SerializeElement(writer, false);
                writer.WriteEndElement();
                this.isModified = false;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// One recent project, identified by its file path.
    /// </summary>
    public class RecentProjectConfigurationElement : ConfigurationElement
    {
        public RecentProjectConfigurationElement()
        {

        }

        /// <summary>
        /// Required and marked as the key, so the path is what identifies this entry within a keyed
        /// collection.
        /// </summary>
        [ConfigurationProperty("ProjectFilePath", IsRequired = true, IsKey = true)]
        public string ProjectFilePath
        {
            get
            {
                return (string)this["ProjectFilePath"];
            }
            set
            {
                this["ProjectFilePath"] = value;
            }
        }
    }
   
    
    // structs to store window position
    #region structs

    [Serializable]
    public struct RECT
    {
     public int Left;        // x position of upper-left corner
     public int Top;         // y position of upper-left corner
     public int Right;       // x position of lower-right corner
     public int Bottom;      // y position of lower-right corner

     public RECT(int left, int top, int right, int bottom)
     {
      Left = left;
      Top = top;
      Right = right;
      Bottom = bottom;
     }
    }

    [Serializable]
    public struct POINT
    {
     public int X;
     public int Y;

     public POINT(int x, int y)
     {
      X = x;
      Y = y;
     }
    }
    #endregion

    /// <summary>
    /// Configuration element carrying one WINDOWPLACEMENT value, written as nested XML elements
    /// rather than attributes. It also declares P/Invoke entry points for the Win32 calls that read
    /// and apply a window placement.
    /// </summary>
    public class WindowsPlacementData:ConfigurationElement
    {
        /// <summary>
        /// Win32 show-command values for WINDOWPLACEMENT.showCmd: 1 shows the window normally and 2
        /// shows it minimized.
        /// </summary>
        public const int SW_SHOWNORMAL = 1;
        public const int SW_SHOWMINIMIZED = 2;
        private bool isModified;
        #region imports
        /// <summary>
        /// Win32 SetWindowPlacement applies the given placement to the window handle; Win32 expects
        /// the structure's length field to be filled in.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern
            bool SetWindowPlacement(
            IntPtr hWnd,
            [System.Runtime.InteropServices.In] ref WINDOWPLACEMENT lpwndpl);

        /// <summary>
        /// Win32 GetWindowPlacement fills the structure from the window's current state.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern
            bool GetWindowPlacement(
            IntPtr hWnd,
            out WINDOWPLACEMENT lpwndpl);
        #endregion


        public WindowsPlacementData()
        {

        }

        /// <summary>
        /// Reports the flag raised by the WindowsPlacement setter; loading through
        /// DeserializeElement does not raise it.
        /// </summary>
        protected override bool IsModified()
        {
            return isModified;
        }

        /// <summary>
        /// Writes nothing and returns false when there is no writer or the stored placement has a
        /// length of 0, such as one whose length was never set.
        /// </summary>
        protected override bool SerializeToXmlElement(XmlWriter writer, string elementName)
        {
            XmlSerializer xmlser = new XmlSerializer(typeof(WINDOWPLACEMENT));

            // The element written below always uses the fixed name WindowsPlacementData rather
            // than the elementName argument.
            WINDOWPLACEMENT windowPlacement = (WINDOWPLACEMENT)this["WindowsPlacementData"];
            if (writer != null && windowPlacement.length > 0)
            {
                writer.WriteStartElement("WindowsPlacementData");
                // Each field becomes a child element holding its integer as text, and the min, max
                // and normal positions are grouped under wrapper elements.
                writer.WriteElementString("ShowCmd", windowPlacement.showCmd.ToString());
                writer.WriteElementString("flags", windowPlacement.flags.ToString());
                writer.WriteElementString("length", windowPlacement.length.ToString());

                writer.WriteStartElement("minPosition");
                writer.WriteElementString("minPositionx", windowPlacement.minPosition.X.ToString());
                writer.WriteElementString("minPositiony", windowPlacement.minPosition.Y.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("maxPosition");
                writer.WriteElementString("maxPositionx", windowPlacement.maxPosition.X.ToString());
                writer.WriteElementString("maxPositiony", windowPlacement.maxPosition.Y.ToString());
                writer.WriteEndElement();


                writer.WriteStartElement("normalPosition");
                writer.WriteElementString("normalPositionLeft", windowPlacement.normalPosition.Left.ToString());
                writer.WriteElementString("normalPositionRight", windowPlacement.normalPosition.Right.ToString());
                writer.WriteElementString("normalPositionTop", windowPlacement.normalPosition.Top.ToString());
                writer.WriteElementString("normalPositionBottom", windowPlacement.normalPosition.Bottom.ToString());
                writer.WriteEndElement();

                writer.WriteEndElement();
                return true;
            }

            return false;
        }
        /// <summary>
        /// Rebuilds the placement from the leaf elements found before the closing
        /// WindowsPlacementData tag. Wrapper elements such as minPosition match no case and are
        /// passed over, so the order of fields does not matter on read.
        /// </summary>
        protected override void DeserializeElement(XmlReader reader, bool serializeCollectionKey) 
        {
            if (reader != null)
            {
                // Fields whose elements are absent keep the values of this new instance.
                WINDOWPLACEMENT windowPlacement = new WINDOWPLACEMENT();

                bool moreReadPossible = true;

                while (moreReadPossible)
                {
                    if (reader.Read())
                    {
                        if (reader.NodeType == System.Xml.XmlNodeType.EndElement && reader.Name == "WindowsPlacementData")
                        {
                            break;
                        }
                        else
                        {
                            switch (reader.Name)
                            {
                                case "ShowCmd":
                                    {
                                        // ReadElementContentAsInt throws on non-integer text, and
                                        // this method has no catch.
                                        windowPlacement.showCmd = reader.ReadElementContentAsInt("ShowCmd", "");
                                        break;
                                    }
                                case "flags":
                                    {
                                        windowPlacement.flags = reader.ReadElementContentAsInt("flags", "");
                                        break;
                                    }

                                case "length":
                                    {
                                        windowPlacement.length = reader.ReadElementContentAsInt("length", "");
                                        break;
                                    }
                                case "normalPositionLeft":
                                    {
                                        windowPlacement.normalPosition.Left = reader.ReadElementContentAsInt("normalPositionLeft", "");
                                        break;
                                    }
                                case "normalPositionRight":
                                    {
                                        windowPlacement.normalPosition.Right = reader.ReadElementContentAsInt("normalPositionRight", "");
                                        break;
                                    }
                                case "normalPositionTop":
                                    {
                                        windowPlacement.normalPosition.Top = reader.ReadElementContentAsInt("normalPositionTop", "");
                                        break;
                                    }
                                case "normalPositionBottom":
                                    {
                                        windowPlacement.normalPosition.Bottom = reader.ReadElementContentAsInt("normalPositionBottom", "");
                                        break;
                                    }
                                case "minPositionx":
                                    {
                                        windowPlacement.minPosition.X = reader.ReadElementContentAsInt("minPositionx", "");
                                        break;
                                    }
                                case "minPositiony":
                                    {
                                        windowPlacement.minPosition.Y = reader.ReadElementContentAsInt("minPositiony", "");
                                        break;
                                    }
                                case "maxPositionx":
                                    {
                                        windowPlacement.maxPosition.X = reader.ReadElementContentAsInt("maxPositionx", "");
                                        break;
                                    }
                                case "maxPositiony":
                                    {
                                        windowPlacement.maxPosition.Y = reader.ReadElementContentAsInt("maxPositiony", "");
                                        break;
                                    }
                            }
                        }
                    }
                    else
                        moreReadPossible = false;

                }

                // Stored straight into the property bag, bypassing the setter, so the loaded value
                // does not set isModified.
                this["WindowsPlacementData"] = windowPlacement;
            }
        
        }

        /// <summary>
        /// Setting this property is what marks the element modified for the next save.
        /// </summary>
        [ConfigurationProperty("WindowsPlacementData")]
        public WINDOWPLACEMENT WindowsPlacement
        {
            get
            {
                return (WINDOWPLACEMENT)this["WindowsPlacementData"];
            }
            set
            {
                this["WindowsPlacementData"] = value;
                isModified = true;
            }
        }
    }
}
