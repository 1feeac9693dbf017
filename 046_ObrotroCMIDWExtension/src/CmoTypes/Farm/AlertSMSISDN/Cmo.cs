/*
 * Alert object for the SMS ISDN farm-wide alert kind, paired with the CmoType singleton of its
 * namespace through both base constructor calls. With an affected object it carries farm, server
 * and alarm state; without one it acts as a prototype. Name and description are looked up by
 * localisation key, and severity is always yellow.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;

using CMORoot = Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo;

namespace Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSMSISDN
{	
	[Serializable]
	public class Cmo : FarmWideAlertsCmo
	{
		/// <summary>
		/// Constant alert-type GUID shared by all instances of this class.
		/// </summary>
		private static readonly Guid GUID = new Guid("{4A9EEEFA-2C2F-4f38-864A-224D2E9D48D5}");

		public Cmo(ICmo affectedObject, CMORoot farm, CmoTypes.Server.Cmo serverCmo, AlarmState state, DWCmiExtension extension)
			: base (affectedObject, farm, serverCmo, state, CmoType.Instance, extension)
		{}

		public Cmo(DWCmiExtension extension)
			: base (CmoType.Instance, extension)
		{}

		public override Guid AlertTypeGUID
		{
			get
			{
				return GUID;
			}
		}

		public override string GlobalObjectIdentifier
		{
			get
			{
				if (AffectedObject == null)
				{
					// A null affected object gives the identifier RMSMSISDNALERT_PROTOTYPE.
					return "RMSMSISDNALERT" + "_" + "PROTOTYPE";
				}
				else
				{
					// Appending the affected object's identifier keeps identifiers distinct per
					// object, e.g. RMSMSISDNALERT_X for an object identified as X.
					return "RMSMSISDNALERT" + "_" + AffectedObject.GlobalObjectIdentifier;
				}
			}
		}

		public override string Name
		{
			get
			{
				return LocalisedString.Load("$FarmAlertSMSISDNCmoName");
			}
		}

		public override string LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("$FarmAlertSMSISDNCmoDescription");
			}
		}

		public override AlarmState Severity
		{
			get
			{
				return AlarmState.Yellow;
			}
		}

		public override ICboType AffectedObjectType
		{
			get
			{
				// Reports the farm type as the affected object's type, matching the CMORoot farm
				// passed to the full constructor.
				return CmoTypes.Farm.CmoType.Instance;
			}
		}
	}
}
