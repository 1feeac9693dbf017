/*
 * Identifies a CmoBase by type, farm name and numeric UID, which UniqueSuffix renders as text; one
 * constructor instead recovers the UID by parsing a global object identifier string.
 */
using System;
using System.Globalization;
using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.BaseClasses
{
    public class CmoBaseIdentifier : CmoIdentifier
    {
        private long m_uid;

        protected CmoBaseIdentifier(
            CmoTypeName type,
            CmoBase cmo)
            : base(type, cmo == null ? null : cmo.Farm.Name)
        {
            // The base call tests cmo for null first, so this check, not a NullReferenceException,
            // reports a missing cmo.
            if (cmo == null) throw new ArgumentNullException("cmo");

            UID = cmo.UID;
        }

        public CmoBaseIdentifier(
            CmoTypeName type,
            string farmName,
            long uid)
            : base(type, farmName)
        {
            UID = uid;
        }

        protected CmoBaseIdentifier(
            CmoTypeName type,
            string goid)
            : base(type)
        {
            // Takes the first part ParseGuid returns; Int64.Parse throws if it isn't an in-range
            // integer.
            UID = Int64.Parse(ParseGuid(goid)[0], CultureInfo.CurrentCulture);
        }

        public override string UniqueSuffix
        {
            get { return m_uid.ToString(CultureInfo.CurrentCulture); }
        }

        public long UID
        {
            get { return m_uid; }
            private set { m_uid = value; }
        }
    }
}
