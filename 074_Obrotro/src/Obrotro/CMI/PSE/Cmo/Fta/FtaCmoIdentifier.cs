/*
 * Identifies an FTA CMO by the FTA type name, the owning farm's name and, as its unique suffix,
 * the extension string the CMO shows as its Name.
 */
#region using...
using Obrotro.CMI.PSE.BaseClasses;
#endregion

namespace Obrotro.CMI.PSE.Cmo.Fta
{
    /// <summary>
    /// Summary description for FtaCmoIdentifier.
    /// </summary>
    public class FtaCmoIdentifier : CmoIdentifier
    {
        private string m_ftaId;

        /// <summary>
        /// Constructor
        /// </summary>
        public FtaCmoIdentifier(FtaCmo cmo)
            : base(CmoTypeName.FTA, (cmo == null) ? null : cmo.Farm.Name)
        {
            // This check runs after the base call, which is why that call guards cmo itself before
            // reading its Farm.
            if (cmo == null)
                throw new System.ArgumentNullException("cmo");

            this.m_ftaId = cmo.Name;
        }
        

        /// <summary>
        /// UniqueSuffix
        /// </summary>
        public override string UniqueSuffix
        {
            get { return m_ftaId; }
        }
    }
}
