using System;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Tasks.Legacy;
using Obrotro.CMI.DWExtension.Tasks.Server;

namespace Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertTAPI
{
    #region The cmo

    /// <summary>
    /// Farm-wide alert for TAPI failures. Severity is always Major whatever state the constructor
    /// receives, and AffectedObjectType is always the farm type.
    /// </summary>
    [Serializable()]
    public class Cmo : FarmWideAlertsCmo
    {

        #region member data

        // Stable GUID identifying a TAPI failure on an identified server
        static readonly Guid GUID = new Guid( "{35CC0C23-BD8C-48cd-B0F5-DB96FB2A9562}" );  // Don't change!! See ComponentState.GetAffectedCmo()
        
        #endregion
        
        #region construction
		/// <summary>
		/// Builds a live alert for one affected object; its identifier is derived from that
		/// object's identifier.
		/// </summary>
		public Cmo( ICmo affectedObject, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm, Server.Cmo serverCmo, AlarmState state, DWCmiExtension extension) : 
			base (affectedObject, farm, serverCmo, state, CmoType.Instance, extension) 
		{
		}

		/// <summary>
		/// Takes no affected object. While AffectedObject is null, the identifier is the prototype
		/// form.
		/// </summary>
		public Cmo( DWCmiExtension extension) : 
			base (CmoType.Instance, extension) 
		{
		}

        #endregion

        #region properties
        
        public override Guid AlertTypeGUID 
        {
            get { return GUID; }
        }

        public override string GlobalObjectIdentifier
		{
                get 
                {
					//<XA> XA DPM may write to the RMSDB from any XA machine. This object therefore is created both on this farm and
					// on others, and has the same GUID. To prevent discovery errors with the same named object being created under
					// two branches of the tree merge the object GUID id with the guid of the 'associated' server rather than the
					// farm.
					if ( AffectedObject != null )
					{
						// For example, an affected object with identifier "S1" gives
						// "RMTAPIALERT_S1".
						return "RMTAPIALERT_" + AffectedObject.GlobalObjectIdentifier;
					}
					else
					{
                        // All prototypes share this one identifier.
                        return "RMTAPIALERT_PROTOTYPE";
					}
					//</XA>
				}
		}
        
        public override string Name 
        {
            get 
            {
                return LocalisedString.Load("$FarmAlertTAPICmoName");
            }
        }

        public override string LocalisedDescription 
        {
            get 
            {
                return LocalisedString.Load("$FarmAlertTAPICmoDescription");
            }
        }
        
        public override AlarmState Severity 
        {
            get 
            {
                return AlarmState.Major;
            }
        }
        
        public override ICboType AffectedObjectType  
        {
            get 
            {
                return Farm.CmoType.Instance;
            }
        }
        #endregion
    }
    #endregion
}
