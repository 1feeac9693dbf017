/*
 * Wraps a report specification as a CMO whose name, report type, description and last-modified
 * date fill the detail columns. It pairs that CMO with a singleton type object that holds the
 * tasks offered for it. Cmo keeps the specification and tracks each roll-over control it creates.
 * SpecificationChanged swaps in a new specification and refreshes the tracked controls, and a
 * control's Disposed handler removes it from the list; the list is locked for each add, refresh
 * pass and removal. CmoType is built once in its static constructor, and serialising it writes
 * only a helper that resolves back to that instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec
{
	#region Report CMO

	/// <summary>
	/// A Report Specification CMO
	/// </summary>
	[Serializable]
	class Cmo : CmoBase
	{
        // Needed to instance CMOs (would be better if this class derived from TypedCmoBase, but it cannot be a generic)
        public Cmo(ReportSpecification spec) : base(CmoType.Instance)
        {
            m_spec = spec;
            m_rollOverControls = new CollectionOfRollOverControl();
        }

        #region ### Properties

        #region --- Static large icons (images) ---

        private static readonly Image c_LargeIcon =
            IconLibrary.GetLargeImage(IconLibrary.IconID.Specification, false);

        private static readonly Image c_SmallIcon =
            IconLibrary.GetSmallImage(IconLibrary.IconID.Specification, false);

        private static readonly Image c_LargeIcon16Color =
            IconLibrary.GetLargeImage(IconLibrary.IconID.Specification, true);

        private static readonly Image c_SmallIcon16Color =
            IconLibrary.GetSmallImage(IconLibrary.IconID.Specification, true);

        #endregion

        [CmiDetailColumn(1, 200, "ReportCentre_Global_SpecCMO_NameColumn")]
        public override string Name
        {
            get { return m_spec.Name; }
        }

        public override string GlobalObjectIdentifier
        {
            // The prefix matches CmoType.Name, so a specification named Weekly gets the identifier
            // "RCSPEC:Weekly".
            get { return "RCSPEC:" + m_spec.Name; }
        }

        [CmiDetailColumn(2, 200, "ReportCentre_Global_SpecCMO_ReportTypeColumn")]
        public string ReportType
        {
            get { return m_spec.ReportTypeName; }
        }

        [CmiDetailColumn(3, 250, "ReportCentre_Global_SpecCMO_DescriptionColumn")]
        public override string LocalisedDescription
        {
            // Each CRLF pair becomes "..." followed by a null character, so "Line1\r\nLine2" is
            // returned as "Line1...\0Line2"; a description without line breaks is returned
            // unchanged.
            get { return m_spec.Description.Replace("\r\n", "...\0"); }
        }

        /// <summary>
        /// Unlike the other columns, this one asks for a descending default sort order.
        /// </summary>
        [CmiDetailColumn(4, 150, "ReportCentre_Global_SpecCMO_LastModifiedColumn", DefaultColumnSortOrder.Descending)]
        public DateTime LastModified
        {
            get { return m_spec.LastModified; }
        }

        public ReportSpecification Specification
        {
            get { return m_spec; }
        }

        public override CollectionOfICmiTask Tasks
        {
            // The task list is the static one shared through CmoType, so every specification CMO
            // offers the same task objects in the order the static constructor added them.
            get { return CboType.Tasks; }
        }

        public override bool IsTransient
        {
            // CMOs representing external and dynamic objects should return true.
            get { return true; }
        }

        #endregion

        #region --- Other public methods ---

        public override bool HasRollOverControl(out string localisedId)
        {
            // The localised "$Summary" string is the label, and the method reports that a
            // roll-over control exists for every specification.
            localisedId = LocalisedString.LoadGlobal("$Summary");
            return true;
        }

        public override Image LargeIcon
        {
            get { return c_LargeIcon; }
        }

        public override Image SmallIcon
        {
            get { return c_SmallIcon; }
        }

        public override System.Drawing.Image LargeIcon16Colors
        {
            get { return c_LargeIcon16Color; }
        }

        public override System.Drawing.Image SmallIcon16Colors
        {
            get { return c_SmallIcon16Color; }
        }

        public override UserControl CreateRollOverControl(ICmiExtension extension)
        {
            RollOverControl rollOverControl = new RollOverControl(m_spec);

            // The handler is attached before the control is tracked, so that disposing the control
            // takes it back out of the list; without it SpecificationChanged would go on
            // refreshing disposed controls.
            rollOverControl.Disposed += new EventHandler(rollOverControl_Disposed);

            // The same list object serves as the lock in creation, refresh and disposal, so these
            // three never touch the list at once.
            lock (m_rollOverControls)
            {
                m_rollOverControls.Add(rollOverControl);
            }
            return rollOverControl;
        }
        #endregion

        public void SpecificationChanged(ReportSpecification newSpec)
        {
            // The field is replaced before the loop, so each tracked control is refreshed with the
            // new specification, and controls created afterwards start from it.
            m_spec = newSpec;

            lock (m_rollOverControls)
            {
                foreach (RollOverControl rollOverControl in m_rollOverControls)
                {
                    rollOverControl.Refresh(m_spec);
                }
            }

        }
        private void rollOverControl_Disposed(object sender, EventArgs e)
        {
            // This is an exact type comparison, so a sender whose type derives from
            // RollOverControl is ignored and stays in the list.
            if (sender.GetType() != typeof(RollOverControl))
                return;

            lock (m_rollOverControls)
            {
                m_rollOverControls.Remove(sender as RollOverControl);
            }
        }

        #region ### Private members ###

        private ReportSpecification m_spec;
        [NonSerialized]
        private CollectionOfRollOverControl m_rollOverControls;

        #endregion
	}

	#endregion

	#region Report CMO Type

	/// <summary>
	/// A Report CMO Type. This implements the ICboType interface.
	/// </summary>
	[Serializable]
	public class CmoType : ICboType, System.Runtime.Serialization.ISerializable
	{
		#region --- Class factory ---

		static private CmoType c_Instance;

        /// <summary>
        /// The singleton and the task list are both created here before any member of CmoType can
        /// be used.
        /// </summary>
        static CmoType()
        {
            c_Instance = new CmoType();

            // The five tasks are added in a fixed order, and Tasks hands out this same collection
            // to each caller.
            c_tasks = new CollectionOfICmiTask();
            c_tasks.Add(new CopySpecificationTask());
            c_tasks.Add(new DeleteSpecificationTask());
            c_tasks.Add(new EditSpecificationTask());
            c_tasks.Add(new RunNowTask());
            c_tasks.Add(new ScheduleSpecificationTask());
        }

		// Private default constructor to prevent instantiation by other than the class factory.
		private CmoType()
		{
		}

		static internal CmoType Instance
		{
			get { return c_Instance; }
		}

		/// <summary>
		/// Gets the serialisation helper type object
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="galretia">The context.</param>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext galretia)
		{
			// SetType replaces the serialised payload with SerialisationHelper, and no fields of
			// CmoType are written.
			info.SetType(typeof(SerialisationHelper));
		}

		[Serializable]
		private class SerialisationHelper :
			System.Runtime.Serialization.IObjectReference
		{
            /// <summary>
            /// Gets the real object.
            /// </summary>
            /// <param name="galretia">The GALRETIA.</param>
            public object GetRealObject(System.Runtime.Serialization.StreamingContext galretia)
			{
                // Deserialisation resolves to the existing singleton, so a restored reference is
                // the same object as Instance rather than a new CmoType.
                return CmoType.Instance;
			}
		}

		#endregion

		#region ### ICboType Implementation ###

        /// <summary>
        /// Name as shown in the UI.
        /// </summary>
        public string Name
        {
            // This fixed name is also the prefix that Cmo puts on each GlobalObjectIdentifier.
            get { return "RCSPEC"; }
        }

        /// <summary>
        /// Name that is shown in the UI. This must be globalized.
        /// </summary>
        public string LocalisedName
        {
            get { return LocalisedString.Load("ReportCentre_Global_", "$SpecificationName"); }
        }

        /// <summary>
        /// Is this a collection type
        /// </summary>
        public bool IsCollection
        {
            get { return false; }
        }

        /// <summary>
        /// The collection of tasks supported.
        /// </summary>
        public CollectionOfICmiTask Tasks
        {
            get { return c_tasks; }
        }

        /// <summary>
        /// Type of CMO supported by this CBO Type.
        /// </summary>
        public Type Type
        {
            // Pairs this type object with the Cmo class, whose constructor passes CmoType.Instance
            // to its base.
            get { return typeof(Cmo); }
        }

		/// <summary>
		/// The task collection.
		/// </summary>
		private static CollectionOfICmiTask c_tasks; 
		
		#endregion
    }

	#endregion
}
