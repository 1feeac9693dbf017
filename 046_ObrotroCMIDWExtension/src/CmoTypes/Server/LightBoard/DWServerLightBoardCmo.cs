/*
 * Defines a status row showing whether a server is connecting, down or in error, and its type
 * descriptor. The constructor takes the state and picks the message and icon. The two-argument
 * error constructor runs it first and then replaces the message with formatted error text. Name
 * and GlobalObjectIdentifier are read from the wrapped server, so a row needs a non-null server.
 * Every icon property draws from one stored icon ID.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;

using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.Tasks.Server;
using Obrotro.CMI.DWExtension.Localisation; 

namespace Obrotro.CMI.DWExtension.CmoTypes.Server.LightBoard
{	
    [Serializable]
    public class Cmo : CmoBase, ISerializable
    {
        /// <summary>
        /// Each value selects a message resource and an icon in the constructor's switch.
        /// </summary>
        public enum LightBoardServerState
        {
            Connecting,
            Error,
            Down
        }

        private CmoTypes.Server.Cmo m_Server;
        private LightBoardServerState m_State; 
        /// <summary>
        /// Connecting and Down set this in the constructor; for Error it stays null unless the
        /// three-argument constructor sets it.
        /// </summary>
        private string m_Message;

        /// <summary>
        /// Read by all four icon getters, so one state gives the same icon in every view.
        /// </summary>
        private DWIconLibrary.IconId m_SmallImageID;

        public Cmo(CmoTypes.Server.Cmo server, LightBoardServerState state) : base(CmoType.Instance)
        {

            m_Server = server;
            m_State = state;

            switch (state)
            {
                case LightBoardServerState.Connecting:
                    m_Message = LocalisedString.Load("$ServerConnectingCmoDescription");
                    m_SmallImageID = DWIconLibrary.IconId.INFO;
                    break;
                case LightBoardServerState.Down:
                    m_Message = LocalisedString.Load("$ServerDownCmoDescription");
                    m_SmallImageID = DWIconLibrary.IconId.UNREACHABLE;
                    break;
                // No message is set here; the error constructor supplies one after this
                // constructor returns.
                case LightBoardServerState.Error:
                    m_SmallImageID = DWIconLibrary.IconId.RED_STATE;
                    break;
            }
        }

        /// <summary>
        /// Chains to the Error case for the icon, then formats message and details into the error
        /// resource text.
        /// </summary>
        public Cmo(CmoTypes.Server.Cmo server, string message, string details) : this(server, LightBoardServerState.Error)
        {
            m_Message = LocalisedString.Load("$ServerErrorCmoDescription", message, details);
        }

        [CmiDetailColumnAttribute(1 /* Display order*/, 100 /* width */, "ServerName" /* Name res */)]
        public override string Name
        {
            get
            {
                // Comes straight from the server, so the row's name follows the server's name.
                return m_Server.Name; 
            }
        }
        [CmiDetailColumnAttribute(2 /* Display order*/, 800 /* width */, "ServerMessage" /* Name res */)]
        public override string LocalisedDescription
        {
            get
            {
                return m_Message; 
            }
        }
        public override string GlobalObjectIdentifier
        {
            get
            {
                // A server with identifier X gives STATUS_X, one status identity per server.
                return "STATUS_" + m_Server.GlobalObjectIdentifier; 
            }
        }
        public override Image LargeIcon
        {
            get
            {

                // Large views reuse the small image for this row.
                return SmallIcon;
            }
        }
        public override Image LargeIcon16Colors
        {
            get
            {
                return SmallIcon;
            }
        }
        public override Image SmallIcon
        {
            get
            {
                // false picks the normal small image, and true below picks the 16-colour form.
                return DWIconLibrary.GetSmallImage(m_SmallImageID, false); 
            }
        }
        public override Image SmallIcon16Colors
        {
            get
            {
                return DWIconLibrary.GetSmallImage(m_SmallImageID, true);
            }
        }

        #region ISerializable Members

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
           // nothing to do 
        }

        #endregion
    }

    public class CmoType : ICboType
    {
        /// <summary>
        /// Created once in the static constructor along with c_Tasks.
        /// </summary>
        private static CmoType c_Instance;
        /// <summary>
        /// Static and never filled, so Tasks returns the same empty collection for the singleton.
        /// </summary>
        private static CollectionOfICmiTask c_Tasks;

        static CmoType()
        {
            c_Instance = new CmoType();
            c_Tasks = new CollectionOfICmiTask();
        }
        private CmoType()
        {
        }
        public static CmoType Instance { get{ return c_Instance; } }
        #region ICboType Members

        public string Name { get { return "DWLBS"; } }
        public string LocalisedName{ get { return LocalisedString.Load("$MetricCmoTypeName"); } }
        public bool IsCollection { get{ return false; } }
        public CollectionOfICmiTask Tasks{ get{ return c_Tasks; } }
        public Type Type{ get{ return typeof(Cmo); } }

        #endregion
    }
}
