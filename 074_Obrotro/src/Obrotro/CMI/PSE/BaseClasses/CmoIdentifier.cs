namespace Obrotro.CMI.PSE.BaseClasses
{
    using System;

    using Obrotro.CMI.PSE.Cmo.App;
    using Obrotro.CMI.PSE.Cmo.AppFolder;
    using Obrotro.CMI.PSE.Cmo.Farm;
    using Obrotro.CMI.PSE.Cmo.Server;
    using Obrotro.CMI.PSE.Cmo.ServerFolder;

    /// <summary>
    /// Identifier rendered as "Type:FarmName:UniqueSuffix", with implicit conversions to and from
    /// string.
    /// </summary>
    public abstract class CmoIdentifier
    {
        public const char SEPARATOR = ':';


        private CmoTypeName m_type;
        /// <summary>
        /// Defaults to empty, so an identifier without a farm renders as "TYPE::suffix".
        /// </summary>
        private string m_farmName = "";

        protected CmoIdentifier(CmoTypeName type)
        {
            Type = type;
        }

        protected CmoIdentifier(CmoTypeName type, string farmName)
        {
            Type = type;
            FarmName = farmName;
        }
        #region public properties
        /// <summary>
        /// Gets the 'globalObjectIdentifier'. The 'globalObjectIdentifier' uniquly 
        /// identifies the CMO within a CMI instance.
        /// This Identifier is fully calculated out of the cmo.Type, cmo.FarmName and cmo.UniqueSuffix.
        /// This is the Gobal Object Identifier.
        /// </summary>
        public string GlobalObjectIdentifier
        {
            get
            {
                // A SERVER in farm "F1" with suffix "S2" gives "SERVER:F1:S2". A suffix that
                // itself contains ':' comes back from ParseGuid as several parts.
                return Type.ToString() + SEPARATOR + FarmName + SEPARATOR + UniqueSuffix; 
            }
        }

        public CmoTypeName Type
        {
            get
            {
                return m_type;
            }
            private set
            {
                m_type = value;
            }
        }

        public string FarmName
        {
            get
            {
                return m_farmName;
            }
            private set
            {
                m_farmName = value;
            }
        }

        public abstract string UniqueSuffix { get; }
        #endregion
        #region protected methods
        /// <summary>
        /// Parses the specified goid.
        /// </summary>
        /// <param name="goid">The goid.</param>
        /// <returns>Attribute for the Construction of the GUID object, which can used in the constructor.</returns>
        protected string[] ParseGuid(string goid)
        {
            if (goid == null)
                throw new ArgumentNullException("goid");

            // Sets FarmName as a side effect. At least two parts are needed or attributes[1]
            // throws. "SERVER:F1:a:b" sets "F1" and returns {"a","b"}; "SERVER:F1" returns an
            // empty array.
            string[] attributes = goid.Split(new char[] { SEPARATOR });

            // first is the ident type, second is the cluster name and the others are context parameters.
            FarmName = attributes[1];
            string[] parameters = new string[attributes.Length - 2];
            if (attributes.Length - 2 > 0)
            {
                Array.Copy(attributes, 2, parameters, 0, parameters.Length);
            }
            return parameters;
        }

        /// <summary>
        /// Converts the goid to the correct type.
        /// </summary>
        /// <param name="goid">The goid.</param>
        public static CmoIdentifier ConvertGoid(string goid)
        {
            if (goid== null)
                throw new ArgumentNullException("goid");

            // A goid without ':' makes IndexOf return -1, and Substring throws
            // ArgumentOutOfRangeException. A type name not listed below throws
            // NotSupportedException.
            string typeString = goid.Substring(0,goid.IndexOf(CmoIdentifier.SEPARATOR));
            switch ((CmoTypeName)Enum.Parse(typeof(CmoTypeName), typeString))
            {
                case CmoTypeName.FARM:
                    {
                        return new FarmCmoIdentifier(goid);
                    }
                case CmoTypeName.APPFOLDER:
                    {
                        return new AppFolderCmoIdentifier(goid);
                    }
                case CmoTypeName.SERVERFOLDER:
                    {
                        return new ServerFolderCmoIdentifier(goid);
                    }
                case CmoTypeName.MFAPP:
                    {
                        return new AppCmoIdentifier(goid);
                    }
                case CmoTypeName.SERVER:
                    {
                        return new ServerCmoIdentifier(goid);
                    }
                default:
                    {
                        throw new NotSupportedException("Cannot parse GOID: " + goid);
                    }
            }
        }
        #endregion
        #region public operators
        /// <summary>
        /// Converts CMO identifier to a string.
        /// </summary>
        /// <param name="cmoi">The CMOI.</param>
        public static implicit operator string(CmoIdentifier cmoi)
        {
            // A null identifier throws instead of converting to a null string.
            if (cmoi == null)
                throw new ArgumentNullException("cmoi");

            return cmoi.ToString();
        }

        /// <summary>
        /// Converts to a string representation.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return this.GlobalObjectIdentifier;
        }

        /// <summary>
        /// Converts string to a CMO identifier.
        /// </summary>
        /// <param name="goid">The goid.</param>
        public static implicit operator CmoIdentifier(string goid)
        {
            // A null string reaches ConvertGoid, which throws ArgumentNullException.
            return CmoIdentifier.FromString(goid);
        }

        /// <summary>
        /// Converts string to a CMO identifier.
        /// </summary>
        /// <param name="goid">The goid.</param>
        /// <exception cref="ArgumentNullException">goid is null</exception>
        /// <exception cref="NotSupportedException">goid is not supported</exception>        
        public static CmoIdentifier FromString(string goid)
        {            
            return ConvertGoid(goid);
        }
        #endregion
    }
}
