using System;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Tasks.Server;

namespace Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSDBImport
{
    #region The cmo

    /// <summary>
    /// Farm-wide alert for SDB import errors. Severity is always Major whatever state the
    /// constructor receives, and AffectedObjectType is always the farm type.
    /// </summary>
    [Serializable()]
    public class Cmo : FarmWideAlertsBaseCmo
    {

        #region member data

        // Stable GUID identifying a SDB import error on an identified server
        static readonly Guid GUID = new Guid( "{669D05D7-EAD3-445f-8CF1-2D409A14E0AC}" ); // Don't change!! See ComponentState.GetAffectedCmo()
        
        #endregion
        
        #region construction

		/// <summary>
		/// Builds a live alert for one affected object; its identifier is derived from the
		/// associated server's identifier.
		/// </summary>
		public Cmo( ICmo affectedObject, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm, Server.Cmo serverCmo, AlarmState state, DWCmiExtension extension) :
			base ( affectedObject, farm, serverCmo, state, CmoType.Instance, extension) 
		{
		}

		/// <summary>
		/// Takes no affected object. While AffectedObject is null, the identifier is the prototype
		/// form.
		/// </summary>
		public Cmo( DWCmiExtension extension) :
			base ( CmoType.Instance, extension) 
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
                get {
                    //<XA> XA DPM may write to the RMSDB from any XA machine. This object therefore is created both on this farm and
                    // on others, and has the same GUID. To prevent discovery errors with the same named object being created under
                    // two branches of the tree merge the object GUID id with the guid of the 'associated' server rather than the
                    // farm.
                    if ( AlertRaisedBy != null )
                    {
                        // For example, an associated server with identifier "S1" gives
                        // "RMSDBIMPORTALERT_S1", so each server gets its own entry whichever farm
                        // creates it.
                        return "RMSDBIMPORTALERT_" + AlertRaisedBy.GlobalObjectIdentifier;
                    }
                    else if ( AffectedObject != null )
                    {
                        return "RMSDBIMPORTALERT_" + AffectedObject.GlobalObjectIdentifier;
                    }
                    else
                    {
                        // All prototypes share this one identifier.
                        return "RMSDBIMPORTALERT_PROTOTYPE";
                    }
                    //</XA>
				}
		}
        
        public override string Name 
        {
            get 
            {
                return LocalisedString.Load("$FarmAlertSDBImportCmoName");
            }
        }

        public override string LocalisedDescription 
        {
            get 
            {
                return LocalisedString.Load("$FarmAlertSDBImportCmoDescription");
            }
        }

        public override AlarmState Severity 
        {
            get 
            {
                // SDB Import errors are not wholly fatial - though may indicate a serious error in the system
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
