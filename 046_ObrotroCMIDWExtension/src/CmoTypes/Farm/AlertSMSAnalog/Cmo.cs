/*
 * Defines the alert object for one farm-wide alert kind. It builds on FarmWideAlertsCmo, and both
 * constructors hand the base the singleton CmoType from this namespace. The full constructor
 * carries the affected object, farm, server Cmo and alarm state. The one-argument constructor
 * passes only the type and extension. Identifier, name, description, severity and affected-object
 * type all come from constants or localised resource keys.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;

using CMORoot = Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo;

namespace Obrotro.CMI.DWExtension.CmoTypes.Farm.AlertSMSAnalog
{	
	[Serializable]
	public class Cmo : FarmWideAlertsCmo
	{
		/// <summary>
		/// Fixed per-class value returned by AlertTypeGUID, so every instance of this alert kind
		/// reports the same GUID.
		/// </summary>
		private static readonly Guid GUID = new Guid("{B003FD45-AEAB-426b-8F59-564A50AB2B18}");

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
					// With no affected object, such as an instance made by the one-argument
					// constructor, the identifier is the fixed RMSMSANALOGALERT_PROTOTYPE.
					return "RMSMSANALOGALERT" + "_" + "PROTOTYPE";
				}
				else
				{
					// Otherwise the affected object's identifier is appended, so an object
					// identified as X gives RMSMSANALOGALERT_X, one identifier per affected
					// object.
					return "RMSMSANALOGALERT" + "_" + AffectedObject.GlobalObjectIdentifier;
				}
			}
		}

		public override string Name
		{
			get
			{
				return LocalisedString.Load("$FarmAlertSMSAnalogCmoName");
			}
		}

		public override string LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("$FarmAlertSMSAnalogCmoDescription");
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
				// The affected object is described by the farm's CmoType, not by this alert's own
				// type.
				return CmoTypes.Farm.CmoType.Instance;
			}
		}
	}
}
