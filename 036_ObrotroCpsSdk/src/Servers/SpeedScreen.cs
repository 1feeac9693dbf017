using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Reflection;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Connections;

namespace Obrotro.CpsSdk.Servers
{
    #region BrowserAcceleration

    /// <summary>
    /// The class that represents the browser acceleration settings.
    /// </summary>
    [ Serializable ]
    public class BrowserAcceleration : PropertyObject
    {
        //-----------------------------------------------------------------------
        protected internal BrowserAcceleration()	
        {
        }

        /// <summary>
        /// Deserialization constructor; state restoring is left to PropertyObject.
        /// </summary>
        protected BrowserAcceleration(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        //-----------------------------------------------------------------------
        #region PropertyGroup Implementation

        internal void InitPropertyGroup(int groupId, XmlDataObj obj) 
        {
            // Only group 1 is kept. SpeedScreen forwards every group id it receives to this
            // method, so other ids must fall through without effect.
            switch(groupId) 
            {
                case 1 : m_obj = obj; break;
            }
        }

        #endregion
        //-----------------------------------------------------------------------
        #region Property Definition

        private XmlDataObj m_obj;

        /// <summary>
        /// Gets or sets a value that indicates whether the browser content redirection will be enabled.
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual bool Enabled
        {
            get 
            {
                OnPropertyAccessed("Enabled");
                return m_obj.GetBooleanProperty("EnableBrowserAcceleration");
            }
            set 
            {
                OnPropertyAccessed("Enabled");
                m_obj.SetBooleanProperty("EnableBrowserAcceleration", value);
                OnPropertyModified("Enabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether JPEG (lossy) compression is configured to be used compress browser traffic. 
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual bool JpegCompressionEnabled
        {
            get 
            {
                OnPropertyAccessed("JpegCompressionEnabled");
                return m_obj.GetBooleanProperty("BACompressJPEG");
            }
            set 
            {
                OnPropertyAccessed("JpegCompressionEnabled");
                m_obj.SetBooleanProperty("BACompressJPEG", value);
                OnPropertyModified("JpegCompressionEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the level of JPEG compression applied. The available levels are None, Minimum, Medium, and Maximum. 
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual CompressionLevel JpegCompressionLevel
        {
            get 
            {
                OnPropertyAccessed("JpegCompressionLevel");
                // The store holds an int that ImaUtil maps to CompressionLevel. The getter and
                // setter must use matching conversions so that a level read back equals the one
                // written.
                return ImaUtil.ConvertToCompressionLevel(m_obj.GetIntProperty("BACompressionLevel"));
            }
            set 
            {
                OnPropertyAccessed("JpegCompressionLevel");
                m_obj.SetIntProperty("BACompressionLevel", ImaUtil.ConvertToCompressionLevel(value));
                OnPropertyModified("JpegCompressionLevel");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether variable JPEG image compression is used.
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual bool VariableImageCompression
        {
            get 
            {
                OnPropertyAccessed("VariableImageCompression");
                return m_obj.GetBooleanProperty("BAAdaptiveCompression");
            }
            set 
            {
                OnPropertyAccessed("VariableImageCompression");
                m_obj.SetBooleanProperty("BAAdaptiveCompression", value);
                OnPropertyModified("VariableImageCompression");
            }
        }

        #endregion
        //--------------------------------------------------------------------------
        #region ISerializable Members

        // For Serialization with .NET Remoting
		[ SecurityPermission(SecurityAction.LinkDemand, 
            Flags=SecurityPermissionFlag.SerializationFormatter) ]
        [ SecurityPermission(SecurityAction.Demand, 
            SerializationFormatter=true) ]
        [ System.Runtime.InteropServices.ComVisible(false) ]
        public override void GetObjectData(SerializationInfo info, 
            StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion        
    }
    #endregion
    //-------------------------------------------------------------------------
    #region FlashAcceleration

    /// <summary>
    /// The class that represents the flash acceleration settings.
    /// </summary>
    [ Serializable ]
    public class FlashAcceleration : PropertyObject
    {
        //-----------------------------------------------------------------------
        protected internal FlashAcceleration()	
        {
        }

        protected FlashAcceleration(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        //-----------------------------------------------------------------------
        #region PropertyGroup Implementation

        internal void InitPropertyGroup(int groupId, XmlDataObj obj) 
        {
            switch(groupId) 
            {
                case 1 : m_obj = obj; break;
            }
        }

        #endregion
        //-----------------------------------------------------------------------
        #region Property Definition

        private XmlDataObj m_obj;

        /// <summary>
        /// Gets or sets a value indicating whether or not flash acceleration is enabled.
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual bool Enabled
        {
            get 
            {
                OnPropertyAccessed("Enabled");
                return m_obj.GetBooleanProperty("EnableFlashAcceleration");
            }
            set 
            {
                OnPropertyAccessed("Enabled");
                m_obj.SetBooleanProperty("EnableFlashAcceleration", value);
                OnPropertyModified("Enabled");
            }
        }

        /// <summary>
        /// Gets or sets the level of optimization for flash animations in load-balancing and application farm scenarios. Supported values are Medium and Maximum. 
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual FlashAnimationOptimization OptimizationLevel
        {
            get 
            {
                OnPropertyAccessed("OptimizationLevel");
                // Uses the same int-to-enum round trip as JpegCompressionLevel, here through
                // FlashAnimationOptimization. Both conversion directions must stay in step.
                return ImaUtil.ConvertToFlashAnimationOptimization(m_obj.GetIntProperty("FAOptimizationLevel"));
            }
            set 
            {
                OnPropertyAccessed("OptimizationLevel");
                m_obj.SetIntProperty("FAOptimizationLevel", ImaUtil.ConvertToFlashAnimationOptimization(value));
                OnPropertyModified("OptimizationLevel");
            }
        }

        #endregion
        //--------------------------------------------------------------------------
        #region ISerializable Members

        // For Serialization with .NET Remoting
		[ SecurityPermission(SecurityAction.LinkDemand, 
            Flags=SecurityPermissionFlag.SerializationFormatter) ]
        [ SecurityPermission(SecurityAction.Demand, 
            SerializationFormatter=true) ]
        [ System.Runtime.InteropServices.ComVisible(false) ]
        public override void GetObjectData(SerializationInfo info, 
            StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion        
    }
    #endregion
    //-------------------------------------------------------------------------
    #region MultimediaAcceleration

    /// <summary>
    /// The class that represents the multimedia acceleration settings.
    /// </summary>
    [ Serializable ]
    public class MultimediaAcceleration : PropertyObject
    {
        //-----------------------------------------------------------------------
        protected internal MultimediaAcceleration()	
        {
        }

        protected MultimediaAcceleration(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        //-----------------------------------------------------------------------
        #region PropertyGroup Implementation

        internal void InitPropertyGroup(int groupId, XmlDataObj obj) 
        {
            switch(groupId) 
            {
                case 1 : m_obj = obj; break;
            }
        }

        #endregion
        //-----------------------------------------------------------------------
        #region Property Definition

        private XmlDataObj m_obj;

        /// <summary>
        /// Gets or sets a value indicating whether or not multimedia acceleration is enabled.
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual bool Enabled
        {
            get 
            {
                OnPropertyAccessed("Enabled");
                return m_obj.GetBooleanProperty("EnableMultimediaAcceleration");
            }
            set 
            {
                OnPropertyAccessed("Enabled");
                m_obj.SetBooleanProperty("EnableMultimediaAcceleration", value);
                OnPropertyModified("Enabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the server default buffer size is used. 
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual bool UseDefaultBuffer
        {
            get 
            {
                OnPropertyAccessed("UseDefaultBuffer");
                return m_obj.GetBooleanProperty("MAUseDefaultBufferSize");
            }
            set 
            {
                OnPropertyAccessed("UseDefaultBuffer");
                m_obj.SetBooleanProperty("MAUseDefaultBufferSize", value);
                OnPropertyModified("UseDefaultBuffer");
            }
        }

        /// <summary>
        /// Gets or sets a value indication the server's custom buffer size (in seconds), which could be set in the server property "MABufferSize" to use it. The value of the server default socket buffer size may be configured to any value between 1 and 30 seconds, with a default of 10 seconds. The custom buffer size is ignored if the server default buffer size is used.
        /// </summary>
        [PropertyGroup(1)]
        public virtual int CustomBufferSeconds
        {
            get
            {
                OnPropertyAccessed("CustomBufferSeconds");
                // The value is in seconds. The 1 to 30 range given in the summary is not checked
                // here; any int is stored as given.
                return m_obj.GetIntProperty("MABufferSize");
            }
            set
            {
                OnPropertyAccessed("CustomBufferSeconds");
                m_obj.SetIntProperty("MABufferSize", value);
                OnPropertyModified("CustomBufferSeconds");
            }
        }

        #endregion
        //--------------------------------------------------------------------------
        #region ISerializable Members

        // For Serialization with .NET Remoting
		[ SecurityPermission(SecurityAction.LinkDemand, 
            Flags=SecurityPermissionFlag.SerializationFormatter) ]
        [ SecurityPermission(SecurityAction.Demand, 
            SerializationFormatter=true) ]
        [ System.Runtime.InteropServices.ComVisible(false) ]
        public override void GetObjectData(SerializationInfo info, 
            StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion        
    }
    #endregion
    
    //-------------------------------------------------------------------------
    #region SpeedScreen

    /// <summary>
    /// The class that represents the speed screen settings.
    /// </summary>
    [ Serializable ]
    public class SpeedScreen : PropertyObject
    {
        //-----------------------------------------------------------------------
        protected internal SpeedScreen()	
        {
            // The children are created here so that InitPropertyGroup can forward to them. Each
            // has no store until a group is initialized.
            m_browserAcceleration = new BrowserAcceleration();
            m_flashAcceleration = new FlashAcceleration();
            m_multimediaAcceleration = new MultimediaAcceleration();
        }

        /// <summary>
        /// The child fields are assigned only by the other constructor. Here all state restoring is
        /// left to PropertyObject.
        /// </summary>
        protected SpeedScreen(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        //-----------------------------------------------------------------------
        #region PropertyGroup Implementation

        internal void InitPropertyGroup(int groupId, XmlDataObj obj) 
        {
            // The same id and store go to all three children, and each keeps only group 1. As a
            // result, one XmlDataObj backs the browser, flash and multimedia settings together.
            // The order of these calls does not matter because each child only stores a reference.
            m_browserAcceleration.InitPropertyGroup(groupId, obj);
            m_flashAcceleration.InitPropertyGroup(groupId, obj);
            m_multimediaAcceleration.InitPropertyGroup(groupId, obj);
        }

        #endregion
        //-----------------------------------------------------------------------
        #region Property Definition

        BrowserAcceleration m_browserAcceleration;
        /// <summary>
        /// These are assigned only in the constructor. The properties below have no setters, so
        /// callers change the children's settings but cannot replace the children.
        /// </summary>
        FlashAcceleration m_flashAcceleration;
        MultimediaAcceleration m_multimediaAcceleration;

        /// <summary>
        /// Returns a BrowserAcceleration object that represents the browser acceleration setting.
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual BrowserAcceleration BrowserAcceleration
        {
            // Returns the same instance on every call. Changes made through it are reported by
            // that child's OnPropertyModified, not by SpeedScreen.
            get
            {
                OnPropertyAccessed("BrowserAcceleration");
                return m_browserAcceleration;
            }
        }

        /// <summary>
        /// Returns a FlashAcceleration object that represents the flash acceleration setting.
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual FlashAcceleration FlashAcceleration
        {
            get
            {
                OnPropertyAccessed("FlashAcceleration");
                return m_flashAcceleration;
            }
        }

        /// <summary>
        /// Returns a MultimediaAcceleration object that represents the multimedia acceleration setting.
        /// </summary>
        [ PropertyGroup(1) ]
        public virtual MultimediaAcceleration MultimediaAcceleration
        {
            get
            {
                OnPropertyAccessed("MultimediaAcceleration");
                return m_multimediaAcceleration;
            }
        }

        #endregion
        //--------------------------------------------------------------------------
        #region ISerializable Members

        // For Serialization with .NET Remoting
		[ SecurityPermission(SecurityAction.LinkDemand, 
            Flags=SecurityPermissionFlag.SerializationFormatter) ]
        [ SecurityPermission(SecurityAction.Demand, 
            SerializationFormatter=true) ]
        [ System.Runtime.InteropServices.ComVisible(false) ]
        public override void GetObjectData(SerializationInfo info, 
            StreamingContext context)
        {
            // Adds nothing to what PropertyObject writes.
            base.GetObjectData(info, context);
        }
        #endregion        
    }
    #endregion
    //------------------------------------------------------------------------
    #region UseCommonFarmSettings

    /// <summary>
    /// The class that represents the attributes setting with respsect to settings on the server-farm that it joins.
    /// </summary>
    [ Serializable ]
    public class UseCommonFarmSettings : PropertyObject
    {
        //-----------------------------------------------------------------------
        protected internal UseCommonFarmSettings()	
        {
        }

        protected UseCommonFarmSettings(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        //-----------------------------------------------------------------------
		#region PropertyGroup Implementation

        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            // Group 1 backs LicenseServer and group 0x100 backs Hmr. Any other id is ignored.
            switch(groupId) 
            {
                case 1: m_obj = obj; break;
                case 0x100: m_objHmr = obj; break;
            }
        }
        
		#endregion
		//-----------------------------------------------------------------------
		#region Property Definition

		private XmlDataObj m_obj;
        /// <summary>
        /// Stays null until group 0x100 is initialized, so Hmr fails before that even when group 1
        /// has been set.
        /// </summary>
        private XmlDataObj m_objHmr;

        /// <summary>
        /// Hides only Hmr, and only on Css farms. Every other property, and Hmr on any other farm
        /// type, is reported as supported. Each call needs a keyed object with a farm connection.
        /// </summary>
        protected override bool IsSupported(PropertyInfo prop)
        {
            if ((GetKeyedObject().FarmConnection.FarmType == ProductTypes.Css) && 
                (prop.Name == "Hmr")) 
            {
                return false;
            }

            return true;
        }

        ///<summary>
        /// Enables HMR settings from farm.
        ///</summary>
        [ PropertyGroup(0x100) ]
        public virtual bool Hmr
        {
            get
            {
                // The farm check runs before the access is recorded, so a rejected read records no
                // access.
                GetKeyedObject().FarmConnection.ThrowIfNotCps();

                OnPropertyAccessed("Hmr");
                // Read from the 0x100 store, not from m_obj.
                return m_objHmr.GetBooleanProperty("UseFarmHcaSettings");
            }
            set
            {
                OnPropertyAccessed("Hmr");
                m_objHmr.SetBooleanProperty("UseFarmHcaSettings", value);
                OnPropertyModified("Hmr");
            }
        }

        ///<summary>
        /// Enables the setting of the license server from the farm.
        ///</summary>
        [ PropertyGroup(1) ]
        public virtual bool LicenseServer
        {
            get
            {
                OnPropertyAccessed("LicenseServer");
                return m_obj.GetBooleanProperty("UseFarmLicenseServerSetting");
            }
            set
            {
                OnPropertyAccessed("LicenseServer");
                m_obj.SetBooleanProperty("UseFarmLicenseServerSetting", value);
                OnPropertyModified("LicenseServer");
            }
        }

		#endregion
        //--------------------------------------------------------------------------
        #region ISerializable Members

        // For Serialization with .NET Remoting
		[ SecurityPermission(SecurityAction.LinkDemand, 
            Flags=SecurityPermissionFlag.SerializationFormatter) ]
        [ SecurityPermission(SecurityAction.Demand, 
            SerializationFormatter=true) ]
        [ System.Runtime.InteropServices.ComVisible(false) ]
        public override void GetObjectData(SerializationInfo info, 
            StreamingContext context)
        {
            // Adds nothing to what PropertyObject writes.
            base.GetObjectData(info, context);
        }
        #endregion
    }
    #endregion
}
