/*
 * Wraps a report type class as a transient CMO that the CMI lists with name, version and
 * description columns. The constructor reads the localised name and description from
 * DescriptionAttribute on the type, and the version from the type's assembly. These values are
 * stored once and returned by the properties. The icons are static, so they are loaded once and
 * shared by every instance. ReportTypeInstance builds a fresh report object through reflection on
 * each read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI;
using Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.ReportType
{
	/// <summary>
	/// Base class for all CMO's that represent Report Types
	/// </summary>
	[Serializable]
	public class Cmo : CmoBase
	{
		#region Fields
		private System.Type m_Type;
		private string m_Name;
        private string m_Description;
		private string m_Version;

		// Shared Properties
		static private Image c_SmallIcon = IconLibrary.GetSmallImage(IconLibrary.IconID.Report, false);
		static private Image c_LargeIcon = IconLibrary.GetLargeImage(IconLibrary.IconID.Report, false);
		static private Image c_LargeIcon16Color = IconLibrary.GetLargeImage(IconLibrary.IconID.Report, true);
		static private Image c_SmallIcon16Color = IconLibrary.GetSmallImage(IconLibrary.IconID.Report, true);
		#endregion

		#region Construction / Inialisation

		/// <summary> Instantiate an Object Of Type extension.CMOTypes.ReportType.Cmo.
		/// </summary>
		/// <param name="reportType">The type of the report.</param>
		public Cmo (Type reportType)
			: base(CmoType.Instance)
		{
			// Must run before any other step, because GetDescriptionText and the version lookup
			// both dereference m_Type.
			if (reportType == null)
				throw new ArgumentNullException();

			m_Type = reportType;
			GetDescriptionText();
			// Takes the version from the type's assembly, so every report type in one assembly
			// shows the same version.
			m_Version = m_Type.Assembly.GetName().Version.ToString();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The name of the report type
		/// </summary>
        [CmiDetailColumn(1, 225, "ReportCentre_Global_TypeCMO_NameColumn")]
        override public string Name
		{
			get {return m_Name;}
		}

		/// <summary>
		/// The localised description of what the report type produces.
		/// </summary>
        [CmiDetailColumn(3, 300, "ReportCentre_Global_TypeCMO_DescriptionColumn")]
        override public string LocalisedDescription
		{
			// Each CRLF becomes "...\0". For example, "Line one\r\nLine two" becomes "Line
			// one...\0Line two".
			get {return m_Description.Replace("\r\n", "...\0");}
		}

		public override string GlobalObjectIdentifier
		{
			get{return "RCTYPE:" + Name + m_Version;}
		}

        [CmiDetailColumn(2, 75, "ReportCentre_Global_TypeCMO_VersionColumn")]
        public string Version
        {
            get { return m_Version; }
        }

        /// <value>CLASS specific, returns the system.type of the underlying report type class</value>
        public Type ReportType
		{
			get{return m_Type;}
		}
		#endregion
		#region Public Methods
		public override bool IsTransient
		{
			get{return true;}
		}

		public override bool HasRollOverControl(out string localisedId) 
		{
			localisedId = LocalisedString.LoadGlobal("$Spec_Description");
			return true;
		}

		public override System.Windows.Forms.UserControl CreateRollOverControl (ICmiExtension extension)
		{
			// Passes the raw description, so the rollover keeps the line breaks that
			// LocalisedDescription rewrites.
			return new RollOverControl(m_Description);
		}
        #endregion

        #region Public Accessors
        public IReportType ReportTypeInstance
        {
            // Creates a new object on every read. GetConstructor returns null when the type has no
            // public parameterless constructor, and then Invoke throws. The "as" cast yields null
            // when the object does not implement IReportType.
            get { return m_Type.GetConstructor(Type.EmptyTypes).Invoke(null) as IReportType;}
        }
        #endregion

        #region Properties
        public override Image LargeIcon
		{
			get{return c_LargeIcon;}
		}

		public override Image SmallIcon
		{
			get{return c_SmallIcon;}
		}

		public override System.Drawing.Image LargeIcon16Colors
		{
			get{return c_LargeIcon16Color;}
		}

		public override System.Drawing.Image SmallIcon16Colors
		{
			get{return c_SmallIcon16Color;}
		}
		#endregion
		#region Private Methods

		private void GetDescriptionText()
		{
			// Both lookups read attributes on m_Type, so this is called only after m_Type is
			// assigned.
			m_Name = DescriptionAttribute.GetLocalisedName(m_Type);
			m_Description = DescriptionAttribute.GetLocalisedDescription(m_Type);
		}
		#endregion
	}
}
