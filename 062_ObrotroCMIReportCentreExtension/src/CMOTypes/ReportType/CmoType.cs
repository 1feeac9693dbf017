using System;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.ReportType {
    /// <summary>
    /// Single shared descriptor for report type CMOs. Serialising writes only a helper that
    /// resolves back to Instance, so deserialising never yields a second CmoType.
    /// </summary>
    [Serializable]
    public class CmoType : ICboType, ISerializable
    {
        #region C'tors

        private CmoType()
        {
            // c_Tasks is static but filled here. This constructor runs once, from the static
            // constructor.
            c_Tasks = new CollectionOfICmiTask();

			// These tasks can only be performed over a type directory collection	

			c_Tasks.Add(new GenerateTask());
			c_Tasks.Add(new CreateSpecTask());
        }

        static CmoType()
        {
            c_Instance = new CmoType();
        }
        #endregion

        #region Fields
        static private CmoType c_Instance;
        static private CollectionOfICmiTask c_Tasks;
        #endregion

        #region Public Properties
        /// <summary>
        /// type name of the cmo type for deserialisation etc.
        /// </summary>
        public string Name
        {
            // Matches the prefix used in Cmo.GlobalObjectIdentifier.
            get { return "RCTYPE"; }
        }

        static internal CmoType Instance 
        {
            get { return c_Instance; }
        }

        // the 'friendly' name of the CMO.
        public string LocalisedName
        {
            get { return LocalisedString.Load("ReportCentre_Global_", "$ReportTypeName"); }
        }

        /// <summary>
        /// CMO's of one instance of this CMO Type are not allowed to be collected into a collection.
        /// </summary>
        public bool IsCollection
        {
            get {return false;}
        }

        public CollectionOfICmiTask Tasks
        {
            get {return c_Tasks;}
        }

        public Type Type // the type of the CMO that this CmoType describes
        {
            get { return typeof(Cmo); }
        }
        #endregion

		#region ISerializable Members
		void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctx)
		{
			// Only the helper type is recorded; no field data is written.
			info.SetType(typeof(CmoType.SerialisationHelper));
		}

		[Serializable]
		private class SerialisationHelper : System.Runtime.Serialization.IObjectReference
		{
			public object GetRealObject(System.Runtime.Serialization.StreamingContext ctx)
			{
				// Hands back the existing singleton in place of a deserialised copy.
				return CmoType.Instance;
			}
		}
		#endregion

	}
}
